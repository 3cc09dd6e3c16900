/*
 * Victory screen. Start marks the stage as won on MainSceneController and calls gameOver, then
 * counts time, kills and best combo up from 0 over two seconds. In the coin stage it also pays a
 * kill bonus. It then updates the saved record for the stage in use: its best level, three
 * challenges that pay medals, and a leaderboard report. The buttons return to the menu, go to
 * stage selection, or open the share menu.
 */
using UnityEngine;

public class VictoryPanel : MonoBehaviour
{
	public UISprite stageSp;
	public UILabel timeLabel;
	public UILabel killLabel;
	public UILabel comboLabel;
	public UILabel levelLabel;
	public UILabel coinBonusLabel;

	public GameObject nextBtn;
	public GameObject menuBtn;
	public GameObject shareBtn;
	public GameObject challengeNode;

	MainSceneController ctrl;

	// Use this for initialization
	protected void Awake()
	{
		UIEventListener.Get(menuBtn).onClick = didPressMenuBtn;
		UIEventListener.Get(nextBtn).onClick = didPressNextBtn;
		UIEventListener.Get(shareBtn).onClick = didPressShareBtn;

		// The share button is hidden when isWechatInstalled returns false.
		if (!ShareController.current.isWechatInstalled())
		{
			shareBtn.SetActive(false);
		}
		ctrl = MainSceneController.current;
	}

	void Start ()
	{
		// Moving stageStatus off ongoing ends the VictoryPoint loop that creates this panel.
		ctrl.stageStatus = kGameStatus.victory;
		ctrl.gameOver();

		var gameTime = ctrl.gameTime;
		var totalKill = ctrl.totalKill;
		var highCombo = ctrl.highCombo;
		timeLabel.changeTimeMinSec(0, gameTime, 2f);
		killLabel.changeNumber(0, totalKill, 2f);
		comboLabel.changeNumber(0, highCombo, 2f);
		levelLabel.text = string.Format("Lv. {0}", UserData.current.stageLevel);

		switch ((kStageId)UserData.current.stageInUse)
		{
		    case kStageId.guide:
		    {
			    challengeNode.SetActive(false);
			    coinBonusLabel.enabled = false;
		    }
		        break;
		    case kStageId.coin:
		    {
			    challengeNode.SetActive(false);
			    // The bonus is half the kills, rounded down by integer division, so 25 kills pay
			    // 12 coins.
			    var bonusCoin = totalKill/2;
			    coinBonusLabel.enabled = true;
			    coinBonusLabel.text = string.Format(Localization.Get("ui_goldStageBonus"), totalKill, bonusCoin);
			    UserData.current.coin += bonusCoin;
			    MoneyNode.refresh();
		    }
		        break;
		    default:
		    {
			    // Other stages keep challengeNode visible but show no coin bonus.
			    coinBonusLabel.enabled = false;
		    }
		        break;
		}

	    // The stage id itself is used as the sprite name, so stage 3 shows sprite "3".
	    stageSp.spriteName = UserData.current.stageInUse.ToString();
		// set high level, finish challenges
		StageInfo stageInfo = UserData.current.stageList.Find(info => {
			return info.stageId == UserData.current.stageInUse;
		});
		if (stageInfo != null)
		{
			var level = UserData.current.stageLevel;
			if (stageInfo.highLevel < level)
			{
				stageInfo.highLevel = level;
			}

		    GameCenterController.current.reportStageLevel(UserData.current.stageInUse, UserData.current.stageLevel);

			// Each challenge pays one medal per level above its previous completion level. For
			// example, completeLv 2 at level 5 pays 3 medals and sets completeLv to 5, while a
			// replay at a lower level pays nothing. Fast victory needs gameTime below 120.
			if (gameTime < 60*2)
			{
				var c = stageInfo.getChallengeInfo((int)kChallengeId.fastVictory);
				if (c.completeLv < level)
				{
					UserData.current.medal += level - c.completeLv;
					c.completeLv = level;
				}
			}

			if (totalKill == 0)
			{
				var c = stageInfo.getChallengeInfo((int)kChallengeId.noKill);
				if (c.completeLv < level)
				{
					UserData.current.medal += level - c.completeLv;
					c.completeLv = level;
				}
			}

			if (highCombo >= 30)
			{
				var c = stageInfo.getChallengeInfo((int)kChallengeId.combo);
				if (c.completeLv < level)
				{
					UserData.current.medal += level - c.completeLv;
					c.completeLv = level;
				}
			}

			// Challenge items are refreshed after the updates above, so they show the new
			// completion levels.
			var challenges = challengeNode.GetComponentsInChildren<ChallengeItem>();
			foreach (var challenge in challenges)
			{
				challenge.refresh(stageInfo, level);
			}

			// Written once, after every change to this stage's record and the medal count.
			UserData.current.saveIntoFile();
		}

		AudioPlayer.current.stopMusic();
		AudioPlayer.current.playSound("Victory", 0.3f);

		var eventName = string.Format("{0}_{1}_{2}", "victory", UserData.current.stageInUse, UserData.current.stageLevel);
		ReYunSDKController.current.trackEvent(eventName);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void didPressMenuBtn(GameObject btn)
	{
		Director.replaceScene("MenuScene");
	}

	void didPressNextBtn(GameObject btn)
	{
		Director.replaceScene("StageScene");
	}

	void didPressShareBtn(GameObject btn)
	{
		ShareController.current.showShareMenu();
	}
}
