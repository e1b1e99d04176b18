// Stand-in for NGUI 3's tweens and UIPlayTween: a tween runs over `duration` seconds of real
// time while enabled (NGUI tweens ignore the time scale, so they also run during a pause), then sets its end value, disables itself and executes onFinished.
// Enabling a tween starts it again from the beginning.
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween {
	public enum Direction { Reverse = -1, Forward = 1 }
}

public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mTime;
	bool mForward = true;

	void OnEnable() {
		mTime = 0f;
	}

	void Update() {
		mTime += Time.unscaledDeltaTime;
		float f = duration > 0f ? mTime / duration : 1f;
		if (f > 1f) f = 1f;
		Sample(mForward ? f : 1f - f);
		if (f >= 1f) {
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	// Plays from the start of the given direction (reverse runs from `to` back to `from`).
	public void Play(bool forward) {
		mForward = forward;
		mTime = 0f;
		enabled = true;
	}

	// f = 0 is `from`, f = 1 is `to`.
	protected abstract void Sample(float f);
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float f) {
		transform.localPosition = Vector3.Lerp(from, to, f);
	}
}

public class TweenRotation : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float f) {
		transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f));
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float f) {
		transform.localScale = Vector3.Lerp(from, to, f);
	}
}

public class TweenColor : UITweener {
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Sample(float f) {
		SetColor(gameObject, Color.Lerp(from, to, f));
	}

	// The colour of a widget or sprite renderer on go (white when it has neither).
	internal static Color GetColor(GameObject go) {
		UIWidget w = go.GetComponent<UIWidget>();
		if (w != null) return w.color;
		SpriteRenderer s = go.GetComponent<SpriteRenderer>();
		return s != null ? s.color : Color.white;
	}

	internal static void SetColor(GameObject go, Color c) {
		UIWidget w = go.GetComponent<UIWidget>();
		if (w != null) w.color = c;
		SpriteRenderer s = go.GetComponent<SpriteRenderer>();
		if (s != null) s.color = c;
	}
}

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float f) {
		float a = from + (to - from) * f;
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = a;
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) p.alpha = a;
	}
}

public class UIPlayTween : MonoBehaviour {
	public GameObject tweenTarget;
	public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;

	// Plays the tweens on tweenTarget (or this object) in playDirection, or against it when
	// forward is false.
	public void Play(bool forward) {
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		bool dir = forward == (playDirection == AnimationOrTween.Direction.Forward);
		foreach (UITweener t in go.GetComponents<UITweener>()) t.Play(dir);
	}
}
