// Stand-in for UnityEngine.CharacterController: an upright box that Move slides along the axes, stopped by and pushed out of solid colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	[Flags]
	public enum CollisionFlags {
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4
	}

	public class CharacterController : Collider {
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;

		private CollisionFlags flags;

		// The capsule stays upright whatever the rotation, as Unity's.
		internal override Bounds WorldBox(Vector3 position) {
			Vector3 s = transform.lossyScale;
			float sxz = Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.z));
			float r = radius * sxz;
			float h = Mathf.Max(height * Mathf.Abs(s.y), r * 2f);
			return new Bounds(position + Vector3.Scale(center, s), new Vector3(r * 2f, h, r * 2f));
		}

		// Moves x, then z, then y, each stopped at the first solid box in the way, then pushes the
		// box out of anything it still overlaps (for example after a teleport into the floor).
		public CollisionFlags Move(Vector3 motion) {
			flags = CollisionFlags.None;
			Vector3 pos = transform.position;
			if (!enabled || !gameObject.activeInHierarchy) {
				return flags;
			}
			var solids = new List<Bounds>();
			foreach (var c in Physics.LiveColliders()) {
				if (!c.isTrigger && c.transform != transform && !c.transform.IsChildOf(transform)) {
					solids.Add(c.bounds);
				}
			}
			foreach (int axis in new[] { 0, 2, 1 }) {
				float d = motion[axis];
				if (d == 0f) {
					continue;
				}
				Bounds me = WorldBox(pos);
				foreach (var other in solids) {
					if (!OverlapOn(me, other, (axis + 1) % 3) || !OverlapOn(me, other, (axis + 2) % 3)) {
						continue;
					}
					if (d > 0f && me.max[axis] <= other.min[axis] + 1e-4f) {
						float gap = Mathf.Max(0f, other.min[axis] - me.max[axis]);
						if (gap <= d) {
							d = gap;
							flags |= axis == 1 ? CollisionFlags.Above : CollisionFlags.Sides;
						}
					} else if (d < 0f && me.min[axis] >= other.max[axis] - 1e-4f) {
						float gap = Mathf.Max(0f, me.min[axis] - other.max[axis]);
						if (gap <= -d) {
							d = -gap;
							flags |= axis == 1 ? CollisionFlags.Below : CollisionFlags.Sides;
						}
					}
				}
				pos[axis] += d;
			}
			foreach (var other in solids) {
				Bounds me = WorldBox(pos);
				if (!me.Overlaps(other)) {
					continue;
				}
				int best = 1;
				float push = other.max.y - me.min.y;
				for (int axis = 0; axis < 3; axis++) {
					float up = other.max[axis] - me.min[axis];
					float down = other.min[axis] - me.max[axis];
					float p = up < -down ? up : down;
					if (Mathf.Abs(p) < Mathf.Abs(push)) {
						best = axis;
						push = p;
					}
				}
				pos[best] += push;
				if (best != 1) {
					flags |= CollisionFlags.Sides;
				} else {
					flags |= push > 0f ? CollisionFlags.Below : CollisionFlags.Above;
				}
			}
			transform.position = pos;
			return flags;
		}

		private static bool OverlapOn(Bounds a, Bounds b, int axis) {
			return a.min[axis] < b.max[axis] && a.max[axis] > b.min[axis];
		}
	}
}
