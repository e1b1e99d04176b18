/*
 * Holds the game's audio clips as public fields. Scenes.Game adds it to the manager object and
 * stores it in Sound_._list, but sets no clips, so in the console host every field starts null.
 */
using UnityEngine;

/// <summary>
/// The game's clips, as the inspector lists them; arrays hold the variants one is picked from.
/// </summary>
public class SoundList_ : MonoBehaviour {
	/// <summary>
	/// Each array holds several clips for one sound; with none assigned, an array field is null,
	/// not empty.
	/// </summary>
	public AudioClip[] _sound_Sfx_Anim_Chick, _sound_Sfx_Anim_Crow, _sound_Sfx_Anim_Hen, _sound_Sfx_Anim_Tur;
	public AudioClip[] _sound_Sfx_ChickHotDef, _sound_Sfx_Com_Hi;
	public AudioClip _sound_Sfx_Anim_BossDead, _sound_Sfx_Anim_BossHit, _sound_Sfx_Anim_Owl, _sound_Sfx_Anim_Seagul;
	public AudioClip _sound_Sfx_Anim_Sheep, _sound_Sfx_Balloon_get, _sound_Sfx_Balloon_shot, _sound_Sfx_BoomClear_get;
	public AudioClip _sound_Sfx_BoomClear_shot, _sound_Sfx_Burn_get, _sound_Sfx_Burn_shot, _sound_Sfx_buyitem;
	public AudioClip _sound_Sfx_Cannon_get, _sound_Sfx_Cannon_shot, _sound_Sfx_click, _sound_Sfx_Com_Goodjob;
	public AudioClip _sound_Sfx_Com_KillBossFinish, _sound_Sfx_Com_OK, _sound_Sfx_Degger_get, _sound_Sfx_Degger_shot;
	public AudioClip _sound_Sfx_ExpBoom, _sound_Sfx_ExpBoomGround, _sound_Sfx_getitem, _sound_Sfx_GetNewBooster;
	public AudioClip _sound_Sfx_Gun_shot, _sound_Sfx_IceClear_get, _sound_Sfx_Laser_get, _sound_Sfx_Laser_shot;
	public AudioClip _sound_Sfx_LightGun_get, _sound_Sfx_Lighting_get, _sound_Sfx_Lighting_shot, _sound_Sfx_M16_get;
	public AudioClip _sound_Sfx_M16_shot, _sound_Sfx_M16_shotTail, _sound_Sfx_Minigun_get, _sound_Sfx_Minigun_shot;
	public AudioClip _sound_Sfx_Missile_get, _sound_Sfx_Missile_shot, _sound_Sfx_Notclick, _sound_Sfx_RPG_get;
	public AudioClip _sound_Sfx_RPG_shot, _sound_Sfx_Shotgun_get, _sound_Sfx_Shotgun_shot, _sound_Sfx_TowerConst;
	public AudioClip _sound_Sfx_TowerDown, _sound_Sfx_TowerUpgrade, _sound_Sfx_Trapboom, _sound_Sfx_Trapboom_get;
}
