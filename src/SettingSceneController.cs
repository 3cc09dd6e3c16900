/*
 * Settings screen. Start copies the stored sound and music flags into the two toggles, and the
 * toggle callbacks write changes back through Setting, which also mutes or unmutes AudioPlayer.
 * The buttons go back with Director.popScene, restore purchases, open a review page in the
 * browser, or open the language panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;

public class SettingSceneController : MonoBehaviour
{
	public GameObject backBtn;
	public GameObject restoreBtn;
	public GameObject rateBtn;
	public GameObject langBtn;

	public UIToggle soundToggle;
	public UIToggle musicToggle;

	/// <summary>
	/// Private but serialized, so the mirrored flags can be seen in the inspector.
	/// </summary>
	[SerializeField]
	bool soundEnable;
	[SerializeField]
	bool musicEnable;

	// Use this for initialization
	protected void Awake ()
	{
		UIEventListener.Get(backBtn).onClick = didPressBackBtn;
		UIEventListener.Get (restoreBtn).onClick = didPressRestoreBtn;
		UIEventListener.Get (rateBtn).onClick = didPressRateBtn;
		UIEventListener.Get (langBtn).onClick = didPressLangBtn;
	}

	// Use this for initialization
	void Start ()
	{
		// Each toggle is set from the stored flag, so the screen opens showing what PlayerPrefs
		// holds.
		soundEnable = Setting.isSoundEnable();
		soundToggle.value = soundEnable;
		musicEnable = Setting.isMusicEnable();
		musicToggle.value = musicEnable;
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	protected void OnDestroy()
	{
		// Flushes the values written through Setting to disk when the screen is destroyed.
		PlayerPrefs.Save();
	}

	public void onSoundToggleChange()
	{
		soundEnable = soundToggle.value;
		// setSoundEnable mutes the sound immediately as well as storing the flag.
		Setting.setSoundEnable(soundEnable);
	}

	public void onMusicToggleChange()
	{
		musicEnable = musicToggle.value;
		Setting.setMusicEnable(musicEnable);
	}

	void didPressBackBtn(GameObject btn)
	{
		Director.popScene("SettingScene");
	}

	void didPressRestoreBtn(GameObject btn)
	{
		IapController.current.RestorePurchases();
	}

	void didPressRateBtn(GameObject btn)
	{
		Application.OpenURL(@"https://www.taptap.com/app/APP_ID/review");
	}

	void didPressLangBtn(GameObject btn)
	{
		CommonUI.createUI<LangPanel>();
	}
}
