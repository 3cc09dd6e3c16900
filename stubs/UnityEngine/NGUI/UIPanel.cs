// Stand-in for NGUI's UIPanel: groups widgets, fades them with its alpha and clips them to a region around its transform.
using UnityEngine;

public class UIPanel : UIRect {

	[SerializeField] protected float mAlpha = 1f;
	// Clip region in the panel's local space: x, y = centre, z, w = size. The default is the whole 1280x720 screen.
	[SerializeField] protected Vector4 mClipRange = new Vector4(0f, 0f, 1280f, 720f);
	[SerializeField] protected Vector2 mClipOffset = Vector2.zero;

	public override float alpha {
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public Vector4 baseClipRegion {
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	// Bottom-left, top-left, top-right, bottom-right corners of the clip region, in world space.
	public Vector3[] worldCorners {
		get {
			float x0 = mClipOffset.x + mClipRange.x - 0.5f * mClipRange.z;
			float y0 = mClipOffset.y + mClipRange.y - 0.5f * mClipRange.w;
			float x1 = x0 + mClipRange.z;
			float y1 = y0 + mClipRange.w;
			Transform t = transform;
			return new Vector3[] {
				t.TransformPoint(new Vector3(x0, y0, 0f)),
				t.TransformPoint(new Vector3(x0, y1, 0f)),
				t.TransformPoint(new Vector3(x1, y1, 0f)),
				t.TransformPoint(new Vector3(x1, y0, 0f)),
			};
		}
	}
}
