using UnityEngine;

/// <summary>
/// Counts the label's number up from one value to another over one second.
/// </summary>
public class labeltext_runNumber_ : MonoBehaviour {
	public float time = 1;
	int from, to;
	float run;
	bool running;

	public void setRun(int _from, int _to)
	{
		from = _from;
		to = _to;
		run = 0;
		running = true;
		GetComponent<UILabel>().text = from.ToString("#,##0");
	}

	void Update()
	{
		if(!running)return;
		run += Time.deltaTime;
		if(run >= time){
			run = time;
			running = false;
		}
		GetComponent<UILabel>().text = ((int)(from + (to - from) * run / time)).ToString("#,##0");
	}
}
