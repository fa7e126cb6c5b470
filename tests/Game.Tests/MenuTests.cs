/*
 * Checks the title menu and the speed screen by clicking buttons and releasing the mouse, then
 * reading the buttons, visible texts and program fields through Screen. Each test starts with
 * Screen.Start, which wipes the window and reruns init and startmenu, so it begins at the title
 * menu whatever the test before left. A release at y 382 steps the speed: x 650 one step faster, x
 * 510 one step slower.
 */
using Xunit;

public class MenuTests
{
	/// <summary>
	/// The title buttons in the order added; RoundTests and ScoreTests compare against this to know
	/// the title menu is back.
	/// </summary>
	internal static readonly string[] TitleMenu = { "Start Game", "High Scores", "How to Play", "Quit Game" };

	private static bool IsSpeed(string text)
	{
		return text == "Slow" || text == "Medium" || text == "Fast" || text == "Extreme";
	}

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
		Assert.Equal(TitleMenu, Screen.Buttons());
	}

	[Fact]
	public void StartGameShowsTheSpeedScreenAtMedium()
	{
		Screen.Start();
		Screen.Click("Start Game");
		// A choice left by going Back doesn't outlast the screen.
		Screen.Mouse(650, 382);
		Screen.Click("Back");
		Screen.Click("Start Game");
		// The speed field holds the step delay, so 100 is Medium, not the Fast 50 chosen before
		// Back.
		Assert.Equal("100", Screen.Field("speed"));
		var texts = Screen.Texts();
		Assert.Contains("Speed:", texts);
		Assert.Contains("<", texts);
		Assert.Contains(">", texts);
		// The speed screen's word and the board's "Speed :" label.
		Assert.Equal(new[] { "Medium", "Medium" }, texts.FindAll(IsSpeed));
		Assert.Equal(new[] { "Back", "Start Game" }, Screen.Buttons());
	}

	[Fact]
	public void ArrowsStepTheSpeedOnlyOnTheSpeedScreen()
	{
		Screen.Start();
		Screen.Click("Start Game");
		// The expected word, delay and bonus per speed are Slow 150/10, Medium 100/20, Fast 50/50
		// and Extreme 25/100; both ends stop without wrapping, and x 300 changes nothing.
		var steps = new[] {
			new { X = 650, Word = "Fast", Delay = "50", Bonus = "50" },
			new { X = 650, Word = "Extreme", Delay = "25", Bonus = "100" },
			new { X = 650, Word = "Extreme", Delay = "25", Bonus = "100" },
			new { X = 510, Word = "Fast", Delay = "50", Bonus = "50" },
			new { X = 510, Word = "Medium", Delay = "100", Bonus = "20" },
			new { X = 510, Word = "Slow", Delay = "150", Bonus = "10" },
			new { X = 510, Word = "Slow", Delay = "150", Bonus = "10" },
			new { X = 300, Word = "Slow", Delay = "150", Bonus = "10" },
		};
		foreach (var step in steps) {
			Screen.Mouse(step.X, 382);
			// The speed screen's word and the board's "Speed :" label.
			Assert.Equal(new[] { step.Word, step.Word }, Screen.Texts().FindAll(IsSpeed));
			Assert.Equal(step.Delay, Screen.Field("speed"));
			Assert.Equal(step.Bonus, Screen.Field("difficulty_bonus"));
		}
		Screen.Click("Start Game");
		// Once the round has begun, this release must leave Slow's 150 as it is, and only the
		// board's label is left showing a speed word.
		Screen.Mouse(650, 382);
		Assert.Equal("150", Screen.Field("speed"));
		Assert.Equal(new[] { "Slow" }, Screen.Texts().FindAll(IsSpeed));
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
		Assert.Equal(TitleMenu, Screen.Buttons());
		Assert.DoesNotContain("How To Play", Screen.Texts());
		Screen.Click("How to Play");
		// Start Game on the How to Play screen leads to the speed screen and must take the How To
		// Play text off.
		Screen.Click("Start Game");
		Assert.Equal(new[] { "Back", "Start Game" }, Screen.Buttons());
		Assert.DoesNotContain("How To Play", Screen.Texts());
		Assert.Contains("Speed:", Screen.Texts());
	}
}
