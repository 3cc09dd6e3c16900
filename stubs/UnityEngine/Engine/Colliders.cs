// Stand-in for UnityEngine.Collider, BoxCollider, SphereCollider and CapsuleCollider: shapes tested as their world-space bounding boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Collider : Component {
		[SerializeField] private bool m_Enabled = true;
		[SerializeField] private bool m_IsTrigger;

		public Collider() {
			Physics.Register(this);
		}

		public bool enabled {
			get { return m_Enabled; }
			set {
				if (m_Enabled != value) {
					m_Enabled = value;
					EnabledChanged();
				}
			}
		}

		internal override bool IsEnabledSelf {
			get { return m_Enabled; }
		}

		public bool isTrigger {
			get { return m_IsTrigger; }
			set { m_IsTrigger = value; }
		}

		// World-space axis-aligned box around the shape.
		public Bounds bounds {
			get { return WorldBox(transform.position); }
		}

		// The shape's box in local space, before the transform.
		internal virtual Bounds LocalBox() {
			return new Bounds(Vector3.zero, Vector3.zero);
		}

		// The world box as if the transform stood at position (rotation and scale kept).
		internal virtual Bounds WorldBox(Vector3 position) {
			Bounds local = LocalBox();
			Transform t = transform;
			Quaternion rot = t.rotation;
			Vector3 scale = t.lossyScale;
			Vector3 lo = local.min, hi = local.max;
			var box = new Bounds();
			for (int i = 0; i < 8; i++) {
				var corner = new Vector3((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z);
				Vector3 p = position + rot * Vector3.Scale(corner, scale);
				if (i == 0) {
					box = new Bounds(p, Vector3.zero);
				} else {
					box.Encapsulate(p);
				}
			}
			return box;
		}

		// The ray's entry into the world box; a ray starting inside does not hit (as Unity).
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			float enter;
			int axis;
			if (!bounds.Slab(ray, out enter, out axis) || axis < 0 || enter <= 0f || enter > maxDistance) {
				return false;
			}
			var normal = Vector3.zero;
			normal[axis] = ray.direction[axis] > 0f ? -1f : 1f;
			hitInfo.m_Collider = this;
			hitInfo.point = ray.GetPoint(enter);
			hitInfo.normal = normal;
			hitInfo.distance = enter;
			return true;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Bounds LocalBox() {
			return new Bounds(center, size);
		}
	}

	public class SphereCollider : Collider {
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override Bounds LocalBox() {
			return new Bounds(center, Vector3.one * (radius * 2f));
		}
	}

	public class CapsuleCollider : Collider {
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		// 0 = X, 1 = Y, 2 = Z
		public int direction = 1;

		internal override Bounds LocalBox() {
			Vector3 size = Vector3.one * (radius * 2f);
			size[direction] = Mathf.Max(height, radius * 2f);
			return new Bounds(center, size);
		}
	}
}
