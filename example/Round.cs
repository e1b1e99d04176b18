using UnityEngine;
using static Build;

/// <summary>
/// Inside a round: the posts and the towers standing at them, the towers' shots, the bombs, the
/// spark gun's shock and the pause page with its turret, shop and mission tabs.
/// </summary>
public static class Round
{
	/// <summary>
	/// #postA to #postH; each tower stands at the post of its own letter until it is moved.
	/// </summary>
	public static BasePosition[] Posts;

	static readonly float[] PostX = { -5.2f, 5.2f, -4, 4, -2.8f, 2.8f, -1.6f, 1.6f };

	public static void Build(GameObject root, OpenPage_ op, _manager mg)
	{
		Posts = new BasePosition[_data_editor.CountTower];
		for (int i = 0; i < _data_editor.CountTower; i++) Posts[i] = Post(root, i);
		Towers(root, mg.tower);
		mg.tower.BokenTower_Color = Color.grey;
		mg.objlist.prefabs_BoomObsDrop = mg.objlist.prefabs_BoomObsDropBoss = Bomb();
		GameObject shock = Obj("BulletLightingShock");
		Circle(shock, 2.5f);
		_bulletlightinggun gun = Add<_bulletlightinggun>(shock);
		gun.c2d = Contact(shock, gun, "hitc2d");
		gun.bullet = mg.tower._isLighting._bullet;
		mg.objlist.prefabs_BulletLightingShock = Prefab(shock);
		op.PausePage = PausePage();
	}

	/// <summary>
	/// A post on the ground: posts left of home face right, the others face left. Its click
	/// collider, on the layer the move mode taps, carries the post's letter.
	/// </summary>
	static BasePosition Post(GameObject root, int i)
	{
		string letter = ((char)('A' + i)).ToString();
		GameObject go = Obj("#post" + letter, root.transform, PostX[i], -3.2f);
		go.transform.localScale = new Vector3(PostX[i] < 0 ? 1 : -1, 1, 1);
		BasePosition p = Add<BasePosition>(go);
		p.PostOrder = i * 10;
		p._yellow = Obj("yellow", go.transform);
		p._yellow.SetActive(false);
		p._ar = Obj("arrow", go.transform, 0, 1);
		p._ar.SetActive(false);
		GameObject click = Obj(letter, go.transform);
		click.layer = LayerMask.NameToLayer("changepost");
		p._click = Box(click, 1, 1.5f);
		return p;
	}

	/// <summary>
	/// What every tower has: its stats holder with the animator, a sprite, the HP box that bombs
	/// hit (shown once built) and the broken effect. It waits switched off at its first post.
	/// </summary>
	static T Tower<T>(GameObject root, towertype type) where T : MonoBehaviour
	{
		Transform post = Posts[(int)type].transform;
		GameObject go = Obj(type.ToString(), root.transform, post.position.x, post.position.y);
		go.SetActive(false);
		go.transform.localScale = post.localScale;
		initzTower t = Add<initzTower>(go);
		T script = Add<T>(go);
		t._Towertype = type;
		t.tower = script;
		t.Defflag = 1;
		t.flag = post.localScale.x;
		t.ANIM = Add<Animator>(go);
		t.str_nameAtk = "atk";
		t.str_nameCons = "cons";
		t.str_nameIdle = "idle";
		t.Time_nameCons = 0.5f;
		t.postCons = go.transform;
		Add<Ins_OrderSpriteRender>(Child<SpriteRenderer>(go, "body").gameObject).tower = t;
		t.Hp_Tower = Child<TowerHpPoint>(go, "hp");
		t.Hp_Tower.init = t;
		t.Hp_Tower.tag = "tower";
		Box(t.Hp_Tower.gameObject, 1, 1);
		t.Hp_Tower.gameObject.SetActive(false);
		t.BokenObjEffect = Obj("broken", go.transform);
		t.BokenObjEffect.SetActive(false);
		return script;
	}

	static void Towers(GameObject root, _towermanager tm)
	{
		cannon c = tm._isCannon = Tower<cannon>(root, towertype.cannon);
		c.initz = c.GetComponent<initzTower>();
		Circle(c.gameObject, 6);
		c.c2d = Contact(c.gameObject, c, "Shoot");
		c.focus = Child<_FonusLook>(c.gameObject, "barrel", 0, 0.5f);
		c._shootingTarget = Obj("muzzle", c.focus.transform, 0.5f, 0).transform;
		_bullet shell = Shot("Shell", bullettype.cannon, 1.2f, 0);
		TweenPosition fly = Add<TweenPosition>(shell.gameObject);
		fly.duration = 0.3f;
		fly.enabled = false;
		c._bullet = Prefab(shell.gameObject);

		laser l = tm._isLaser = Tower<laser>(root, towertype.laser);
		l.initz = l.GetComponent<initzTower>();
		Box(l.gameObject, 8, 12).offset = new Vector2(0, 6);
		l.c2d = Contact(l.gameObject, l, "Shoot");
		l.focus = Child<_FonusLook>(l.gameObject, "barrel", 0, 0.5f);
		l._shootingTarget = Obj("muzzle", l.focus.transform, 0.5f, 0).transform;
		l._bullet = Prefab(Beam("Beam", bullettype.laser));

		minigun m = tm._isMinigun = Tower<minigun>(root, towertype.minigun);
		m.initz = m.GetComponent<initzTower>();
		m._shootingTarget = Obj("muzzle", m.transform, 0.5f, 0.5f).transform;
		m._shootingTarget2 = Obj("aim", m.transform, 1.5f, 1.5f).transform;
		_bullet round = Shot("Round", bullettype.minigun, 0.3f, 10);
		Add<_FonusLook>(round.gameObject).Flag = 1;
		m._bullet = Prefab(round.gameObject);
		Clip(m.initz, 1.5f, m, "endshooting");

		missile ms = tm._isMissile = Tower<missile>(root, towertype.missile);
		ms.initz = ms.GetComponent<initzTower>();
		ms.rageBullet = new[] { 0.6f, 1.2f };
		ms._shootingTarget = Obj("muzzle", ms.transform, 0, 0.6f).transform;
		_bullet rocket = Shot("Rocket", bullettype.missile, 0.4f, 6);
		Add<TweenRotation>(rocket.gameObject);
		ms._bullet = Prefab(rocket.gameObject);

		lighting li = tm._isLighting = Tower<lighting>(root, towertype.lighting);
		li.initz = li.GetComponent<initzTower>();
		Circle(li.gameObject, 7);
		li.c2d = Contact(li.gameObject, li, "GetTarget");
		li._shootingTarget = Obj("rod", li.transform, 0, 1).transform;
		li._bullet = Prefab(Beam("Bolt", bullettype.lighting));
		Clip(li.initz, 0.3f, li, "ShootLightNow");

		trap tr = tm._isTrap = Tower<trap>(root, towertype.trap);
		tr.initz = tr.GetComponent<initzTower>();
		tr._shootingTarget = new Transform[3];
		for (int i = 0; i < 3; i++) tr._shootingTarget[i] = Obj("slot" + i, tr.transform, 0.6f * (i - 1), -0.6f).transform;
		tr._bullet = Prefab(Shot("Mine", bullettype.trap, 0.3f, 0).gameObject);

		burn b = tm._isBurn = Tower<burn>(root, towertype.burn);
		b.initz = b.GetComponent<initzTower>();
		b.rageBullet = new[] { 0.8f, 1.5f };
		b.gun_ = Obj("gun", b.transform, 0.3f, 0.5f).transform;
		b._shootingTarget = Obj("nozzle", b.gun_, 0.4f, 0).transform;
		b._effect1 = Child<ParticleSystem>(b.gun_.gameObject, "fire1");
		b._effect2 = Child<ParticleSystem>(b.gun_.gameObject, "fire2");
		_bullet flame = Shot("Flame", bullettype.burn, 0.5f, 5);
		TweenRotation spray = Add<TweenRotation>(flame.gameObject);
		spray.from = new Vector3(0, 0, -70);
		spray.to = new Vector3(0, 0, -20);
		b._bullet = Prefab(flame.gameObject);
		Clip(b.initz, 2, b, "endshooting");

		balloon bl = tm._isBalloon = Tower<balloon>(root, towertype.lasertrap);
		bl.initz = bl.GetComponent<initzTower>();
		bl._shootingTarget = Obj("balloon", bl.transform, 0, 3).transform;
		_bullet sweep = Shot("Sweep", bullettype.laser, 0, 0);
		Box(sweep.gameObject, 8, 0.3f);
		bl._bullet = Prefab(sweep.gameObject);
	}

	/// <summary>
	/// A tower's shot; one with a radius hits once and is over.
	/// </summary>
	static _bullet Shot(string name, bullettype type, float r, float speed)
	{
		GameObject go = Obj(name);
		go.tag = "bullet";
		_bullet b = Add<_bullet>(go);
		b.bullet = type;
		b.speed = speed;
		b.destimeOnDes = 0.3f;
		if (r > 0)
		{
			Circle(go, r);
			b.is1Hit = b.is1HitMeDestory = true;
		}
		return b;
	}

	/// <summary>
	/// A shot drawn as a line from the muzzle or the previous link.
	/// </summary>
	static GameObject Beam(string name, bullettype type)
	{
		_bullet b = Shot(name, type, 0.5f, 0);
		b.OBJ = new[] { Obj("line", b.transform) };
		Add<LineRenderer>(b.OBJ[0]);
		Add<Line_linker>(b.OBJ[0]);
		return b.gameObject;
	}

	static void Clip(initzTower t, float at, MonoBehaviour target, string method)
	{
		ClipEvent e = Add<ClipEvent>(t.gameObject);
		e.initz = t;
		e.at = at;
		e.onEvent = Call(target, method);
	}

	/// <summary>
	/// A falling bomb; the boss's volleys swing it through its rotation tween.
	/// </summary>
	static GameObject Bomb()
	{
		GameObject go = Obj("Bomb");
		Circle(go, 0.3f);
		_boom b = Add<_boom>(go);
		b.c2d = Contact(go, b, "hit");
		b.isDrop = true;
		b.speed = 3;
		Add<TweenRotation>(go);
		return Prefab(go);
	}

	/// <summary>
	/// The pause page: resume, home, and the tabs that Con_tower fills when the page opens.
	/// </summary>
	static GameObject PausePage()
	{
		GameObject go = Obj("PausePage");
		_PausePage p = Add<_PausePage>(go);
		Con_tower ct = p.ct = Add<Con_tower>(go);
		Add<_PageInitz>(go).eventInitz = Call(ct, "Init");
		p._uibtm_resume = Button(go, "resume", p, "_OnResume");
		p._uibtm_home = Button(go, "exit", p, "_OnHome");
		Button(go, "turretTab", p, "Init_Tower");
		Button(go, "shopTab", p, "Init_Item");
		Button(go, "missionTab", p, "Init_Mission");
		ct.uilable_Header = Child<UILabel>(go, "header");
		ct.uilable_Header.text = "TURRET";
		ct._page = Obj("tabs", go.transform);
		ct._PageConsTower = Obj("turrets", ct._page.transform);
		ct.Table = Child<UITable>(ct._PageConsTower, "table");
		ct.NoTowerUi = Child<UILabel>(ct._PageConsTower, "notower").gameObject;
		ct.NoTowerUi.GetComponent<UILabel>().text = "No tower unlocked yet";
		ct._PageItem = Obj("items", ct._page.transform);
		ct.GridShop = Child<UIGrid>(ct._PageItem, "grid");
		ct._PageItem.SetActive(false);
		ct._PageMission = Obj("missions", ct._page.transform);
		ct.Mission_uiText = Child<UILabel>(ct._PageMission, "mission");
		ct.Mission_uiTextCount = Child<UILabel>(ct._PageMission, "count");
		ct.Mission_uiTextMissionCountFinish = Child<UILabel>(ct._PageMission, "finished");
		ct.Mission_uiSprite = Child<UI2DSprite>(ct._PageMission, "icon");
		Add<Ngui_spriteCrop>(ct.Mission_uiSprite.gameObject);
		board_loadmission board = Child<board_loadmission>(ct._PageMission, "board");
		board._uitextData = new[] { Child<UILabel>(board.gameObject, "goal") };
		board._uilabelValue = new[] { Child<UILabel>(board.gameObject, "progress") };
		board._uitextImage = new[] { Child<UITexture>(board.gameObject, "done") };
		board._uitextImage[0].gameObject.SetActive(false);
		ct._PageMission.SetActive(false);
		ct.prefabs_bar = TowerBar();
		ct.prefabs_barShop = ShopBar("ShopBar", "buy", false);
		ct.prefabs_barShopEx = ShopBar("ShopBarEx", "exchange", true);
		return Prefab(go);
	}

	/// <summary>
	/// A turret row: build, upgrade or repair for coins, with its ten level marks.
	/// </summary>
	static GameObject TowerBar()
	{
		GameObject go = Obj("TowerBar");
		Con_towerObj b = Add<Con_towerObj>(go);
		Add<TowerRowName>(go);
		b.text_name = Child<UILabel>(go, "name");
		b.text_coin = Child<UILabel>(go, "price");
		b.text_DesData = Child<UILabel>(go, "about");
		b.text_DesNow = Child<UILabel>(go, "now");
		b.text_DesNext = Child<UILabel>(go, "next");
		b.utm_up = Button(go, "up", b, "Upgrade");
		Add<UITexture>(b.utm_up.gameObject);
		b.ui_imageLv = new UITexture[_data_editor.MaxLvTower];
		for (int i = 0; i < _data_editor.MaxLvTower; i++)
		{
			b.ui_imageLv[i] = Child<UITexture>(go, "lv" + i);
			b.ui_imageLv[i].gameObject.SetActive(false);
		}
		return Prefab(go);
	}

	/// <summary>
	/// A shop row; choosing it resumes the round and buys it. The exchange row pays a token.
	/// </summary>
	static GameObject ShopBar(string name, string button, bool token)
	{
		GameObject go = Obj(name);
		Con_itemshopObj s = Add<Con_itemshopObj>(go);
		s.isUseToken = token;
		s._name = Child<UILabel>(go, "name");
		if (token) s._name.text = "1 token for coins";
		s.Cost = Child<UILabel>(go, "price");
		s.Btm = Button(go, button, s, "select");
		s.Select = Child<UITexture>(go, "selected");
		s.Select.enabled = false;
		s.Quick = Child<UITexture>(go, "quick");
		s.Quick.enabled = false;
		return Prefab(go);
	}
}

/// <summary>
/// The attack clip of a tower's animator with the event the scene's clip carries: after the state
/// has played for `at` seconds the event runs and the animator is back at idle.
/// </summary>
public class ClipEvent : MonoBehaviour
{
	public initzTower initz;
	public float at;
	public EventDelegate onEvent;
	float played;

	void Update()
	{
		if (!initz.ANIM.enabled || initz.ANIM.state != initz.str_nameAtk)
		{
			played = 0;
			return;
		}
		played += Time.deltaTime;
		if (played < at) return;
		played = 0;
		initz.ANIM.Play(initz.str_nameIdle);
		onEvent.Execute();
	}
}

/// <summary>
/// Names a tower row's button after its tower so that a typed command can press it: a turret
/// row's "up_cannon", an upgrade page row's "unlock_cannon".
/// </summary>
public class TowerRowName : MonoBehaviour
{
	void Start()
	{
		Con_towerObj row = GetComponent<Con_towerObj>();
		if (row != null) row.utm_up.name = "up_" + row.my_towertype;
		UpgradeObj bar = GetComponent<UpgradeObj>();
		if (bar != null) bar.utm_up.name = "unlock_" + bar.my_towertype;
	}
}
