// Stand-in helper (no Unity counterpart): runs the IAP and TGSDK stand-ins' answers on a later frame, as the real stores answer asynchronously.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Purchasing {

	internal static class Later {
		private class Pending {
			public int dueAfter;
			public System.Action action;
		}

		private static readonly List<Pending> queue = new List<Pending>();
		private static bool hooked;
		private static int hookCount;

		// Runs the action in the frame hook of a frame at least `frames` frames after the current one.
		public static void Call(int frames, System.Action action) {
			if (!hooked) {
				hooked = true;
				Engine.AddFrameHook(RunDue);
				Engine.AddResetHook(queue.Clear);
			}
			queue.Add(new Pending { dueAfter = hookCount + frames, action = action });
		}

		private static void RunDue() {
			hookCount++;
			List<Pending> due = queue.FindAll(p => p.dueAfter < hookCount);
			queue.RemoveAll(p => p.dueAfter < hookCount);
			foreach (Pending p in due) {
				try {
					p.action();
				} catch (Exception e) {
					Debug.LogError(e.ToString());
				}
			}
		}
	}
}
