/*
 * Settings overlay whose buttons forward to btm_click and other handlers. Initz gives the two
 * sound button textures to Sound_ before calling SetSound. The logout object is only ever
 * activated here, and _Close destroys the whole overlay.
 */
using UnityEngine;

public class _SettingPage : MonoBehaviour {

	public UIButton _uibtm_bgm,_uibtm_sfx;
	public GameObject _logout;

	public void Initz()
	{
		Sound_.sound.btmBgm_ = _uibtm_bgm.GetComponent<UITexture>();
		Sound_.sound.btmSfx_ = _uibtm_sfx.GetComponent<UITexture>();
		Sound_.sound.SetSound();

		if(FB.IsLoggedIn)
		{
			_logout.SetActive(true);
		}
	}	
		
	public void _Close()
	{
		Destroy(gameObject);
	}

	public void _OnMore()
	{
		btm_click.bc.Btm_onMore();
	}


	public void _OnSfx()
	{
		btm_click.bc.Btm_onSFXset();
	}

	public void _OnBgm()
	{
		btm_click.bc.Btm_onBGMset();
	}

	public void _OnTutorial()
	{
		btm_click.bc.Btm_onOpenTutorial();
	}
	public void _Logout()
	{

	_AsdFuntion.FB_Logout();

	}
	
	public void _onRateUs()
	{
		RateUs.ForceShow();
	}

	public void _OnShop()
	{
		btm_click.bc.Btm_onShop();
	}
	public void _OnCre()
	{
		btm_click.bc.Btm_onCredit();
	}

}
