/*
 * Registers the scene builders and builds the boot and game scenes in code. Each builder makes a
 * root, adds and wires components, runs Fill on the root and only then activates it. Boot's
 * _initstart is given level 1 as its target, and its data reader is pointed at RemotePath. Game
 * puts the manager's components on one object, then builds the play field, the bird, shot and
 * pickup prefabs, the HUD and the page holder, and hands the page holder to Pages, Round and Menus
 * in that order.
 */
using System;
using System.IO;
using UnityEngine;
using static Build;

/// <summary>
/// The scenes that the scene files would hold, built in code: 0 the boot, 1 the game.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The remote data file (wave|mission|config); the setting GAME_REMOTE points elsewhere.
	/// </summary>
	public static string RemotePath = Environment.GetEnvironmentVariable("GAME_REMOTE")
		?? Path.Combine(AppContext.BaseDirectory, "remote.txt");

	public static void Register()
	{
		// These are the numbers that Host's level command loads.
		Engine.RegisterScene(0, Boot);
		Engine.RegisterScene(1, Game);
		Engine.RegisterScene(2, Menus.TestAds);
	}

	static void Boot()
	{
		GameObject root = Obj("_initstart");
		_initstart init = Add<_initstart>(root);
		init.playInfoVdo = true;
		init.screentype = ScreenOrientation.Portrait;
		init.Vdolifetime = 1;
		init.isShowClickConfirm = true;
		init.isShowClickConfirmAuto = true;
		// Boot's target is scene 1, the Game builder.
		init._gotoLevelIndex = 1;
		init.loadingsc_obj = Child<UIPanel>(root, "loading").gameObject;
		// The loading panel and its mark both start hidden.
		init.loadingsc_obj.SetActive(false);
		init.loadingsc_mark = Obj("loading_mark", init.loadingsc_obj.transform);
		init.loadingsc_mark.SetActive(false);
		ReadDropBoxData_ data = Add<ReadDropBoxData_>(root);
		data._isUse = true;
		// RemotePath is read once, when this class is first used.
		data.Path = RemotePath;
		data._loadfinish = Obj("loadfinish", root.transform);
		data._loadfinish.SetActive(false);
		// Fill runs before activation, on a root whose fields are all assigned.
		Fill(root);
		root.SetActive(true);
	}

	static void Game()
	{
		GameObject root = Obj("Game");
		GameObject mgo = Obj("_manager", root.transform);
		// All manager parts sit on one object, so GetComponent<btm_click>() on the manager, used
		// by Pages and Menus, finds the one added below.
		_manager mg = Add<_manager>(mgo);
		mg.gen = Add<_gen>(mgo);
		mg.objlist = Add<_objlist>(mgo);
		mg.tower = Add<_towermanager>(mgo);
		mg.shoot = Add<_shooting>(mgo);
		// wanponnow starts at Magnum, which Show prints as the gun.
		mg.shoot.wanponnow = weapontype.Magnum;
		mg.ray = Add<Raycast2D_MonitorClick_>(mgo);
		mg.changePost = Add<ChangePostTower>(mgo);
		mg.mission = Add<mission_>(mgo);
		mg.mission._OnFisnishMission = Call(mg, "FinishMission");
		Add<btm_click>(mgo);
		_AsdFuntion ads = Add<_AsdFuntion>(mgo);
		// The three ad events get empty delegates rather than null.
		ads.AdsComplete = new EventDelegate();
		ads.AdsFailToLoad = new EventDelegate();
		ads.AdsClose = new EventDelegate();
		Sound_ sound = Add<Sound_>(mgo);
		sound._list = Add<SoundList_>(mgo);
		sound.bgmSource = Child<AudioSource>(mgo, "bgm");
		sound.bgmSource.clip = new AudioClip { name = "music" };
		sound.bgmSource.loop = true;
		// The music starts here and loops, so Show reports it as on unless muted.
		sound.bgmSource.Play();
		sound.sfxSource = Child<AudioSource>(mgo, "sfx");
		mg.ray.mover = Obj("pointer", root.transform);

		// The field: a play area for taps, the ground the birds land on and the home they run to.
		GameObject play = Obj("field", root.transform);
		play.layer = LayerMask.NameToLayer("play");
		// Sizes share one frame: the field is 12 wide and 20 tall, and walls 1 wide at x = ±6.5
		// reach in to ±6, half the field's width.
		Box(play, 12, 20);
		GameObject ground = Obj("ground", root.transform, 0, -4);
		ground.tag = "ground";
		Box(ground, 12, 0.5f);
		Contact(ground, Add<Ground>(ground), "hit");
		Add<Ground>(ground).c2d = ground.GetComponent<CollisionCheck2D_>();
		GameObject home = Obj("farmhouse", root.transform, 0, -3.5f);
		// The tags ground, Home and swip mark these objects; both walls carry swip.
		home.tag = "Home";
		Box(home, 1.5f, 1);
		foreach (float x in new[] { -6.5f, 6.5f })
		{
			GameObject wall = Obj("wall", root.transform, x, 0);
			wall.tag = "swip";
			Box(wall, 1, 20);
		}
		// Birds are grouped under GroupChicken, and Host.Birds lists its children.
		mg.gen.GroupChicken = Obj("GroupChicken", root.transform).transform;

		// Birds must come before Shots, whose reflection pass fills only fields still null, so the
		// chick prefabs set here are kept.
		Birds(mg.gen, mg.objlist);
		Shots(mg.objlist);
		mg.prefabs_Coin = Pickup("Coin");
		mg.prefabs_Token = Pickup("Token");
		mg.prefabs_Freeze = Sweep("Freeze");
		mg.prefabs_Clear = Sweep("boom");
		mg.prefabs_FirstTime = FirstTime();

		GameObject hud = Obj("HUD", root.transform);
		mg.ui = Add<_ui>(hud);
		mg.ui._ItemGod_anim = Child<Animation>(hud, "itemgod");
		mg.ui._ItemGod_anim.gameObject.SetActive(false);
		mg.ui._itembar = Obj("itembar", hud.transform);
		mg.ui._itembar.SetActive(false);
		mg.ui.prefabs_Message = Message();
		mg.ui.prefabs_bonuspage = BonusPage();
		mg._fade = Obj("fade", hud.transform);

		GameObject uiroot = Obj("UIRoot", root.transform);
		OpenPage_ op = Add<OpenPage_>(uiroot);
		op._readTextData = true;
		op.Parnal100Top = Obj("top", root.transform).transform;
		op.Mark = Obj("mark", root.transform);
		op.MarkNotClickAll = Obj("notclick", root.transform);
		op.MarkNotClickAll.SetActive(false);
		op.Confirm = Confirm();
		op.PassMark = Pass();
		// Order matters: Menus.Build reads op.StartPage from Pages.Build, and the pages read mg.ui
		// and btm_click, set above.
		Pages.Build(op, mg);
		Round.Build(root, op, mg);
		Menus.Build(root, op, mg);

		// Fill and activation come last, after every builder has run.
		Fill(root);
		root.SetActive(true);
	}

	static GameObject Bird(string name, ChickenType type, float speed, int live)
	{
		GameObject go = Obj(name);
		go.tag = "chicken";
		// Each bird has a radius 0.5 circle and two muzzle points one unit to each side.
		Circle(go, 0.5f);
		_chicken c = Add<_chicken>(go);
		c._chickentype = type;
		c.Drop_speed = speed;
		c.live = live;
		c.Anim = Add<Animator>(go);
		c._transCg = Obj("body", go.transform).transform;
		c.spr = new[] { Child<SpriteRenderer>(go, "spr0"), Child<SpriteRenderer>(go, "spr1") };
		Add<Animation>(c.spr[1].gameObject);
		c.spr[1].gameObject.SetActive(false);
		c._objDef = Obj("def", go.transform);
		c._objBoom = Obj("boom", go.transform);
		// The def and boom children are active only on the plain chicken; every other type keeps
		// them inactive.
		c._objDef.SetActive(type == ChickenType.DefNullChicken);
		c._objBoom.SetActive(type == ChickenType.DefNullChicken);
		c.TargetShoot = new[] { Obj("muzzleL", go.transform, -1, 0).transform, Obj("muzzleR", go.transform, 1, 0).transform };
		c.c2d = Contact(go, c, "hit");
		Add<TweenPosition>(go).enabled = false;
		// Only the two chick types get a Rigidbody2D, and it is kinematic, so physics does not
		// move them.
		if (type == ChickenType.Hen_mini || type == ChickenType.Tur_mini) Add<Rigidbody2D>(go).isKinematic = true;
		return Prefab(go);
	}

	static void Birds(_gen gen, _objlist list)
	{
		// Speed and lives per type: for example the boss has speed 0.5 and 10 lives, against 1.5
		// and 1 for the plain chicken.
		gen.prefabs_Chicken = Bird("Chicken", ChickenType.DefNullChicken, 1.5f, 1);
		gen.prefabs_Boss = Bird("Boss", ChickenType.BossChicken, 0.5f, 10);
		gen.prefabs_Seagull = Bird("Seagull", ChickenType.Seagull, 1.5f, 1);
		gen.prefabs_Owl = Bird("Owl", ChickenType.Owl, 1.2f, 2);
		gen.prefabs_Hen = Bird("Hen", ChickenType.Hen, 1.2f, 2);
		gen.prefabs_Tur = Bird("Turkey", ChickenType.Tur, 1, 3);
		gen.prefabs_Crow = Bird("Crow", ChickenType.Crow, 1.5f, 1);
		list.prefabs_Hen_mini = Bird("Hen_mini", ChickenType.Hen_mini, 1.5f, 1);
		list.prefabs_Tur_mini = Bird("Tur_mini", ChickenType.Tur_mini, 1.5f, 1);
	}

	/// <summary>
	/// A shot; one that hits nothing is over when its short flash ends.
	/// </summary>
	static GameObject Shot(string name, bullettype type, bool hero, float r, float life)
	{
		GameObject go = Obj(name);
		go.tag = "bullet";
		Circle(go, r);
		_bullet b = Add<_bullet>(go);
		b.bullet = type;
		b.isbyHero = hero;
		// is1Hit and is1HitMeDestory start true, and destimeOnDes is 0.05, one Host.Step.
		b.is1Hit = true;
		b.is1HitMeDestory = true;
		b.destimeOnDes = 0.05f;
		// With life 0, as the dagger has, no TweenScale is added and no Des call is scheduled
		// here.
		if (life > 0)
		{
			TweenScale flash = Add<TweenScale>(go);
			flash.duration = life;
			flash.onFinished.Add(Call(b, "Des"));
		}
		return Prefab(go);
	}

	static void Shots(_objlist list)
	{
		list.prefabs_BulletNormal = Shot("BulletNormal", bullettype.minigun, true, 0.3f, 0.1f);
		list.prefabs_BulletM16 = Shot("BulletM16", bullettype.minigun, true, 0.2f, 0.1f);
		list.prefabs_BulletBoom = Shot("BulletBoom", bullettype.missile, true, 1.5f, 0.1f);
		// The dagger has no flash, moves at speed 6, keeps going after a hit and turns a full 360
		// degrees on z.
		GameObject dagger = Shot("BulletDegger", bullettype.Dagger, true, 0.4f, 0);
		dagger.GetComponent<_bullet>().speed = 6;
		dagger.GetComponent<_bullet>().is1HitMeDestory = false;
		Add<TweenRotation>(dagger).to = new Vector3(0, 0, 360);
		list.prefabs_BulletDegger = dagger;
		// The auto bot: its reach grows to ten times the circle over each cycle and shoots the first bird it touches.
		GameObject bot = Obj("AutoBot");
		Circle(bot, 0.5f);
		Bot_ autobot = Add<Bot_>(bot);
		autobot.time = 1;
		autobot.c2d = Contact(bot, autobot, "Hit");
		list.prefabs_AutoBot = Prefab(bot);
		// Every public _objlist field still null gets an empty prefab named after the field
		// without its first eight characters, the length of prefabs_: prefabs_effectRayCons gives
		// effectRayCons. Fields set above are left alone.
		foreach (System.Reflection.FieldInfo f in typeof(_objlist).GetFields())
		{
			if (f.GetValue(list) == null) f.SetValue(list, Prefab(Obj(f.Name.Substring(8))));
		}
		// prefabs_effectRayCons is assigned nowhere above, so this adds the Animation to one of
		// the loop's empty prefabs.
		Add<Animation>(list.prefabs_effectRayCons);
	}

	/// <summary>
	/// A coin or token that jumps out of a dead bird and fades on the ground.
	/// </summary>
	static GameObject Pickup(string name)
	{
		GameObject go = Obj(name);
		// The Rigidbody2D is left dynamic, unlike the chicks' kinematic ones.
		Add<Rigidbody2D>(go);
		Circle(go, 0.2f);
		Coin_ c = Add<Coin_>(go);
		c.CC2 = Contact(go, c, "HitGround");
		return Prefab(go);
	}

	/// <summary>
	/// A screen-wide contact that every bird in the sky touches.
	/// </summary>
	static GameObject Sweep(string tag)
	{
		GameObject go = Obj(tag + "_sweep");
		go.tag = tag;
		// It has the same 12 by 20 size as the field, so it spans the whole play area.
		Box(go, 12, 20);
		return Prefab(go);
	}

	static GameObject FirstTime()
	{
		GameObject go = Obj("FirstTime");
		first_time f = Add<first_time>(go);
		f._Uispr = Child<UI2DSprite>(go, "image");
		Add<Ngui_spriteCrop>(f._Uispr.gameObject);
		// The six texts follow firsttype's order, so firsttype.Crow, which is 3, picks the crow
		// line.
		f._Text = new[] { "Seagulls only fall to your own shots.", "Owls shrug off your shots: use towers.",
			"Hens drop three chicks when they land.", "Crows dodge after each hit.",
			"Turkeys land and hatch chicks.", "A broken tower needs a repair." };
		Button(go, "close", f, "Close");
		return Prefab(go);
	}

	static GameObject Message()
	{
		GameObject go = Obj("Message");
		Message_ m = Add<Message_>(go);
		m._Data = Child<UILabel>(go, "data");
		Add<TypewriterEffect>(m._Data.gameObject).enabled = false;
		return Prefab(go);
	}

	static GameObject BonusPage()
	{
		GameObject go = Obj("BonusToken");
		_bonuspage b = Add<_bonuspage>(go);
		b.CoinToken = Obj("token", go.transform).transform;
		Add<TweenRotation>(b.CoinToken.gameObject).enabled = false;
		return Prefab(go);
	}

	/// <summary>
	/// A yes/no dialog.
	/// </summary>
	public static GameObject Confirm(string name = "Confirm")
	{
		// The default name is the one op.Confirm gets; Pages.DeadPage builds a second copy named
		// ConfirmPost.
		GameObject go = Obj(name);
		_Confirm c = Add<_Confirm>(go);
		c._uibtmacc = Button(go, "yes", c, "onAcc");
		c._uibtmcancle = Button(go, "no", c, "onDes");
		return Prefab(go);
	}

	static GameObject Pass()
	{
		GameObject go = Obj("Pass");
		_pass p = Add<_pass>(go);
		// The alpha tween starts disabled and calls Onfinish when it ends.
		p._Ta = Add<TweenAlpha>(go);
		p._Ta.enabled = false;
		p._Ta.onFinished.Add(Call(p, "Onfinish"));
		p.isAutoDes = true;
		return Prefab(go);
	}
}
