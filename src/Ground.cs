/*
 * Destroys cannon bullets that land on the ground; other bullets and objects are left alone.
 */
using UnityEngine;

public class Ground : MonoBehaviour
{
	public CollisionCheck2D_ c2d;

	public void hit()
    {
		if(c2d.getEnter().gameObject.tag == "bullet")
        {
			_bullet b = c2d.getEnter().gameObject.GetComponent<_bullet>();
			if(b.bullet == bullettype.cannon)
            {
				b.Des();
			}
		}
	}
}
