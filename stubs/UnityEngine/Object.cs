// Stand-in for Unity 4's Object, GameObject, Component, Behaviour and MonoBehaviour: fake null, Instantiate
// (deep copy of the tree with references into it re-pointed), delayed Destroy, activation and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	/// <summary>
	/// Any string is accepted as a tag here, unlike Unity, where assigning a tag that is not
	/// defined in the project throws.
	/// </summary>
	public class Object {
		static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }

		// Unity's fake null: a destroyed object equals null.
		public static bool operator ==(Object a, Object b) {
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) {
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (!(original is GameObject) && !(original is Component)) return (Object)original.MemberwiseClone();
			Transform t = original is GameObject ? ((GameObject)original).transform : ((Component)original).transform;
			return Instantiate(original, t.position, t.rotation);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			return Cloner.Clone(original, position, rotation);
		}
		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) {
			if (obj == null) return;
			GameObject g = obj is Component ? ((Component)obj).go : obj as GameObject;
			if (g != null && !g.inScene) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
			Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
	}

	/// <summary>
	/// The height argument is dropped here, while Unity's SpaceAttribute keeps it in a public
	/// height field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public Rigidbody2D rigidbody2D { get { return go.rigidbody2D; } }
		public Collider2D collider2D { get { return go.collider2D; } }
		public Animation animation { get { return go.animation; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }
	}

	public class Behaviour : Component {
		[SerializeField] bool _enabled = true;
		public bool enabled { get { return _enabled; } set { if (_enabled != value) { _enabled = value; OnEnabledChanged(); } } }
		internal virtual void OnEnabledChanged() { }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, live, started, pending;
		internal override void OnEnabledChanged() { Engine.Refresh(this); }

		public static void print(object message) { Debug.Log(message); }
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!go.activeInHierarchy || destroyed) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.StartCoroutine(this, routine);
		}
		public void StopCoroutine(string methodName) {
			foreach (Coroutine c in Engine.coroutines)
				if (c.owner == this && c.method == methodName) c.done = true;
		}
		public void StopCoroutine(IEnumerator routine) {
			foreach (Coroutine c in Engine.coroutines)
				if (c.owner == this && c.stack.Contains(routine)) c.done = true;
		}
		public void StopAllCoroutines() {
			foreach (Coroutine c in Engine.coroutines)
				if (c.owner == this) c.done = true;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> comps = new List<Component>();
		internal bool inScene;
		bool _active = true;
		Transform _transform;
		public string tag = "Untagged";
		/// <summary>
		/// Any int is stored as the layer here, while Unity logs an error for a layer outside 0 to
		/// 31 and does not set it.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register) {
			this.name = name;
			_transform = new Transform();
			_transform.go = this;
			comps.Add(_transform);
			if (register) { inScene = true; Engine.objects.Add(this); }
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy {
			get { return inScene && !destroyed && _active && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value) {
			if (_active == value) return;
			_active = value;
			Engine.RefreshTree(this);
			if (value) foreach (Collider2D c in GetComponentsInChildren<Collider2D>(true)) c.epoch++;
		}

		public T GetComponent<T>() {
			foreach (Component c in comps) if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}
		public T[] GetComponents<T>() {
			List<T> l = new List<T>();
			foreach (Component c in comps) if (c is T && !c.destroyed) l.Add((T)(object)c);
			return l.ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			List<T> l = new List<T>();
			foreach (GameObject g in Engine.Tree(this))
				if (includeInactive || g.activeInHierarchy) l.AddRange(g.GetComponents<T>());
			return l.ToArray();
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			Engine.Awaken(c);
			return c;
		}

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		// Active scene objects only.
		public static GameObject Find(string name) {
			// Only an exact name match is found here, while Unity's Find also takes a
			// slash-separated path and walks down the hierarchy.
			foreach (GameObject g in Engine.objects)
				if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			// A tag nobody uses gives an empty array here, while Unity throws for a tag that is
			// not defined.
			return Engine.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	// Copies a tree for Instantiate.
	static class Cloner {
		public static Object Clone(Object original, Vector3 position, Quaternion rotation) {
			GameObject root = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			foreach (GameObject src in Engine.Tree(root)) {
				GameObject dst = new GameObject(src.name, false);
				dst.tag = src.tag;
				dst.layer = src.layer;
				if (!src.activeSelf) dst.SetActive(false);
				map[src] = dst;
				map[src.transform] = dst.transform;
				foreach (Component c in src.comps) {
					if (c is Transform || c.destroyed) continue;
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.go = dst;
					dst.comps.Add(n);
					map[c] = n;
				}
				made.Add(dst);
			}
			foreach (GameObject src in Engine.Tree(root)) {
				GameObject dst = (GameObject)map[src];
				if (src != root) ((Transform)map[src.transform.parent]).AddChild(dst.transform);
				dst.transform.localPosition = src.transform.localPosition;
				dst.transform.localRotation = src.transform.localRotation;
				dst.transform.localScale = src.transform.localScale;
				foreach (Component c in src.comps)
					if (!(c is Transform) && !c.destroyed) CopyFields(c, map[c], typeof(Object), map);
			}
			GameObject top = made[0];
			top.name = root.name + "(Clone)";
			top.transform.position = position;
			top.transform.rotation = rotation;
			foreach (GameObject g in made) { g.inScene = true; Engine.objects.Add(g); }
			foreach (GameObject g in made)
				foreach (Component c in g.comps.ToArray()) Engine.Awaken(c);
			return map[original];
		}

		static IEnumerable<FieldInfo> Fields(Type t, Type stop) {
			for (; t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly)
						yield return f;
		}

		static void CopyFields(object src, object dst, Type stop, Dictionary<Object, Object> map) {
			foreach (FieldInfo f in Fields(src.GetType(), stop)) {
				object v = f.GetValue(src);
				if (Copyable(f.FieldType)) f.SetValue(dst, Copy(v, map));
			}
		}

		// Types Unity serialises; other fields keep the value the constructor gave them.
		static bool Copyable(Type t) {
			if (t.IsArray) return Copyable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(t.GetGenericArguments()[0]);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object Copy(object v, Dictionary<Object, Object> map) {
			// A null field of a serializable class stays null in the copy, while Unity's
			// serializer cannot store null there and gives the copy a new default instance.
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object) { Object m; return map.TryGetValue((Object)v, out m) ? m : v; }
			if (v is Array) {
				Array a = (Array)v, n = Array.CreateInstance(v.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList) {
				IList l = (IList)v, n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object o in l) n.Add(Copy(o, map));
				return n;
			}
			Type t = v.GetType();
			object c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, c, typeof(object), map);
			return c;
		}
	}
}
