/*
 * Plays the first-run tutorial. Each tip must be the only GuidePanel on screen, must freeze
 * gameTime while it is open, and must leave Time.timeScale at 1 once closed. The tips come in the
 * order JoyStick, Generator, Enemy, Supply, Door, and the run ends in a victory that marks the
 * guide complete. A reboot on the same folder must then skip the tutorial.
 */
using System.Linq;
using PlayerHost;
using UnityEngine;
using Xunit;

public class GuideTests : GameTest
{
	/// <summary>
	/// Names of every live GuidePanel; an empty array means no tip is open.
	/// </summary>
	static string[] tips()
	{
		return Object.FindObjectsOfType<GuidePanel>().Select(p => p.name).ToArray();
	}

	// Waits for the tip, checks it pauses the game, and closes it.
	void tip(string name, float seconds)
	{
		Assert.True(Game.RunUntil(() => tips().Length > 0, seconds), "no " + name);
		Assert.Equal(new[] { "GuidePanel_" + name }, tips());
		int time = MainSceneController.current.gameTime;
		Do("wait 2");
		// Two seconds pass with the tip open, so an unchanged gameTime shows the match clock is
		// paused.
		Assert.Equal(time, MainSceneController.current.gameTime);
		Do("click okBtn");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void GuideTipsInOrderAndVictoryCompletesIt()
	{
		Boot();
		Do("click startGameBtn");
		tip("JoyStick", 5);
		var ctrl = MainSceneController.current;
		// A death and retry stop the first run's tips: one of each shows from here.
		ctrl.character.hurt(1000, null);
		Assert.True(Game.RunUntil(() => Object.FindObjectOfType<GameOverPanel>() != null, 3));
		Do("click retryBtn");
		tip("JoyStick", 2);

		Do("stick 0 100");
		tip("Generator", 3);
		Do("stick off");
		// No enemies exist before the Enemy tip, and some exist right after it, so that tip comes
		// with the first spawn.
		Assert.Empty(ctrl.enemyNode.GetComponentsInChildren<Enemy>());
		tip("Enemy", 2.5f);
		Assert.NotEmpty(ctrl.enemyNode.GetComponentsInChildren<Enemy>());
		tip("Supply", 8.5f);
		foreach (var g in ctrl.generators) { // repaired
			g.elapsed = g.duration;
		}
		tip("Door", 1);
		Do("stick 0 -100");
		Assert.True(Game.RunUntil(() => Object.FindObjectOfType<VictoryPanel>() != null, 5));
		Do("wait 0.5");
		Assert.True(Guider.current.flag.completeGuide);

		// completeGuide was saved, so on this boot start goes to StageScene instead of the
		// tutorial stage.
		Boot(folder: dir);
		Do("click startGameBtn", "wait 1");
		Assert.StartsWith("scenes: StageScene", Screen());
	}
}
