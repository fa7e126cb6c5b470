using Xunit;

public class MenuTests
{
	[Fact]
	public void StartShowsTheBoardScoresAndTitleMenu()
	{
		Screen.Start();
		Assert.Equal("Empty", Screen.Cell(10, 45));
		Assert.Equal("Empty", Screen.Cell(990, 735));
		Assert.Equal("Wall", Screen.Cell(800, 375));
		Assert.Equal("Wall", Screen.Cell(200, 375));
		Assert.Contains("Computer : 0", Screen.Texts());
		Assert.Contains("You : 0", Screen.Texts());
		Assert.DoesNotContain("Loading...", Screen.Texts());
		Assert.Equal(new[] { "Start Game", "High Scores", "How to Play", "Quit Game" }, Screen.Buttons());
	}

	[Fact]
	public void HowToPlayLeavesNothingBehindAfterTheSpeedScreen()
	{
		Screen.Start();
		Screen.Click("Start Game");
		Screen.Click("Back");
		Screen.Click("How to Play");
		Assert.Contains("How To Play", Screen.Texts());
		Assert.Contains("Press space bar to use Turbo Boost.", Screen.Texts());
		Assert.Equal(new[] { "Back", "Start Game" }, Screen.Buttons());
		Screen.Click("Back");
		Assert.Equal(new[] { "Start Game", "High Scores", "How to Play", "Quit Game" }, Screen.Buttons());
		Assert.DoesNotContain("How To Play", Screen.Texts());
		Screen.Click("How to Play");
		Screen.Click("Start Game");
		Assert.Equal(new[] { "Back", "Start Game" }, Screen.Buttons());
		Assert.DoesNotContain("How To Play", Screen.Texts());
		Assert.Contains("Speed:", Screen.Texts());
	}
}
