/*
 * Holds references to prefab GameObjects in public fields and has no methods. Unity serializes
 * public fields, so each reference is assigned on the component in a scene or prefab. A field left
 * unassigned reads as null to any script that takes it.
 */
using UnityEngine;

/// <summary>
/// The prefabs of bullets, bombs and effects that the game's scripts spawn.
/// </summary>
public class _objlist : MonoBehaviour {
	public GameObject prefabs_AutoBot, prefabs_BoomObsDrop, prefabs_BoomObsDropBoss, prefabs_BulletBoom;
	public GameObject prefabs_BulletDegger, prefabs_BulletLightingShock, prefabs_BulletM16, prefabs_BulletNormal;
	public GameObject prefabs_Hen_mini, prefabs_Tur_mini;
	public GameObject prefabs_effectBoomObsDrop, prefabs_effectBurn, prefabs_effectCannonBoom, prefabs_effectHit;
	public GameObject prefabs_effectIce, prefabs_effectLaser, prefabs_effectLighting, prefabs_effectLightingGun;
	public GameObject prefabs_effectRayCons;
	public GameObject prefabs_effectChickenHit, prefabs_effectChickenHitBig, prefabs_effectSeagullHit, prefabs_effectSeagullHitBig;
	public GameObject prefabs_effectOwlHit, prefabs_effectOwlHitBig, prefabs_effectHenHit, prefabs_effectHenHitBig;
	public GameObject prefabs_effectCrowHit, prefabs_effectCrowHitBig, prefabs_effectTurHit, prefabs_effectTurHitBig;
}
