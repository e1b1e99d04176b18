/*
 * Shows a timed message bar. init fills in the head and image and calls BtmUp, which slides the
 * bar up and scales in the talk bubble; SHOW then starts the typewriter text. Update counts up to
 * the given duration, then BtmDown shrinks the bubble and slides the bar down. DES runs the finish
 * callback and destroys the object. checkpause is called at several points and destroys the
 * message whenever the open page has a _PausePage.
 */
using UnityEngine;
using System.Collections;

public class Message_ : MonoBehaviour {
	public UILabel _Head;
	public UILabel _Data;
	public UITexture _Image;
	public Transform _barTalk;
	public GameObject _Bar;

	EventDelegate onFinish;

	string Datas;
	bool run=false;
	float time_=0;
	float timerun=0;
	public void init(string Head,string Data,float time,Texture image,EventDelegate _onfinish){
			onFinish=_onfinish;
			_Image.mainTexture=image;
			time_=time;
			_Head.text=Head;
			_Data.text=string.Empty;
			Datas=Data;
			run=true;
			BtmUp();
	}
	public void SHOW(){
		_Data.text=Datas;
		_Data.GetComponent<TypewriterEffect>().enabled=true;
	}
	public void DES(){
		if(onFinish!=null)onFinish.Execute();
		Destroy(gameObject);
	}
	void Update(){
		if(run){
			// run is cleared before BtmDown is called, so the close sequence starts a single time.
			if(timerun<time_){
				timerun+=Time.deltaTime;
			}else{
				run=false;
				BtmDown();
			}
		}
	}
	IEnumerator ShowTalk(){
		checkpause();
		_barTalk.gameObject.transform.localScale=Vector3.zero;
		yield return new WaitForSeconds(0.15f);
		checkpause();
		_barTalk.gameObject.SetActive(true);
		iTween.ScaleTo(_barTalk.gameObject,Vector3.one,0.35f);	
		yield return new WaitForSeconds(0.35f);
		checkpause();
		_Data.gameObject.SetActive(true);
	}
	IEnumerator CloseTalk(){
		yield return new WaitForSeconds(0.25f);
		TweenPosition TP=_Bar.AddComponent<TweenPosition>();
				TP.to=new Vector3(0,-800,0);
				TP.from=new Vector3(0,0,0);
				TP.duration=0.2f;
				EventDelegate ED=new EventDelegate(DES);
				TP.onFinished.Add(ED);
	}
	public void BtmUp(){
		TweenPosition TP=_Bar.AddComponent<TweenPosition>();
				TP.to=new Vector3(0,0,0);
				TP.from=new Vector3(0,-800,0);
				TP.duration=0.2f;
				EventDelegate ED=new EventDelegate(SHOW);
				TP.onFinished.Add(ED);
		StartCoroutine(ShowTalk());
		checkpause();
	}
	public void BtmDown(){
		iTween.ScaleTo(_barTalk.gameObject,Vector3.zero,0.35f);
		StartCoroutine(CloseTalk());	
		checkpause();
	}
	public void checkpause(){
		if(OpenPage_.op.page!=null){
			if(OpenPage_.op.page.GetComponent<_PausePage>()!=null){
				Destroy(gameObject);
			}
		}
	}
}
