/*
 * Draws a jittery six-point line from this object to a target every frame, like an arc; linker
 * sets a still line instead.
 */
using UnityEngine;

public class Line_linker : MonoBehaviour {
	public Transform target;
	public float Flcating;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(target != null)
        {
			Vector3 postTarget = target.position;
			gameObject.GetComponent<LineRenderer>().SetPosition(0, transform.position);
			for(int i = 2;i <= 5; i++)
            {
				// Point i-1 sits (i-1)/6 of the way to the target, so points 1 to 4 cover one to
				// four sixths, each jittered by up to Flcating.
				Vector3 newpost = transform.position + ((postTarget-transform.position)*(i-1))/6;
				newpost.x += Random.Range(-Flcating, Flcating);
				newpost.y += Random.Range(-Flcating, Flcating);
				gameObject.GetComponent<LineRenderer>().SetPosition(i-1, newpost);
			}
			gameObject.GetComponent<LineRenderer>().SetPosition(5, postTarget);
		}
	}

	public void linker(Transform tran)
    {
		gameObject.GetComponent<LineRenderer>().SetPosition(0, transform.position);
		for(int i = 1; i <= 5; i++)
        {
			gameObject.GetComponent<LineRenderer>().SetPosition(i, tran.position);
		}
	}
}
