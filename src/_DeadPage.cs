/*
 * Fills the end-of-game screen. init decides whether the bonus button appears, marks a new top
 * score, and starts the count-up animations for score, best score, coins, tokens and kills. It
 * then passes the best score to FB_instan.FB.UpdateScore, with checkPublicAction set as its
 * isUpdateFill delegate, and slides in the home and replay buttons. checkPublicAction asks
 * _AsdFuntion for the granted permissions. If publish_actions is missing and was not declined
 * before, it offers a confirm dialog. Accepting logs in again with the game's permissions, and
 * both login outcomes run init again. Button clicks go to btm_click.bc.
 */
using UnityEngine;

public class _DeadPage : MonoBehaviour {
	
	public GameObject pageFb;
	GameObject confirmPost;
	
	public  getBonusType _getBonusType;
	public  double NextHoursTime ;
	
	public UITexture _LogoEndGame;
	public UILabel _uiLabelPoint;
	public UILabel _uiLabelBesePoint;
	public UILabel _uiLabelCoint;
	public UILabel _uiLabelToken;
	public UILabel _uiLabelkillAll;
	public UILabel _uiLabelkillBoss;
	
	public UIButton _uibtm_replay;
	public UIButton _uibtm_home;
	public UIButton _uibtm_fb;
	public UIButton _uibtm_tw;
	public UIButton _uibtm_more;
	public UIButton _uibtm_bonus;
	
	
	public void init()
	{
		

		
		// The bonus button starts hidden. It is shown only when the check for the chosen bonus
		// type passes and the data setting is nonzero.
		_uibtm_bonus.gameObject.SetActive(false);
		NextHoursTime = _data_editor.EndGameChangeTogetAds;
		// For NextHours the value is a wait in hours, and the button shows once the stored next
		// time has been reached.
		if(_getBonusType == global::getBonusType.NextHours)
		{
			if(NextHoursTime != 0)
			if(_ShowcaseBonus())
			{
				if(_uibtm_bonus.gameObject != null)
				{
					_uibtm_bonus.gameObject.SetActive(true);
				}
			}
		}
	
		// For ChangePer the same value is cut to an int and handed to GameState_._random, whose
		// result decides whether the button shows.
		if(_getBonusType == getBonusType.ChangePer)
		{
			if(NextHoursTime != 0)
			if(GameState_._random((int)NextHoursTime))
			{
				if(_uibtm_bonus.gameObject != null)
				{
					_uibtm_bonus.gameObject.SetActive(true);
				}
			}
		}

		
		
		
		// A new top score sets _manager.Top; while it is true, the labels show the starred best
		// score and their colour tweens run.
		bool isTop = GameState_.CheckToppoint();
		if(isTop)
		if(!_manager.Top)
		{
			_manager.Top = true;
		}
		
		int s = GameState_.getToppoint();
		
		if(_manager.Top)
		{
			_uiLabelPoint.text =  GameState_.Point.ToString("#,##0");
			_uiLabelBesePoint.text =  s.ToString("#,##0") + "*";
			
			_uiLabelPoint.GetComponent<TweenColor>().enabled = true;
			_uiLabelBesePoint.GetComponent<TweenColor>().enabled = true;
		}		
		
		
		// Each counter label runs up from 0 to its final value.
		_uiLabelPoint.GetComponent<labeltext_runNumber_>().setRun(0,GameState_.Point);
		_uiLabelBesePoint.GetComponent<labeltext_runNumber_>().setRun(0,s);
		_uiLabelCoint.GetComponent<labeltext_runNumber_>().setRun(0,_manager.CoinUse);
		_uiLabelToken.GetComponent<labeltext_runNumber_>().setRun(0,_manager.TokenGet);
		_uiLabelkillAll.GetComponent<labeltext_runNumber_>().setRun(0,_manager.KillAll_Count);
		_uiLabelkillBoss.GetComponent<labeltext_runNumber_>().setRun(0,_manager.KillBoss_Count);
		
		
		if(FB_instan.FB != null)
		{
			FB_instan.FB.isUpdateFill = new EventDelegate(checkPublicAction);
			FB_instan.FB.UpdateScore(s);
		}
		
		ExitGame();
	}

	public void checkPublicAction()
	{
		OpenPage_.op.NotClickAll (true);
		_AsdFuntion.ads.StartCheck_publish_actions (new EventDelegate (checkRelogin));
	}

	public void checkRelogin()
	{
		OpenPage_.op.NotClickAll (false);

		if (!_AsdFuntion.ads.isContainRequirePermission) {
		
         // A stored 1 means the player declined before, so the dialog is not offered again.
         if(PlayerPrefs.GetInt("checkPublicAction") == 0)
				OpenConfirmPost ();	
		
		}
	}

	public void OpenConfirmPost()
	{
		// The instance is kept apart from the prefab, so the dialog can be opened again.
		confirmPost = Instantiate (pageFb) as GameObject;
		confirmPost.transform.parent = gameObject.transform;
		confirmPost.transform.localScale = Vector3.one;
		confirmPost.transform.localPosition = Vector3.zero;
		confirmPost.GetComponent<_Confirm>().EV = new EventDelegate (Acc_post);
		confirmPost.GetComponent<_Confirm>().EV_des = new EventDelegate (Des_post);
	}

	public void Acc_post()
	{	
		// The current session is dropped so the new login can request the game's permissions. The
		// overlay stays up until one of the login callbacks clears it.
		FB.Logout();
		OpenPage_.op.NotClickAll (true);
		FacebookManager.setGamePermission ();
		FacebookManager.didLogin += didLogin;
		FacebookManager.didFailToLogin += didFailToLogin;	
		FacebookManager.Login ();
		Destroy (confirmPost);

	}
	public void Des_post()
	{
		// Remembers the decline so checkRelogin skips the dialog from now on.
		PlayerPrefs.SetInt("checkPublicAction", 1);
		Destroy (confirmPost);
	}
	
	
	void didLogin()
	{
		// Both handlers unsubscribe first, so one login attempt runs init only once to refresh the
		// screen.
		FacebookManager.didLogin -= didLogin;
		FacebookManager.didFailToLogin -= didFailToLogin;
		OpenPage_.op.NotClickAll (false);
		init ();
	}
	
	void didFailToLogin()
	{
		FacebookManager.didLogin -= didLogin;
		FacebookManager.didFailToLogin -= didFailToLogin;
		OpenPage_.op.NotClickAll (false);
		init ();
	}
	
	
	public void DesBonus()
	{
		Destroy(_uibtm_bonus.gameObject);
	}
	
	
	/// <summary>
	/// Returns true when no parsable stored time exists or the current time has reached it.
	/// </summary>
	public bool _ShowcaseBonus()
	{
		bool s = false;
		System.DateTime Datetime_now = System.DateTime.Now;

		
		System.DateTime Datetime_next;
		// datekeep holds the next allowed time as written by setBonus through DateTime.ToString; a
		// missing or unparsable value counts as available.
		if(System.DateTime.TryParse(PlayerPrefs.GetString("datekeep"),out Datetime_next))
		{

			if(Datetime_now >= Datetime_next)
			{
				s = true;
			}
			
			Debug.Log("Now" + Datetime_now);
			Debug.Log("Next" + Datetime_next);
			

			
		}else{
			s = true;
		}
	
		return s;
		
	}


	public void setBonus()
	{
	
		System.DateTime newsetTime = System.DateTime.Now;
		

		// The next allowed time is now plus NextHoursTime hours, so 6 gives a time six hours from
		// now. For the NextHours type, the init that follows then keeps the button hidden.
		newsetTime = newsetTime.AddHours(NextHoursTime);

		

		PlayerPrefs.SetString("datekeep",newsetTime.ToString());

		
		Debug.Log("SET:"+ newsetTime);

		init();
	}

	
	void ExitGame()
	{
		_uibtm_home.gameObject.GetComponent<TweenPosition>().enabled = true;		
		_uibtm_replay.gameObject.GetComponent<TweenPosition>().enabled = true;

	}
	
		
	public void _OnReplay()
	{	
		btm_click.bc.Btm_onReplay();
	}
	
	public void _OnTw()
	{
		btm_click.bc.Btm_onTW();

	}
	
	public void _OnFb()
	{		
		btm_click.bc.Btm_onFB();
	}
	
	public void _OnHome()
	{		
		btm_click.bc.Btm_onHome();
	}
	
	public void _OnMore()
	{
		btm_click.bc.Btm_onMore();


	}
	
	public void _OnBonus()
	{
		Debug.Log("_OnBonus");
		btm_click.bc.Btm_onBonus();
	}
	
}
