/*
 * Plays matches through MatchTests.play and checks how a level ends: generators filling near the
 * hero to open the door, the victory panel, medal and challenge grants, the save, sharing and the
 * coin stage payout. win() marks every generator as full and holds the stick toward ctrl.vp until
 * a VictoryPanel appears. complete reads whether a ChallengeItem's completed sprite is shown.
 */
using System.IO;
using System.Linq;
using PlayerHost;
using UnityEngine;
using Xunit;

public class VictoryTests : GameTest
{
	/// <summary>Setup: no more enemies and every generator on; then the hero walks to the open door.</summary>
	void win(MainSceneController ctrl)
	{
		foreach (var ep in ctrl.enemyPoints) {
			ep.stopSpawn();
		}
		foreach (var g in ctrl.generators) {
			// Setting elapsed to duration counts each generator as filled, so the door opens
			// without any waiting.
			g.elapsed = g.duration;
		}
		var to = ctrl.vp.transform.position.normalized * 100;
		Do(string.Format("stick {0:0} {1:0}", to.x, to.z));
		Assert.True(Game.RunUntil(() => Object.FindObjectOfType<VictoryPanel>() != null, 5));
		Do("wait 0.1");
	}

	static bool complete(int id)
	{
		return Object.FindObjectsOfType<ChallengeItem>().Single(c => (int)c.challengeId == id).completeSp.enabled;
	}

	[Fact]
	public void GeneratorsFillNearTheHeroAndOpenTheDoor()
	{
		Boot();
		UserData.current.skinInUse = 400003;
		var ctrl = MatchTests.play(highLevel: 2);
		foreach (var ep in ctrl.enemyPoints) {
			ep.stopSpawn();
		}
		var gens = ctrl.generators.OrderBy(g => g.transform.position.magnitude).ToList();
		// Every generator needs 11.7 s of filling, compared to three decimal places.
		Assert.All(gens, g => Assert.Equal(11.7f, g.duration, 3));
		// Behind the camera the generator's indicator sits on the bottom edge, not the top.
		ctrl.character.transform.position = new Vector3(0, 0, 25);
		Do("wait 0.5");
		Assert.True(Camera.main.WorldToViewportPoint(gens[0].transform.position).z < 0);
		Assert.True(GameObject.Find("EdgeIndicator_" + gens[0].name).transform.localPosition.y < 0);
		ctrl.character.transform.position = Vector3.zero;
		Do("wait 0.5");
		Do("stick 0 -100", "wait 1", "stick off", "wait 2");
		// After the hero comes back, about 2 s of filling show that elapsed grows only while the
		// hero is near.
		Assert.InRange(gens[0].elapsed, 1.5f, 2.5f);
		Do("stick 0 100", "wait 1", "stick off");
		float paused = gens[0].elapsed;
		Do("wait 1");
		// With the hero walked away, elapsed stays where it was, paused rather than reset.
		Assert.Equal(paused, gens[0].elapsed);
		Do("stick 0 -100", "wait 1", "stick off");
		Assert.True(Game.RunUntil(() => gens[0].isTurnedOn(), 12));
		Do("wait 0.1");
		Assert.Contains("GeneratorOn", AudioSource.recentSounds);
		Assert.True(gens[0].transform.Find("400070(Clone)/on").gameObject.activeSelf);
		Assert.False(gens[0].GetComponent<UIEdgeOfScreen>().enabled);
		// One generator alone leaves the door closed; it opens only after every generator is on.
		Assert.Contains("door at (0.0, 0.0, 14.0): closed", Do("world"));

		foreach (var g in gens.Skip(1)) {
			ctrl.character.transform.position = g.transform.position;
			Assert.True(Game.RunUntil(() => g.isTurnedOn(), 12));
		}
		Do("wait 0.1");
		var door = GameObject.FindGameObjectWithTag("Door");
		Assert.True(door.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Open"));
		Assert.True(door.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(ctrl.vp.GetComponent<UIEdgeOfScreen>().enabled);
		Assert.Contains("door at (0.0, 0.0, 14.0): open", Do("world"));
	}

	[Fact]
	public void AtTheOpenDoorVictoryCountsUpGrantsMedalsAndSaves()
	{
		Boot(RuntimePlatform.IPhonePlayer);
		var ctrl = MatchTests.play();
		Assert.True(Game.RunUntil(() => ctrl.enemyNode.transform.childCount > 0, 5));
		Do("wait 0.1");
		// One enemy is killed so the panel's kill and combo counts read 1.
		ctrl.enemyNode.GetComponentInChildren<Enemy>().hurtOnce(1000);
		win(ctrl);
		Assert.False(ctrl.isGaming);
		var hero = ctrl.character.transform.position;
		Do("wait 2.1");
		// After the win the hero no longer moves, even with the stick still held.
		Assert.Equal(hero, ctrl.character.transform.position);
		var screen = Screen();
		Assert.Contains(string.Format("VictoryPanel/timeLabel: 00:{0:d2}", ctrl.gameTime), screen);
		Assert.Contains("killLabel: 1", screen);
		Assert.Contains("comboLabel: 1", screen);
		Assert.Contains("VictoryPanel/levelLabel: Lv. 1", screen);
		Assert.Equal(1, UserData.current.stageList[0].highLevel);
		Assert.Equal(1, UserData.current.medal);
		// Clearing Lv. 1 gives one medal and marks only challenge 1.
		Assert.True(complete(1) && !complete(2) && !complete(3));
		Assert.Contains("report stage level, boardId = pze_stage11000_level", log.ToString());

		Do("click nextBtn", "wait 1");
		Assert.StartsWith("scenes: StageScene", Screen());
		// Rebooting on the same folder restores the medal and highLevel from the save.
		Boot(RuntimePlatform.IPhonePlayer, dir);
		Assert.Equal(1, UserData.current.medal);
		Assert.Equal(1, UserData.current.stageList[0].highLevel);
		win(MatchTests.play(highLevel: 1));
		Do("click menuBtn", "wait 1");
		Assert.StartsWith("scenes: MenuScene", Screen());
	}

	[Fact]
	public void ShareSendsTheFinalPictureToWeChat()
	{
		Boot();
		var ctrl = MatchTests.play();
		Do("wait 5.1");
		Assert.NotNull(ctrl.screenShot);
		win(ctrl);
		Do("click shareBtn", "wait 0.1");
		var menu = Object.FindObjectOfType<ShareMenu>();
		// The share menu shows the same texture captured 5 s into the match.
		Assert.Same(ctrl.screenShot, menu.screenShot.mainTexture);
		var screen = Screen();
		Assert.Contains("ShareMenu/timeLabel: " + ctrl.gameTime, screen);
		Assert.Contains("ShareMenu/levelLabel: Lv. 1", screen);
		Do("click wechatSessionBtn", "click wechatTimelineBtn", "click facebookBtn");
		// Each chat share writes a numbered png into dir.
		Assert.True(File.Exists(Path.Combine(dir, "wechat_session_1.png")));
		Assert.True(File.Exists(Path.Combine(dir, "wechat_timeline_1.png")));
		Assert.Contains("WeChat share to session", output.ToString());
		Assert.Contains("trying to share to facebook", log.ToString());

		Boot(RuntimePlatform.LinuxPlayer);
		win(MatchTests.play());
		// On Linux the victory panel has no share button.
		Assert.DoesNotContain("shareBtn", Screen());
	}

	[Fact]
	public void MedalsGoByTheLevelAboveTheLastClear()
	{
		Boot();
		var stage = UserData.current.stageList[0];
		stage.getChallengeInfo(2).completeLv = 3;
		stage.getChallengeInfo(3).completeLv = 1;
		// highLevel 2 makes the played level 3, which is also the highLevel after the win.
		var ctrl = MatchTests.play(highLevel: 2);
		ctrl.gameTime = 120;
		ctrl.highCombo = 30;
		win(ctrl);
		Assert.Equal(2, UserData.current.medal);
		Assert.Equal(0, stage.getChallengeInfo(1).completeLv);
		// Challenge 1 stays at 0 with gameTime 120, and challenge 3 rises from 1 to 3. Two medals
		// are granted.
		Assert.Equal(3, stage.getChallengeInfo(3).completeLv);
		Assert.True(!complete(1) && complete(2) && complete(3));
		Assert.Equal(3, stage.highLevel);
	}

	[Fact]
	public void TheCoinStagePaysHalfTheKills()
	{
		Boot();
		Guider.current.flag.completeGuide = true;
		UserData.current.medal = 10;
		Do("click startGameBtn", "wait 1", "click challengeNode", "click coinStageBtn");
		Assert.True(Game.RunUntil(() => MainSceneController.current != null && MainSceneController.current.isGaming, 5));
		var ctrl = MainSceneController.current;
		ctrl.totalKill = 7;
		long coin = UserData.current.coin;
		win(ctrl);
		// Seven kills pay 3 coins, half rounded down. The 10 medals are spent and no challenge
		// rows are shown.
		Assert.Equal(coin + 3, UserData.current.coin);
		var screen = Screen();
		Assert.Contains("coinBonusLabel: Kills: 7  Bonus: 3 coins", screen);
		Assert.DoesNotContain("challenge1", screen);
		Assert.Equal(0, UserData.current.medal);
	}
}
