/*
 * Start screen controller. init plays the intro sound and shows the best score. It leaves the
 * invite button disabled on its first image and sets up or hides the login button depending on
 * whether FB_instan.FB is null. _initBoard later chooses the invite image by progress, enables the
 * button, fills the friends board and grants the one-time login bonus.
 */
using UnityEngine;
using System.Collections;

public class _StartPage : MonoBehaviour {

	/// <summary>
	/// Static, so whether the sheep talks is shared by every start page.
	/// </summary>
	public static bool isSheepTalke = true;

	public Animation _TakeBtm;
	public UITexture _Logo;
	public UILabel _uilabelBestPoint;
	public UILabel _uilabelHeader;
	public UIButton _uibtm_start,_uibtm_more,_uibtm_bgm,_uibtm_sfx,_uibtm_menu,_uibtm_shop,_uibtm_tutorial;
	public UILabel _uiLabelDebug;
	public UIButton _uibtm_FACEBOOKLOGIN;
	public _FriendsBoard FriendsBoard_;

	public UITexture _rewardlogin;

	public Texture[] _InviteBtmImage;
	public UITexture _InviteBtm;
	public Sprite[] _SheepTalkSprite;
	public SpriteRenderer _SheepTalk;
	public Animation _SheepTalkAnim;
	/// <summary>
	/// Starts at 0, so the first pass of SheepShowText shows nothing.
	/// </summary>
	int CountTalk;

	public GameObject _Sheep;

	public void init()
	{
		Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Anim_Sheep);

		// "#,##0" groups thousands, e.g. 12345 shows as 12,345.
		_uilabelBestPoint.text = GameState_.getToppoint().ToString("#,##0");

		Debug.Log("InitStartPage");
		_InviteBtm.mainTexture = _InviteBtmImage[0];
		_InviteBtm.gameObject.GetComponent<UIButton>().enabled=false;

		if(FB_instan.FB!=null)
		{
			FB_instan.FB.init(_uibtm_FACEBOOKLOGIN.gameObject.transform);
		}
		else
		{
			_uibtm_FACEBOOKLOGIN.gameObject.SetActive(false);
		}

		if(isSheepTalke)
		{
			StartCoroutine(SheepShowText());
		}
		_TakeBtm.gameObject.SetActive(false);

		if(PlayerPrefs.GetInt("login_token")==1)
		{
			_rewardlogin.enabled=false;
		}


	}

	public void _initBoard()
	{
	Debug.Log("InitBoard");
	_rewardlogin.enabled=false;

	// Image 1 once invites reach InviteMax, image 2 otherwise; image 0 is only the disabled state
	// set in init.
	if(Invite.GetInvite_Count()>=_data_editor.InviteMax)
	{
		_InviteBtm.mainTexture = _InviteBtmImage[1];
	}
	else
	{
		_InviteBtm.mainTexture = _InviteBtmImage[2];
	}

	_InviteBtm.gameObject.GetComponent<UIButton>().enabled=true;

	FriendsBoard_.init();

		// The flag goes from 0 to 1 once, so the login bonus is granted a single time and init
		// keeps the reward marker hidden afterwards.
		if(PlayerPrefs.GetInt("login_token")==0)
		{
			PlayerPrefs.SetInt("login_token",1);
			_manager.mg.ui.StartBonusToken(_data_editor.Token_bonusStartLogin,0.1f,null);
		}
	}

	public void TakePlay()
	{
	
	_TakeBtm.gameObject.SetActive(true);
	_TakeBtm.Play("anim_takeplay");

	}

	public void Swipe()
	{
			Sound_.sound.Play(Sound_.sound._list._sound_Sfx_click);
			GameObject _gameobj =OpenPage_.op.OpenPage(PageType.Setting,false);
			// Parenting the setting page under the start page makes it go away with it.
			_gameobj.transform.parent=this.gameObject.transform;
	}

	public void _Invite()
	{
	_AsdFuntion.ads.FB_Invite();
	}

	public void _Logout()
	{
	_AsdFuntion.FB_Logout();
	}

	IEnumerator SheepShowText()
	{
		if(CountTalk!=0)
		{
			// R spans twice the sprite count, so about half the ticks show a line: with 4 sprites
			// R is 0 to 7 and only 0 to 3 speak.
			int R = Random.Range(0,_SheepTalkSprite.Length*2);

			if(R<_SheepTalkSprite.Length)
			{
				_SheepTalk.sprite=_SheepTalkSprite[R];
				_SheepTalkAnim.Stop();
				_SheepTalkAnim.Play("talksheep");
			}
		}
	CountTalk++;

	yield return new WaitForSeconds(10f);

		// Restarts itself every 10 seconds for as long as the object keeps running coroutines.
		StartCoroutine(SheepShowText());
	}

	
	public void _OnPlay()
	{
		btm_click.bc.Btm_onPlay();
	}

	public void _OnFacebookLogin()
	{
		if(FB_instan.FB!=null)
		{
		FB_instan.FB.clickLoginGetFriend();
		}
	}

	public void _OnShop()
	{
		btm_click.bc.Btm_onShop();
	}

	public void OpenBooster()
	{
		_manager.mg.ui.OpenBoosterPage_Menu();
	}

	public void _OnMenu()
	{
		btm_click.bc.Btm_onMenu();
	}

	public void _OnMenuGrand()
	{

	}
}
