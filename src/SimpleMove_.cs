using UnityEngine;

public class SimpleMove_ : MonoBehaviour {
	public Vector3 Dir;
	public float Speed;
	// Update is called once per frame
	void Update () {
		// Translate moves in local space by default; the speed is per second.
		transform.Translate(Dir*Speed*Time.deltaTime);
	}
}
