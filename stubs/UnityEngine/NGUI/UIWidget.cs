// Stand-in for NGUI's UIWidget: a rectangle with a color, size and pivot (nothing is drawn).
using UnityEngine;

public class UIWidget : UIRect {

	public enum Pivot {
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public Color color {
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha {
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public Pivot pivot {
		get { return mPivot; }
		set { mPivot = value; }
	}

	public int width {
		get { return mWidth; }
		set { mWidth = value; }
	}

	public int height {
		get { return mHeight; }
		set { mHeight = value; }
	}

	// Fraction of the size that lies left of / below the transform's origin.
	public Vector2 pivotOffset {
		get {
			int p = (int)mPivot;
			float x = (p % 3) * 0.5f;
			float y = 1f - (p / 3) * 0.5f;
			return new Vector2(x, y);
		}
	}

	public Vector2 localSize {
		get { return new Vector2(mWidth, mHeight); }
	}

	public Vector3 localCenter {
		get {
			Vector2 po = pivotOffset;
			return new Vector3((0.5f - po.x) * mWidth, (0.5f - po.y) * mHeight, 0f);
		}
	}

	public virtual Texture mainTexture {
		get { return null; }
		set { }
	}
}
