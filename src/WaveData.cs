/*
 * Holds one wave's tuning values as public fields; the class is serializable so Unity can store
 * and edit them.
 */
using UnityEngine;

[System.Serializable]
public class WaveData {
	public float LifeTime;
	public int Extra;
	public float GenTime;
	public float ItemTime;
	public int ChangeDef;
	public int ChangeBoom;
	public int ChangeItem;
	public float Speed;
	public int ChickenLife;
	public int Seagull;
	public int Owl;
	public int Hen;
	public int Tur;
	public int Crow;
	public int ChickenBossLife;
}
