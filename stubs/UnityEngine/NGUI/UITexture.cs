// Stand-in for NGUI's UITexture: a widget showing a texture.
using UnityEngine;

public class UITexture : UIWidget {

	[SerializeField] protected Texture mTexture;

	public override Texture mainTexture {
		get { return mTexture; }
		set { mTexture = value; }
	}
}
