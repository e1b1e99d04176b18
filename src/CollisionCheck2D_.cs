using UnityEngine;

/// <summary>
/// Remembers the last collider that entered this object's trigger and runs onEnter, so the owner
/// reads the contact through getEnter().
/// </summary>
public class CollisionCheck2D_ : MonoBehaviour {
	public EventDelegate onEnter;
	Collider2D enter;

	public Collider2D getEnter()
	{
		return enter;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(!enabled)return;
		enter = other;
		if(onEnter != null)onEnter.Execute();
	}
}
