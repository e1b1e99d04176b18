/*
 * Exposes Take for animation events and forwards the call to the onTake delegate.
 */
using UnityEngine;

public class AnimationCallBack : MonoBehaviour {

	public EventDelegate onTake;
	public void Take(){
		onTake.Execute();
	}
}
