/*
 * Drives the main menu. Awake wires each button to its handler, starts the additive load of the
 * menu environment scene, and spawns the character model for the skin in use. Start begins the
 * menu music and a loop that refreshes the ads button and its labels every second. Most buttons
 * block touch for half a second and then push or replace a scene through Director. The ads button
 * plays a rewarded ad and credits coins in its completion callback, and current exposes the live
 * instance until it is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuSceneController : MonoBehaviour
{
	public static MenuSceneController current;

	public UITexture logo;
	public GameObject startGameBtn;
	public GameObject settingBtn;
	public GameObject leaderBorardBtn;
	public GameObject equipmentBtn;
	public GameObject skinBtn;
	public GameObject supplyBtn;
	public GameObject adsBtn;
	public GameObject iapCoinBtn;

	public UILabel adsCntLabel;
	public UILabel adsTimeLabel;

	public PlayerModel characterModel;

	string loadedStageName;

	// Use this for initialization
	protected void Awake ()
	{
		current = this;
		UIEventListener.Get(startGameBtn).onClick = didPressStartGameBtn;
		UIEventListener.Get(settingBtn).onClick = didPressSettingBtn;
		UIEventListener.Get(leaderBorardBtn).onClick = didPressLeaderBoardBtn;
		UIEventListener.Get(equipmentBtn).onClick = didPressEquipmentBtn;
		UIEventListener.Get(skinBtn).onClick = didPressSkinBtn;
		UIEventListener.Get(supplyBtn).onClick = didPressSupplyBtn;
		UIEventListener.Get(iapCoinBtn).onClick = didPressIapCoinBtn;
		UIEventListener.Get (adsBtn).onClick = didPressAdsBtn;

		// The environment arrives over later frames, while the character model below already
		// exists by the end of Awake.
		StartCoroutine (loadEnvironmentTask ());

		reloadCharacterModel ();

		// The leaderboard button is shown only when GameCenterController.isValid returns true.
		leaderBorardBtn.SetActive (GameCenterController.isValid ());
	}

	void Start()
	{
		AudioPlayer.current.playMusic("MenuBgm");
		StartCoroutine (adsLabelTask ());
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	protected void OnDestroy()
	{
		current = null;
	}

	void didPressStartGameBtn(GameObject btn)
	{
		DisableTouch.begin(0.5f);
		// Players who have not completed the guide skip stage selection and go straight into the
		// guide stage at level 1 in MainScene.
		if (Guider.current.flag.completeGuide)
		{
			Director.replaceScene("StageScene");
		}
		else
		{
			UserData.current.stageInUse = (int)kStageId.guide;
			UserData.current.stageLevel = 1;
			Director.replaceScene("MainScene");
		}
	}

	void didPressSettingBtn(GameObject btn)
	{
		DisableTouch.begin(0.5f);
		Director.pushScene("SettingScene");
	}

	void didPressLeaderBoardBtn(GameObject btn)
	{
		GameCenterController.current.showLeaderBoard();
		ReYunSDKController.current.trackEvent("enterLeaderboard");
	}

	void didPressEquipmentBtn(GameObject btn)
	{
		DisableTouch.begin(0.5f);
		Director.pushScene("EquipmentScene");
	}

	void didPressSkinBtn(GameObject btn)
	{
		DisableTouch.begin(0.5f);
		Director.pushScene("SkinScene");
	}

	void didPressSupplyBtn(GameObject btn)
	{
		DisableTouch.begin(0.5f);
		Director.pushScene("SupplyScene");
	}

	void didPressIapCoinBtn(GameObject btn)
	{
		DisableTouch.begin(0.5f);
		Director.pushScene("IapCoinScene");
	}

	void didPressAdsBtn(GameObject btn)
	{
		// With no ad views left the press does nothing; adsLabelTask also hides the button in that
		// case.
		if (UserData.current.adsCnt > 0)
		{
			DisableTouch.begin(0.5f);
			AdsController.current.playAds(AdsController.kRewardType.coin, () => {
				// The callback credits kAdsRewardCoin, refreshes the coin display, and updates the
				// button and labels at once, without waiting for the next adsLabelTask tick.
				UserData.current.coin += AdsController.kAdsRewardCoin;
				MoneyNode.refresh();
				adsBtn.SetActive(UserData.current.adsCnt > 0);
				showAdsLabel();

				Debug.Log("MenuSceneController=> Menu Ads watch success");
			});

			ReYunSDKController.current.trackEvent("watchAds_menu");
		}
	}

	IEnumerator loadEnvironmentTask()
	{
		SceneFader fader = null;
		// With fade-in configured, the fader starts fully opaque, so the environment stays hidden
		// until the one-second fade that follows its load.
		if (Director.SharedDirector().menuSceneConfig.fadeIn)
		{
			fader = CommonUI.createUI<SceneFader>();
			fader.mask.alpha = 1.0f;
		}

		const string sceneName = "Stage_Main";
		// Loading additively keeps this menu scene alive, and making the loaded scene active gives
		// it the active-scene role from then on.
		yield return SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
		var scene = SceneManager.GetSceneByName(sceneName);
		SceneManager.SetActiveScene(scene);

		if (fader != null)
		{
			const float duration = 1.0f;
			fader.fadeIn(duration);
		}
	}

	public void reloadCharacterModel()
	{
		if (characterModel != null)
		{
			// Any previous model is destroyed first, so repeated reloads leave a single model.
			Destroy(characterModel.gameObject);
		}

		var model = CommonUI.loadCharacterModelFromAssetBundle(UserData.current.skinInUse, 1);
		if (null == model)
		{
			// If no model can be loaded for the skin, the menu shows no character.
			return;
		}
		var origin = GameObject.Instantiate<GameObject>(model);
		origin.transform.position = Vector3.zero;
		origin.transform.Rotate(0, 180, 0);

		characterModel = origin.AddComponent<PlayerModel>();
		characterModel.modelId = UserData.current.skinInUse;
		characterModel.skinColor = 1;
	}

	void showAdsLabel()
	{
		adsCntLabel.text = string.Format("{0}x", UserData.current.adsCnt);
		// At or above the maximum count the countdown is hidden. Otherwise leftTime is taken as
		// seconds and shown as hours:minutes:seconds, for example 3725 gives 01:02:05, and
		// TotalHours is not wrapped, so 90000 gives 25:00:00.
		if (UserData.current.adsCnt >= AdsController.kAdsCntMax)
		{
			adsTimeLabel.enabled = false;
		}
		else
		{
			var t = new TimeSpan(0, 0, (int)AdsController.current.leftTime);
			adsTimeLabel.enabled = true;
			adsTimeLabel.text = string.Format("{0:d2}:{1:d2}:{2:d2}", (int)t.TotalHours, t.Minutes, t.Seconds);
		}
	}

	IEnumerator adsLabelTask()
	{
		// Runs for the life of this behaviour, so the countdown ticks and the button reappears
		// once adsCnt rises above zero.
		while (true)
		{
			adsBtn.SetActive(UserData.current.adsCnt > 0);
			showAdsLabel();
			yield return new WaitForSeconds(1f);
		}
	}
}
