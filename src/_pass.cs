/*
 * Fade overlay. SetClose fades the image from opaque to clear and marks the object for
 * destruction, while SetOpen fades from clear to opaque and keeps it. Onfinish destroys only a
 * closing overlay, then runs _onFinish when one is set.
 */
using UnityEngine;

public class _pass : MonoBehaviour {

	public UITexture _image;
	public TweenAlpha _Ta;
	public EventDelegate _onFinish;
	public bool isAutoDes;

	public void SetClose(float time)
	{
		_image.enabled=true;
		_image.alpha=1f;
		_Ta.from=1f;
		_Ta.to=0f;
		_Ta.duration=time;
		_Ta.enabled=true;
		isAutoDes=true;
	}

	public void SetOpen(float time)
	{
		_image.enabled=true;
		_image.alpha=0f;
		_Ta.from=0f;
		_Ta.to=1f;
		_Ta.duration=time;
		_Ta.enabled=true;

	}

	public void Onfinish()
	{
		if(isAutoDes)
		{
		Destroy(gameObject);
		}

		if(_onFinish!=null)
		{
			_onFinish.Execute();
		}
	}



}
