/*
 * A flame tower with two phases driven by Update. A delay phase waits initz._Time seconds, then
 * startshooting turns on the particle effects. A shooting phase then spawns a spinning spray
 * bullet every initz._Count seconds. Shooting lasts until endshooting is called, which restores
 * the delay phase and the idle animation.
 */
using UnityEngine;

public class burn : MonoBehaviour
{
	public initzTower initz;
	public float timemax;
	/// <summary>
	/// Starts large so the first delay ends on the first ready frame and shooting begins at once.
	/// </summary>
	private float timerun = 100000;
    private float timerunShoot;
    public float timemaxShoot = 0.01f;
	public GameObject _bullet;
	public Transform _shootingTarget;
	public Transform gun_;
	public ParticleSystem _effect1;
	public ParticleSystem _effect2;
	public float[] rageBullet;

	private bool iscanshooting;
	private bool isDelay = true;

	private void Update()
	{
        if (initz.init)
        {
			if (isDelay)
            {
				if (timerun < initz._Time)
                {
					timerun += Time.deltaTime;
				}
                else
                {
					timerun = 0.0f;
					startshooting();
				}
			}

			if(iscanshooting)
            {
				// Reread every frame, so a changed _Count alters the spray rate mid-burst.
				timemaxShoot = initz._Count;
				if (timerunShoot < timemaxShoot)
				{
					timerunShoot += Time.deltaTime;
				}
				else
				{
					timerunShoot = 0.0f;
					Shoot();
				}
			}
		}
	}

	public void Shoot()
	{
		GameObject shoted1 = Instantiate (_bullet, _shootingTarget.position, _shootingTarget.transform.rotation) as GameObject;	// Instantiate
		Destroy (shoted1, 8.0f);
		TweenRotation tr = shoted1.GetComponent<TweenRotation>();
		// flag is the tower's x scale; its sign alone makes a flipped tower spin its spray the other way.
		tr.to.z *= Mathf.Sign(initz.flag);
		tr.from.z *= Mathf.Sign(initz.flag);
		tr.duration = UnityEngine.Random.Range(rageBullet[0], rageBullet[1]);

	}

	public void endshooting()
    {
		_effect1.Stop();
		_effect2.Stop();
		isDelay = true;
		initz.ANIM.Play (initz.str_nameIdle, -1, 0.0f);
		iscanshooting = false;
	}

	public void startshooting()
    {
		Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Burn_shot);
		_effect1.gameObject.SetActive (true);
		_effect1.Play();
		_effect2.gameObject.SetActive(true);
		_effect2.Play();
        // Only the effect matching the facing keeps emitting: effect2 when flag is negative,
        // effect1 otherwise.
        if(initz.flag < 0)
        {
			_effect1.particleSystem.enableEmission = false;

		}
        else
        {
			_effect2.particleSystem.enableEmission = false;
		}
		isDelay = false;
		iscanshooting = true;
		initz.AtkAnim();
	}
}
