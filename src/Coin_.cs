/*
 * Launches a coin with a random sideways push, lift and spin. Once its collision check reports the
 * ground, it freezes the coin after half a second and destroys it half a second later.
 */
using System.Collections;
using UnityEngine;

public class Coin_ : MonoBehaviour
{
	public CollisionCheck2D_ CC2;

    // Use this for initialization
    void Start ()
    {
        gameObject.rigidbody2D.AddForce(Vector2.right * Random.Range(-300, 300));
        gameObject.rigidbody2D.AddForce(Vector2.up * Random.Range(200, 300));
        gameObject.rigidbody2D.AddTorque(Random.Range(-200, 200));
	}

	public void HitGround()
    {
		if(CC2.getEnter().tag == "ground")
        {
			StartCoroutine(Fix());
		}
	}

	IEnumerator Fix()
    {
		yield return new WaitForSeconds(0.5f);
		gameObject.rigidbody2D.fixedAngle = true;
		gameObject.rigidbody2D.isKinematic = true;
		yield return new WaitForSeconds(0.5f);
		Destroy(gameObject);
	}
}
