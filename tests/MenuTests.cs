/*
 * Checks the menu. Each menu button opens its scene, and back returns once the transition's input
 * block ends. Also covered: the ad button, the iPhone-only leaderboard, settings and language kept
 * across restarts, and the escape key's quit dialog. scenes reads the first line of the screen
 * dump, which lists the open scenes.
 */
using System.Linq;
using PlayerHost;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	string scenes()
	{
		return Screen().Split('\n')[0];
	}

	[Fact]
	public void MenuButtonsPushAndPopScenes()
	{
		Boot();
		// Each entry pairs a button with the scene it should open, split on the space.
		foreach (var pair in new[] { "settingBtn SettingScene", "equipmentBtn EquipmentScene", "skinBtn SkinScene", "supplyBtn SupplyScene", "iapCoinBtn IapCoinScene" }) {
			var parts = pair.Split(' ');
			Do("click " + parts[0]);
			Assert.EndsWith(parts[1], scenes());
			// Back is refused while the new scene animates in; after 0.5 s it works.
			Assert.Equal("input is blocked", Do("click backBtn"));
			Do("wait 0.5", "click backBtn");
			Assert.Equal("scenes: MenuScene, Stage_Main", scenes());
		}

		Do("click startGameBtn", "wait 1");
		Assert.Equal("scenes: MainScene, Stage_10000", scenes());
		// Without a completed guide, start opens the tutorial stage at stageLevel 1.
		Assert.Equal(1, UserData.current.stageLevel);

		Guider.current.flag.completeGuide = true;
		// Quitting through the escape dialog saves completeGuide, so the next boot's start opens
		// StageScene.
		Do("key escape", "click yesBtn");
		Boot(folder: dir);
		Do("click startGameBtn", "wait 1");
		Assert.Equal("scenes: StageScene", scenes());
	}

	[Fact]
	public void AdsGiveCoinsUntilNoViewsAreLeft()
	{
		Boot();
		Do("click adsBtn", "wait 1");
		Assert.Equal(200, UserData.current.coin);
		Assert.Contains("adsCntLabel: 4x", Screen());

		// With adsCnt forced to 1, the next view is the last, after which the ads button is
		// removed.
		UserData.current.adsCnt = 1;
		Do("wait 1.5", "click adsBtn", "wait 1");
		Assert.Equal(400, UserData.current.coin);
		Assert.DoesNotContain("adsBtn", Screen());
	}

	[Fact]
	public void LeaderboardOnlyWhereGameCenterIs()
	{
		Boot();
		// The button is spelled leaderBorardBtn in the game, and only the iPhone build shows it.
		Assert.DoesNotContain("leaderBorardBtn", Screen());

		Boot(RuntimePlatform.IPhonePlayer);
		Assert.Contains("leaderBorardBtn", Screen());
		Assert.True(Social.localUser.authenticated);
		Do("click leaderBorardBtn");
		// On iPhone the local user is signed in at boot. The click reaches the stub's
		// ShowLeaderboardUI, which writes to standard output.
		Assert.Contains("Leaderboard", output.ToString());
	}

	[Fact]
	public void SettingsAreKeptAcrossRestart()
	{
		Boot();
		Do("click settingBtn", "wait 0.5", "click soundToggle", "click musicToggle");
		Assert.True(AudioPlayer.current.soundPlayer.mute);
		Assert.True(AudioPlayer.current.musicPlayer.mute);
		// Muting sound also sets NGUI's sound volume to 0.
		Assert.Equal(0f, NGUITools.soundVolume);
		Do("wait 0.5", "click backBtn", "wait 0.5", "click settingBtn", "wait 0.5");
		Assert.Contains("soundToggle=off, musicToggle=off", Screen());

		Do("click restoreBtn", "click rateBtn");
		// On Android, restore fails with a message on standard error, and rate opens the store
		// review address, which the host prints to standard output.
		Assert.Contains("RestorePurchases FAIL. Not supported on this platform", log.ToString());
		Assert.Contains("OpenURL: https://www.taptap.com/app/APP_ID/review", output.ToString());

		Do("quit");
		Boot(folder: dir);
		Assert.True(AudioPlayer.current.soundPlayer.mute);
		Do("click settingBtn", "wait 0.5");
		Assert.Contains("soundToggle=off, musicToggle=off", Screen());
	}

	[Fact]
	public void LanguagePanelSwitchesAndKeepsTheLanguage()
	{
		Boot();
		Do("click settingBtn", "wait 0.5", "click langBtn");
		var items = Object.FindObjectsOfType<LangItem>();
		Assert.Equal(11, items.Length);
		// Eleven languages are listed, and the automatic entry, drawn black, is the one in use at
		// first.
		Assert.Equal(Color.black, items.Single(i => i.langId == kLangId.auto).nameLabel.color);

		Do("click 简体中文");
		Assert.Equal("Simplified Chinese", Localization.language);
		Assert.Empty(Object.FindObjectsOfType<LangPanel>());
		Do("quit");

		Boot(folder: dir);
		Assert.Equal("Simplified Chinese", Localization.language);
		// The picked language is saved and restored as chn_s on the next boot.
		Assert.Equal(kLangId.chn_s, LangController.current.curLangId);

		Do("click settingBtn", "wait 0.5", "click langBtn", "click 自动", "quit");
		Boot(folder: dir, language: SystemLanguage.Japanese);
		// After switching back to automatic, the language follows the system: booting with
		// Japanese gives Japanese.
		Assert.Equal("Japanese", Localization.language);
	}

	[Fact]
	public void BackKeyAsksBeforeQuittingAndPausesTheMatch()
	{
		Boot();
		Do("key escape");
		Assert.Contains("yesBtn", Screen());
		Do("click noBtn");
		Assert.DoesNotContain("yesBtn", Screen());

		Do("click startGameBtn", "wait 3", "key escape");
		// Escape during a match opens the same dialog and pauses the game; no resumes it at time
		// scale 1.
		Assert.Equal(0f, Time.timeScale);
		Do("click noBtn");
		Assert.Equal(1f, Time.timeScale);

		Do("key escape", "click yesBtn");
		Assert.True(Game.quit);
		// Yes quits the game and writes the save to UserCache/UserData.
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(dir, "UserCache", "UserData")));
	}
}
