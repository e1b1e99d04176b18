using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the waves: each WaveData row drops its birds one every GenTime seconds in random order,
/// chickens filling the rest of LifeTime, then the boss; the boss's death starts the next wave.
/// Past the last row the last one repeats. The rows' ItemTime and ChangeItem bring power-ups.
/// </summary>
public class _gen : MonoBehaviour {
	public GameObject prefabs_Chicken, prefabs_Boss, prefabs_Seagull, prefabs_Owl, prefabs_Hen, prefabs_Tur, prefabs_Crow;
	public Transform GroupChicken;
	public int changeChickenDef;
	public int changeChickenBoom;
	public bool TurDown_Left, TurDown_Right;
	public float[] defdrop_move = {-300, 300};
	public float[] defdrop_updown = {200, 400};
	public float[] defdrop_torque = {-350, 200};
	public float dropWidth = 4.5f;
	public float dropHeight = 8f;

	public List<WaveData> WaveList = new List<WaveData>();
	public int wave;
	List<GameObject> drops = new List<GameObject>();
	float gentime;
	float itemtime;
	bool gening;

	/// <summary>
	/// One wave a line, tab-separated in WaveData's field order, from Resources "wave" or the
	/// downloaded copy.
	/// </summary>
	public void readWave()
	{
		string file = ((TextAsset)Resources.Load("wave")).text;
		if(ReadDropBoxData_._isDataDropBoxFinish)
		{
			file = ReadDropBoxData_.DataWave;
		}
		WaveList.Clear();
		foreach(string line in file.Split('\n'))
		{
			string[] v = line.Split('\t');
			if(v.Length < 15)continue;
			WaveData w = new WaveData();
			w.LifeTime = ToFloat(v[0]);
			w.Extra = System.Convert.ToInt32(v[1]);
			w.GenTime = ToFloat(v[2]);
			w.ItemTime = ToFloat(v[3]);
			w.ChangeDef = System.Convert.ToInt32(v[4]);
			w.ChangeBoom = System.Convert.ToInt32(v[5]);
			w.ChangeItem = System.Convert.ToInt32(v[6]);
			w.Speed = ToFloat(v[7]);
			w.ChickenLife = System.Convert.ToInt32(v[8]);
			w.Seagull = System.Convert.ToInt32(v[9]);
			w.Owl = System.Convert.ToInt32(v[10]);
			w.Hen = System.Convert.ToInt32(v[11]);
			w.Tur = System.Convert.ToInt32(v[12]);
			w.Crow = System.Convert.ToInt32(v[13]);
			w.ChickenBossLife = System.Convert.ToInt32(v[14]);
			WaveList.Add(w);
		}
	}

	static float ToFloat(string s)
	{
		return System.Convert.ToSingle(s, System.Globalization.CultureInfo.InvariantCulture);
	}

	public WaveData NowWave()
	{
		return WaveList[wave < WaveList.Count ? wave : WaveList.Count - 1];
	}

	public void StartGen()
	{
		wave = 0;
		TurDown_Left = false;
		TurDown_Right = false;
		StartWave();
	}

	/// <summary>
	/// LifeTime / GenTime drops plus Extra; the row's bird counts take their places at random.
	/// </summary>
	void StartWave()
	{
		WaveData w = NowWave();
		changeChickenDef = w.ChangeDef;
		changeChickenBoom = w.ChangeBoom;
		drops.Clear();
		AddDrops(prefabs_Seagull, w.Seagull);
		AddDrops(prefabs_Owl, w.Owl);
		AddDrops(prefabs_Hen, w.Hen);
		AddDrops(prefabs_Tur, w.Tur);
		AddDrops(prefabs_Crow, w.Crow);
		AddDrops(prefabs_Chicken, (int)(w.LifeTime / w.GenTime) + w.Extra - drops.Count);
		for(int i = 0; i < drops.Count; i++)
		{
			int r = Random.Range(i, drops.Count);
			GameObject t = drops[i];
			drops[i] = drops[r];
			drops[r] = t;
		}
		gentime = 0;
		itemtime = 0;
		gening = true;
	}

	void AddDrops(GameObject prefab, int count)
	{
		for(int i = 0; i < count; i++)drops.Add(prefab);
	}

	public void StopGen()
	{
		gening = false;
		for(int i = 0; i < GroupChicken.childCount; i++)
		{
			Destroy(GroupChicken.GetChild(i).gameObject);
		}
	}

	void Update()
	{
		if(!_manager.playing)return;
		// Every ItemTime seconds of a wave the row's ChangeItem chance out of 100 brings a power-up.
		itemtime += Time.deltaTime;
		if(itemtime >= NowWave().ItemTime)
		{
			itemtime = 0;
			if(Random.Range(0, 100) < NowWave().ChangeItem)
			{
				_manager.mg.shoot.init_itemGod((ItemGod)Random.Range((int)ItemGod.x2coin, (int)ItemGod.autobot + 1));
			}
		}
		if(!gening)return;
		gentime += Time.deltaTime;
		if(gentime < NowWave().GenTime)return;
		gentime = 0;
		if(drops.Count > 0)
		{
			_chicken bird = _genchick(drops[0], RandomPostDrop()).GetComponent<_chicken>();
			drops.RemoveAt(0);
			bird.Drop_speed *= NowWave().Speed;
			if(bird._chickentype == ChickenType.DefNullChicken)
			{
				bird.live = NowWave().ChickenLife;
			}
		}
		else
		{
			gening = false;
			GameObject boss = _genchick(prefabs_Boss, RandomPostDrop());
			boss.GetComponent<_chicken>().live = NowWave().ChickenBossLife;
		}
	}

	public void StartNextWave()
	{
		wave++;
		StartWave();
	}

	public Vector3 RandomPostDrop()
	{
		return new Vector3(Random.Range(-dropWidth, dropWidth), dropHeight, 0);
	}

	public GameObject _genchick(GameObject prefab, Vector3 pos)
	{
		GameObject bird = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
		bird.transform.parent = GroupChicken;
		return bird;
	}
}
