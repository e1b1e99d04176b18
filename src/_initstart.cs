/*
 * Runs the launch sequence. When playInfoVdo is set, the first Start in the application plays an
 * intro video and reloads scene 0 after Vdolifetime seconds, guarded by the static _start. Later
 * Starts set the orientation, then either load the target level at once or show a loading screen
 * that fades in and then waits for a click or continues automatically. Loading goes through _goto,
 * which holds off while an in-use ReadDropBoxData_ has not initialized its data. _goto starts
 * GotoPlay at most once per instance to load _gotoLevelIndex asynchronously, while Update shows
 * the progress.
 */
using UnityEngine;
using System.Collections;
using Facebook;

public class _initstart : MonoBehaviour
{

	public bool isShowClickConfirm;
	public bool isShowClickConfirmAuto;

	public FullScreenMovieScalingMode FullScreenMovieScalingMode_;
	public ScreenOrientation screentype;
	string Vdo_Path = "";
	
	public bool playInfoVdo;
	
	public int _gotoLevelIndex;
	
	public GameObject loadingsc_obj;
	public GameObject loadingsc_mark;
	public UITexture loadingsc_barload;
	
	public UILabel loading_point;
	
	bool _startRotate;
	
	bool isPlayVdo ;
	
	float setRuntimeVdo ;
	public float Vdolifetime ;
	
	public static  bool _start = false;
	
	float runtime ;
	float runtimeZoom ;
	float runtimeZoomMax;
	
	bool isgoto_finish = false;
	float loadingpoint = 0;
	AsyncOperation async ;
	
	void Start()
	{
		if (playInfoVdo) {
						if (!_start) {
								// A portrait game uses vdo_P.mp4 and turns the screen to landscape
								// for the video; the Start after the reload turns it back to
								// portrait.
								if(screentype == ScreenOrientation.Portrait){
									Vdo_Path = "vdo_P.mp4";
									Screen.orientation = ScreenOrientation.LandscapeLeft;
								}else{
									Vdo_Path = "vdo_L.mp4";
								}
								Handheld.PlayFullScreenMovie (Vdo_Path, Color.black, FullScreenMovieControlMode.Hidden , FullScreenMovieScalingMode_);
								_start = true; 
								isPlayVdo = true;
						} else {
							if(screentype == ScreenOrientation.Portrait){
								Screen.orientation = ScreenOrientation.Portrait;
								// Portrait sets a 1.5 second wait before the fade; otherwise
								// runtimeZoomMax stays 0 and the fade starts at once.
								runtimeZoomMax = 1.5f;
							}
							if (!isShowClickConfirm) {
								_goto();
							}else{
								if(loadingsc_obj != null)
								loadingsc_obj.SetActive(true);
							}
		
							if(gameObject.GetComponent<ReadDropBoxData_>() != null)
							{
								gameObject.GetComponent<ReadDropBoxData_>().init();
							}						
						}
				}
	}
	void Update()
	{
		if (isPlayVdo) {
						// The video's time is counted from frame time. After Vdolifetime seconds
						// scene 0 loads again, and on that pass _start is already true.
						if (setRuntimeVdo < Vdolifetime) {
								setRuntimeVdo += Time.deltaTime;
						} else {
								Application.LoadLevel(0);		
								isPlayVdo = false;
						}
				} 
		if (loadingsc_obj != null)
				if (loadingsc_obj.activeSelf) {	
						if(runtimeZoom<runtimeZoomMax)
						{
							runtimeZoom += Time.deltaTime;
						}else{
							_startRotate = true;
						}


						if (_startRotate) {
								// Alpha rises by 1 per second, so the panel is fully shown after
								// about one second. In auto mode _goto is then called every frame,
								// and isgoto_finish keeps the load from starting twice.
								if (runtime < 1) {
										runtime += 1f * Time.deltaTime;
					
											loadingsc_obj.GetComponent<UIPanel>().alpha = runtime;

								} else {
									if(isShowClickConfirmAuto)
									{
										_goto();
									}
									
								}
						}
			
			
			
						if (loadingsc_mark != null && loadingsc_mark.activeSelf) {
								if (loadingsc_barload != null)
										loadingsc_barload.fillAmount = async.progress;
			
			
								// The percentage truncates progress: 0.456 shows 45%, and a
								// finished load shows 100%.
								int percent = (int)(async.progress * 100);
			
								
								if (loading_point != null) {
									if(!async.isDone){
										loading_point.text =  percent + "%";
									}else{
										loading_point.text = "100%";
									}
								}
			
						}

				} 

	}
	

	public void _goto()
	{
		
		bool isgogo = true;
		if(gameObject.GetComponent<ReadDropBoxData_>() != null)
		{
			if(gameObject.GetComponent<ReadDropBoxData_>()._isUse)
			{
				if(!ReadDropBoxData_._isInitzDataDropBox)
				{
					isgogo = false;
				}
			}


		}
		
		
		if (!isgoto_finish)
		if(isgogo)
		{
			isgoto_finish = true; 
			StartCoroutine(GotoPlay());
		}		
		
		
	}
	
	IEnumerator GotoPlay()
	{	
		if (loadingsc_mark != null) {
            loadingsc_mark.SetActive(true);
        }
		async = Application.LoadLevelAsync(_gotoLevelIndex);
		yield return async.isDone;

	}
}
