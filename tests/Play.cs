using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the example does, in a fresh state: its own PlayerPrefs file, the game's
/// statics as a new process has them, and the engine's printout kept for checks.
/// </summary>
public class Play
{
	public Host Host = new Host();
	public StringWriter Log = new StringWriter();

	/// <summary>
	/// Boots to the game scene's start page; remote is the remote data text, null for none.
	/// </summary>
	public static Play Boot(string remote = null)
	{
		Play p = new Play();
		string dir = Blank();
		Scenes.RemotePath = Path.Combine(dir, "remote.txt");
		if (remote != null) File.WriteAllText(Scenes.RemotePath, remote);
		Console.SetOut(p.Log);
		p.Host.Out = p.Log;
		p.Host.Start();
		p.Host.Wait(6);
		return p;
	}

	/// <summary>
	/// A fresh state with its own empty PlayerPrefs file, no scene loaded; returns its folder.
	/// </summary>
	public static string Blank()
	{
		Fresh();
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_PREFS", Path.Combine(dir, "prefs.txt"));
		Engine.Reset();
		return dir;
	}

	static System.Collections.Generic.Dictionary<FieldInfo, object> first;

	/// <summary>
	/// Static fields of the game and its stand-ins go back to copies of their first values.
	/// </summary>
	static void Fresh()
	{
		if (first == null)
		{
			first = new System.Collections.Generic.Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(_manager).Assembly.GetTypes())
			{
				if (t.ContainsGenericParameters || t.Namespace == "UnityEngine") continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsLiteral && !f.IsInitOnly) first[f] = Copy(f.GetValue(null));
				}
			}
		}
		foreach (var kv in first) kv.Key.SetValue(null, Copy(kv.Value));
		Time.timeScale = 1;
	}

	/// <summary>
	/// A deep copy of plain data: arrays, lists and objects are copied, strings and delegates kept.
	/// </summary>
	static object Copy(object v)
	{
		if (v == null || v is string || v is Delegate || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
		if (v is Array a)
		{
			Array c = (Array)a.Clone();
			for (int i = 0; i < c.Length; i++) c.SetValue(Copy(a.GetValue(i)), i);
			return c;
		}
		if (v is System.Collections.IList l && v.GetType().IsGenericType)
		{
			System.Collections.IList c = (System.Collections.IList)Activator.CreateInstance(v.GetType());
			foreach (object o in l) c.Add(Copy(o));
			return c;
		}
		object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
		for (Type t = v.GetType(); t != null; t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!f.FieldType.IsValueType) f.SetValue(copy, Copy(f.GetValue(v)));
			}
		}
		return copy;
	}

	/// <summary>
	/// Starts the program again on the same PlayerPrefs, as a new run would.
	/// </summary>
	public void Restart()
	{
		Fresh();
		Host.Start();
		Host.Wait(6);
	}

	public void Do(params string[] commands)
	{
		foreach (string c in commands) Host.Command(c);
	}

	public string Show() => Host.Show();

	/// <summary>
	/// Runs frames until the screen shows text, for at most the given seconds.
	/// </summary>
	public void WaitFor(string text, float seconds = 60)
	{
		for (float t = 0; t < seconds && !Show().Contains(text); t += Host.Step) Host.Wait(Host.Step);
		Assert.Contains(text, Show());
	}

	/// <summary>
	/// Fails on any script exception the engine caught and printed.
	/// </summary>
	public void NoErrors()
	{
		Assert.DoesNotContain("Exception", Log.ToString());
	}

	/// <summary>
	/// Taps the first live bird of the given type where it is.
	/// </summary>
	public void TapBird(ChickenType type = ChickenType.DefNullChicken)
	{
		Transform g = _manager.mg.gen.GroupChicken;
		for (int i = 0; i < g.childCount; i++)
		{
			_chicken c = g.GetChild(i).GetComponent<_chicken>();
			if (c != null && c._chickentype == type && c.c2d.enabled)
			{
				Host.Hold(c.transform.position.x, c.transform.position.y, Host.Step);
				return;
			}
		}
		Assert.Fail("no " + type + " in the sky");
	}
}
