// Stand-in for HUD Text's UIFollowTarget: keeps a UI object over a world object, projecting it from the game camera into the UI camera.
using UnityEngine;

public class UIFollowTarget : MonoBehaviour {

	public Transform target;
	// Default to Camera.main and UICamera.mainCamera when left empty.
	public Camera gameCamera;
	public Camera uiCamera;
	public bool destroyWithTarget = true;

	void Start() {
		LateUpdate();
	}

	void LateUpdate() {
		if (target == null) {
			// The target was set and has been destroyed since.
			if ((object)target != null && destroyWithTarget) {
				Destroy(gameObject);
			}
			return;
		}
		Camera gc = gameCamera != null ? gameCamera : Camera.main;
		Camera uc = uiCamera != null ? uiCamera : UICamera.mainCamera;
		if (gc == null || uc == null) {
			return;
		}
		Vector3 pos = gc.WorldToViewportPoint(target.position);
		// Behind the game camera: leave the UI object where it is.
		if (!gc.orthographic && pos.z <= 0f) {
			return;
		}
		pos = uc.ViewportToWorldPoint(pos);
		Transform parent = transform.parent;
		if (parent != null) {
			pos = parent.InverseTransformPoint(pos);
		}
		pos.z = 0f;
		if (parent != null) {
			transform.localPosition = pos;
		} else {
			transform.position = pos;
		}
	}
}
