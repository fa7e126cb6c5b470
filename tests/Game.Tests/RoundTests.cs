using System.Linq;
using System.Windows.Forms;
using Xunit;

public class RoundTests
{
	// From the title menu through the speed screen into a round, as a player starts one.
	private static void StartRound()
	{
		Screen.Start();
		Screen.Click("Start Game");
		Screen.Click("Start Game");
	}

	[Fact]
	public void PauseResumesByKeyOrContinueAndPausesAgain()
	{
		StartRound();
		Screen.Key(Keys.P);
		Assert.Contains("Game Paused", Screen.Texts());
		Assert.Equal(new[] { "Continue", "Quit  Game", "Main Menu" }, Screen.Buttons());
		Screen.Key(Keys.P);
		Assert.DoesNotContain("Game Paused", Screen.Texts());
		Assert.Empty(Screen.Buttons());
		Screen.Key(Keys.P);
		Assert.Contains("Game Paused", Screen.Texts());
		Screen.Click("Continue");
		Assert.Empty(Screen.Buttons());
		Screen.Key(Keys.P);
		Assert.Contains("Game Paused", Screen.Texts());
	}
}
