// Stand-in for NGUI 3's EventDelegate: a serializable "target + method name" callback,
// so that Instantiate can point a copied delegate at the copied behaviour.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate {
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;

	// Kept only for callbacks whose target is not a behaviour (static methods, closures).
	[NonSerialized] Callback mCallback;

	// An inspector field with nothing set.
	public EventDelegate() {}

	public EventDelegate(Callback call) {
		target = call.Target as MonoBehaviour;
		methodName = call.Method.Name;
		mCallback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName) {
		this.target = target;
		this.methodName = methodName;
	}

	// Calls the method by name on target (any access level, no parameters); false when it cannot.
	public bool Execute() {
		if (target != null && !string.IsNullOrEmpty(methodName)) {
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public
				| BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = target.GetType(); t != null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(flags)) {
					if (m.Name == methodName && m.GetParameters().Length == 0) {
						m.Invoke(m.IsStatic ? null : target, BindingFlags.DoNotWrapExceptions, null, null, null);
						return true;
					}
				}
			}
			return false;
		}
		if (mCallback != null && !(mCallback.Target is MonoBehaviour)) {
			mCallback();
			return true;
		}
		return false;
	}

	public static void Execute(List<EventDelegate> list) {
		if (list == null) return;
		// A copy, since a callback may change the list.
		foreach (EventDelegate d in list.ToArray()) {
			if (d != null) d.Execute();
		}
	}
}
