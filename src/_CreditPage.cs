/*
 * Loads the credit text asset into a label and scrolls it by dir units per second; Close returns
 * to the start page.
 */
using UnityEngine;

public class _CreditPage : MonoBehaviour {

	public UILabel _uitext;
	void Start () {
		init();
	}
	
	public Vector3 dir;
	
	// Update is called once per frame
	void Update () {
		
		_uitext.gameObject.transform.Translate(dir * Time.deltaTime);
		
	}
	
	public void init()
	{
		TextAsset asset = (TextAsset)(Resources.Load("credit")); 
		_uitext.text = asset.text;
	}
	
	public void Close()
	{
		OpenPage_.op.OpenPage(PageType.StartPage);
	}
}
