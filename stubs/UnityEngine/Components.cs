// Stand-in for Unity 4's built-in components: Transform, renderers, Animator/Animation, AudioSource,
// ParticleSystem, 2D colliders, Rigidbody2D and Camera. Plain state that the host can read.
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Transform : Component {
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 _lpos, _lscale = Vector3.one;
		Quaternion _lrot = Quaternion.identity;

		public Vector3 localPosition { get { return _lpos; } set { _lpos = value; } }
		public Quaternion localRotation { get { return _lrot; } set { _lrot = value; } }
		public Vector3 localScale { get { return _lscale; } set { _lscale = value; } }

		public Vector3 position {
			get { return _parent == null ? _lpos : _parent.TransformPoint(_lpos); }
			set { _lpos = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return _parent == null ? _lrot : _parent.rotation * _lrot; }
			set { _lrot = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 lossyScale { get { return _parent == null ? _lscale : Vector3.Scale(_parent.lossyScale, _lscale); } }

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 q = _lpos + _lrot * Vector3.Scale(_lscale, p);
			return _parent == null ? q : _parent.TransformPoint(q);
		}
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 q = Quaternion.Inverse(_lrot) * ((_parent == null ? p : _parent.InverseTransformPoint(p)) - _lpos);
			return Vector3.Scale(q, Inv(_lscale));
		}
		static Vector3 Inv(Vector3 s) { return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z); }

		// Unity 4: changing the parent keeps the world position, rotation and scale.
		public Transform parent {
			get { return _parent; }
			set {
				if (ReferenceEquals(value, _parent)) return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (_parent != null) _parent.children.Remove(this);
				_parent = null;
				if (value != null) value.AddChild(this);
				position = p;
				rotation = r;
				localScale = _parent == null ? s : Vector3.Scale(s, Inv(_parent.lossyScale));
				Engine.RefreshTree(gameObject);
			}
		}
		internal void AddChild(Transform t) { t._parent = this; children.Add(t); }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// Space.Self, as Unity's defaults.
		public void Translate(Vector3 v) { position += rotation * v; }
		public void Rotate(Vector3 euler) { _lrot = _lrot * Quaternion.Euler(euler); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public int sortingOrder;
	}
	public sealed class SpriteRenderer : Renderer {
		public Color color = Color.white;
		public Sprite sprite;
	}
	public sealed class LineRenderer : Renderer {
		public Vector3[] positions = new Vector3[2];
		/// <summary>
		/// An index past the end grows the array here. Unity's LineRenderer needs SetVertexCount
		/// first and reports an out-of-range index instead of growing.
		/// </summary>
		public void SetPosition(int index, Vector3 p) {
			if (index >= positions.Length) System.Array.Resize(ref positions, index + 1);
			positions[index] = p;
		}
	}
	public sealed class TextMesh : Component {
		public string text = "";
	}

	// Keeps the state it was told to play and its bool parameters.
	public sealed class Animator : Behaviour {
		public string state = "";
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { state = stateName; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
	}

	// Legacy animation: keeps the clip it was told to play; it plays until stopped.
	public sealed class Animation : Behaviour {
		public string state = "";
		public bool isPlaying;
		/// <summary>
		/// Play returns true and marks the clip as playing for any name. Unity's Animation.Play
		/// returns false when the clip is not on the component.
		/// </summary>
		public bool Play(string clip) { state = clip; isPlaying = true; return true; }
		public void Stop() { isPlaying = false; }
	}

	public sealed class AudioClip : Object { }
	public sealed class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1;
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true until Stop is called, since no clip length is tracked. In Unity a
		/// clip that does not loop stops by itself at its end.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public sealed class ParticleSystem : Component {
		public bool enableEmission = true;
		public bool isPlaying;
		/// <summary>
		/// As with AudioSource here, isPlaying only goes false on Stop. A Unity particle system
		/// that does not loop stops by itself once its duration ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Collider2D : Behaviour {
		internal int epoch;	// a collider switched on again makes new contacts
		internal override void OnEnabledChanged() { if (enabled) epoch++; }
		public bool isTrigger;
		public Vector2 offset;
	}
	public sealed class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
	}
	public sealed class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
	}

	// Integrated by the engine each frame unless kinematic.
	public sealed class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity, mass = 1, gravityScale = 1;
		public bool isKinematic, fixedAngle;
		// Force mode: the change one 0.02 s physics step would give.
		public void AddForce(Vector2 force) { if (!isKinematic) velocity += force * (0.02f / mass); }
		public void AddTorque(float torque) { if (!isKinematic) angularVelocity += torque * (0.02f / mass); }
	}

	// Screen and world map one to one.
	public sealed class Camera : Behaviour {
		public static Camera main {
			get {
				// When no active object tagged MainCamera has a Camera, this stub creates a Main
				// Camera object and returns its Camera, where Unity returns null.
				foreach (GameObject g in Engine.objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() != null) return g.GetComponent<Camera>();
				GameObject c = new GameObject("Main Camera");
				c.tag = "MainCamera";
				return c.AddComponent<Camera>();
			}
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
	}
}
