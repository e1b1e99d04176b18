// Stand-in for the Unity 4 player loop (no Unity counterpart as a class): scenes, prefabs, frames, messages,
// coroutines, delayed destroys, simple 2D physics and trigger contacts. Host API: static class Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal string method;
		internal bool done;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal int frame;
	}
	public class AsyncOperation : YieldInstruction {
		internal int level;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static readonly List<KeyValuePair<string, Object>> resources = new List<KeyValuePair<string, Object>>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly List<GameObject> prefabs = new List<GameObject>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<Action> later = new List<Action>();
		static HashSet<(int, int, int, int)> contacts = new HashSet<(int, int, int, int)>();
		static bool deferring = true, inFrame;
		static int frame, pendingLevel = -1;
		internal static AsyncOperation pendingAsync;

		// Unscaled seconds since Reset.
		public static float time { get; private set; }

		// Root objects of the running scene, in creation order.
		public static IList<GameObject> SceneRoots { get { return objects.FindAll(g => g.transform.parent == null); } }

		public static void Reset() {
			foreach (GameObject g in objects) Kill(g);
			foreach (GameObject g in prefabs) foreach (GameObject t in Tree(g)) Kill(t);
			objects.Clear(); prefabs.Clear(); scenes.Clear(); resources.Clear(); coroutines.Clear(); destroys.Clear();
			pendingAwake.Clear(); later.Clear(); contacts.Clear();
			pendingLevel = -1; pendingAsync = null; frame = 0; time = 0;
			Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0;
			Time.timeScale = 1;
			Input.Reset();
			GUILayout.Reset();
			PlayerPrefs.Reload();
			Application.loadedLevel = 0;
			Screen.orientation = ScreenOrientation.Portrait;
		}
		static void Kill(GameObject g) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }

		public static void RegisterScene(int index, Action build) { scenes[index] = build; }
		public static void RegisterResource(string path, Object asset) { resources.Add(new KeyValuePair<string, Object>(path, asset)); }
		public static void Later(Action a) { later.Add(a); }

		// Takes a freshly built root out of the scene and keeps it as an asset.
		public static GameObject MakePrefab(GameObject go) {
			foreach (GameObject g in Tree(go)) { g.inScene = false; objects.Remove(g); }
			RefreshTree(go);
			prefabs.Add(go);
			return go;
		}

		// From game code the load happens at the end of the frame, as in Unity.
		public static void LoadLevel(int index) {
			if (inFrame) pendingLevel = index;
			else LoadNow(index);
		}
		static void LoadNow(int index) {
			foreach (GameObject g in SceneRoots) DestroyNow(g);
			contacts.Clear();
			Application.loadedLevel = index;
			Action build;
			if (!scenes.TryGetValue(index, out build)) { Debug.LogError("Level " + index + " is not registered"); return; }
			bool was = deferring;
			deferring = true;
			build();
			deferring = was;
			Flush();
		}

		public static void Frame(float dt) {
			Flush();
			frame++;
			time += dt;
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.NextFrame();
			inFrame = true;
			deferring = false;
			try {
				if (pendingAsync != null) {
					AsyncOperation op = pendingAsync;
					pendingAsync = null;
					// An async load completes whole at the start of the next frame, and progress
					// jumps straight from 0 to 1. Unity's progress rises while the load goes on.
					LoadNow(op.level);
					op.progress = 1;
					op.isDone = true;
				}
				List<Action> now = later;
				later = new List<Action>();
				foreach (Action a in now) Guard(a);
				Starts();
				foreach (MonoBehaviour b in Behaviours()) if (b.live && b.started) Call(b, "Update");
				RunCoroutines(false);
				// As in Unity, a behaviour made during Update starts before the physics step that first involves it.
				Starts();
				// Physics and trigger messages come after Update and coroutines here, and
				// FixedUpdate is never called. Unity runs FixedUpdate, the physics step and
				// trigger messages before Update.
				Physics();
				Triggers();
				foreach (MonoBehaviour b in Behaviours()) if (b.live && b.started) Call(b, "LateUpdate");
				GUILayout.Begin();
				// OnGUI runs once per frame here. Unity calls it several times a frame, once per
				// GUI event such as layout and repaint.
				foreach (MonoBehaviour b in Behaviours()) if (b.live) Call(b, "OnGUI");
				GUILayout.End();
				RunCoroutines(true);
				List<Object> due = new List<Object>();
				for (int i = 0; i < destroys.Count; i++)
					if (destroys[i].Value <= Time.time) { due.Add(destroys[i].Key); destroys.RemoveAt(i--); }
				foreach (Object o in due) DestroyNow(o);
				if (pendingLevel >= 0) { int l = pendingLevel; pendingLevel = -1; LoadNow(l); }
			} finally {
				inFrame = false;
				deferring = true;
			}
		}

		static void Starts() {
			foreach (MonoBehaviour b in Behaviours())
				if (b.live && !b.started) { b.started = true; Call(b, "Start"); }
		}

		// Pre-order list of a tree.
		internal static List<GameObject> Tree(GameObject g) {
			List<GameObject> l = new List<GameObject>();
			l.Add(g);
			for (int i = 0; i < l.Count; i++)
				foreach (Transform t in l[i].transform.children) l.Add(t.gameObject);
			return l;
		}
		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> l = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.comps) if (c is MonoBehaviour) l.Add((MonoBehaviour)c);
			return l;
		}

		// Awake/OnEnable now while scripts run; objects built by the host wait for the scene build to end or
		// the next frame (as objects loaded from a scene file), so prefabs built by the host never wake.
		internal static void Awaken(Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			if (deferring) { b.pending = true; pendingAwake.Add(b); }
			else Refresh(b);
		}
		static void Flush() {
			while (pendingAwake.Count > 0) {
				MonoBehaviour[] l = pendingAwake.ToArray();
				pendingAwake.Clear();
				foreach (MonoBehaviour b in l) { b.pending = false; Refresh(b); }
			}
		}
		internal static void RefreshTree(GameObject g) {
			foreach (GameObject t in Tree(g))
				foreach (Component c in t.comps.ToArray()) if (c is MonoBehaviour) Refresh((MonoBehaviour)c);
		}
		// Brings Awake/OnEnable/OnDisable in line with the behaviour's state; deactivation kills coroutines.
		internal static void Refresh(MonoBehaviour b) {
			if (b.pending || b.destroyed) return;
			if (b.go.activeInHierarchy && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
			bool on = !b.destroyed && b.enabled && b.go.activeInHierarchy;
			if (on != b.live) { b.live = on; Call(b, on ? "OnEnable" : "OnDisable"); }
			if (!b.go.activeInHierarchy) b.StopAllCoroutines();
		}

		internal static void DestroyNow(Object o) {
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			if (g == null) {
				Component c = o as Component;
				// Destroying a Transform is silently ignored here, where Unity logs an error.
				if (c is Transform) return;
				if (c is MonoBehaviour) Retire((MonoBehaviour)c);
				o.destroyed = true;
				if (c != null) c.go.comps.Remove(c);
				return;
			}
			List<GameObject> tree = Tree(g);
			foreach (GameObject t in tree)
				foreach (Component c in t.comps.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).live) { ((MonoBehaviour)c).live = false; Call((MonoBehaviour)c, "OnDisable"); }
			foreach (GameObject t in tree)
				foreach (Component c in t.comps.ToArray()) if (c is MonoBehaviour) Retire((MonoBehaviour)c);
			foreach (GameObject t in tree) { Kill(t); objects.Remove(t); }
			if (g.transform._parent != null) g.transform._parent.children.Remove(g.transform);
			g.transform._parent = null;
		}
		static void Retire(MonoBehaviour b) {
			if (b.live) { b.live = false; Call(b, "OnDisable"); }
			b.StopAllCoroutines();
			if (b.awoken) { b.awoken = false; Call(b, "OnDestroy"); }
		}

		// Messages: found by name on the class or a base, any access level.
		static MethodInfo Find(Type type, string name, int argc) {
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == argc) { m = mi; break; }
			return methods[key] = m;
		}
		internal static void Call(MonoBehaviour b, string name, params object[] args) {
			MethodInfo m = Find(b.GetType(), name, args.Length);
			if (m == null) return;
			try {
				IEnumerator r = m.Invoke(b, args) as IEnumerator;
				if (r != null) b.StartCoroutine(r);
			} catch (TargetInvocationException e) {
				Log(e.InnerException);
			}
		}
		static void Guard(Action a) {
			try { a(); } catch (Exception e) { Log(e); }
		}
		// Like Unity, an exception in a script is printed and the frame goes on.
		static void Log(Exception e) { Console.Out.WriteLine("Exception: " + e); }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			string n = routine.GetType().Name;
			int a = n.IndexOf('<'), z = n.IndexOf('>');
			Coroutine c = new Coroutine { owner = owner, method = a >= 0 && z > a ? n.Substring(a + 1, z - a - 1) : n };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}
		static void Step(Coroutine c) {
			while (!c.done) {
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); } catch (Exception e) { Log(e); c.done = true; break; }
				if (!more) {
					c.stack.Pop();
					if (c.stack.Count == 0) c.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				c.wait = y;
				c.frame = frame;
				if (y is WaitForSeconds) c.until = Time.time + ((WaitForSeconds)y).seconds;
				break;
			}
			if (c.done) coroutines.Remove(c);
		}
		static bool Ready(Coroutine c, bool endOfFrame) {
			object y = c.wait;
			if (y is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || c.frame >= frame) return false;
			if (y is WaitForSeconds) return Time.time >= c.until;
			if (y is Coroutine) return ((Coroutine)y).done;
			if (y is AsyncOperation) return ((AsyncOperation)y).isDone;
			return true;
		}
		static void RunCoroutines(bool endOfFrame) {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) c.done = true;
				else if (Ready(c, endOfFrame)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		/// <summary>
		/// Bodies move by the frame's deltaTime, not a fixed 0.02 s step, and only gravity and
		/// their own velocities act. There is no drag, no collision response and no use of mass in
		/// the motion, unlike Unity's 2D physics.
		/// </summary>
		static void Physics() {
			float dt = Time.deltaTime;
			foreach (GameObject g in objects.ToArray()) {
				Rigidbody2D rb = g.GetComponent<Rigidbody2D>();
				if (rb == null || rb.isKinematic || !g.activeInHierarchy) continue;
				rb.velocity += new Vector2(0, -9.81f * rb.gravityScale * dt);
				g.transform.position += (Vector3)(rb.velocity * dt);
				if (!rb.fixedAngle) g.transform.rotation = Quaternion.Euler(0, 0, rb.angularVelocity * dt) * g.transform.rotation;
			}
		}

		// Enabled colliders on active scene objects.
		internal static List<Collider2D> Colliders() {
			List<Collider2D> l = new List<Collider2D>();
			foreach (GameObject g in objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.comps) if (c is Collider2D && ((Collider2D)c).enabled) l.Add((Collider2D)c);
			return l;
		}
		/// <summary>
		/// Unlike Unity, a pair fires here without either collider being a trigger or having a
		/// Rigidbody2D. Only OnTriggerEnter2D is ever sent: there are no stay, exit or collision
		/// messages.
		/// </summary>
		static void Triggers() {
			List<Collider2D> cols = Colliders();
			List<Shape> shapes = cols.ConvertAll(c => new Shape(c));
			HashSet<(int, int, int, int)> now = new HashSet<(int, int, int, int)>();
			List<Collider2D> enter = new List<Collider2D>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++) {
					if (cols[i].go == cols[j].go || !shapes[i].Overlaps(shapes[j])) continue;
					var key = (cols[i].id, cols[i].epoch, cols[j].id, cols[j].epoch);
					now.Add(key);
					if (!contacts.Contains(key)) { enter.Add(cols[i]); enter.Add(cols[j]); }
				}
			contacts = now;
			for (int i = 0; i < enter.Count; i += 2) {
				Send(enter[i], enter[i + 1]);
				Send(enter[i + 1], enter[i]);
			}
		}
		// Sent to every behaviour on the object, enabled or not, as Unity does.
		static void Send(Collider2D self, Collider2D other) {
			if (self.destroyed || !self.go.activeInHierarchy) return;
			foreach (Component c in self.go.comps.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call((MonoBehaviour)c, "OnTriggerEnter2D", other);
		}
	}

	// A collider in world space: circle, or box with its own axes.
	struct Shape {
		Vector2 c, ax, ay;
		float hx, hy, r;
		bool circle;
		public Shape(Collider2D col) {
			Transform t = col.transform;
			Vector3 s = t.lossyScale;
			c = t.TransformPoint(col.offset);
			float a = t.rotation.eulerAngles.z * Mathf.Deg2Rad;
			ax = new Vector2(Mathf.Cos(a), Mathf.Sin(a));
			ay = new Vector2(-ax.y, ax.x);
			CircleCollider2D cc = col as CircleCollider2D;
			BoxCollider2D bc = col as BoxCollider2D;
			circle = cc != null;
			r = circle ? cc.radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)) : 0;
			hx = bc != null ? bc.size.x * 0.5f * Mathf.Abs(s.x) : 0;
			hy = bc != null ? bc.size.y * 0.5f * Mathf.Abs(s.y) : 0;
		}
		static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }
		static float Clamp(float v, float h) { return v < -h ? -h : v > h ? h : v; }
		Vector2 Closest(Vector2 p) {
			Vector2 d = p - c;
			return c + ax * Clamp(Dot(d, ax), hx) + ay * Clamp(Dot(d, ay), hy);
		}
		public bool Contains(Vector2 p) { return circle ? (p - c).magnitude <= r : (p - Closest(p)).magnitude < 1e-5f; }
		float Extent(Vector2 axis) { return circle ? r : hx * Mathf.Abs(Dot(ax, axis)) + hy * Mathf.Abs(Dot(ay, axis)); }
		public bool Overlaps(Shape o) {
			if (circle && o.circle) return (c - o.c).magnitude <= r + o.r;
			if (circle) return (c - o.Closest(c)).magnitude <= r;
			if (o.circle) return (o.c - Closest(o.c)).magnitude <= o.r;
			foreach (Vector2 axis in new[] { ax, ay, o.ax, o.ay })
				if (Mathf.Abs(Dot(o.c - c, axis)) > Extent(axis) + o.Extent(axis)) return false;
			return true;
		}
	}
}
