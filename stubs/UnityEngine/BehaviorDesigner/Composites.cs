// Stand-in for Behavior Designer's ParentTask, Composite, AbortType, Selector, Sequence, Decorator and UntilFailure (BehaviorDesigner.Runtime.Tasks).
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;

namespace BehaviorDesigner.Runtime.Tasks {

	public enum AbortType {
		None,
		Self,
		LowerPriority,
		Both
	}

	[Serializable]
	public abstract class ParentTask : Task {
		public List<Task> children = new List<Task>();

		internal override void Bind(BehaviorTree tree) {
			base.Bind(tree);
			foreach (Task child in children) {
				child.Bind(tree);
			}
		}
	}

	// Runs its children in order. Conditional aborts: with Self (or Both) the conditional children before the
	// running child are re-checked each tick; with LowerPriority (or Both) this composite's conditionals are
	// re-checked while a later sibling under the same parent runs. A changed result aborts the running branch
	// and execution restarts at the changed conditional.
	[Serializable]
	public abstract class Composite : ParentTask {
		public AbortType abortType;

		private int current;
		private int resumeIndex;
		private TaskStatus[] lastStatus;	// last result of each conditional child in this run; Inactive = not run

		// The child result that ends the composite at once: Failure for a Sequence, Success for a Selector.
		internal abstract TaskStatus stopStatus { get; }

		internal override void Bind(BehaviorTree tree) {
			base.Bind(tree);
			current = 0;
			resumeIndex = -1;
			lastStatus = new TaskStatus[children.Count];
		}

		internal override void Enter() {
			if (resumeIndex >= 0) {
				current = resumeIndex;
				resumeIndex = -1;
			} else {
				current = 0;
			}
			for (int i = current; i < lastStatus.Length; i++) {
				lastStatus[i] = TaskStatus.Inactive;
			}
			OnStart();
		}

		internal override TaskStatus Tick() {
			if (current < children.Count && children[current].isRunning) {
				int restart = FindAbort();
				if (restart >= 0) {
					children[current].Abort();
					current = restart;
				}
			}
			while (current < children.Count) {
				Task child = children[current];
				TaskStatus status = child.Run();
				if (child is Conditional) {
					lastStatus[current] = status;
				}
				if (status == TaskStatus.Running || status == stopStatus) {
					return status;
				}
				current++;
			}
			return stopStatus == TaskStatus.Failure ? TaskStatus.Success : TaskStatus.Failure;
		}

		internal override void AbortChildren() {
			if (current < children.Count) {
				children[current].Abort();
			}
		}

		// Index of the earlier child to restart from, or -1 when nothing changed.
		private int FindAbort() {
			bool self = abortType == AbortType.Self || abortType == AbortType.Both;
			for (int k = 0; k < current; k++) {
				Task child = children[k];
				if (child is Conditional) {
					if (self && lastStatus[k] != TaskStatus.Inactive && child.OnUpdate() != lastStatus[k]) {
						return k;
					}
					continue;
				}
				Composite composite = child as Composite;
				if (composite != null && (composite.abortType == AbortType.LowerPriority || composite.abortType == AbortType.Both)) {
					int changed = composite.ChangedConditional();
					if (changed >= 0) {
						composite.resumeIndex = changed;
						return k;
					}
				}
			}
			return -1;
		}

		private int ChangedConditional() {
			for (int i = 0; i < children.Count; i++) {
				if (children[i] is Conditional && lastStatus[i] != TaskStatus.Inactive &&
				    children[i].OnUpdate() != lastStatus[i]) {
					return i;
				}
			}
			return -1;
		}
	}

	[Serializable]
	public class Selector : Composite {
		internal override TaskStatus stopStatus {
			get { return TaskStatus.Success; }
		}
	}

	[Serializable]
	public class Sequence : Composite {
		internal override TaskStatus stopStatus {
			get { return TaskStatus.Failure; }
		}
	}

	[Serializable]
	public abstract class Decorator : ParentTask {
		internal override void AbortChildren() {
			if (children.Count > 0) {
				children[0].Abort();
			}
		}
	}

	// As in Behavior Designer, UntilFailure repeats its child while it succeeds and itself returns Failure once the
	// child fails, so a parent Selector goes on to its next child (the enemy's Die). A repeat starts on the next tick.
	[Serializable]
	public class UntilFailure : Decorator {
		internal override TaskStatus Tick() {
			TaskStatus status = children[0].Run();
			return status == TaskStatus.Failure ? TaskStatus.Failure : TaskStatus.Running;
		}
	}
}
