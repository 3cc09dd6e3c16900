// Stand-in for NGUI's UILabel: a widget holding text.
using UnityEngine;

public class UILabel : UIWidget {

	[SerializeField] protected string mText = "";

	public string text {
		get { return mText; }
		set { mText = value ?? ""; }
	}
}
