// Stand-in for NGUI's UIRect: the common base of widgets and panels, holding an alpha that children inherit.
using UnityEngine;

public abstract class UIRect : MonoBehaviour {

	public abstract float alpha { get; set; }

	// Alpha after multiplying in every UIRect above this one (what the screen would show).
	public float finalAlpha {
		get {
			UIRect parent = null;
			for (Transform t = transform.parent; t != null && parent == null; t = t.parent) {
				parent = t.GetComponent<UIRect>();
			}
			return parent != null ? parent.finalAlpha * alpha : alpha;
		}
	}
}
