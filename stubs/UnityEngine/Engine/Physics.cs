// Stand-in for UnityEngine.Physics, Ray, RaycastHit and Bounds: raycasts against collider world boxes, and trigger messages each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Ray {
		private Vector3 m_Origin;
		private Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction) {
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin {
			get { return m_Origin; }
			set { m_Origin = value; }
		}

		public Vector3 direction {
			get { return m_Direction; }
			set { m_Direction = value.normalized; }
		}

		public Vector3 GetPoint(float distance) {
			return m_Origin + m_Direction * distance;
		}

		public override string ToString() {
			return string.Format("Origin: {0}, Dir: {1}", m_Origin, m_Direction);
		}
	}

	public struct RaycastHit {
		internal Collider m_Collider;

		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }

		public Collider collider {
			get { return m_Collider; }
		}

		public Transform transform {
			get { return m_Collider == null ? null : m_Collider.transform; }
		}
	}

	[Serializable]
	public struct Bounds {
		private Vector3 m_Center;
		private Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size) {
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 center {
			get { return m_Center; }
			set { m_Center = value; }
		}

		public Vector3 size {
			get { return m_Extents * 2f; }
			set { m_Extents = value * 0.5f; }
		}

		public Vector3 min {
			get { return m_Center - m_Extents; }
		}

		public Vector3 max {
			get { return m_Center + m_Extents; }
		}

		public void SetMinMax(Vector3 min, Vector3 max) {
			m_Extents = (max - min) * 0.5f;
			m_Center = min + m_Extents;
		}

		public void Encapsulate(Vector3 point) {
			SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));
		}

		public bool Contains(Vector3 point) {
			Vector3 a = min, b = max;
			return point.x >= a.x && point.x <= b.x && point.y >= a.y && point.y <= b.y && point.z >= a.z && point.z <= b.z;
		}

		// Overlap with some volume in common (touching faces do not count).
		internal bool Overlaps(Bounds bounds) {
			Vector3 a = min, b = max, c = bounds.min, d = bounds.max;
			return a.x < d.x && b.x > c.x && a.y < d.y && b.y > c.y && a.z < d.z && b.z > c.z;
		}

		public bool IntersectRay(Ray ray) {
			float distance;
			return IntersectRay(ray, out distance);
		}

		// Slab test; a ray starting inside gives distance 0 (as Unity's Bounds.IntersectRay).
		public bool IntersectRay(Ray ray, out float distance) {
			int axis;
			float enter;
			if (!Slab(ray, out enter, out axis)) {
				distance = 0f;
				return false;
			}
			distance = Mathf.Max(enter, 0f);
			return true;
		}

		internal bool Slab(Ray ray, out float enter, out int axis) {
			Vector3 o = ray.origin, d = ray.direction, a = min, b = max;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			axis = -1;
			for (int i = 0; i < 3; i++) {
				if (Mathf.Abs(d[i]) < 1e-8f) {
					if (o[i] < a[i] || o[i] > b[i]) {
						enter = 0f;
						return false;
					}
					continue;
				}
				float t1 = (a[i] - o[i]) / d[i];
				float t2 = (b[i] - o[i]) / d[i];
				if (t1 > t2) {
					float t = t1;
					t1 = t2;
					t2 = t;
				}
				if (t1 > tmin) {
					tmin = t1;
					axis = i;
				}
				if (t2 < tmax) {
					tmax = t2;
				}
			}
			enter = tmin;
			return tmin <= tmax && tmax >= 0f;
		}

		public override string ToString() {
			return string.Format("Center: {0}, Extents: {1}", m_Center, m_Extents);
		}
	}

	public static class Physics {
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		// Every collider ever constructed; destroyed ones are dropped each frame.
		internal static readonly List<Collider> colliders = new List<Collider>();
		private static readonly Dictionary<long, Collider[]> pairs = new Dictionary<long, Collider[]>();
		private static readonly string[] messages = { "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit" };

		static Physics() {
			// Trigger messages are sent once per frame through this hook, while Unity sends them
			// on its fixed physics steps.
			Engine.AddFrameHook(StepTriggers);
			Engine.AddResetHook(() => {
				colliders.Clear();
				pairs.Clear();
			});
		}

		internal static void Register(Collider c) {
			colliders.Add(c);
		}

		internal static bool IsLive(Collider c) {
			return c != null && c.enabled && c.gameObject.activeInHierarchy;
		}

		internal static List<Collider> LiveColliders() {
			colliders.RemoveAll(c => c == null);
			return colliders.FindAll(IsLive);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (var c in LiveColliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) {
					continue;
				}
				RaycastHit hit;
				if (c.Raycast(ray, out hit, maxDistance) && (!found || hit.distance < hitInfo.distance)) {
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			RaycastHit hit;
			return Raycast(ray, out hit, maxDistance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
			RaycastHit hit;
			return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
		}

		// Frame hook: a pair where at least one collider is a trigger gets Enter on its first
		// overlapping frame, Stay on the following ones and Exit when the overlap ends.
		private static void StepTriggers() {
			var live = LiveColliders();
			var boxes = new Bounds[live.Count];
			for (int i = 0; i < live.Count; i++) {
				boxes[i] = live[i].bounds;
			}
			var now = new Dictionary<long, Collider[]>();
			for (int i = 0; i < live.Count; i++) {
				for (int j = i + 1; j < live.Count; j++) {
					Collider a = live[i], b = live[j];
					// Overlap and one trigger are enough here, while Unity sends trigger messages
					// only when one of the two objects also has a Rigidbody.
					if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !boxes[i].Overlaps(boxes[j])) {
						continue;
					}
					if (a.GetInstanceID() > b.GetInstanceID()) {
						a = live[j];
						b = live[i];
					}
					long key = ((long)a.GetInstanceID() << 32) ^ (uint)b.GetInstanceID();
					now[key] = new[] { a, b };
				}
			}
			foreach (var entry in now) {
				Notify(pairs.ContainsKey(entry.Key) ? 1 : 0, entry.Value[0], entry.Value[1]);
			}
			// A pair whose collider was disabled or deactivated still gets Exit here, unlike
			// Unity, which sends none in that case; a destroyed collider compares equal to null,
			// so Notify sends nothing for its pair.
			foreach (var entry in pairs) {
				if (!now.ContainsKey(entry.Key)) {
					Notify(2, entry.Value[0], entry.Value[1]);
				}
			}
			pairs.Clear();
			foreach (var entry in now) {
				pairs[entry.Key] = entry.Value;
			}
		}

		// To every Behaviour of both objects, disabled ones too (as Unity).
		private static void Notify(int message, Collider a, Collider b) {
			if (a != null && b != null) {
				Engine.Message(a.gameObject, messages[message], b, false);
			}
			if (a != null && b != null) {
				Engine.Message(b.gameObject, messages[message], a, false);
			}
		}
	}
}
