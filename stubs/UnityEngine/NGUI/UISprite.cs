// Stand-in for NGUI's UISprite: a widget naming a sprite of an atlas, with a fill amount.
using UnityEngine;

public class UISprite : UIWidget {

	[SerializeField] protected string mSpriteName = "";
	[SerializeField] protected float mFillAmount = 1f;

	public string spriteName {
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public float fillAmount {
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
