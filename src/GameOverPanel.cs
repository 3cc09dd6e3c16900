/*
 * Game-over screen that freezes game time while it is open and shows play time, kills, level and
 * stage. It offers retry, menu and two rewarded-ad buttons. If the player has already revived,
 * Start ends the game at once and the revive offer is hidden; otherwise the end is left to retry,
 * because a revive can still resume the run. Destroying the panel restores a time scale of 1.
 */
using UnityEngine;
using System.Collections;

public class GameOverPanel : MonoBehaviour {
	public UISprite stageSp;
	public UILabel timeLabel;
	public UILabel killLabel;
	public UILabel levelLabel;
	public GameObject retryBtn;
	public GameObject menuBtn;
	public GameObject adCoinBtn;
	public GameObject adReviveBtn;

	private MainSceneController ctrl;

	protected void Awake() {
		Time.timeScale = 0f;

		UIEventListener.Get(retryBtn).onClick = didPressRetryBtn;
		UIEventListener.Get(menuBtn).onClick = didPressMenuBtn;
		UIEventListener.Get(adCoinBtn).onClick = didPressAdCoinBtn;
		UIEventListener.Get(adReviveBtn).onClick = didPressAdReviveBtn;

		ctrl = MainSceneController.current;

		adReviveBtn.SetActive(!ctrl.alreadyRevive);
	}
	
	void Start () {
		int seconds = ctrl.gameTime;
		int kills = ctrl.totalKill;

		var span = new System.TimeSpan(0, 0, seconds);

		// TotalMinutes keeps minutes past 60, so 3725 seconds shows as 62:05.
		timeLabel.text = string.Format("{0:d2}:{1:d2}", (int)span.TotalMinutes, span.Seconds);
		killLabel.text = kills.ToString();
		levelLabel.text = string.Format("Lv. {0}", UserData.current.stageLevel);
		stageSp.spriteName = UserData.current.stageInUse.ToString();

		// Only one revive is offered per run, so after a revive the failure is final as soon as
		// the panel opens.
		if(ctrl.alreadyRevive) {
			ctrl.gameOver();
			ctrl.stageStatus = kGameStatus.failed;
		}

		if (UserData.current.stageInUse == (int)kStageId.coin) {
			retryBtn.SetActive(false);
		}

		// sound
		AudioPlayer.current.stopMusic();
		AudioPlayer.current.playSound("Fail", 0.3f);

		// analytics
		string eventName = string.Format("{0}_{1}_{2}", "gameOver", UserData.current.stageInUse, UserData.current.stageLevel);
		ReYunSDKController.current.trackEvent(eventName);
	}

	// Update is called once per frame
	void Update () {
		
	}

	protected void OnDestroy() {
		Time.timeScale = 1f;
	}

	void didPressRetryBtn(GameObject btn) {
		StartCoroutine(restartGame());
	}

	void didPressMenuBtn(GameObject btn) {
		Director.replaceScene("MenuScene");
	}

	void didPressAdCoinBtn(GameObject btn) {
		AdsController.current.playAds(AdsController.kRewardType.coin, () => {
			UserData.current.coin += 200;
			MoneyNode.refresh();

			disableAdBtn();
		}, null);

		ReYunSDKController.current.trackEvent("watchAds_revive");
	}

	void didPressAdReviveBtn(GameObject btn) {
		// After a completed revive ad, the character is revived and the panel destroyed, and
		// OnDestroy then restarts time.
		AdsController.current.playAds(AdsController.kRewardType.revive, () => {
			ctrl.character.revive();
			Destroy(gameObject);
			AudioPlayer.current.playMusic("GameBgm");
		}, null);
	}

	void disableAdBtn() {
		adCoinBtn.SetActive(false);
	}

	IEnumerator restartGame() {
		// The run is ended here only when Start did not already end it. Yielding an int waits one
		// frame before the new game is prepared.
		if(!ctrl.alreadyRevive) {
			ctrl.gameOver();
			ctrl.stageStatus = kGameStatus.failed;

			yield return 2;
		}

		ctrl.prepareNewGame();

		ctrl.gameStart();

		Destroy(gameObject);
	}
}
