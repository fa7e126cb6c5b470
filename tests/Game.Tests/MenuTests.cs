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
}
