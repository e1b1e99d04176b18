/*
 * Builds the start, dead, reborn and in-round pages, and gives Menus its Page helper. Page<T> is
 * the shared pattern: an object with the page component plus a _PageInitz whose eventInitz calls
 * the named init method. Host.Page treats any object with _PageInitz as a page when it prints the
 * screen. Build fills four OpenPage_ fields and must run before Menus.Build, which reads
 * op.StartPage.
 */
using UnityEngine;
using static Build;

/// <summary>
/// The page prefabs that OpenPage_ opens, each with the _PageInitz that runs its init.
/// </summary>
public static class Pages
{
	public static T Page<T>(string name, string init, out GameObject go) where T : MonoBehaviour
	{
		go = Obj(name);
		// The page component is added before _PageInitz because the delegate is bound to it.
		T page = Add<T>(go);
		Add<_PageInitz>(go).eventInitz = Call(page, init);
		return page;
	}

	/// <summary>
	/// A label whose number counts up, as the dead page's score lines do.
	/// </summary>
	static UILabel RunLabel(GameObject page, string name)
	{
		// The six dead-page score lines use this; each gets a counting component and a disabled
		// TweenColor on the label's own object.
		UILabel l = Child<UILabel>(page, name);
		Add<labeltext_runNumber_>(l.gameObject);
		Add<TweenColor>(l.gameObject).enabled = false;
		return l;
	}

	public static void Build(OpenPage_ op, _manager mg)
	{
		op.StartPage = StartPage();
		op.DeadPage = DeadPage();
		op.RebornPage = RebornPage();
		op.GamePlay = GamePlay(mg);
	}

	static GameObject StartPage()
	{
		_StartPage p = Page<_StartPage>("StartPage", "init", out GameObject go);
		p.FriendsBoard_ = Child<_FriendsBoard>(go, "friends");
		GameObject bar = Obj("FriendBar");
		objBar_ o = Add<objBar_>(bar);
		o._uiName = Child<UILabel>(bar, "name");
		o._uiPoint = Child<UILabel>(bar, "score");
		p.FriendsBoard_.prefabs_objbar = Prefab(bar);
		p._InviteBtm = Child<UITexture>(go, "invite");
		// The invite picture is a texture, not a Button child, so it is made clickable by adding a
		// UIButton whose onClick calls _Invite.
		Add<UIButton>(p._InviteBtm.gameObject).onClick.Add(Call(p, "_Invite"));
		p._uibtm_start = Button(go, "play", p, "_OnPlay");
		p._uibtm_shop = Button(go, "shop", p, "_OnShop");
		p._uibtm_menu = Button(go, "upgrade", p, "_OnMenu");
		Button(go, "boosters", p, "OpenBooster");
		p._uibtm_FACEBOOKLOGIN = Button(go, "facebook", p, "_OnFacebookLogin");
		p._uilabelBestPoint = Child<UILabel>(go, "best");
		p._SheepTalkAnim = Child<Animation>(go, "sheep");
		// The sheep's SpriteRenderer sits on the Animation's object; Host.Labels prints that
		// sprite's name only while the animation plays.
		p._SheepTalk = Add<SpriteRenderer>(p._SheepTalkAnim.gameObject);
		swipe_input swipe = Add<swipe_input>(go);
		// Only left-right swipes count, with a minimum horizontal distance of 4 screen units,
		// which are world units in the console host; only the left swipe is wired, to Swipe.
		swipe._FocusDirSwipe = FocusDirSwipe.Left_Right;
		swipe.minSwipeDistX = 4;
		swipe.onSwipLeft = Call(p, "Swipe");
		return Prefab(go);
	}

	static GameObject DeadPage()
	{
		_DeadPage p = Page<_DeadPage>("DeadPage", "init", out GameObject go);
		p._uiLabelPoint = RunLabel(go, "point");
		p._uiLabelBesePoint = RunLabel(go, "best");
		p._uiLabelCoint = RunLabel(go, "coins");
		p._uiLabelToken = RunLabel(go, "tokens");
		p._uiLabelkillAll = RunLabel(go, "kills");
		p._uiLabelkillBoss = RunLabel(go, "bosses");
		p._uibtm_replay = Button(go, "replay", p, "_OnReplay");
		p._uibtm_home = Button(go, "home", p, "_OnHome");
		// Replay and home keep disabled TweenPosition components, added after the buttons exist.
		Add<TweenPosition>(p._uibtm_replay.gameObject).enabled = false;
		Add<TweenPosition>(p._uibtm_home.gameObject).enabled = false;
		p._uibtm_tw = Button(go, "twitter", p, "_OnTw");
		p._uibtm_fb = Button(go, "facebook", p, "_OnFb");
		p._uibtm_more = Button(go, "more", p, "_OnMore");
		p._uibtm_bonus = Button(go, "bonus", p, "_OnBonus");
		// The post dialog is its own Confirm prefab, named ConfirmPost, and is stored on the page
		// rather than on OpenPage_.
		p.pageFb = Scenes.Confirm("ConfirmPost");
		p.pageFb.GetComponent<_Confirm>()._uitext.text = "Let the game post your scores?";
		return Prefab(go);
	}

	static GameObject RebornPage()
	{
		_SpecialAds p = Page<_SpecialAds>("RebornPage", "init", out GameObject go);
		p._uibtm_acceptSpecialAds = Button(go, "accept", p, "_OnAccept");
		p._uibtm_desSpecialAds = Button(go, "decline", p, "_OnDes");
		p._uibtm_getfinishSpecialAds = Button(go, "goon", p, "_OnGetFinish");
		return Prefab(go);
	}

	/// <summary>
	/// The round's page: the pause button and the quick item.
	/// </summary>
	static GameObject GamePlay(_manager mg)
	{
		// Built without Page<T>: _PageInitz calls ShowStatus on mg.ui, so mg.ui must be set first,
		// and Scenes.Game does that before it calls Build.
		GameObject go = Obj("GamePlay");
		Add<_PageInitz>(go).eventInitz = Call(mg.ui, "ShowStatus");
		// The pause handler lives on the btm_click component that Scenes.Game adds to the manager
		// object.
		Button(go, "pause", mg.GetComponent<btm_click>(), "Btm_onPause");
		Button(go, "quick", mg.ui, "OnQuickitem");
		return Prefab(go);
	}
}
