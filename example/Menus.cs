/*
 * Builds the game scene's menu pages as prefabs and hands them to OpenPage_, plus the plugin test
 * screen that scene 2 shows. Build is the entry point: it sets store and sender values, gives the
 * start page its sheep lines, then fills one OpenPage_ field per page from a builder. Each builder
 * makes a page through Pages.Page, points the page component's fields at child labels and buttons
 * wired to handler names, builds any row prefab the page keeps, and returns the page as a prefab.
 * It reads op.StartPage and Round.Posts, and Scenes.Game runs Pages.Build and Round.Build before
 * it.
 */
using UnityEngine;
using static Build;

/// <summary>
/// The menus: upgrades and posts, boosters, settings, tutorial, shop, invite, review and credits;
/// and scene 2, the plugin test screen.
/// </summary>
public static class Menus
{
	public static void Build(GameObject root, OpenPage_ op, _manager mg)
	{
		mg.GetComponent<btm_click>().moreUrl = "market://search?q=pub:Farm+Defence";
		FenroRoSettings.instance.BundleID = "com.example.farmdefence";
		FenroRoSettings.instance.SenderId = "farmdefence";
		Add<FB_instan>(mg.gameObject);
		// The three sprites are bare objects named with the lines themselves; Host.Labels prints a
		// sprite's name while the start page's sheep animation plays, so these names are what the
		// console host shows.
		op.StartPage.GetComponent<_StartPage>()._SheepTalkSprite = new[] { Art<Sprite>("Baa! Here they come!"),
			Art<Sprite>("Keep them off my grass!"), Art<Sprite>("Swipe left for settings.") };
		op.MenuPage = UpgradePage(mg.changePost);
		op._BoosterPage = BoosterPage();
		op.Setting = Setting();
		op.TechPage = TechPage();
		op.ShopPage = ShopPage();
		op.Invite = InvitePage();
		op.ReviewPage = ReviewPage();
		op.Credit = CreditPage();
		// Tutorials registers its steps under this same tutorial/ prefix, so it is called only
		// when nothing is found there.
		if (Resources.LoadAll("tutorial/", typeof(GameObject)).Length == 0) Tutorials();
	}

	static T Page<T>(string name, string init) where T : MonoBehaviour
	{
		// The page's GameObject is dropped here; callers reach it through the returned component's
		// gameObject.
		return Pages.Page<T>(name, init, out GameObject _);
	}

	static T Art<T>(string name) where T : Object, new()
	{
		// Makes an empty asset of type T whose only content is its name; the new() constraint is
		// what lets a Sprite or Texture be built this way.
		return new T { name = name };
	}

	static UILabel Label(GameObject parent, string name, string text = "")
	{
		// The default text is empty, which Host.Labels skips, so a label made here shows in Show
		// output only once it is given text.
		UILabel l = Child<UILabel>(parent, name);
		l.text = text;
		return l;
	}

	/// <summary>
	/// The upgrade page with one bar a tower, and the bar shown while towers are moved between
	/// the round's posts.
	/// </summary>
	static GameObject UpgradePage(ChangePostTower posts)
	{
		_UpgradePage p = Page<_UpgradePage>("MenuPage", "initz");
		GameObject go = p.gameObject;
		p.Table = Child<UITable>(go, "towers");
		Button(go, "posts", p, "InitChangePost");
		Button(go, "close", p, "close");

		GameObject bar = Obj("UpgradeBar");
		UpgradeObj u = Add<UpgradeObj>(bar);
		Add<TowerRowName>(bar);
		u.text_name = Label(bar, "name");
		u.text_coin = Label(bar, "cost");
		u.text_DesData = Label(bar, "about");
		u.text_DesNow = Label(bar, "now");
		u.text_DesNext = Label(bar, "next");
		u.utm_up = Button(bar, "up", u, "Upgrade");
		Add<UITexture>(u.utm_up.gameObject);
		// One level image per tower level: with a MaxLvTower of 5 the children are lv0 to lv4,
		// held in ui_imageLv[0..4].
		u.ui_imageLv = new UITexture[_data_editor.MaxLvTower];
		for (int i = 0; i < _data_editor.MaxLvTower; i++) u.ui_imageLv[i] = Child<UITexture>(bar, "lv" + i);
		u.ui_zoom = Child<UITexture>(bar, "zoom");
		// Tweens are added disabled so they do not start when the prefab is made; the zoom image
		// also gets a UIButton so a click calls _Onzoom on the bar.
		Add<TweenScale>(u.ui_zoom.gameObject).enabled = false;
		Add<UIButton>(u.ui_zoom.gameObject).onClick.Add(Call(u, "_Onzoom"));
		p.prefabs_bar = Prefab(bar);

		// The move bar is a _Confirm with only a cancel button, done; its prefab and the round's
		// post list are kept on the ChangePostTower passed in, not on the page.
		GameObject move = Obj("ChangePost");
		_Confirm c = Add<_Confirm>(move);
		c._uitext = Label(move, "hint", "Tap a tower, then the post to move it to");
		c._uibtmcancle = Button(move, "done", c, "onDes");
		c.EV_des = Call(posts, "CloseChangePost");
		posts._prefabs = Prefab(move);
		posts._basepostList = Round.Posts;
		return Prefab(go);
	}

	static GameObject BoosterPage()
	{
		BoosterPage p = Page<BoosterPage>("BoosterPage", "initz");
		GameObject go = p.gameObject;
		p.ccPage = new[] { Color.white, Color.grey };
		p._Count = Label(go, "exp");
		p._Point = Label(go, "points");
		p._Present_Frest = Label(go, "empty", "No boosters yet").gameObject;
		p._close = Button(go, "close", p, "Close");
		p._btmNewbooster = Button(go, "draw", p, "GetBoosterBtm");
		p._isPlayLip = Child<UIPlayTween>(go, "lip");
		Add<TweenPosition>(p._isPlayLip.gameObject).enabled = false;
		p._grid = Child<UIGrid>(go, "boosters");
		// The draw board and the mission board are plain children of the page; only MissionPass
		// and BoosterBar become prefabs that the page keeps.
		p._Booster_Board = Obj("draw_board", go.transform);
		p._Booster_Name = Label(p._Booster_Board, "drawn");
		p._Booster_Image = Child<UITexture>(p._Booster_Board, "image");
		p._Present_getFirstBooster = Label(go, "hint", "Tap draw for your first booster!").gameObject;
		// The first-booster hint starts hidden, while the empty-list label above it starts shown.
		p._Present_getFirstBooster.SetActive(false);
		p._Mission_Board = Obj("missions", go.transform);
		p._Mission_CountGroup = Obj("count", p._Mission_Board.transform);
		p._Mission_uiLabelCount = Label(p._Mission_CountGroup, "tokens");
		p._Mission_gridMissionPass = Child<UIGrid>(p._Mission_Board, "passes");
		GameObject pass = Obj("MissionPass");
		Add<UITexture>(pass);
		p._Mission_Pass_prefabs = Prefab(pass);

		GameObject bar = Obj("BoosterBar");
		BoosterObj b = Add<BoosterObj>(bar);
		b._Name = Label(bar, "name");
		b._InsData = Label(bar, "value");
		Add<TweenColor>(b._InsData.gameObject).enabled = false;
		p._prefabBar = Prefab(bar);
		return Prefab(go);
	}

	/// <summary>
	/// Settings, opened over the start page by a swipe.
	/// </summary>
	static GameObject Setting()
	{
		_SettingPage p = Page<_SettingPage>("Setting", "Initz");
		GameObject go = p.gameObject;
		Label(go, "title", "Settings");
		p._uibtm_bgm = Button(go, "music", p, "_OnBgm");
		Add<UITexture>(p._uibtm_bgm.gameObject);
		p._uibtm_sfx = Button(go, "sound", p, "_OnSfx");
		Add<UITexture>(p._uibtm_sfx.gameObject);
		p._logout = Button(go, "logout", p, "_Logout").gameObject;
		// Logout starts hidden, and only its GameObject is kept, not the button.
		p._logout.SetActive(false);
		Button(go, "close", p, "_Close");
		Button(go, "more", p, "_OnMore");
		Button(go, "tutorial", p, "_OnTutorial");
		Button(go, "rate", p, "_onRateUs");
		Button(go, "shop", p, "_OnShop");
		Button(go, "credits", p, "_OnCre");
		return Prefab(go);
	}

	/// <summary>
	/// Tips, and the interactive tutorial that Tutorial_Mg runs once switched on.
	/// </summary>
	static GameObject TechPage()
	{
		_TutorialPage p = Page<_TutorialPage>("TechPage", "init");
		GameObject go = p.gameObject;
		p._Tutorial = Obj("tips", go.transform);
		p._uiImage_ = Child<UITexture>(p._Tutorial, "tip");
		p._TipImages = new[] { Art<Texture>("tip_shoot"), Art<Texture>("tip_guns"), Art<Texture>("tip_towers"), Art<Texture>("tip_missions") };
		p._uibtm_next = Button(p._Tutorial, "next", p, "NextTutorial");
		p._uibtm_close = Button(p._Tutorial, "close", p, "CloseTutorial");
		p._interactive = Obj("interactive", go.transform);
		Add<Tutorial_Mg>(p._interactive);
		// The interactive part starts inactive, and Host.Page skips inactive objects, so nothing
		// under it shows in Show until it is switched on.
		p._interactive.SetActive(false);
		return Prefab(go);
	}

	/// <summary>
	/// The interactive tutorial's steps (texts from tutorial_list): the first has the player press
	/// Play with the other start buttons hidden, the others wait for Next.
	/// </summary>
	static void Tutorials()
	{
		// Five steps, Tutorial_Active_0 to Tutorial_Active_4. Only step 0 differs: it shows an
		// arrow, focuses play and lists shop and upgrade, the names of the start page's other
		// buttons in Pages.StartPage. Later steps get an empty array rather than null, and no
		// focus name.
		for (int i = 0; i < 5; i++)
		{
			GameObject go = Obj("Tutorial_Active_" + i);
			Tutorial_obj t = Add<Tutorial_obj>(go);
			t._Head = Label(go, "head");
			t._Data = Label(go, "data");
			t._Next = Button(go, "next", t, "Next");
			t._Focus = Button(go, "focus", t, "Focus");
			t._timeWaitme = 0.5f;
			t.isShowDirlog = true;
			t.isArrow = i == 0;
			t.isNext = i > 0;
			t._FocusBtmName = i == 0 ? "play" : null;
			t.fixEnbleName = i == 0 ? new[] { "shop", "upgrade" } : new string[0];
			// Each step is registered under tutorial/ plus its name, the prefix that Build checks
			// before calling this.
			Engine.RegisterResource("tutorial/" + go.name, Prefab(go));
		}
	}

	/// <summary>
	/// The in-app shop: a row a store product; bought tokens go through ExtranalShop_Callback.
	/// </summary>
	static GameObject ShopPage()
	{
		_ShopPage p = Page<_ShopPage>("ShopPage", "Init");
		GameObject go = p.gameObject;
		p.grid = Child<UIGrid>(go, "products");
		Button(go, "close", p, "Close");
		// The callback sits on the page object and points back to the page; the page's two
		// EventDelegates call into it for coins and for all characters.
		ExtranalShop_Callback cb = Add<ExtranalShop_Callback>(go);
		cb.shoppage = p;
		p._GetCoin = Call(cb, "getcoin");
		p._GetAllCharacter = Call(cb, "getCharAll");

		GameObject row = Obj("Product");
		ShopSelector s = Add<ShopSelector>(row);
		s._uibtm = Button(row, "buy", s, "_Onbuy");
		s._uiCost = Label(row, "price");
		s._uidata = Label(row, "about");
		p._ShopselectorPerFabs = Prefab(row);
		return Prefab(go);
	}

	static GameObject InvitePage()
	{
		_InvitePage p = Page<_InvitePage>("Invite", "intz");
		GameObject go = p.gameObject;
		p._count = Label(go, "invited");
		p._grid = Child<UIGrid>(go, "rewards");
		p._closebtm = Button(go, "close", p, "Close");

		GameObject bar = Obj("InviteReward");
		_InviteObj o = Add<_InviteObj>(bar);
		o._data = Label(bar, "reward");
		o._mark = Child<UITexture>(bar, "got");
		// The got mark's TweenScale is kept on _tw and left disabled.
		o._tw = Add<TweenScale>(o._mark.gameObject);
		o._tw.enabled = false;
		p.prefabbar = Prefab(bar);
		return Prefab(go);
	}

	static GameObject ReviewPage()
	{
		_ReviewPage p = Page<_ReviewPage>("ReviewPage", "init");
		GameObject go = p.gameObject;
		p._uiLabelHead = Label(go, "head");
		p._uiLabelData = Label(go, "data");
		p._uibtm_acceptReview = Button(go, "rate", p, "_OnAcceptReview");
		p._uibtm_desReview = Button(go, "no", p, "_OnDesReview");
		return Prefab(go);
	}

	static GameObject CreditPage()
	{
		_CreditPage p = Page<_CreditPage>("Credit", "init");
		GameObject go = p.gameObject;
		p._uitext = Label(go, "credits");
		p.dir = new Vector3(0, 20, 0);
		Button(go, "close", p, "Close");
		return Prefab(go);
	}

	/// <summary>
	/// Scene 2: the plugin test screen, its buttons drawn by OnGUI.
	/// </summary>
	public static void TestAds()
	{
		// The test screen is a bare root with no Fill. Host.Page treats a TestAds object as a
		// page, and its TextMesh is the text that Host.Labels prints.
		GameObject go = Obj("TestAds");
		Add<TestAds>(go).textMesh = Add<TextMesh>(go);
		go.SetActive(true);
	}
}
