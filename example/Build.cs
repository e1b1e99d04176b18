using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Small helpers for building scene objects in code, as a scene file would hold them.
/// </summary>
public static class Build
{
	/// <summary>
	/// A new object under parent; a new root is built inactive, so that Awake runs only once its
	/// fields are wired and the root is switched on.
	/// </summary>
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (parent == null) go.SetActive(false);
		else go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		T c = go.GetComponent<T>();
		return c != null ? c : go.AddComponent<T>();
	}

	public static T Child<T>(GameObject parent, string name, float x = 0, float y = 0) where T : Component
	{
		return Add<T>(Obj(name, parent.transform, x, y));
	}

	public static EventDelegate Call(MonoBehaviour target, string method)
	{
		return new EventDelegate(target, method);
	}

	/// <summary>
	/// A collider child that reports contacts to method on target through CollisionCheck2D_.
	/// </summary>
	public static CollisionCheck2D_ Contact(GameObject go, MonoBehaviour target, string method)
	{
		CollisionCheck2D_ c = Add<CollisionCheck2D_>(go);
		c.onEnter = Call(target, method);
		return c;
	}

	public static CircleCollider2D Circle(GameObject go, float r)
	{
		CircleCollider2D c = Add<CircleCollider2D>(go);
		c.radius = r;
		c.isTrigger = true;
		return c;
	}

	public static BoxCollider2D Box(GameObject go, float w, float h)
	{
		BoxCollider2D c = Add<BoxCollider2D>(go);
		c.size = new Vector2(w, h);
		c.isTrigger = true;
		return c;
	}

	/// <summary>
	/// Turns a built tree into an asset: it stays out of the frame until instantiated.
	/// </summary>
	public static GameObject Prefab(GameObject go)
	{
		Fill(go);
		Engine.MakePrefab(go);
		go.SetActive(true);
		return go;
	}

	/// <summary>
	/// A button whose onClick runs method on target.
	/// </summary>
	public static UIButton Button(GameObject parent, string name, MonoBehaviour target, string method)
	{
		UIButton b = Child<UIButton>(parent, name);
		b.onClick.Add(Call(target, method));
		return b;
	}

	/// <summary>
	/// Gives every unset widget, engine component, GameObject and asset field of the tree's
	/// components a blank placeholder (a child named after the field), as the scene's art would.
	/// Fields holding the game's own scripts and callbacks are wired by the caller.
	/// </summary>
	public static void Fill(GameObject root)
	{
		List<Component> all = new List<Component>();
		Collect(root.transform, all);
		foreach (Component c in all)
		{
			if (c is Transform) continue;
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					object v = f.GetValue(c);
					Type ft = f.FieldType;
					if (ft.IsArray && Placeholder(ft.GetElementType()))
					{
						if (v != null && ((Array)v).Length > 0) continue;
						Type et = ft.GetElementType();
						int n = IsAsset(et) ? 31 : 2;
						Array a = Array.CreateInstance(et, n);
						for (int i = 0; i < n; i++) a.SetValue(Make(c.gameObject, f.Name + i, et), i);
						f.SetValue(c, a);
					}
					else if (Placeholder(ft) && (v == null || (v is UnityEngine.Object o && o == null)))
					{
						f.SetValue(c, Make(c.gameObject, f.Name, ft));
					}
				}
			}
		}
	}

	static void Collect(Transform t, List<Component> all)
	{
		all.AddRange(t.gameObject.GetComponents<Component>());
		for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), all);
	}

	static bool IsAsset(Type t)
	{
		return t == typeof(Texture) || t == typeof(Texture2D) || t == typeof(Sprite) || t == typeof(AudioClip);
	}

	static bool Placeholder(Type t)
	{
		if (IsAsset(t) || t == typeof(GameObject)) return true;
		if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract) return false;
		return t.Namespace == "UnityEngine" || t.Name.StartsWith("UI") || t.Name.StartsWith("Tween") || t == typeof(TypewriterEffect);
	}

	static object Make(GameObject owner, string name, Type t)
	{
		if (IsAsset(t))
		{
			UnityEngine.Object a = (UnityEngine.Object)Activator.CreateInstance(t);
			a.name = name;
			return a;
		}
		GameObject go = Obj(name, owner.transform);
		if (t == typeof(GameObject)) return go;
		if (t == typeof(Transform)) return go.transform;
		Component c = go.AddComponent(t);
		if (c is UITweener tw) tw.enabled = false;
		return c;
	}
}
