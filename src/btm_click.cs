using UnityEngine;

/// <summary>
/// The handlers behind the pages' buttons: starting, ending and leaving a round, the pages, the
/// sound switches, sharing, the bonus video, the review and the special offer.
/// </summary>
public class btm_click : MonoBehaviour {
	public static btm_click bc;
	public string moreUrl;

	void Awake()
	{
		bc = this;
	}

	void Click()
	{
		Sound_.sound.Play(Sound_.sound._list._sound_Sfx_click);
	}

	public void Btm_onPlay()
	{
		Click();
		OpenPage_.op.ClosePage();
		OpenPage_.op.OpenPlayPage();
		_manager.mg.StartGame();
	}

	public void Btm_onReplay()
	{
		_manager.mg.ClearGame();
		Btm_onPlay();
	}

	/// <summary>
	/// Leaves the round or the tower move mode for the start page; after a record, until the
	/// player answers, the review page asks first.
	/// </summary>
	public void Btm_onHome()
	{
		Click();
		_manager.mg.ClearGame();
		_manager.mg.onFadeOut(true);
		OpenPage_.op.gameObject.SetActive(true);
		OpenPage_.op.OpenPage(_manager.Top && PlayerPrefs.GetInt("review") == 0 ? PageType.ReviewPage : PageType.StartPage);
	}

	public void Btm_onPause()
	{
		Click();
		Time.timeScale = 0;
		OpenPage_.op.OpenPage(PageType.PausePage);
	}

	/// <summary>
	/// Closes the pause page and buys the item chosen there.
	/// </summary>
	public void Btm_onResume()
	{
		Click();
		Time.timeScale = 1;
		OpenPage_.op.ClosePage();
		if(_manager.mg.tower.SelectShop != null)
		{
			_manager.mg.tower.BuyItem();
		}
	}

	public void Btm_onMenu()
	{
		Click();
		OpenPage_.op.OpenPage(PageType.MenuPage);
	}

	public void Btm_onShop()
	{
		Click();
		OpenPage_.op.OpenPage(PageType.ShopPage);
	}

	public void Btm_onMore()
	{
		Click();
		Application.OpenURL(moreUrl);
	}

	public void Btm_onCredit()
	{
		Click();
		OpenPage_.op.OpenPage(PageType.Credit);
	}

	public void Btm_onOpenTutorial()
	{
		Click();
		OpenPage_.op.OpenPage(PageType.TechPage);
	}

	public void Btm_onCloseTutorial()
	{
		Click();
		OpenPage_.op.OpenPage(PageType.StartPage);
	}

	public void Btm_onBGMset()
	{
		Switch("bgm");
	}

	public void Btm_onSFXset()
	{
		Switch("sfx");
	}

	/// <summary>
	/// Flips a sound switch (0 = on), saves it and applies it.
	/// </summary>
	void Switch(string key)
	{
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) == 0 ? 1 : 0);
		Sound_.sound.SetSound();
		Click();
	}

	public void Btm_onTW()
	{
		Click();
		_AsdFuntion._Tw();
	}

	public void Btm_onFB()
	{
		Click();
		_AsdFuntion._Fb();
	}

	/// <summary>
	/// The dead page's bonus: a video, then the tokens; the next bonus waits its hours.
	/// </summary>
	public void Btm_onBonus()
	{
		Click();
		_AsdFuntion.ads.AdsComplete = new EventDelegate(BonusComplete);
		Advertising.ShowVungleOrChartBoost();
	}

	public void BonusComplete()
	{
		_DeadPage dp = OpenPage_.op.page.GetComponent<_DeadPage>();
		dp.setBonus();
		dp.DesBonus();
		_manager.mg.ui.StartBonusToken(_data_editor.Token_bonusLookEndVdo, 0.1f);
	}

	public void Btm_onAcc_Review()
	{
		Click();
		RateUs.ForceShow();
		OpenPage_.op.OpenPage(PageType.StartPage);
	}

	public void Btm_onDes_Review()
	{
		Click();
		PlayerPrefs.SetInt("review", 2);
		OpenPage_.op.OpenPage(PageType.StartPage);
	}

	/// <summary>
	/// The special offer: a video lets the round go on.
	/// </summary>
	public void Btm_onAcc_Special()
	{
		Click();
		_AsdFuntion.ads.AdsComplete = new EventDelegate(SpecialComplete);
		Advertising.ShowVungleOrChartBoost();
	}

	public void SpecialComplete()
	{
		OpenPage_.op.OpenPage(PageType.RebornPage_Finish);
	}

	public void Btm_onDes_Special()
	{
		Click();
		_manager.mg.EndGame();
	}

	public void Btm_onGetFinishConfirm_Special()
	{
		Click();
		OpenPage_.op.ClosePage();
		_manager.mg.Reborn();
	}
}
