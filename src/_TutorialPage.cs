/*
 * Tutorial page with a tip-image slideshow. The PlayerPrefs "interactive" flag makes init offer
 * the interactive tutorial only once. Accepting shows the interactive object, and declining opens
 * the tech page. The token bar is hidden while the page is open and returns when closing or
 * starting the interactive run.
 */
using UnityEngine;

public class _TutorialPage : MonoBehaviour {

	public GameObject _interactive;
	public GameObject _Tutorial;
	public UIButton _uibtm_close,_uibtm_next;
	public UITexture _uiImage_;
	public Texture[] _TipImages;

	int count;
	
	public void init()
	{
	_manager.mg.ui.TokenBar.gameObject.SetActive(false);
	_uiImage_.mainTexture=_TipImages[0];

		if(PlayerPrefs.GetInt("interactive")==0)
		{
			_YouWantInterActive();
		}
	}

	public void _YouWantInterActive()
	{
	Tutorial_Mg.Count_Toturial=0;
	_Tutorial.SetActive(false);
	PlayerPrefs.SetInt("interactive",1);
	OpenPage_.op.ConfirmAlert("Do you want to play an interactive tutorial?",new EventDelegate(_interactiveRun),new EventDelegate(_interactiveClose));
	}

	public void _interactiveRun()
	{
	_manager.mg.ui.TokenBar.gameObject.SetActive(true);

	_interactive.SetActive(true);
	}


	public void _interactiveClose()
	{
	OpenPage_.op.OpenPage(PageType.TechPage);
	}

	public void NextTutorial()
	{
	count++;
		// Wraps around, e.g. with 3 images count cycles 1, 2, 0.
		if(count>=_TipImages.Length)
		{
			count=0;
		}
	_uiImage_.mainTexture=_TipImages[count];
	}

	public void CloseTutorial()
	{
		btm_click.bc.Btm_onCloseTutorial();
	_manager.mg.ui.TokenBar.gameObject.SetActive(true);
	}

}
