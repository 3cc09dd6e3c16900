using UnityEngine;

/// <summary>
/// Modal tutorial tip that pauses the game until OK is pressed.
/// </summary>
public class GuidePanel : MonoBehaviour {
	public GameObject okBtn;

	protected void Awake() {
		Time.timeScale = 0f;

		UIEventListener.Get(okBtn).onClick = didPressOkBtn;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	protected void OnDestroy() {
		Time.timeScale = 1f;
	}

	void didPressOkBtn(GameObject btn) {
		Destroy(gameObject);
	}
}
