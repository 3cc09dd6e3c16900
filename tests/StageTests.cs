/*
 * Checks the stage-select scene: stepping levels, per-level challenge marks, unlocking stages by
 * coins or billing, starting a stage, reloading the save, and the medal-paid coin stage.
 * openStageScene sets the guide flag before clicking start so the scene opens directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
	void openStageScene()
	{
		Guider.current.flag.completeGuide = true;
		Do("click startGameBtn", "wait 1");
	}

	/// <summary>
	/// Single throws unless exactly one matching item sits under the StageSceneController. The
	/// parent check leaves out ChallengeItems that exist elsewhere.
	/// </summary>
	static bool complete(kChallengeId id)
	{
		return Object.FindObjectsOfType<ChallengeItem>().Single(c => c.challengeId == id && c.GetComponentInParent<StageSceneController>() != null).completeSp.enabled;
	}

	[Fact]
	public void StageSelectLevelsChallengesUnlockAndStart()
	{
		Boot();
		var first = UserData.current.stageList[0];
		// With highLevel 2 the scene opens at Lv. 3, and fastVictory, cleared up to Lv. 2, shows
		// as complete only from Lv. 2 down.
		first.highLevel = 2;
		first.getChallengeInfo((int)kChallengeId.fastVictory).completeLv = 2;
		UserData.current.coin = 3000;
		openStageScene();
		var screen = Screen();
		Assert.Contains("list: [Abandoned Town], Dark Forest, Frozen Harbor, Last Fortress", screen);
		Assert.Contains("nameLabel: Abandoned Town", screen);
		Assert.Contains("stageLevelLabel: Lv. 3", screen);
		Assert.False(complete(kChallengeId.fastVictory));

		Do("click lvDownBtn");
		Assert.Contains("stageLevelLabel: Lv. 2", Screen());
		Assert.True(complete(kChallengeId.fastVictory));
		Assert.False(complete(kChallengeId.noKill));
		// From Lv. 2, two lvDown clicks stop at Lv. 1. From there three lvUp clicks stop at Lv. 3,
		// one above highLevel, not at 4.
		Do("click lvDownBtn", "click lvDownBtn");
		Assert.Contains("stageLevelLabel: Lv. 1", Screen());
		Do("click lvUpBtn", "click lvUpBtn", "click lvUpBtn");
		Assert.Contains("stageLevelLabel: Lv. 3", Screen());

		Do("center Dark Forest");
		screen = Screen();
		Assert.Contains("coinUnlockPriceLabel: 2000", screen);
		Assert.Contains("iapUnlockPriceLabel: ￥6.00", screen);
		Do("click iapUnlockBtn", "wait 1");
		Assert.False(UserData.current.stageList[1].unlock);
		// The coin unlock takes 2000 of the 3000 coins, leaving 1000.
		Do("click coinUnlockBtn");
		Assert.True(UserData.current.stageList[1].unlock);
		Assert.Equal(1000, UserData.current.coin);

		Do("click selectBtn", "wait 1");
		Assert.Equal(12000, UserData.current.stageInUse);
		Assert.Equal(1, UserData.current.stageLevel);
		Assert.StartsWith("scenes: MainScene, Stage_12001", Screen());

		// Booting on the same folder reloads the saved unlock. Going back must leave no SceneFader
		// behind.
		Boot(folder: dir);
		openStageScene();
		Assert.True(UserData.current.stageList[1].unlock);
		Do("wait 0.5", "click backBtn", "wait 0.5");
		Assert.StartsWith("scenes: MenuScene, Stage_Main", Screen());
		Assert.Null(Object.FindObjectOfType<SceneFader>());
	}

	[Fact]
	public void MedalsBuyTheCoinStage()
	{
		Boot();
		openStageScene();
		Do("click challengeNode");
		Assert.Contains("medalLabel: 0/10", Screen());
		// At 0/10 medals the coin stage does not start, and the scene stays StageScene.
		Do("click coinStageBtn", "wait 1");
		Assert.StartsWith("scenes: StageScene", Screen());

		UserData.current.medal = 12;
		Do("click challengeNode");
		Assert.Contains(": 12/10", Screen());
		// With 12 medals, entering spends 10 and loads stage 10001.
		Do("click coinStageBtn", "wait 1");
		Assert.Equal(2, UserData.current.medal);
		Assert.Equal(10001, UserData.current.stageInUse);
		Assert.StartsWith("scenes: MainScene, Stage_10001", Screen());
	}
}
