/*
 * Once initz.init is set, fires a volley every initz._Time seconds, the first on the first
 * initialised frame. Each volley spawns initz._Count missiles whose rotation tweens sweep across
 * plus and minus 60 degrees at a random pace.
 */
using UnityEngine;

public class missile : MonoBehaviour 
{
    public initzTower initz;
    private float timerun = 100000;
    public float timemax;

    public GameObject _bullet;
    public Transform _shootingTarget;
    private Vector3 A = new Vector3(0, 0, 60);
    private Vector3 D = new Vector3(0, 0, -60);

    public float[] rageBullet;

    public int _CountMissile;
    void Update()
    {
        if (initz.init)
        {
            if (timerun < initz._Time)
            {
                timerun += Time.deltaTime;
            }
            else
            {
                timerun = 0;
                Shoot();
            }
        }
    }

    public void Shoot()
    {
        Sound_.sound.Play (Sound_.sound._list._sound_Sfx_Missile_shot);	//播放聲音
        initz.AtkAnim();
        // The cast truncates, so a count of 3.7 fires three missiles.
        _CountMissile = (int)initz._Count;
        for (int i = 0; i < _CountMissile;i++ )
        {
            GameObject b = Instantiate(this._bullet, _shootingTarget.position, _shootingTarget.transform.rotation) as GameObject;
            Destroy(b, 2);
            TweenRotation r = b.GetComponent<TweenRotation>();
            r.duration = Random.Range(rageBullet[0], rageBullet[1]);
            // Random.Range with ints excludes the upper bound, so this is a coin flip between
            // sweeping 60 to -60 and -60 to 60.
            if (Random.Range(0, 2) == 0)
            {
                r.from = A;
                r.to = D;
            }
            else
            {
                r.from = D;
                r.to = A;
            }
        }
    }

}
