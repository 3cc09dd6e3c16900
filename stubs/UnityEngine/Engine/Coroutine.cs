// Stand-in for UnityEngine coroutines: Coroutine, yield instructions, AsyncOperation, and the scheduler that runs them each frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object wait;
		internal int readyFrame;
		internal double until;
		internal bool done;
		internal Coroutine waiter;

		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	/// <summary>
	/// WaitForFixedUpdate has no case of its own in Ready, so it resumes like yield null in the
	/// next frame's coroutine phase, whereas Unity resumes it after the next FixedUpdate.
	/// </summary>
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		double end = -1;
		public float waitTime { get; set; }
		public WaitForSecondsRealtime(float time) { waitTime = time; }
		public override bool keepWaiting {
			get {
				// The end time is measured on Engine.unscaledTime, which advances a fixed 1/60 s
				// per Step whatever the wall clock does, whereas Unity's WaitForSecondsRealtime
				// follows real elapsed time.
				if (end < 0) end = Engine.unscaledTime + waitTime;
				if (Engine.unscaledTime < end - 1e-6) return true;
				end = -1;
				return false;
			}
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting { get { return !m_Predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting { get { return m_Predicate(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		bool m_Done;
		public bool isDone { get { return m_Done; } }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
		public event Action<AsyncOperation> completed;

		internal void Complete()
		{
			m_Done = true;
			progress = 1f;
			if (completed != null) completed(this);
		}
	}

	internal static class Coroutines
	{
		internal static List<Coroutine> all = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.routine = routine;
			c.methodName = methodName;
			all.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				Debug.LogException(e);
				more = false;
			}
			if (c.done) return;
			if (!more) {
				Finish(c);
				return;
			}
			Wait(c, c.routine.Current);
		}

		static void Wait(Coroutine c, object y)
		{
			c.wait = y;
			c.readyFrame = Time.frameCount + (y is WaitForEndOfFrame ? 0 : 1);
			if (y is WaitForSeconds) {
				c.until = Engine.time + ((WaitForSeconds)y).m_Seconds;
			} else if (y is CustomYieldInstruction) {
				try {
					bool unused = ((CustomYieldInstruction)y).keepWaiting;
				} catch (Exception e) {
					Debug.LogException(e);
					Finish(c);
				}
			} else if (y is IEnumerator) {
				Coroutine child = Start(c.owner, (IEnumerator)y, null);
				c.wait = child;
				child.waiter = c;
			} else if (y is Coroutine) {
				((Coroutine)y).waiter = c;
			}
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			Coroutine w = c.waiter;
			if (w != null && !w.done && w.wait == c && Time.frameCount >= w.readyFrame && Alive(w)) Advance(w);
		}

		static bool Alive(Coroutine c) { return !c.owner.destroyed && c.owner.go.activeInHierarchy; }

		static bool Ready(Coroutine c)
		{
			if (Time.frameCount < c.readyFrame) return false;
			object y = c.wait;
			if (y is WaitForSeconds) return Engine.time >= c.until - 1e-6;
			if (y is CustomYieldInstruction) return !((CustomYieldInstruction)y).keepWaiting;
			if (y is Coroutine) return ((Coroutine)y).done;
			if (y is AsyncOperation) return ((AsyncOperation)y).isDone;
			return true;
		}

		// One frame's coroutine phase, or its end (after drawing) for WaitForEndOfFrame.
		internal static void Run(bool endOfFrame = false)
		{
			foreach (Coroutine c in all.ToArray()) {
				if (c.done || (c.wait is WaitForEndOfFrame) != endOfFrame) continue;
				if (!Alive(c)) {
					c.done = true;
					continue;
				}
				bool ready;
				try {
					ready = Ready(c);
				} catch (Exception e) {
					Debug.LogException(e);
					c.done = true;
					continue;
				}
				if (ready) Advance(c);
			}
			all.RemoveAll(c => c.done);
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in all) if (ReferenceEquals(c.owner, owner) && !c.done && match(c)) c.done = true;
		}

		internal static void StopOwnedBy(GameObject g)
		{
			foreach (Coroutine c in all) if (!c.done && ReferenceEquals(c.owner.go, g)) c.done = true;
		}
	}
}
