// Stand-in for NGUI's UICenterOnChild: moves its object (the scroll view's content) so that a chosen child sits at the panel's centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour {

	public delegate void OnCenterCallback(GameObject centeredObject);
	public delegate void OnFinished();

	// Kept for the callers that set it; the move here is always immediate.
	public float springStrength = 8f;
	public OnCenterCallback onCenter;
	public OnFinished onFinished;

	GameObject mCenteredObject;

	public GameObject centeredObject {
		get { return mCenteredObject; }
	}

	UIScrollView scrollView {
		get { return GetComponentInParent<UIScrollView>(); }
	}

	void Start() {
		Recenter();
	}

	// Centres the active child nearest to the panel centre.
	public void Recenter() {
		UIScrollView sv = scrollView;
		if (sv == null || sv.panel == null) {
			return;
		}
		Vector3 panelCenter = PanelCenter(sv.panel);
		Transform closest = null;
		float min = float.MaxValue;
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i) {
			Transform child = t.GetChild(i);
			if (!child.gameObject.activeInHierarchy) {
				continue;
			}
			float sqrDist = (child.position - panelCenter).sqrMagnitude;
			if (sqrDist < min) {
				min = sqrDist;
				closest = child;
			}
		}
		if (closest != null) {
			CenterOn(closest, sv, panelCenter);
		}
	}

	public void CenterOn(Transform target) {
		UIScrollView sv = scrollView;
		if (sv != null && sv.panel != null) {
			CenterOn(target, sv, PanelCenter(sv.panel));
		}
	}

	static Vector3 PanelCenter(UIPanel panel) {
		Vector3[] corners = panel.worldCorners;
		return (corners[2] + corners[0]) * 0.5f;
	}

	// Offsets the content along the scroll view's axes, then calls onCenter(child) and onFinished.
	void CenterOn(Transform target, UIScrollView sv, Vector3 panelCenter) {
		if (target == null) {
			return;
		}
		Transform panelTrans = sv.panel.transform;
		Vector3 offset = panelTrans.InverseTransformPoint(target.position) - panelTrans.InverseTransformPoint(panelCenter);
		if (!sv.canMoveHorizontally) {
			offset.x = 0f;
		}
		if (!sv.canMoveVertically) {
			offset.y = 0f;
		}
		offset.z = 0f;
		Vector3 worldMove = panelTrans.TransformPoint(Vector3.zero) - panelTrans.TransformPoint(offset);
		transform.position = transform.position + worldMove;

		mCenteredObject = target.gameObject;
		if (onCenter != null) {
			onCenter(mCenteredObject);
		}
		if (onFinished != null) {
			onFinished();
		}
	}
}
