using UnityEngine;

/// <summary>
/// Popup telling the player that coins are short; OK closes it.
/// </summary>
public class CoinNotEnough : MonoBehaviour {

	public UILabel messageLabel;
	public GameObject okBtn;

	protected void Awake() {
		messageLabel.text = Localization.Get(LocalizationKey.notEnoughMoney);
		UIEventListener.Get(okBtn).onClick = didPressOkBtn;
	}

	void didPressOkBtn(GameObject btn) {
		Destroy(gameObject);
	}
}
