using UnityEngine;
using System.Collections;

/// <summary>
/// Owns the game scene's subsystems through the static mg and the round's numbers. On start it
/// loads the game's data and opens the start page.
/// </summary>
public class _manager : MonoBehaviour {
	public static _manager mg;
	public static bool playing;
	public static int Coin;
	public static int CoinUse;
	public static int TokenGet;
	public static int KillAll_Count;
	public static int KillBoss_Count;
	public static int MissionFinishCount;
	public static int Live;
	public static bool Top;
	public static ItemGod _MyitemGod;

	public _gen gen;
	public _objlist objlist;
	public _ui ui;
	public _towermanager tower;
	public _shooting shoot;
	public Raycast2D_MonitorClick_ ray;
	public ChangePostTower changePost;
	public mission_ mission;
	public GameObject prefabs_FirstTime, prefabs_Coin, prefabs_Token, prefabs_Freeze, prefabs_Clear;
	public GameObject _fade;
	public string shootLayer = "play";
	bool rebornUsed;

	/// <summary>
	/// The data and the remote config are in place before any Start reads them.
	/// </summary>
	void Awake()
	{
		mg = this;
		gameset.load_gameset();
		if(ReadDropBoxData_._isDataDropBoxFinish)
		{
			_data_editor.ChangeConfix();
		}
		if(TowerFunction.TowerDataList.Count == 0)
		{
			TowerFunction.loadingAllTower();
		}
		TowerFunction.readshop();
		_data_editor.LoadData();
	}

	void Start()
	{
		StartCoroutine(LoadGame());
	}

	/// <summary>
	/// Waits one frame so the pages and mission_ have run their Start.
	/// </summary>
	IEnumerator LoadGame()
	{
		yield return null;
		mission.readMission();
		mission.selectMission();
		gen.readWave();
		ray.enabled = false;
		ui.ShowStatus();
		OpenPage_.op.OpenPage(PageType.StartPage);
	}

	public void StartGame()
	{
		GameState_.gamestart = true;
		GameState_.Point = 0;
		Coin = _data_editor.StartCoin_ + (int)Booster.get_ValueBooster(BoosterType.booster_startcoin);
		Live = _data_editor.StartMaxLife_ + (int)Booster.get_ValueBooster(BoosterType.booster_homelive);
		CoinUse = 0;
		TokenGet = 0;
		KillAll_Count = 0;
		KillBoss_Count = 0;
		MissionFinishCount = 0;
		rebornUsed = false;
		tower.TowerLvPlaying = new int[_data_editor.CountTower];
		playing = true;
		ray.InputMonitor_Type_ = Input_Monitor_Type.ClickDown;
		ray.LayerMask_ = shootLayer;
		ray.Hit_Enter = new EventDelegate(shoot.Shooting);
		ray.enabled = true;
		shoot.initWeapon(weapontype.Magnum);
		ui.ShowStatus();
		gen.StartGen();
	}

	/// <summary>
	/// At 0 lives the round stops; once a round the special offer may let it go on.
	/// </summary>
	public void GameOver()
	{
		playing = false;
		ray.enabled = false;
		if(rebornUsed)
		{
			EndGame();
			return;
		}
		rebornUsed = true;
		OpenPage_.op.OpenPage(PageType.RebornPage);
	}

	/// <summary>
	/// The round goes on; a boss that landed (a Null bird) is taken away and the next wave starts.
	/// </summary>
	public void Reborn()
	{
		Live = _data_editor.StartMaxLife_;
		playing = true;
		ray.enabled = true;
		ui.ShowStatus();
		foreach(_chicken c in gen.GroupChicken.GetComponentsInChildren<_chicken>())
		{
			if(c._chickentype != ChickenType.Null)continue;
			Destroy(c.gameObject);
			gen.StartNextWave();
		}
	}

	/// <summary>
	/// Finished missions are paid on the booster page before the dead page.
	/// </summary>
	public void EndGame()
	{
		playing = false;
		ray.enabled = false;
		gen.StopGen();
		OpenPage_.op.ClosePlayPage();
		if(MissionFinishCount > 0)
		{
			BoosterPage bp = OpenPage_.op.OpenPage(PageType.BoosterPage).GetComponent<BoosterPage>();
			bp.Open_MissionComplete(MissionFinishCount);
			bp.setEvent_onClose(new EventDelegate(OpenDeadPage));
			return;
		}
		OpenDeadPage();
	}

	void OpenDeadPage()
	{
		OpenPage_.op.OpenPage(PageType.DeadPage);
	}

	/// <summary>
	/// Stops the round and removes its birds and shots.
	/// </summary>
	public void ClearGame()
	{
		playing = false;
		Time.timeScale = 1;
		gen.StopGen();
		// Towers come down with the round (the trap keeps its mines); the next round builds them again.
		tower._isMinigun.endshooting();
		tower._isBurn.endshooting();
		for(int i = 0; i < _data_editor.CountTower; i++)
		{
			initzTower t = tower.GetTower((towertype)i);
			if(t.isBoken)t._onRepair();
			t.Hp_Tower.gameObject.SetActive(false);
			t.init = false;
			t.gameObject.SetActive(false);
		}
		tower.CheckShowTower();
		_data_editor.CostUse_tower = new int[_data_editor.CountTower];
		foreach(GameObject b in GameObject.FindGameObjectsWithTag("bullet"))
		{
			Destroy(b);
		}
		ray.enabled = false;
		OpenPage_.op.ClosePlayPage();
	}

	/// <summary>
	/// mission_'s _OnFisnishMission: counts the mission for the booster page, shows it and draws
	/// the next one.
	/// </summary>
	public void FinishMission()
	{
		MissionFinishCount++;
		ui.Message("Mission complete!", mission_.Mission_finishNow._description, 2, loadimage("Token"));
		mission.selectMission();
	}

	public void Cre_FirstTime(firsttype ft)
	{
		GameObject f = Instantiate(prefabs_FirstTime) as GameObject;
		f.transform.parent = ui.transform;
		f.GetComponent<first_time>().Initz(ft);
	}

	public GameObject Effect(GameObject prefab, Vector3 pos, float life)
	{
		GameObject e = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
		Destroy(e, life);
		return e;
	}

	public GameObject Effect_FixRote(GameObject prefab, Vector3 pos, float life)
	{
		GameObject e = Instantiate(prefab, pos, prefab.transform.rotation) as GameObject;
		Destroy(e, life);
		return e;
	}

	public void _Coin(Vector3 pos)
	{
		Instantiate(prefabs_Coin, pos, Quaternion.identity);
	}

	/// <summary>
	/// A dropped token is credited at once; the pickup only shows it.
	/// </summary>
	public void _Token(Vector3 pos)
	{
		Instantiate(prefabs_Token, pos, Quaternion.identity);
		ui.changeToken(1);
	}

	/// <summary>
	/// A short-lived screen-wide contact tagged "Freeze" that every bird in the sky touches.
	/// </summary>
	public void StopTimeIce()
	{
		Destroy(Instantiate(prefabs_Freeze), 0.5f);
	}

	/// <summary>
	/// The same with the tag "boom", which kills every bird but hurts the boss once.
	/// </summary>
	public void Clear()
	{
		Destroy(Instantiate(prefabs_Clear), 0.5f);
	}

	public void onFadeOut(bool show)
	{
		_fade.SetActive(show);
	}

	public static Texture loadimage(string name)
	{
		return Resources.Load("Image/" + name) as Texture;
	}

	public static weapontype Get_WanponType(string name)
	{
		for(int i = 0; i <= (int)weapontype.Count; i++)
		{
			if(((weapontype)i).ToString() == name)return (weapontype)i;
		}
		return weapontype.Null;
	}
}
