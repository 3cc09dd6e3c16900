using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Runs queued actions on the main thread from Update, each once its delay (real time) has passed.
/// </summary>
public class Loom : MonoBehaviour {

	class QueuedAction {
		public Action action;
		public float time;
	}

	static Loom _current;

	readonly List<QueuedAction> queue = new List<QueuedAction>();
	readonly List<QueuedAction> dueList = new List<QueuedAction>();

	/// <summary>
	/// Created on first use, and again if it was destroyed.
	/// </summary>
	public static Loom Current {
		get {
			if (_current == null) {
				GameObject go = new GameObject("Loom");
				DontDestroyOnLoad(go);
				_current = go.AddComponent<Loom>();
			}
			return _current;
		}
	}

	public static void QueueOnMainThread(Action action) {
		QueueOnMainThread(action, 0f);
	}

	public static void QueueOnMainThread(Action action, float delay) {
		Loom loom = Current;
		QueuedAction item = new QueuedAction();
		item.action = action;
		item.time = Time.realtimeSinceStartup + delay;
		lock (loom.queue) {
			loom.queue.Add(item);
		}
	}

	void Update() {
		float now = Time.realtimeSinceStartup;
		lock (queue) {
			for (int i = 0; i < queue.Count; i ++) {
				if (queue[i].time <= now) {
					dueList.Add(queue[i]);
					queue.RemoveAt(i);
					i --;
				}
			}
		}
		foreach (QueuedAction item in dueList) {
			try {
				item.action();
			} catch (Exception e) {
				Debug.LogError(e.ToString());
			}
		}
		dueList.Clear();
	}
}
