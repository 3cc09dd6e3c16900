// Stand-in for UnityEngine.Animator and AnimatorStateInfo: remembers the state last played and the parameters set; every state exists and nothing moves.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct AnimatorStateInfo {
		private string m_Name;
		private float m_NormalizedTime;

		internal AnimatorStateInfo(string name, float normalizedTime) {
			m_Name = name ?? "";
			m_NormalizedTime = normalizedTime;
		}

		// The state's own name or its path in the base layer.
		public bool IsName(string name) {
			return name == m_Name || name == "Base Layer." + m_Name;
		}

		public float normalizedTime {
			get { return m_NormalizedTime; }
		}
	}

	public class Animator : Behaviour {
		// The state last played, for the Player's dumps.
		public string currentState = "";
		public float speed = 1f;

		// Parameters are run-time state and start empty on a clone, as they start at the controller's defaults in Unity.
		private Dictionary<string, object> parameters = new Dictionary<string, object>();
		private float stateStart;

		public bool isInitialized {
			get { return true; }
		}

		// FNV-1a, stable across runs (string.GetHashCode is not).
		public static int StringToHash(string name) {
			uint hash = 2166136261;
			foreach (char c in name ?? "") {
				hash = (hash ^ c) * 16777619;
			}
			return (int)hash;
		}

		public bool HasState(int layerIndex, int stateID) {
			return true;
		}

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) {
			if (currentState != stateName || !float.IsNegativeInfinity(normalizedTime)) {
				float start = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
				stateStart = Time.time - start / Mathf.Max(Mathf.Abs(speed), 1e-6f);
			}
			currentState = stateName;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			return new AnimatorStateInfo(currentState, (Time.time - stateStart) * speed);
		}

		public void SetBool(string name, bool value) {
			parameters[name] = value;
		}

		public void SetFloat(string name, float value) {
			parameters[name] = value;
		}
	}
}
