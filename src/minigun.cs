/*
 * Fires bursts from a tower once initz.init is set. Update alternates between a delay phase timed
 * by initz._Time and a shooting phase that fires every initz._Count seconds. startshooting and
 * endshooting switch phases, start and stop the firing sound, and set the animations.
 */
using UnityEngine;
using System.Collections;

public class minigun : MonoBehaviour 
{
    public initzTower initz;
    /// <summary>
    /// Starts high, so the first delay check already passes and the first burst begins on the first
    /// initialised frame, unless initz._Time exceeds it.
    /// </summary>
    private float timerun = 100000;
    private float timerunShoot;

    public SpriteRenderer bang_spr;
    public SpriteRenderer tube_spr;
    public SpriteRenderer bulletpile_spr;
    public Sprite[] bulletpile_sprimage;
    public Sprite[] tube_sprimage;

    public GameObject _bullet;
    public Transform _shootingTarget;
    public Transform _shootingTarget2;

    private float timemaxShoot = 0.01f;

    private bool iscanshooting;
    private bool isDelay = true;

    private AudioSource soundMinigun;

    void Update()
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
                    timerun = 0;
                    startshooting();
                }
            }

            if (iscanshooting)
            { 
                // Overwritten each frame, so the initial 0.01 never sets the interval;
                // timerunShoot is not reset when shooting starts, so the first shot can come
                // early.
                timemaxShoot = initz._Count;
                if (timerunShoot < timemaxShoot)
                {
                    timerunShoot += Time.deltaTime;
                }
                else
                {
                    timerunShoot = 0;
                    Shoot();
                }
            }
        }
    }

    public void Shoot()
    {
        GameObject b = Instantiate(this._bullet, _shootingTarget.position, _shootingTarget.transform.rotation) as GameObject;
        // The bullet is first aimed at _shootingTarget2, then turned a further -90 degrees times
        // initz.flag.
        b.GetComponent<_FonusLook>().Focus(_shootingTarget2);
        b.transform.Rotate(0, 0, -90 * initz.flag);
        Destroy(b, 2);
        StartCoroutine (shotanim ());
    }
    IEnumerator shotanim()
    {
        bang_spr.enabled = true;
        tube_spr.sprite = tube_sprimage [0];
        bulletpile_spr.sprite = bulletpile_sprimage [0];
        yield return new WaitForSeconds (0.04f);
        bang_spr.enabled = false;
        tube_spr.sprite = tube_sprimage [1];
        bulletpile_spr.sprite = bulletpile_sprimage [1];
    }

    public void endshooting()
    {
        // timerun was zeroed when shooting began, so after this the full initz._Time delay runs
        // again before the next burst.
        isDelay = true;
        initz.ANIM.Play(initz.str_nameIdle, -1, 0);
        iscanshooting = false;
        if (soundMinigun != null)
        {
            soundMinigun.Stop();
            soundMinigun.mute = true;
            Destroy(soundMinigun.gameObject);
        }
    }
    public void startshooting()
    {
        isDelay = false;
        iscanshooting = true;
        initz.AtkAnim();
        soundMinigun = Sound_.sound.CreSoundClip(Sound_.sound._list._sound_Sfx_Minigun_shot, true, 1f);//播放聲音宣告	
    }

}
