// Stand-in for UnityEngine.AI.NavMeshAgent: walks straight to its destination at its speed, facing its way, with no navigation mesh.
using System;

namespace UnityEngine.AI {

	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public float stoppingDistance = 0f;

		// Run-time state, not carried by Instantiate (as Unity).
		private bool m_IsStopped;
		private bool m_HasPath;
		private Vector3 m_Destination;

		public bool hasPath {
			get { return m_HasPath; }
		}

		public Vector3 destination {
			get { return m_Destination; }
			set { SetDestination(value); }
		}

		// As Unity, only an active and enabled agent takes a destination.
		public bool SetDestination(Vector3 target) {
			if (!isActiveAndEnabled) {
				return false;
			}
			m_Destination = target;
			m_HasPath = true;
			return true;
		}

		public void Stop() {
			m_IsStopped = true;
		}

		public void Resume() {
			m_IsStopped = false;
		}

		public void ResetPath() {
			m_HasPath = false;
		}

		private void OnDisable() {
			ResetPath();
		}

		private void Update() {
			if (!m_HasPath || m_IsStopped) {
				return;
			}
			Vector3 pos = transform.position;
			Vector3 delta = Flat(m_Destination - pos);
			// Arrived within stoppingDistance; the walk ends right on it.
			float arrive = Mathf.Max(stoppingDistance, 0.001f);
			float dist = delta.magnitude;
			if (dist > arrive && speed > 0f && Time.deltaTime > 0f) {
				Vector3 dir = delta / dist;
				float step = Mathf.Min(speed * Time.deltaTime, dist - stoppingDistance);
				transform.position = pos + dir * step;
				transform.rotation = Quaternion.LookRotation(dir);
				dist -= step;
			}
			if (dist <= arrive) {
				ResetPath();
			}
		}

		private static Vector3 Flat(Vector3 v) {
			return new Vector3(v.x, 0f, v.z);
		}
	}
}
