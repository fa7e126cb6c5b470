/*
 * Plays rounds by sending keys through Screen.Key and calling the program's play once per tick
 * through Screen.Tick, then reads the trails in the Grid array, the turbo marks, the scores and
 * the panel buttons. A trail step is 10 pixels: the player starts at 800,375 heading left, and the
 * computer at 200,375 heading right. A crash moves the score field by the speed's bonus, down when
 * the computer wins and up when the player does.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class RoundTests
{
	// From the title menu through the speed screen into a round, as a player starts one; at Fast where asked.
	internal static void StartRound(bool fast = false)
	{
		Screen.Start();
		Screen.Click("Start Game");
		if (fast) {
			Screen.Mouse(650, 382);
		}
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

	// Down, then Left two ticks later, then Up once the trails have passed: the computer runs into the player's new cell.
	internal static void CrashTheComputer()
	{
		// Started at Medium this leaves the score at 20, and at Fast at 50, as ScoreTests and the
		// crash test expect.
		Screen.Tick(13);
		Screen.Key(Keys.Down);
		Screen.Tick(2);
		Screen.Key(Keys.Left);
		Screen.Tick(20);
		Screen.Key(Keys.Up);
		Screen.Tick(1);
	}

	private static int Turbos()
	{
		// Each turbo mark is a text shape "I"; a round starts with three.
		return Screen.Texts().Count(t => t == "I");
	}

	[Fact]
	public void TrailsMoveTurnAndIgnoreAReversal()
	{
		StartRound();
		Assert.Contains("Computer : 0", Screen.Texts());
		Assert.Contains("You : 0", Screen.Texts());
		Assert.Equal(3, Turbos());
		Assert.Contains("Medium", Screen.Texts());
		// After three ticks of one step each, the player's head is at 770 and 760 is still empty.
		Screen.Tick(3);
		Assert.Equal("Wall", Screen.Cell(770, 375));
		Assert.Equal("Empty", Screen.Cell(760, 375));
		Assert.Equal("Wall", Screen.Cell(230, 375));
		Screen.Key(Keys.Up);
		Screen.Tick(1);
		Assert.Equal("Wall", Screen.Cell(770, 365));
		// Down reverses the Up just taken, so it is ignored and the trail goes on up to 355.
		Screen.Key(Keys.Down);
		Screen.Tick(1);
		Assert.Equal("Wall", Screen.Cell(770, 355));
		Assert.Empty(Screen.Buttons());
	}

	[Fact]
	public void TurboSpendsOneMarkAndDoublesTheStepsUntilNoneAreLeft()
	{
		StartRound();
		Screen.Key(Keys.Space);
		Screen.Key(Keys.Up);
		Assert.Equal(2, Turbos());
		Screen.Tick(1);
		Assert.Equal("Wall", Screen.Cell(800, 355));
		// Nine more boosted ticks, then the tick that ends the boost takes one step.
		Screen.Tick(10);
		// Starting from 355, nine ticks of 20 and one of 10 give 165, so one boost spans ten ticks
		// in all.
		Assert.Equal("Wall", Screen.Cell(800, 165));
		Assert.Equal("Empty", Screen.Cell(800, 155));
		Screen.Key(Keys.Space);
		Screen.Key(Keys.Left);
		Screen.Tick(11);
		Screen.Key(Keys.Space);
		Screen.Tick(11);
		Assert.Equal(0, Turbos());
		// Each later boost covers ten ticks of 20 pixels and one of 10, 210 in all, so the player
		// moves from 800 to 590 to 380.
		Assert.Equal("Wall", Screen.Cell(380, 165));
		Screen.Key(Keys.Space);
		Screen.Tick(1);
		Assert.Equal("Wall", Screen.Cell(370, 165));
		Assert.Equal("Empty", Screen.Cell(360, 165));
		Assert.Contains("You : 0", Screen.Texts());
		Assert.Contains("Computer : 0", Screen.Texts());
	}

	[Fact]
	public void EachCrashCreditsItsSideAndMovesTheScoreByTheBonus()
	{
		StartRound();
		Screen.Key(Keys.Up);
		Screen.Tick(34);
		Assert.Contains("Game Over", Screen.Texts());
		Assert.Contains("Computer : 1", Screen.Texts());
		Assert.Equal(new[] { "Play Again", "Quit Game", "Main Menu" }, Screen.Buttons());
		// A computer win at Medium takes the bonus of 20 off 0.
		Assert.Equal("-20", Screen.Field("score"));
		StartRound(true);
		CrashTheComputer();
		Assert.Contains("Game Over", Screen.Texts());
		Assert.Contains("You : 1", Screen.Texts());
		Assert.Contains("Computer : 0", Screen.Texts());
		// The score is 50 and not 30, because Screen.Start brings the score field back to 0.
		Assert.Equal("50", Screen.Field("score"));
		// Into the border on the first of a boosted tick's two steps: one crash, one panel.
		StartRound();
		Screen.Key(Keys.Up);
		Screen.Tick(21);
		Screen.Key(Keys.Space);
		Screen.Tick(7);
		Assert.Contains("Computer : 1", Screen.Texts());
		Assert.Equal(new[] { "Play Again", "Quit Game", "Main Menu" }, Screen.Buttons());
		// The score is -20 and not -40, because the second step of the crashing tick adds no
		// second crash.
		Assert.Equal("-20", Screen.Field("score"));
	}

	[Fact]
	public void PlayAgainKeepsTheScoresOnAFreshBoard()
	{
		StartRound();
		Screen.Key(Keys.Up);
		Screen.Tick(34);
		Screen.Click("Play Again");
		Assert.Contains("Computer : 1", Screen.Texts());
		Assert.DoesNotContain("Game Over", Screen.Texts());
		Assert.Empty(Screen.Buttons());
		Assert.Equal("Empty", Screen.Cell(800, 365));
		Assert.Equal("Wall", Screen.Cell(800, 375));
		Screen.Tick(1);
		Assert.Equal("Wall", Screen.Cell(790, 375));
		Assert.Equal("Wall", Screen.Cell(210, 375));
	}

	[Fact]
	public void MainMenuRebuildsTheBoardAtMedium()
	{
		StartRound(true);
		Screen.Tick(1);
		Screen.Key(Keys.P);
		Screen.Click("Main Menu");
		Assert.Equal(MenuTests.TitleMenu, Screen.Buttons());
		// Fast's 50 goes back to Medium's 100, and the cell filled on the first tick is empty on
		// the rebuilt board.
		Assert.Equal("100", Screen.Field("speed"));
		Assert.Contains("Medium", Screen.Texts());
		Assert.DoesNotContain("Fast", Screen.Texts());
		Assert.Equal("Empty", Screen.Cell(790, 375));
	}
}
