// Stand-in for the Java class com.unity3d.player.UnityPlayer: currentActivity, and UnitySendMessage delivered on the main loop (this frame's hooks, or a given number of frames later).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player {

	internal class UnityPlayer {
		private class Message {
			public int framesLeft;
			public string objectName;
			public string methodName;
			public string message;
		}

		public static object currentActivity = new UnityPlayerActivity();

		private static readonly List<Message> queue = new List<Message>();
		private static bool hooked;

		public static void UnitySendMessage(string objectName, string methodName, string message) {
			SendLater(0, objectName, methodName, message);
		}

		// Queues a message; a world reset drops the old world's messages.
		internal static void SendLater(int frames, string objectName, string methodName, string message) {
			if (!hooked) {
				hooked = true;
				Engine.AddFrameHook(Deliver);
				Engine.AddResetHook(queue.Clear);
			}
			queue.Add(new Message { framesLeft = frames, objectName = objectName, methodName = methodName, message = message });
		}

		private static void Deliver() {
			List<Message> due = queue.FindAll(m => m.framesLeft <= 0);
			queue.RemoveAll(m => m.framesLeft <= 0);
			foreach (Message m in queue) {
				m.framesLeft--;
			}
			foreach (Message m in due) {
				GameObject target = GameObject.Find(m.objectName);
				if (target == null) {
					Debug.LogWarning("UnitySendMessage: no GameObject named " + m.objectName);
					continue;
				}
				try {
					target.SendMessage(m.methodName, m.message);
				} catch (Exception e) {
					Debug.LogError(e.ToString());
				}
			}
		}
	}
}
