/*
 * Checks the fresh menu (no coins, five ad views, menu music, and an ad cooldown reading
 * 01:59:5x), then checks that the 200-coin ad reward and the spent view both survive a quit and a
 * reboot on the same folder.
 */
using System.Text.RegularExpressions;
using Xunit;

public class LaunchTests : GameTest
{
	[Fact]
	public void BootShowsMenuAndReadsSaveBack()
	{
		Boot();
		var screen = Screen();
		Assert.Contains("scenes: MenuScene, Stage_Main", screen);
		Assert.Contains("coins: 0", screen);
		Assert.Contains("adsCntLabel: 5x", screen);
		Assert.Contains("music: MenuBgm", screen);
		Assert.Matches(new Regex(@"adsTimeLabel: 01:59:5\d"), screen);
		Assert.Equal(UserData.current.skinInUse, MenuSceneController.current.characterModel.modelId);

		Do("click adsBtn", "wait 1", "quit");
		Boot(folder: dir);
		screen = Screen();
		Assert.Contains("coins: 200", screen);
		Assert.Contains("adsCntLabel: 4x", screen);
	}
}
