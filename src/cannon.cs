/*
 * A cannon tower that opens its circle trigger for 0.1 s every initz._Time seconds to find a
 * target. When the collision check reports a chicken, Shoot records it and closes the trigger.
 * Half a second later it fires a bullet tweened to where the chicken stood at detection. Meanwhile
 * Update keeps aiming focus at the recorded target.
 */
using System.Collections;
using UnityEngine;

public class cannon : MonoBehaviour
{
	private float R;
	public initzTower initz;
	private float timerun = 100000;
	public GameObject _bullet;
	public Transform _shootingTarget;
	private Transform look;
	public CollisionCheck2D_ c2d;
	public _FonusLook focus;

	void Start ()
    {
		// The real radius is saved and the collider shrunk to zero, so it only detects during
		// check.
		R = gameObject.GetComponent<CircleCollider2D>().radius;
		gameObject.GetComponent<CircleCollider2D>().radius = 0;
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

			if(look != null)
            {
				focus.Flag = initz.flag;
				focus.Focus(look);
			}
		}
	}

	IEnumerator check()
    {
		gameObject.GetComponent<CircleCollider2D>().enabled = true;
		gameObject.GetComponent<CircleCollider2D>().radius = R;
		yield return new WaitForSeconds( 0.1f);
		gameObject.GetComponent<CircleCollider2D>().radius = 0;
		gameObject.GetComponent<CircleCollider2D>().enabled = false;
	} 

    public void Shoot()
    {
		if(c2d.getEnter().tag == "chicken")
        {
			StartCoroutine(atk(c2d.getEnter().gameObject.transform));
		}
	}

    IEnumerator atk(Transform look_)
    {
		look = look_;
		// Captured now, so the shot lands where the chicken was, not where it moves during the
		// delay.
		Vector3 postlook = look.position;
		gameObject.GetComponent<CircleCollider2D>().radius = 0;
		gameObject.GetComponent<CircleCollider2D>().enabled = false;
		yield return new WaitForSeconds( 0.5f);
		initz.AtkAnim();
		Sound_.sound.Play(Sound_.sound._list._sound_Sfx_Cannon_shot);
		GameObject shoted1 = Instantiate (_bullet, _shootingTarget.position, focus.transform.localRotation) as GameObject;	// Instantiate
		TweenPosition TW = shoted1.GetComponent<TweenPosition>();
		TW.from = shoted1.transform.position;
		TW.to = postlook;
		TW.enabled = true;
		Destroy (shoted1, 2f);
		look = null;
	}
}
