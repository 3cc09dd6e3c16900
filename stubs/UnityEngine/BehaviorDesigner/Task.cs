// Stand-in for Behavior Designer's Task, Action, Conditional, TaskStatus and TaskCategoryAttribute (BehaviorDesigner.Runtime.Tasks).
using System;
using System.Collections;
using UnityEngine;
using BehaviorDesigner.Runtime;

namespace BehaviorDesigner.Runtime.Tasks {

	public enum TaskStatus {
		Inactive,
		Failure,
		Success,
		Running
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class TaskCategoryAttribute : Attribute {
		public readonly string category;

		public TaskCategoryAttribute(string category) {
			this.category = category;
		}
	}

	// A node of a tree. Only the child lists of parent tasks are serialized (so Instantiate copies the tree);
	// the run state below is private and starts blank in a clone.
	[Serializable]
	public abstract class Task {
		protected GameObject gameObject;
		protected Transform transform;

		private BehaviorTree owner;
		private bool running;

		public virtual void OnStart() {
		}

		public virtual TaskStatus OnUpdate() {
			return TaskStatus.Success;
		}

		public virtual void OnEnd() {
		}

		protected T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		protected Coroutine StartCoroutine(IEnumerator routine) {
			return owner.StartCoroutine(routine);
		}

		internal bool isRunning {
			get { return running; }
		}

		internal virtual void Bind(BehaviorTree tree) {
			owner = tree;
			gameObject = tree.gameObject;
			transform = tree.transform;
			running = false;
		}

		// One tick: OnStart when entered, then the task's update; OnEnd once it is no longer Running.
		internal TaskStatus Run() {
			if (!running) {
				running = true;
				Enter();
			}
			TaskStatus status = Tick();
			if (status != TaskStatus.Running && running) {
				running = false;
				OnEnd();
			}
			return status;
		}

		// Ends a running task early (conditional abort): running children first, then this one.
		internal void Abort() {
			if (!running) {
				return;
			}
			AbortChildren();
			running = false;
			OnEnd();
		}

		internal virtual void Enter() {
			OnStart();
		}

		internal virtual TaskStatus Tick() {
			return OnUpdate();
		}

		internal virtual void AbortChildren() {
		}
	}

	[Serializable]
	public abstract class Action : Task {
	}

	[Serializable]
	public abstract class Conditional : Task {
	}
}
