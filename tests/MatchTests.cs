/*
 * Covers one match: movement, sprinting, enemy attacks, kills, combos, death, revive, retry and
 * stat bonuses. play skips the tutorial, sets the first stage's highLevel, and goes from the menu
 * through StageScene to select, then waits until MainSceneController reports isGaming. spawn
 * overwrites every enemy point so spawn counts and timing are fixed. enemies and panel read the
 * live scene. Each test boots on a new folder, so no test depends on another's save.
 */
using System.Linq;
using PlayerHost;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MatchTests : GameTest
{
	/// <summary>Starts stage 11000 at the level after highLevel from StageScene; runs until the match is on.</summary>
	internal static MainSceneController play(int highLevel = 0)
	{
		// This must be set before start is clicked; otherwise start opens the tutorial stage
		// Stage_10000 (see MenuTests).
		Guider.current.flag.completeGuide = true;
		UserData.current.stageList[0].highLevel = highLevel;
		Game.Do("click startGameBtn");
		// Gives the scene change time to finish, since input is blocked while a scene transition
		// runs.
		Game.Do("wait 1");
		Game.Do("click selectBtn");
		Assert.True(Game.RunUntil(() => MainSceneController.current != null && MainSceneController.current.isGaming, 5));
		return MainSceneController.current;
	}

	/// <summary>Setup: every enemy point sends n enemies each time, every interval seconds.</summary>
	static void spawn(MainSceneController ctrl, int n, float interval)
	{
		foreach (var ep in ctrl.enemyPoints) {
			// Equal min and max values remove the random spread, so each wave has exactly n
			// enemies on a fixed beat.
			ep.spawnCntMin = ep.spawnCntMax = n;
			ep.intervalMin = ep.intervalMax = interval;
		}
	}

	static Enemy[] enemies(MainSceneController ctrl)
	{
		return ctrl.enemyNode.GetComponentsInChildren<Enemy>();
	}

	static GameOverPanel panel()
	{
		return Object.FindObjectOfType<GameOverPanel>();
	}

	[Fact]
	public void StageLoadsBehindItsNameAndTheClockRuns()
	{
		Boot();
		Guider.current.flag.completeGuide = true;
		UserData.current.stageList[0].highLevel = 1;
		Do("click startGameBtn", "wait 1", "click selectBtn", "wait 0.5");
		var screen = Screen();
		// highLevel 1 gives level 2, which loads Stage_11002. Half a second after select, the
		// stage name label covers the loading scene.
		Assert.StartsWith("scenes: MainScene, Stage_11002", screen);
		Assert.Contains("stageNameLabel: Abandoned Town", screen);
		var ctrl = MainSceneController.current;
		Assert.True(Game.RunUntil(() => ctrl.isGaming, 5));
		Assert.Equal("Stage_11002", SceneManager.GetActiveScene().name);
		Assert.Equal(2, ctrl.enemyPoints.Count);
		Assert.Equal(3, ctrl.generators.Count);
		Assert.True(ctrl.vp != null && ctrl.sr != null && ctrl.mr != null);
		Do("wait 2.1");
		screen = Screen();
		// The trailing newline pins the track to exactly GameBgm.
		Assert.Contains("music: GameBgm\n", screen);
		Assert.Contains("timeLabel: 00:02", screen);
		Assert.DoesNotContain("stageNameLabel", screen);
		Assert.StartsWith("hero: hp 100/100", Do("world"));
		Do("wait 3");
		Assert.NotNull(ctrl.screenShot);
		// Three more seconds in, a screenshot must exist, and no message mentioning ReadPixels may
		// reach standard error.
		Assert.DoesNotContain("ReadPixels", log.ToString());
	}

	[Fact]
	public void StickWalksAndRunTapSprintsWhileStaminaLasts()
	{
		Boot();
		var ctrl = play();
		var hero = ctrl.character.transform;
		Do("stick 0 100", "wait 1");
		// The hero starts at the origin, so one second of full stick covers about 5 units, which
		// matches the walking speed of 5 checked below. The camera trails about 10 units behind.
		Assert.InRange(hero.position.z, 4.5f, 5.5f);
		Assert.Equal(0f, hero.position.y, 1);
		Assert.InRange(hero.position.z - Camera.main.transform.position.z, 9.5f, 10.5f);
		Do("stick 100 0", "press runTap", "wait 1");
		// With runTap held, one second along x covers about 8 units.
		Assert.InRange(hero.position.x, 7.5f, 8.5f);
		Do("stick off", "wait 9.5");
		// After 10.5 s of holding runTap, the speed is back to the walk value, so stamina has run
		// out.
		Assert.Equal(5f, ctrl.character.speed);
		Do("release runTap", "wait 2");
		// Two seconds after release, leftTime reads about 2, so it refills at roughly one unit per
		// second once spent.
		Assert.InRange(ctrl.runTap.leftTime, 1.9f, 2.1f);
	}

	[Fact]
	public void EnemiesChaseAndHitTheHeroStaggerAndDie()
	{
		Boot();
		var ctrl = play();
		var ch = ctrl.character;
		// Waits up to 20 s for the first hit on the hero.
		Assert.True(Game.RunUntil(() => ch.hp < ch.hpMax, 20));
		Assert.All(enemies(ctrl), e => Assert.Contains(e.enemyType, new[] { 300002, 300004, 300005 }));
		var e = enemies(ctrl).OrderBy(x => Vector3.Distance(x.transform.position, ch.transform.position)).First();
		// The nearest enemy must be within its own attackRange, which is how it could land the
		// hit.
		Assert.InRange(Vector3.Distance(e.transform.position, ch.transform.position), 0f, e.attackRange);
		// One point of damage only staggers. The next hit takes all remaining hp, and the extra
		// hit after that must not count a second kill, so totalKill stays 1.
		e.hurtOnce(1);
		Assert.True(e.isHurting);
		e.hurtOnce(e.hp);
		e.hurtOnce(100);
		Do("wait 0.1");
		Assert.True(e.isDying);
		Assert.Contains("scoreLabel: " + e.score, Screen());
		Assert.Equal(1, ctrl.totalKill);
		// The kill drops exactly one coin supply (220008), and that supply carries the enemy's
		// dropCoin in extra.
		var coin = ctrl.supplyNode.GetComponentsInChildren<Supply>().Single(s => s.info.supplyId == 220008);
		Assert.Equal(e.dropCoin, coin.extra);
		Do("wait 2");
		// Unity's == reports a destroyed object as null, so two seconds after dying the enemy has
		// been removed.
		Assert.True(e == null);
	}

	[Fact]
	public void QuickKillsBuildACombo()
	{
		Boot();
		var ctrl = play();
		spawn(ctrl, 5, 100);
		// Ten enemies means both points sent their five. The 100 s interval keeps a second wave
		// out of the test.
		Assert.True(Game.RunUntil(() => enemies(ctrl).Length == 10, 5));
		Do("wait 0.1");
		var list = enemies(ctrl);
		list[0].hurtOnce(1000);
		// A single kill does not bring up the combo label.
		Assert.DoesNotContain("comboLabel", Screen());
		for (int i = 1; i < 10; i++) {
			list[i].hurtOnce(1000);
		}
		Assert.Equal("Combo_1", AudioSource.recentSounds.Last());
		Assert.Contains("comboLabel: 10", Screen());
		Assert.NotNull(ctrl.character.nameBoard.transform.Find("ComboEmotion"));
		Do("wait 3.1");
		// More than 3 s without a kill resets the combo, but highCombo keeps the best value, 10.
		Assert.Equal(0, ctrl.combo);
		Assert.Equal(10, ctrl.highCombo);
		Assert.DoesNotContain("comboLabel", Screen());
	}

	[Fact]
	public void GameOverShowsTheMatchThenRetriesOrLeaves()
	{
		Boot();
		var ctrl = play();
		var ch = ctrl.character;
		ch.hp = 1;
		Assert.True(Game.RunUntil(() => ch.hp <= 0, 30));
		// The game-over panel appears between 0.9 and 1.1 s after death.
		Do("wait 0.9");
		Assert.Null(panel());
		Do("wait 0.2");
		var screen = Screen();
		// d2 pads the seconds, so a gameTime of 7 becomes 00:07. This form only holds while the
		// match lasts under a minute.
		Assert.Contains(string.Format("GameOverPanel/timeLabel: 00:{0:d2}", ctrl.gameTime), screen);
		Assert.Contains("killLabel: 0", screen);
		Assert.Contains("levelLabel: Lv. 1", screen);
		Assert.Equal(0f, Time.timeScale);

		Do("click adCoinBtn", "wait 1");
		Assert.Equal(200, UserData.current.coin);
		// The ad coin reward works once per game over; the button is then removed.
		Assert.DoesNotContain("adCoinBtn", Screen());

		enemies(ctrl)[0].hurtOnce(100000);
		// A kill scored after death still raises combo to 1, which gives the retry below something
		// to clear.
		Assert.Equal(1, ctrl.combo);
		var old = ctrl.generators.ToList();
		Do("click retryBtn", "wait 0.1");
		Assert.Equal(new[] { 0, 0, 0 }, new[] { ctrl.combo, ctrl.totalKill, ctrl.highCombo });
		Assert.Null(panel());
		Assert.StartsWith("hero: hp 100/100 at (0.0, 0.0, 0.0)", Do("world"));
		Assert.Equal(0, ctrl.gameTime);
		Assert.Equal(3, ctrl.generators.Count);
		// Retry builds new generator objects; none of them may be carried over from the old list.
		Assert.Empty(ctrl.generators.Intersect(old));

		ch.hp = 1;
		Assert.True(Game.RunUntil(() => panel() != null, 30));
		Do("click menuBtn", "wait 1");
		Assert.StartsWith("scenes: MenuScene", Screen());
	}

	[Fact]
	public void HitsTakeHpTillDeathAndOneReviveBlastsTheEnemiesNear()
	{
		Boot();
		var ctrl = play();
		var ch = ctrl.character;
		spawn(ctrl, 1, 100);
		Assert.True(Game.RunUntil(() => enemies(ctrl).Length == 2, 5));
		Do("wait 0.1");
		var near = enemies(ctrl)[0];
		// Puts this enemy 3 units from the hero at the origin, so it lies inside the revive blast.
		// The other enemy stays where it spawned.
		near.transform.position = new Vector3(3, 0, 0);
		ch.hurt(30, near);
		Assert.Equal(70, ch.hp);
		// 30 damage from 100 hp leaves 70, and the bar reads 70 / 100 = 0.7.
		Assert.Equal(0.7f, ctrl.hpBar.value, 3);
		ch.hurt(70, near);
		ch.hurt(70, near);
		// 70 then 70 more takes hp to 0 and no lower.
		Assert.Equal(0, ch.hp);
		Do("wait 1.1");
		Assert.Single(Object.FindObjectsOfType<GameOverPanel>());

		Do("click adReviveBtn", "wait 1");
		Assert.Null(panel());
		Assert.Equal(60, ch.hp);
		Assert.True(near == null || near.isDying);
		// The revive restores 60 hp, and the blast kills the near enemy (destroyed or dying). Only
		// the far enemy is left standing.
		Assert.Single(enemies(ctrl), e => !e.isDying);
		Assert.Contains("music: GameBgm\n", Screen());

		ch.hurt(60, near);
		Do("wait 1.1");
		// The revive is offered once, so the second death leaves the match failed, with no revive
		// button.
		Assert.DoesNotContain("adReviveBtn", Screen());
		Assert.Equal(kGameStatus.failed, ctrl.stageStatus);
		Assert.False(ctrl.isGaming);
	}

	[Fact]
	public void AgilityDodgesSomeHitsAndAShieldAll()
	{
		Boot();
		// The skin and equipment are set before play so the hero is built with them, which gives
		// it a chance to dodge.
		UserData.current.skinInUse = 400004;
		UserData.current.bodyEquip = 500023;
		var ch = play().character;
		int dodged = 0;
		for (int i = 0; i < 100; i++) {
			int hp = ch.hp;
			ch.hurt(1, null);
			dodged += ch.hp == hp ? 1 : 0;
		}
		// Out of 100 one-point hits, the dodge count must land between 13 and 33 with the boot's
		// fixed seed. A dodged hit shows MISS.
		Assert.InRange(dodged, 13, 33);
		Assert.Contains("hud: MISS", Screen());

		// One shield in the inventory lets the Shield button switch on a shield that blocks all 20
		// hits.
		UserData.current.inventoryList.Single(p => p.propId == (int)kPropId.shield).cnt = 1;
		Do("click Shield", "wait 0.1");
		int before = ch.hp;
		for (int i = 0; i < 20; i++) {
			ch.hurt(1, null);
		}
		Assert.Equal(before, ch.hp);
	}

	[Fact]
	public void EnemyPointsStopAtTheCapOfTheLevel()
	{
		Boot();
		var ctrl = play(highLevel: 1);
		// Level 2 caps live enemies at 22. Four per point every 0.1 s would pass that number
		// within a second if there were no cap.
		Assert.Equal(22, ctrl.enemyNumMax);
		spawn(ctrl, 4, 0.1f);
		Assert.True(Game.RunUntil(() => enemies(ctrl).Length == 22, 5));
		Do("wait 1");
		Assert.Equal(22, enemies(ctrl).Length);
	}

	[Fact]
	public void HpAndSpeedComeFromTheSkinAndTheEquipment()
	{
		Boot();
		UserData.current.skinInUse = 400004;
		UserData.current.headEquip = 500013;
		UserData.current.shoeEquip = 500043;
		var ctrl = play();
		// This skin and head gear give 320 max hp.
		Assert.StartsWith("hero: hp 320/320", Do("world"));
		Do("stick 0 100", "wait 1");
		// With the shoe, one second of walking covers about 7.5 units instead of about 5, and
		// sprinting reaches exactly 11.5.
		Assert.InRange(ctrl.character.transform.position.z, 7.2f, 7.8f);
		Do("press runTap", "wait 0.1");
		Assert.Equal(11.5f, ctrl.character.speed, 3);
	}
}
