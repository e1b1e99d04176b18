/*
 * Runs the game without the engine's player: a console loop drives the engine one fixed frame at a
 * time and turns typed commands into input. Main calls Start once, prints the command list, then
 * passes each line to Command until input ends or quit is typed. Every input command moves
 * simulated time by at least one Step, so handlers run inside Engine.Frame as they would in a real
 * frame. Show and its helpers turn the live scene into text: the round's counters, then each
 * active page with its labels.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The console host: it plays the part of the engine's player. It loads scene 0, runs frames at a
/// fixed step and reads one command a line (see Help).
/// </summary>
public class Host
{
	/// <summary>
	/// One frame is 0.05 seconds, so twenty frames make one simulated second.
	/// </summary>
	public const float Step = 0.05f;
	public TextWriter Out = Console.Out;

	public const string Help = "commands: wait S | tap X Y | hold X Y S | swipe X1 Y1 X2 Y2 | key K | press OBJECT METHOD | gui LABEL | pick ID... | dialog RATED|REMIND|DECLINED | level N | show | prefs | quit";

	public static void Main()
	{
		Host host = new Host();
		host.Start();
		Console.WriteLine(Help);
		string line;
		while ((line = Console.ReadLine()) != null && host.Command(line)) { }
	}

	public void Start()
	{
		Engine.Reset();
		// A fixed seed makes the same command lines give the same run.
		UnityEngine.Random.seed = 1;
		Scenes.Register();
		Engine.LoadLevel(0);
		// One frame lets scene 0's objects start before the first command.
		Wait(0);
	}

	public void Wait(float seconds)
	{
		// Seconds become a whole frame count, never less than one: wait 1 runs 20 frames, and wait
		// 0 or wait 0.01 runs one.
		int n = Math.Max(1, (int)Math.Round(seconds / Step));
		for (int i = 0; i < n; i++) Engine.Frame(Step);
	}

	/// <summary>
	/// Runs one command; false on quit.
	/// </summary>
	public bool Command(string line)
	{
		// Runs of spaces count as one separator, and a blank line does nothing.
		string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return true;
		// Numbers parse with the invariant culture, so 0.5 reads the same on every machine; a
		// missing or malformed argument throws out of Command, except under press.
		float F(int i) => float.Parse(a[i], System.Globalization.CultureInfo.InvariantCulture);
		switch (a[0])
		{
			case "quit": return false;
			case "wait": Wait(F(1)); break;
			// A tap is a hold of one Step: one frame down, then the release.
			case "tap": Hold(F(1), F(2), Step); break;
			case "hold": Hold(F(1), F(2), F(3)); break;
			case "swipe": Swipe(F(1), F(2), F(3), F(4)); break;
			case "key": Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1])); Wait(Step); break;
			case "press":
				// Invoke wraps a handler's exception, so the inner one is printed when there is
				// one.
				try { Out.WriteLine(Press(a[1], a.Length > 2 ? a[2] : null)); }
				catch (Exception e) { Out.WriteLine("Exception: " + (e.InnerException ?? e)); }
				Wait(Step);
				break;
			// The rest of the line, rejoined with single spaces, is the label to press.
			case "gui": GUILayout.Press(string.Join(" ", a.Skip(1))); Wait(Step); break;
			// pick and dialog only set values for later frames and do not advance time.
			case "pick": FB.Pick(a.Skip(1).ToArray()); break;
			// The word must match an AndroidDialogResult name exactly, case included.
			case "dialog": AndroidRateUsPopUp.HostResult = (AndroidDialogResult)Enum.Parse(typeof(AndroidDialogResult), a[1]); break;
			case "level": Engine.LoadLevel(int.Parse(a[1])); Wait(Step); break;
			case "show": Out.Write(Show()); break;
			case "prefs": Out.Write(File.Exists(Prefs) ? File.ReadAllText(Prefs) : ""); break;
			default: Out.WriteLine(Help); break;
		}
		return true;
	}

	/// <summary>
	/// Read on each use; without GAME_PREFS the file is prefs.txt in the working directory.
	/// </summary>
	static string Prefs => Environment.GetEnvironmentVariable("GAME_PREFS") ?? "prefs.txt";

	/// <summary>
	/// Screen and world are one to one: the pointer at x y is held for the given time.
	/// </summary>
	public void Hold(float x, float y, float seconds)
	{
		// Down, held for the given time, then up; the extra Step lets handlers see the release
		// before the next command.
		Input.SetMouse(new Vector3(x, y, 0), true);
		Wait(seconds);
		Input.SetMouse(new Vector3(x, y, 0), false);
		Wait(Step);
	}

	public void Swipe(float x1, float y1, float x2, float y2)
	{
		// Began and Ended arrive on separate frames, then the touch list is emptied so no touch
		// stays into later frames.
		Input.SetTouches(new[] { new Touch { position = new Vector2(x1, y1), phase = TouchPhase.Began } });
		Engine.Frame(Step);
		Input.SetTouches(new[] { new Touch { position = new Vector2(x2, y2), phase = TouchPhase.Ended } });
		Engine.Frame(Step);
		Input.SetTouches(new Touch[0]);
		Wait(Step);
	}

	/// <summary>
	/// Runs a button's handler on the active object as its onClick would; a disabled button
	/// refuses.
	/// </summary>
	public string Press(string name, string method)
	{
		GameObject go = GameObject.Find(name);
		// GameObject.Find sees only active objects, so the buttons of a closed page report as
		// missing.
		if (go == null) return "no active object " + name;
		UIButton button = go.GetComponent<UIButton>();
		// The disabled check comes before both branches, so naming a method does not get past a
		// disabled button.
		if (button != null && !button.isEnabled) return name + " is disabled";
		if (method == null)
		{
			if (button == null) return name + " is no button";
			EventDelegate.Execute(button.onClick);
			return "pressed " + name;
		}
		// The first component, in component order, that has a parameterless instance method of
		// that name, public or not, runs it; any later match is ignored.
		foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m == null) continue;
			m.Invoke(b, null);
			return "pressed " + name + " " + method;
		}
		return name + " has no " + method;
	}

	/// <summary>
	/// The screen as text: the round's numbers, then each open page with its labels.
	/// </summary>
	public string Show()
	{
		StringWriter w = new StringWriter();
		w.WriteLine("scene " + Application.loadedLevel + "  time " + Engine.time.ToString("0.00"));
		if (_manager.mg != null)
		{
			AudioSource music = Sound_.sound.bgmSource;
			// Music reads off when it is not playing, otherwise muted or on.
			w.WriteLine($"lives {_manager.Live}  coins {_manager.Coin}  points {GameState_.Point}  tokens {_data_editor.token}  playing {_manager.playing}  music {(!music.isPlaying ? "off" : music.mute ? "muted" : "on")}");
			if (_manager.playing)
			{
				// wave + 1 shows the first wave, 0, as 1.
				w.WriteLine($"wave {_manager.mg.gen.wave + 1}  gun {_manager.mg.shoot.wanponnow}  power-up {_manager._MyitemGod}  birds {Birds()}  mission {Mission()}");
			}
		}
		foreach (GameObject root in Engine.SceneRoots)
		{
			Page(root.transform, w);
		}
		if (GUILayout.Drawn.Count > 0) w.WriteLine("[gui] " + string.Join(" | ", GUILayout.Drawn));
		return w.ToString();
	}

	static string Mission()
	{
		// Only the first active mission is shown, as its description followed by count/target.
		if (mission_.MissionActiveList.Count == 0) return "-";
		MissionData m = mission_.MissionActiveList[0];
		return m._description + " " + mission_.KeepCounts[(int)m.mk] + "/" + m._value;
	}

	static string Birds()
	{
		List<string> list = new List<string>();
		Transform g = _manager.mg.gen.GroupChicken;
		for (int i = 0; i < g.childCount; i++)
		{
			_chicken c = g.GetChild(i).GetComponent<_chicken>();
			if (c != null) list.Add(c._chickentype + "@" + c.transform.position.x.ToString("0.0") + "," + c.transform.position.y.ToString("0.0"));
		}
		return list.Count + (list.Count > 0 ? " [" + string.Join(" ", list) + "]" : "");
	}

	/// <summary>
	/// Each active page (an object with _PageInitz, a popup, a tutorial step or the plugin test
	/// screen) and its texts: labels, text meshes and the picture of a playing animation.
	/// </summary>
	static void Page(Transform t, StringWriter w)
	{
		// An inactive object hides its whole subtree, because this check comes before any
		// recursion.
		if (!t.gameObject.activeSelf) return;
		// A match prints the object and stops descending, so a page nested inside another page
		// shows as part of its labels, not on a line of its own.
		if (t.GetComponent<_PageInitz>() != null || t.GetComponent<_Confirm>() != null || t.GetComponent<Message_>() != null || t.GetComponent<first_time>() != null
			|| t.GetComponent<Tutorial_obj>() != null || t.GetComponent<TestAds>() != null)
		{
			List<string> labels = new List<string>();
			Labels(t, labels);
			w.WriteLine("[" + t.name + "] " + string.Join(" | ", labels));
			return;
		}
		for (int i = 0; i < t.childCount; i++) Page(t.GetChild(i), w);
	}

	static void Labels(Transform t, List<string> labels)
	{
		if (!t.gameObject.activeSelf) return;
		UILabel l = t.GetComponent<UILabel>();
		TextMesh m = t.GetComponent<TextMesh>();
		Animation a = t.GetComponent<Animation>();
		SpriteRenderer s = t.GetComponent<SpriteRenderer>();
		// Each object gives one text, chosen in this order: UILabel, then TextMesh, then the
		// sprite name while an animation plays; empty text is skipped.
		string text = l != null ? l.text : m != null ? m.text : a != null && a.isPlaying && s != null && s.sprite != null ? s.sprite.name : null;
		// Line breaks become spaces so each page stays on one output line.
		if (!string.IsNullOrEmpty(text)) labels.Add(t.name + ": " + text.Replace("\n", " "));
		for (int i = 0; i < t.childCount; i++) Labels(t.GetChild(i), labels);
	}
}
