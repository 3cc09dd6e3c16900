// Stand-in for UnityEngine.Camera: perspective and orthographic projection from the transform's pose onto the full 1280x720 screen; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Camera : Behaviour {
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public int cullingMask = -1;
		public float depth;

		// Enabled cameras, in the order they were enabled.
		private static readonly List<Camera> enabledCameras = new List<Camera>();

		public static Camera main {
			get {
				foreach (var cam in Enabled()) {
					if (cam.CompareTag("MainCamera")) {
						return cam;
					}
				}
				return null;
			}
		}

		private static List<Camera> Enabled() {
			enabledCameras.RemoveAll(c => c == null || !c.isActiveAndEnabled);
			return enabledCameras;
		}

		private void OnEnable() {
			if (!enabledCameras.Contains(this)) {
				enabledCameras.Add(this);
			}
		}

		private void OnDisable() {
			enabledCameras.Remove(this);
		}

		public float aspect {
			get { return (float)Screen.width / Screen.height; }
		}

		public int pixelWidth {
			get { return Screen.width; }
		}

		public int pixelHeight {
			get { return Screen.height; }
		}

		// Half the view's width and height at distance z in front of the camera.
		private Vector2 HalfSize(float z) {
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
			return new Vector2(h * aspect, h);
		}

		// Viewport: (0,0) bottom left, (1,1) top right, z = distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position) {
			Transform t = transform;
			Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
			float z = local.z;
			if (!orthographic && Mathf.Abs(z) < 1e-6f) {
				z = 1e-6f;
			}
			Vector2 half = HalfSize(z);
			return new Vector3(0.5f + local.x / (2f * half.x), 0.5f + local.y / (2f * half.y), local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position) {
			Transform t = transform;
			Vector2 half = HalfSize(position.z);
			var local = new Vector3((position.x - 0.5f) * 2f * half.x, (position.y - 0.5f) * 2f * half.y, position.z);
			return t.position + t.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		public Vector3 ScreenToViewportPoint(Vector3 position) {
			return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
		}

		// The ray starts on the near plane, as Unity's.
		public Ray ViewportPointToRay(Vector3 position) {
			Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 dir = orthographic ? transform.forward : origin - transform.position;
			return new Ray(origin, dir);
		}

		public Ray ScreenPointToRay(Vector3 position) {
			return ViewportPointToRay(ScreenToViewportPoint(position));
		}
	}
}
