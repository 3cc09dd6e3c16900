// Stand-in for Behavior Designer's BehaviorTree component (BehaviorDesigner.Runtime): ticks its task tree each Update.
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime {

	public class BehaviorTree : MonoBehaviour {
		public Task rootTask;	// built by the Player; Instantiate deep-copies the tree

		private bool bound;
		private bool finished;

		// One tick a frame. A tree whose root has succeeded or failed stays finished (no restart when complete).
		void Update() {
			if (rootTask == null || finished) {
				return;
			}
			if (!bound) {
				rootTask.Bind(this);
				bound = true;
			}
			if (rootTask.Run() != TaskStatus.Running) {
				finished = true;
			}
		}
	}
}
