// Stand-in for NGUI's EventDelegate: a callback that is either a C# delegate or a method of a MonoBehaviour named in the scene.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate {

	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	public bool oneShot = false;

	[NonSerialized] Callback mCachedCallback;

	public EventDelegate() {
	}

	public EventDelegate(Callback call) {
		mCachedCallback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName) {
		mTarget = target;
		mMethodName = methodName;
	}

	// Runs the callback; false when there is nothing to run (no delegate, or its target is gone).
	public bool Execute() {
		if (mCachedCallback != null) {
			mCachedCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) {
			return false;
		}
		MethodInfo method = null;
		for (Type type = mTarget.GetType(); type != null && method == null; type = type.BaseType) {
			method = type.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
				null, Type.EmptyTypes, null);
		}
		if (method == null) {
			Debug.LogError(string.Format("EventDelegate: {0} has no method {1}()", mTarget.GetType().Name, mMethodName));
			return false;
		}
		try {
			method.Invoke(mTarget, null);
		} catch (TargetInvocationException ex) {
			throw ex.InnerException ?? ex;
		}
		return true;
	}

	// Runs every delegate of the list; one that throws is logged and the rest still run. One-shot delegates are removed.
	public static void Execute(List<EventDelegate> list) {
		if (list == null) {
			return;
		}
		for (int i = 0; i < list.Count; ) {
			EventDelegate del = list[i];
			if (del != null) {
				try {
					del.Execute();
				} catch (Exception ex) {
					Debug.LogError(ex.ToString());
				}
				if (i >= list.Count) {
					break;
				}
				if (list[i] != del) {
					continue;
				}
				if (del.oneShot) {
					list.RemoveAt(i);
					continue;
				}
			}
			++i;
		}
	}

	public static void Set(List<EventDelegate> list, Callback callback) {
		if (list != null) {
			list.Clear();
			list.Add(new EventDelegate(callback));
		}
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev) {
		if (list != null && ev != null && !list.Contains(ev)) {
			list.Add(ev);
		}
	}
}
