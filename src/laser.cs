/*
 * A laser tower that opens its box trigger for 0.1 s every initz._Time seconds. When the collision
 * check reports a chicken, Shoot aims at it, closes the trigger and spawns two bullets: an active
 * one at the chicken and a disabled one at the muzzle. The active bullet's first line renderer is
 * drawn from the muzzle to the chicken.
 */
using System.Collections;
using UnityEngine;

public class laser : MonoBehaviour
{
	private Vector2 R;
	public initzTower initz;
	private float timerun = 100000;
	public GameObject _bullet;
	public Transform _shootingTarget;
	private Transform look;
	public CollisionCheck2D_ c2d;
	public _FonusLook focus;

	void Start ()
    {
		// The real size is stored and the box shrunk to zero, so detection only happens during
		// check.
		R = gameObject.GetComponent<BoxCollider2D>().size;
		gameObject.GetComponent<BoxCollider2D>().size = Vector2.zero;
	}

	void Update ()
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
				StartCoroutine(check());
			}
		}
	}

	IEnumerator check()
    {
		gameObject.GetComponent<BoxCollider2D>().enabled = true;
		gameObject.GetComponent<BoxCollider2D>().size = R;
		yield return new WaitForSeconds( 0.1f);
		gameObject.GetComponent<BoxCollider2D>().size = Vector2.zero;
		gameObject.GetComponent<BoxCollider2D>().enabled = false;
	} 

    public void Shoot()
    {
		if(c2d.getEnter().tag == "chicken")
        {
			Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Laser_shot);
			initz.AtkAnim();
			look = c2d.getEnter().gameObject.transform;
			focus.Flag = initz.flag;
			focus.Focus(look);
			// The trigger closes as soon as one chicken is taken.
			gameObject.GetComponent<BoxCollider2D>().size = Vector2.zero;
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
			GameObject shoted1 = Instantiate (_bullet, look.position, Quaternion.identity) as GameObject;	// Instantiate
			Destroy (shoted1, shoted1.GetComponent<_bullet>().destimeOnDes);
			GameObject shoted2 = Instantiate (_bullet, _shootingTarget.transform.position, Quaternion.identity) as GameObject;	// Instantiate
			shoted2.GetComponent<_bullet>().enabled = false;
			// Both copies use the active bullet's destimeOnDes, so they vanish together.
			Destroy (shoted2, shoted1.GetComponent<_bullet>().destimeOnDes);
			shoted1.GetComponent<_bullet>().OBJ[0].GetComponent<LineRenderer>().SetPosition(0, _shootingTarget.transform.position);
			shoted1.GetComponent<_bullet>().OBJ[0].GetComponent<LineRenderer>().SetPosition(1, look.position);
		}
	}
}
