/*
 * Drives the whole game through Play, which boots it with a remote settings string and then runs
 * scripted host steps such as presses, taps, swipes, key presses, dialog answers and waits. Each
 * check reads either Play's log and text dump of the shown pages, or game state in _data_editor,
 * _manager, Booster, FB and PlayerPrefs, right after the steps that should change it. Tests that
 * drive the game end with NoErrors as a closing check. One test calls _DeadPage directly on a
 * blank scene instead of going through the menus.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The pages after a round, the menus, the outside services and the plugin test
/// scene; then the rules they rest on.
/// </summary>
public class MenuTests
{
	// Two lives; each chicken killed finishes a mission; two missions make a booster level.
	const string Remote = "20\t0\t1\t20\t0\t0\t10\t1\t1\t0\t0\t0\t0\t0\t8|killChicken\t1\teasy\tKill a chicken\t1|MyHpStart:2,MaxExpToUpBooster:2,NotificationManager_Day:0.5";

	// The same with missions that no round finishes.
	static readonly string Remote99 = Remote.Replace("\t1\teasy", "\t99\teasy");

	/// <summary>
	/// A round lost after the given kills, on the special offer.
	/// </summary>
	static Play Lose(int kills, string remote = Remote, bool signIn = false)
	{
		// Boot comes first, so the special offer and the chosen remote settings are in place
		// before any press.
		Play p = Play.Boot(remote);
		if (signIn) p.Do("press facebook", "wait 2");
		p.Do("press StartPage(Clone) _OnPlay", "wait 3");
		for (int i = 0; i < kills; i++) p.TapBird();
		// With no more taps, the round is left to run until the reborn page has to be showing.
		p.Do("wait 30");
		Assert.Contains("[RebornPage(Clone)]", p.Show());
		return p;
	}

	/// <summary>
	/// Earlier tests' shop managers stay subscribed to the store stand-in: a new one for this test.
	/// </summary>
	static AndroidInAppPurchaseManager NewStore()
	{
		// Reflection clears the private static _instance field, so the next read of instance
		// builds a manager for this test only.
		typeof(SA_Singleton<AndroidInAppPurchaseManager>).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		return SA_Singleton<AndroidInAppPurchaseManager>.instance;
	}

	[Fact]
	public void DeadPageSharesAndItsBonusVideoPaysTokens()
	{
		// Remote99 keeps every mission unfinished, so leaving the reborn page leads straight to
		// the dead page with no reward page to close first.
		Play p = Lose(0, Remote99);
		p.Do("press RebornPage(Clone) _OnDes");
		// Tokens are read only after the dead page opens, so the later check measures the bonus
		// video's pay alone.
		int tokens = _data_editor.token;
		p.Do("press twitter", "press facebook", "press more", "press bonus", "wait 2");
		string log = p.Log.ToString();
		// The score goes into the share text URL-encoded, so with a top score of 120 the log must
		// hold "My+Score%3A+120".
		Assert.Contains("OpenURL: https://twitter.com/intent/tweet?text=My+Score%3A+" + PlayerPrefs.GetInt("TOPPOINT"), log);
		Assert.Contains("FB.Feed", log);
		Assert.Contains("OpenURL: market://search?q=pub:Farm+Defence", log);
		Assert.Equal(tokens + _data_editor.Token_bonusLookEndVdo, _data_editor.token);
		Assert.Null(GameObject.Find("bonus"));
		// datekeep holds the next time the bonus may be offered. Because a little time passes
		// after it is written, the gap to now sits just under EndGameChangeTogetAds hours, and the
		// lower bound leaves 0.1 hour of slack.
		double hours = (System.DateTime.Parse(PlayerPrefs.GetString("datekeep")) - System.DateTime.Now).TotalHours;
		Assert.InRange(hours, _data_editor.EndGameChangeTogetAds - 0.1, _data_editor.EndGameChangeTogetAds);
		p.Do("press DeadPage(Clone) _OnReplay");
		Assert.True(_manager.playing);
		p.NoErrors();
	}

	[Fact]
	public void TokensUnlockATowerThatThenMovesToAnotherPost()
	{
		Play p = Play.Boot();
		p.Do("press StartPage(Clone) _OnMenu", "press unlock_cannon");
		Assert.Equal(1, PlayerPrefs.GetInt("cannon"));
		Assert.Equal(10, _data_editor.token);
		Assert.Contains("name: Cannon | cost: 3 Tokens", p.Show());
		// After InitChangePost, the three taps at world points pick and place towers. The checks
		// expect the cannon to end on #postC at x = -4 and the minigun to move to #postA.
		p.Do("press MenuPage(Clone) InitChangePost", "tap -4 -3.2", "tap -5.2 -3.2", "tap -4 -3.2");
		Assert.Equal("#postC", PlayerPrefs.GetString("post_cannon"));
		Assert.Equal("#postA", PlayerPrefs.GetString("post_minigun"));
		// The last argument compares to two decimal places.
		Assert.Equal(-4, _manager.mg.tower._isCannon.transform.position.x, 2);
		p.Do("press done");
		Assert.Contains("[StartPage(Clone)]", p.Show());
		Assert.DoesNotContain("ChangePost", p.Show());
		p.NoErrors();
	}

	[Fact]
	public void FinishedMissionsPayTokensAndExperienceBeforeTheDeadPage()
	{
		Play p = Lose(3);
		p.Do("press RebornPage(Clone) _OnDes", "wait 9");
		int n = _manager.MissionFinishCount;
		// Each of the three kills finishes a mission, and more missions may finish on their own,
		// so only a lower bound is checked.
		Assert.True(n >= 3);
		// Each finished mission pays one token on top of the round's TokenGet.
		Assert.Equal(12 + _manager.TokenGet + n, _data_editor.token);
		// Two missions make a booster level. For example, n = 3 gives level 1 + 3/2 = 2, exp 3 % 2
		// = 1, and 3/2 = 1 up point.
		Assert.Equal((1 + n / 2, n % 2, n / 2), (Booster.Lv(), Booster.Exp(), Booster.UpPoint()));
		Assert.Contains("exp: " + n % 2 + "/2 | points: " + n / 2, p.Show());
		p.Do("press close");
		Assert.Contains("[DeadPage(Clone)]", p.Show());
		p.NoErrors();
	}

	[Fact]
	public void SheepTalksAndASwipeOpensSettingsWithRatingCreditsAndNoLogoutWhileSignedOut()
	{
		Play p = Play.Boot();
		// Forty idle seconds give the sheep time to speak.
		p.Do("wait 40");
		Assert.Contains("sheep: ", p.Show());
		p.Do("swipe 5 0 -5 0");
		Assert.Contains("title: Settings", p.Show());
		Assert.Null(GameObject.Find("logout"));
		// The queued DECLINED answer makes the first rate press store nothing. The second press
		// meets no queued answer, and it must open the store page and set both IS_RATE_US and
		// review to 1.
		p.Do("dialog DECLINED", "press rate", "wait 0.1");
		Assert.False(PlayerPrefs.HasKey("IS_RATE_US"));
		p.Do("press rate", "wait 0.1");
		Assert.Contains("OpenURL: market://details?id=com.example.farmdefence", p.Log.ToString());
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("IS_RATE_US"), PlayerPrefs.GetInt("review")));
		p.Do("press credits");
		Assert.Contains("Thanks for playing!", p.Show());
		p.Do("press Credit(Clone) Close");
		Assert.Contains("[StartPage(Clone)]", p.Show());
		p.NoErrors();
	}

	[Fact]
	public void InteractiveTutorialPlaysARoundWithFirstTimeTipsThenTipsCycle()
	{
		Play p = Play.Boot(Remote.Replace("10\t1\t1\t0", "10\t1\t1\t3"));
		p.Do("swipe 5 0 -5 0", "press Setting(Clone) _OnTutorial", "press yes", "wait 1.5");
		Assert.Contains("[Tutorial_Active_0(Clone)] head: Welcome | data: Tap Play", p.Show());
		Assert.Null(GameObject.Find("shop"));
		p.Do("press focus", "wait 1.5");
		Assert.True(_manager.playing);
		p.TapBird(ChickenType.Seagull);
		Assert.Contains("[FirstTime(Clone)] _Uilable: Seagulls only fall to your own shots.", p.Show());
		p.Do("press close");
		// Page 0 was already passed with focus, so the loop steps through pages 1 to 4 and checks
		// each one before pressing next.
		for (int i = 1; i < 5; i++)
		{
			Assert.Contains("[Tutorial_Active_" + i + "(Clone)]", p.Show());
			p.Do("press next", "wait 1");
		}
		Assert.DoesNotContain("Tutorial_Active", p.Show());
		Assert.True(_manager.Live > 1000);

		p.Do("press _manager Btm_onHome", "swipe 5 0 -5 0", "press Setting(Clone) _OnTutorial", "press next");
		Assert.Equal("tip_guns", GameObject.Find("tip").GetComponent<UITexture>().mainTexture.name);
		p.Do("press TechPage(Clone) CloseTutorial");
		Assert.Contains("[StartPage(Clone)]", p.Show());
		p.NoErrors();
	}

	[Fact]
	public void ATutorialPageShownAtOnceGivesBackTheButtonsItHid()
	{
		Play p = Play.Boot();
		((GameObject)Resources.Load("tutorial/Tutorial_Active_0")).GetComponent<Tutorial_obj>().NextTimeCon = true;
		p.Do("swipe 5 0 -5 0", "press Setting(Clone) _OnTutorial", "press yes", "wait 1.5");
		Assert.Null(GameObject.Find("shop"));
		p.Do("press Tutorial_Active_0(Clone) Next");
		Assert.NotNull(GameObject.Find("shop"));
		p.NoErrors();
	}

	[Fact]
	public void ShopLoadsTheStoreProductsAndOnlyAPaidPurchaseDelivers()
	{
		AndroidInAppPurchaseManager store = NewStore();
		Play p = Play.Boot();
		p.Do("press StartPage(Clone) _OnShop", "wait 0.1");
		Assert.Contains("[ShopPage(Clone)] price: $0.99 | price: $3.99 | price: $7.99 | price: $1.99", p.Show());
		// Buying is started on the fourth product row directly, with no press on the row.
		OpenPage_.op.page.GetComponent<_ShopPage>().grid.transform.GetChild(3).GetComponent<ShopSelector>()._Onbuy();
		p.Do("wait 0.1", "press buy", "wait 0.1");
		// The first buy comes before the product is marked as purchased, so nothing is delivered
		// and the tokens stay at 12.
		Assert.Equal(0, PlayerPrefs.GetInt("removeads"));
		Assert.Equal(12, _data_editor.token);
		store.MarkPurchasedForTest("tokens_10");
		p.Do("press buy", "wait 0.1");
		// Once the purchase is paid, tokens_10 adds 10, taking 12 to 22. The purchase is then
		// consumed, so the inventory no longer lists it and a later buy cannot pay twice.
		Assert.Equal(22, _data_editor.token);
		Assert.False(store.inventory.IsProductPurchased("tokens_10"));
		p.NoErrors();
	}

	[Fact]
	public void SignedInPlayerInvitesFriendsIsPaidAndTheBoardShowsThePostedScore()
	{
		Play p = Lose(0, Remote99, true);
		// Signing in during Lose adds 10 tokens to the 12 seen after a plain boot.
		Assert.Equal(22 + _manager.TokenGet, _data_editor.token);
		p.Do("press RebornPage(Clone) _OnDes", "wait 1", "press no", "press home", "press ReviewPage(Clone) _OnDesReview", "wait 0.1");
		Assert.Contains("[StartPage(Clone)] name: Farm Player | score: " + PlayerPrefs.GetInt("TOPPOINT"), p.Show());
		p.Do("pick ann bob", "press invite", "wait 0.1");
		Assert.Contains("[Invite(Clone)] invited: 2/50", p.Show());
		p.Do("press Invite(Clone) Close", "pick cy dan eve", "press invite", "wait 3");
		// Five friends invited in total move the tokens from 22 to 25, the same as in the invite
		// dialog test.
		Assert.Equal(25 + _manager.TokenGet, _data_editor.token);
		p.NoErrors();
	}

	[Fact]
	public void DeadPageAsksForThePublishPermissionUntilYesSignsInAgainWithIt()
	{
		Play p = Lose(0, Remote99, true);
		p.Do("press RebornPage(Clone) _OnDes", "wait 1");
		Assert.Contains("_uitext: Let the game post your scores?", p.Show());
		p.Do("press yes", "wait 0.1");
		string log = p.Log.ToString();
		Assert.Contains("FB.Login scope=public_profile,user_friends,publish_actions", log);
		// Splitting the log on the phrase and subtracting one counts the permission queries: one
		// at sign-in and one after yes.
		Assert.Equal(2, log.Split("FB.API GET /me/permissions").Length - 1);
		Assert.True(FB.IsLoggedIn);
		Assert.DoesNotContain("post your scores", p.Show());
		p.NoErrors();
	}

	[Fact]
	public void InviteDialogCountsOnlyNewFriendsAndACancelAddsNothing()
	{
		Play p = Play.Boot();
		// Friend 5 is picked twice, but the second invite must leave the count at five.
		p.Do("press facebook", "wait 0.1", "pick 1 2 3 4 5", "press invite", "wait 2", "press Invite(Clone) Close", "pick 5", "press invite", "wait 2");
		Assert.Contains("invited: 5/50", p.Show());
		// An invite with nothing picked is the cancel case, and it must change neither the count
		// nor the tokens.
		p.Do("press Invite(Clone) Close", "press invite", "wait 2");
		Assert.Contains("invited: 5/50", p.Show());
		Assert.Equal("1,2,3,4,5,", Invite.GetInvite_str());
		Assert.Equal(25, _data_editor.token);
		p.NoErrors();
	}

	[Fact]
	public void SignInIsKeptOnTheNextRunUntilLogoutWhichHidesTheLogoutButton()
	{
		Play p = Play.Boot();
		p.Do("press facebook", "wait 0.1");
		// Restart begins a new run with the saved prefs, so the sign-in has to survive from
		// fblogin.
		p.Restart();
		Assert.True(FB.IsLoggedIn);
		Assert.True(GameObject.Find("invite").GetComponent<UIButton>().isEnabled);
		p.Do("swipe 5 0 -5 0", "press logout", "wait 8");
		Assert.False(FB.IsLoggedIn);
		Assert.Equal(0, PlayerPrefs.GetInt("fblogin"));
		p.Do("swipe 5 0 -5 0");
		Assert.Contains("title: Settings", p.Show());
		Assert.Null(GameObject.Find("logout"));
		Assert.False(GameObject.Find("invite").GetComponent<UIButton>().isEnabled);
		p.NoErrors();
	}

	[Fact]
	public void SpecialOfferVideoLetsTheRoundGoOnAndARecordAsksForAReview()
	{
		Play p = Lose(1);
		p.Do("press RebornPage(Clone) _OnAccept", "wait 0.1");
		Assert.Contains("_uiLabelHead: Thank you", p.Show());
		p.Do("press RebornPage(Clone) _OnGetFinish");
		Assert.True(_manager.playing);
		// The accepted video restores play with two lives.
		Assert.Equal(2, _manager.Live);
		p.Do("wait 30");
		// Thirty more seconds pass without the reborn page showing again in the same round.
		Assert.DoesNotContain("RebornPage", p.Show());
		p.Do("wait 6", "press close", "press home");
		Assert.Contains("[ReviewPage(Clone)] head: Enjoying the game? | data: Please take a moment to rate us", p.Show());
		p.Do("press ReviewPage(Clone) _OnDesReview");
		Assert.Equal(2, PlayerPrefs.GetInt("review"));
		p.Do("press _manager Btm_onHome");
		Assert.Contains("[StartPage(Clone)]", p.Show());
		p.NoErrors();
	}

	[Fact]
	public void RemindersFollowTheNotificationDaySettingAndPushSendsItsToken()
	{
		Play p = Play.Boot(Remote);
		var reminders = AndroidNotificationManager.instance.scheduled;
		Assert.Equal(30, reminders.Count);
		// NotificationManager_Day is 0.5 in Remote, which is 43200 seconds. The 30 reminders fall
		// at 43200·i, from 43200 up to 1296000.
		Assert.Equal(Enumerable.Range(1, 30).Select(i => 43200 * i), reminders.Select(r => r.seconds));
		Assert.Equal("local-token-farmdefence", RequestTokenAPIRequest.LastToken);
		p.NoErrors();
	}

	[Fact]
	public void PluginTestSceneShowsEachButtonsResult()
	{
		NewStore();
		Play p = Play.Boot();
		p.Do("level 2", "wait 0.1");
		Assert.Contains("TestAds: LoadStoreSuccessCallback", p.Show());
		Assert.Contains("[gui] Show Chartboost |", p.Show());
		p.Do("gui Show Admob");
		// After the press, the phrase must appear exactly twice in the whole log.
		Assert.Equal(2, p.Log.ToString().Split("AdMob banner shown").Length - 1);
		p.Do("gui Show Vungle Or Chartboost", "wait 0.1");
		Assert.Contains("TestAds: didComplete : Vungle", p.Show());
		p.Do("gui Facebook Login", "wait 0.1");
		Assert.Contains("TestAds: didLogin", p.Show());
		p.Do("gui Facebook Share", "wait 0.1");
		Assert.Contains("TestAds: didShare", p.Show());
		p.Do("gui RateUs", "wait 0.1");
		Assert.Contains("TestAds: didRate", p.Show());
		p.NoErrors();
	}

	[Fact]
	public void APointDrawsABoosterAndOnceAllAreCappedFiveTokens()
	{
		Play p = Play.Boot();
		// Two up points allow two draws. The second and third draw presses below share these
		// points.
		PlayerPrefs.SetInt("booster_uppoint", 2);
		p.Do("press boosters", "wait 1", "key F", "wait 3", "press draw", "wait 6");
		// The first draw spends a point and gives one booster at level 1, with no tokens added to
		// the 12.
		Assert.Equal((0, 12), (Booster.Exp(), _data_editor.token));
		BoosterType won = Assert.Single(Booster.get_BoosterList());
		Assert.Equal(1, Booster.get_lvbooster(won));
		Assert.Contains("name: " + Booster.GetData(won)._Name, p.Show());
		// Every one of the 18 booster types is raised to the maximum, so the next draw pays 5
		// tokens instead (12 to 17). The third draw finds no points left and pays nothing.
		for (int i = 0; i < 18; i++) PlayerPrefs.SetInt(((BoosterType)i).ToString(), Booster.maxlv_bosster);
		p.Do("press draw", "wait 6");
		Assert.Equal(17, _data_editor.token);
		p.Do("press draw", "wait 6");
		Assert.Equal(17, _data_editor.token);
		p.NoErrors();
	}

	[Fact]
	public void BonusIsOfferedUntilSeenThenAfterItsHours()
	{
		Play.Blank();
		_DeadPage dead = new GameObject("dead").AddComponent<_DeadPage>();
		// With no datekeep saved, the bonus is offered. A datekeep one minute ahead blocks it, and
		// one minute past offers it again.
		Assert.True(dead._ShowcaseBonus());
		PlayerPrefs.SetString("datekeep", System.DateTime.Now.AddMinutes(1).ToString());
		Assert.False(dead._ShowcaseBonus());
		PlayerPrefs.SetString("datekeep", System.DateTime.Now.AddMinutes(-1).ToString());
		Assert.True(dead._ShowcaseBonus());
	}

	[Fact]
	public void SoundSwitchesAreSavedMuteTheMusicAndSilenceEffects()
	{
		Play p = Play.Boot();
		Assert.Contains("music on", p.Show());
		p.Do("swipe 5 0 -5 0", "press music", "press sound");
		// A value of 1 means switched off, so both music and sound are muted here.
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("bgm"), PlayerPrefs.GetInt("sfx")));
		Assert.Contains("music muted", p.Show());
		Assert.Same(Sound_.sound.imageOff, Sound_.sound.btmBgm_.mainTexture);
		// The effect source is stopped first, so a press on the credits button can only prove
		// silence if no sound starts.
		Sound_.sound.sfxSource.Stop();
		p.Do("press Setting(Clone) _OnCre");
		Assert.False(Sound_.sound.sfxSource.isPlaying);
		p.Do("press Credit(Clone) Close", "swipe 5 0 -5 0", "press music", "press sound");
		// Switching both back on unmutes the music and lets the press that follows play an effect.
		Assert.False(Sound_.sound.bgmSource.mute);
		Assert.True(Sound_.sound.sfxSource.isPlaying);
		p.NoErrors();
	}
}
