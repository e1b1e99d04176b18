using UnityEngine;

/// <summary>
/// One tower post (#postA to #postH): its yellow frame, arrow and click collider on the
/// changepost layer.
/// </summary>
public class BasePosition : MonoBehaviour {
	public int PostOrder;
	public GameObject _yellow;
	public GameObject _ar;
	public Collider2D _click;

	public void OpenYellow(){_yellow.SetActive(true);}
	public void CloseYellow(){_yellow.SetActive(false);}
	public void OpenClick(){_click.enabled = true;}
	public void OpenAr(){_ar.SetActive(true);}
	public void CloseAr(){_ar.SetActive(false);}
}
