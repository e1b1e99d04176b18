/*
 * Sweeps a growing circle collider over and over; when it touches a chicken, the shared shot is
 * aimed at that chicken and fired.
 */
using System.Collections;
using UnityEngine;

public class Bot_ : MonoBehaviour
{
	public float time;
	public CollisionCheck2D_ c2d;

	// Use this for initialization
	void Start ()
    {
		StartCoroutine(BotShot());
	}
	
	public void Hit()
    {
		if(c2d.getEnter().tag == "chicken")
        {
			Raycast2D_MonitorClick_._ObjRaycasyMover2D.transform.position = c2d.getEnter().gameObject.transform.position;
			_manager.mg.shoot.Shooting();
			// Disabling stops further shots this cycle; BotShot turns the collider back on when
			// the next cycle starts.
			gameObject.GetComponent<CircleCollider2D>().enabled = false;
		}
	}

	IEnumerator BotShot()
    {
		gameObject.GetComponent<CircleCollider2D>().enabled = true;
		gameObject.transform.localScale = Vector3.zero;
		iTween.ScaleTo(gameObject, new Vector3(10, 10, 10), time);
		yield return new WaitForSeconds(time);
		iTween.ScaleTo(gameObject, new Vector3(10, 10, 10), 0.001f);
		StartCoroutine(BotShot());
	}
}
