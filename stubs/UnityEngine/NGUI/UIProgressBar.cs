// Stand-in for NGUI's UIProgressBar: a value from 0 to 1, shown as the fill of its foreground widget.
using UnityEngine;

public class UIProgressBar : MonoBehaviour {

	public UIWidget foregroundWidget;

	[SerializeField] protected float mValue = 1f;

	public float value {
		get { return mValue; }
		set {
			mValue = Mathf.Clamp01(value);
			UpdateForeground();
		}
	}

	void Start() {
		UpdateForeground();
	}

	void UpdateForeground() {
		UISprite sprite = foregroundWidget as UISprite;
		if (sprite != null) {
			sprite.fillAmount = mValue;
		}
	}
}
