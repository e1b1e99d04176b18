// Stand-in for iTween: each call adds an iTween component to the object that moves, rotates,
// scales or colours it toward the value over `time` seconds of scaled time, then removes itself.
// From variants set the value at once and go back to the original; ShakeScale shakes, then restores.
using UnityEngine;

public class iTween : MonoBehaviour {
	enum Kind { None, Move, Rotate, Scale, Tint, Shake }

	Kind kind;
	Vector3 v0, v1;
	Color c0, c1;
	float time, elapsed;
	bool flip;

	public static void MoveTo(GameObject go, Vector3 position, float time) {
		Add(go, Kind.Move, time).Vectors(go.transform.position, position);
	}

	public static void RotateTo(GameObject go, Vector3 euler, float time) {
		Vector3 e = go.transform.rotation.eulerAngles;
		// Each angle turns the short way round.
		Add(go, Kind.Rotate, time).Vectors(e, new Vector3(Near(e.x, euler.x), Near(e.y, euler.y), Near(e.z, euler.z)));
	}

	public static void ScaleTo(GameObject go, Vector3 scale, float time) {
		Add(go, Kind.Scale, time).Vectors(go.transform.localScale, scale);
	}

	public static void ScaleFrom(GameObject go, Vector3 scale, float time) {
		Add(go, Kind.Scale, time).Vectors(scale, go.transform.localScale);
		go.transform.localScale = scale;
	}

	public static void ShakeScale(GameObject go, Vector3 amount, float time) {
		Add(go, Kind.Shake, time).Vectors(go.transform.localScale, amount);
	}

	public static void ColorTo(GameObject go, Color color, float time) {
		iTween t = Add(go, Kind.Tint, time);
		t.c0 = TweenColor.GetColor(go);
		t.c1 = color;
	}

	public static void ColorFrom(GameObject go, Color color, float time) {
		iTween t = Add(go, Kind.Tint, time);
		t.c0 = color;
		t.c1 = TweenColor.GetColor(go);
		TweenColor.SetColor(go, color);
	}

	static iTween Add(GameObject go, Kind kind, float time) {
		iTween t = go.AddComponent<iTween>();
		t.kind = kind;
		t.time = time;
		return t;
	}

	void Vectors(Vector3 a, Vector3 b) {
		v0 = a;
		v1 = b;
	}

	static float Near(float from, float to) {
		float d = (to - from) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return from + d;
	}

	void Update() {
		// A copy made by Instantiate has nothing to play.
		if (kind == Kind.None) {
			Destroy(this);
			return;
		}
		elapsed += Time.deltaTime;
		float f = time > 0f ? elapsed / time : 1f;
		if (f > 1f) f = 1f;
		Vector3 v = Vector3.Lerp(v0, v1, f);
		switch (kind) {
		case Kind.Move: transform.position = v; break;
		case Kind.Rotate: transform.rotation = Quaternion.Euler(v); break;
		case Kind.Scale: transform.localScale = v; break;
		case Kind.Tint: TweenColor.SetColor(gameObject, Color.Lerp(c0, c1, f)); break;
		case Kind.Shake:
			// Swings by a shrinking share of the amount, alternating sides each frame.
			flip = !flip;
			transform.localScale = v0 + v1 * ((1f - f) * (flip ? 1f : -1f));
			break;
		}
		if (f >= 1f) {
			kind = Kind.None;
			Destroy(this);
		}
	}
}
