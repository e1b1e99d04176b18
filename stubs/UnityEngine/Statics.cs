// Stand-in for Unity 4's static services and assets: Time, Debug, Input, PlayerPrefs, Resources, Application,
// Screen, Handheld, GUI/GUILayout, Physics2D, LayerMask, WWW, TextAsset/Texture/Sprite and their enums.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		// Scaled seconds since Reset.
		public static float time { get; internal set; }
		/// <summary>
		/// Any value is accepted here, while Unity rejects a time scale outside 0 to 100 with an
		/// error.
		/// </summary>
		public static float timeScale { get; set; } = 1;
	}

	public static class Debug {
		static void Print(string prefix, object m) { Console.Out.WriteLine(prefix + (m == null ? "Null" : m.ToString())); }
		public static void Log(object message) { Print("", message); }
		public static void LogWarning(object message) { Print("Warning: ", message); }
		public static void LogError(object message) { Print("Error: ", message); }
	}

	/// <summary>
	/// Only these keys exist here. Unity's KeyCode gives the same numbers to these letters and has
	/// many more members.
	/// </summary>
	public enum KeyCode { F = 102, G = 103, H = 104, J = 106, K = 107, S = 115 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch {
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	// The host sets the state; the engine turns it into this frame's values at the start of each Frame.
	public static class Input {
		static Vector3 mouse;
		static bool hostHeld, held, pendDown, pendUp, down, up;
		static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
		static Touch[] nextTouches = new Touch[0], frameTouches = new Touch[0];

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only the left button (0) ever reads as pressed here, while Unity also reports buttons 1
		/// and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static int touchCount { get { return frameTouches.Length; } }
		public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }

		// Button 0; a press and a release between two frames give both edges in the next frame.
		public static void SetMouse(Vector3 pos, bool isHeld) {
			mouse = pos;
			if (isHeld && !hostHeld) pendDown = true;
			if (!isHeld && hostHeld) pendUp = true;
			hostHeld = isHeld;
		}
		// Down (and held) for the next frame only.
		public static void SetKey(KeyCode k) { nextKeys.Add(k); }
		// The touches of the next frame only.
		public static void SetTouches(Touch[] t) { nextTouches = t ?? new Touch[0]; }

		internal static void NextFrame() {
			down = pendDown; up = pendUp; held = hostHeld;
			pendDown = pendUp = false;
			keys = nextKeys; nextKeys = new HashSet<KeyCode>();
			frameTouches = nextTouches; nextTouches = new Touch[0];
		}
		internal static void Reset() {
			mouse = Vector3.zero;
			hostHeld = held = pendDown = pendUp = down = up = false;
			nextKeys.Clear(); keys.Clear();
			nextTouches = frameTouches = new Touch[0];
		}
	}

	// Kept in a text file (env GAME_PREFS, default prefs.txt), written on every change: key TAB type:value.
	public static class PlayerPrefs {
		static Dictionary<string, string> data;
		static string File { get { string p = Environment.GetEnvironmentVariable("GAME_PREFS"); return string.IsNullOrEmpty(p) ? "prefs.txt" : p; } }
		static Dictionary<string, string> Data {
			get {
				if (data != null) return data;
				data = new Dictionary<string, string>();
				if (System.IO.File.Exists(File))
					foreach (string line in System.IO.File.ReadAllLines(File)) {
						int t = line.IndexOf('\t');
						if (t > 0) data[Unescape(line.Substring(0, t))] = Unescape(line.Substring(t + 1));
					}
				return data;
			}
		}
		internal static void Reload() { data = null; }
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t"); }
		static string Unescape(string s) {
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 'n' ? '\n' : c == 'r' ? '\r' : c == 't' ? '\t' : c; }
				b.Append(c);
			}
			return b.ToString();
		}
		static string Get(string key, char type) {
			string v;
			return Data.TryGetValue(key, out v) && v[0] == type ? v.Substring(2) : null;
		}
		/// <summary>
		/// Every set rewrites the whole file at once, while Unity keeps changes in memory until
		/// Save is called or the application quits.
		/// </summary>
		static void Set(string key, char type, string v) { Data[key] = type + ":" + v; Save(); }

		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
		public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Data) lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
			System.IO.File.WriteAllLines(File, lines);
		}
	}

	public class TextAsset : Object {
		readonly string _text;
		public TextAsset(string text) { _text = text; }
		public string text { get { return _text; } }
	}
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public sealed class Sprite : Object { }

	// Assets the host registered, else text files under <app dir>/Resources/ (path + ".txt").
	public static class Resources {
		public static Object Load(string path) {
			foreach (KeyValuePair<string, Object> r in Engine.resources) if (r.Key == path) return r.Value;
			string f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!System.IO.File.Exists(f)) return null;
			return new TextAsset(System.IO.File.ReadAllText(f)) { name = Path.GetFileName(path) };
		}
		public static Object[] LoadAll(string path, Type systemTypeInstance) {
			string dir = path.Length == 0 || path.EndsWith("/") ? path : path + "/";
			List<Object> l = new List<Object>();
			foreach (KeyValuePair<string, Object> r in Engine.resources)
				if (r.Key.StartsWith(dir, StringComparison.Ordinal) && systemTypeInstance.IsInstanceOfType(r.Value)) l.Add(r.Value);
			return l.ToArray();
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		// The level is loaded at the start of the next frame.
		public static AsyncOperation LoadLevelAsync(int index) {
			AsyncOperation op = new AsyncOperation { level = index };
			Engine.pendingAsync = op;
			return op;
		}
		/// <summary>
		/// The URL is only written to the console, while Unity hands it to the platform to open.
		/// </summary>
		public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }
	}

	public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3 }
	public static class Screen {
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }
	public static class Handheld {
		/// <summary>
		/// Only the path is printed and nothing plays, while Unity plays the movie on a handheld
		/// device.
		/// </summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) {
			Console.Out.WriteLine("PlayFullScreenMovie: " + path);
			return true;
		}
	}

	public static class GUI {
		public static Matrix4x4 matrix { get; set; }
	}
	// Button(label) is true when the host pressed that label before the frame; Drawn: labels of the last OnGUI.
	public static class GUILayout {
		static List<string> next = new List<string>(), pressed = new List<string>(), drawing = new List<string>();
		public static IList<string> Drawn { get; private set; } = new List<string>();
		public static void Press(string label) { next.Add(label); }
		public static bool Button(string text) { drawing.Add(text); return pressed.Remove(text); }
		internal static void Begin() { pressed = next; next = new List<string>(); drawing = new List<string>(); }
		internal static void End() { Drawn = drawing; }
		internal static void Reset() { next.Clear(); pressed.Clear(); Drawn = drawing = new List<string>(); }
	}

	public static class Physics2D {
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers) {
			Collider2D[] all = OverlapPointAll(point, layerMask);
			return all.Length > 0 ? all[0] : null;
		}
		public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers) {
			List<Collider2D> l = new List<Collider2D>();
			foreach (Collider2D c in Engine.Colliders())
				if ((layerMask & 1 << c.gameObject.layer) != 0 && new Shape(c).Contains(point)) l.Add(c);
			return l.ToArray();
		}
	}

	// Layer numbers are given to names on demand (Unity's built-in names keep their numbers).
	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		static readonly Dictionary<string, int> names = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
		static int next = 8;
		public static int NameToLayer(string layerName) {
			int l;
			// An unknown name is given the next free number from 8 up, while Unity returns -1 for
			// any name that is not set up in the project.
			if (!names.TryGetValue(layerName, out l)) {
				if (next > 31) return -1;
				names[layerName] = l = next++;
			}
			return l;
		}
		public static int GetMask(params string[] layerNames) {
			int m = 0;
			foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
			return m;
		}
	}

	// Reads a file path or file:// URL at once, and http on loopback only, where an error status keeps
	// its body as text, as Unity's does. It is done when made; yielding it waits a frame.
	public sealed class WWW {
		static readonly HttpClient http = new HttpClient();
		readonly string url;
		byte[] data = new byte[0];
		string _error;
		public WWW(string url) {
			this.url = url;
			try {
				if (url.StartsWith("http://") || url.StartsWith("https://")) {
					Uri u = new Uri(url);
					if (!u.IsLoopback) throw new InvalidOperationException("no network here: " + u.Host);
					HttpResponseMessage r = http.GetAsync(u).Result;
					if (!r.IsSuccessStatusCode) _error = (int)r.StatusCode + " " + r.ReasonPhrase;
					data = r.Content.ReadAsByteArrayAsync().Result;
				} else {
					data = System.IO.File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
				}
			} catch (Exception e) { _error = e.Message; }
		}
		public byte[] bytes { get { return data; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public string error { get { return _error; } }
		/// <summary>
		/// This gives an empty Texture2D named after the last part of the URL, while Unity decodes
		/// the downloaded image into the texture.
		/// </summary>
		public Texture2D texture { get { return _error == null ? new Texture2D { name = Path.GetFileName(url) } : null; } }
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}

namespace UnityEngine.UI {
	// Present so `using UnityEngine.UI;` compiles.
	internal sealed class Placeholder { }
}
