/*
 * A balloon tower that fires every initz._Time seconds once its initzTower is ready. Each shot
 * plays the shot sound and both shoot animations, and spawns a bullet parented to the muzzle that
 * lives for initz._Count seconds.
 */
using UnityEngine;

public class balloon : MonoBehaviour
{
	public initzTower initz;
	private float timerun;
	public float timemax;
	public GameObject _bullet;
	public Transform _shootingTarget;
	public Animator[] _anim;

	public float _LaserLiftTime;

	private void Update()
	{
		if (initz.init)
        {
			if (timerun < initz._Time)
            {
				timerun += Time.deltaTime;
			}
            else
            {
				timerun = 0.0f;
				Shoot();
			}
		}
	}

	public void Shoot()
	{
		Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Balloon_shot);

		_anim[0].Play("shoot", -1, 0.0f);
		_anim[1].Play("shoot", -1, 0.0f);

		GameObject shoted1 = Instantiate (_bullet, _shootingTarget.position, _shootingTarget.transform.rotation) as GameObject;	// Instantiate
		shoted1.transform.parent = _shootingTarget;
        _LaserLiftTime = initz._Count;
		Destroy (shoted1, _LaserLiftTime);
	}
}
