/*
 * Exercises the high score screen against a scores file that Screen.ScoresFile writes into a new
 * working folder: ten "name .... score" rows followed by the same ten scores on their own. After
 * Reset and Submit the file is read back to check all twenty lines, and Rows reads the numbered
 * rows the screen shows.
 */
using System.IO;
using System.Linq;
using Xunit;

public class ScoreTests
{
	/// <summary>
	/// The rows are in descending order, and each bare score repeats the score of the row ten lines
	/// earlier.
	/// </summary>
	private static readonly string[] Stored = {
		"Ann .... 50", "Bob .... 45", "Cy .... 40", "Di .... 35", "Ed .... 30", "Flo .... 25", "Gus .... 15", "Hal .... 10", "Ivy .... 5", "Jo .... 0",
		"50", "45", "40", "35", "30", "25", "15", "10", "5", "0",
	};

	private static string[] Rows()
	{
		// The shown rows are the visible texts that start with a number, a dot and a space.
		return Screen.Texts().Where(t => System.Text.RegularExpressions.Regex.IsMatch(t, @"^\d+\. ")).ToArray();
	}

	[Fact]
	public void HighScoresShowsTheFilesTenRows()
	{
		Screen.ScoresFile(Stored);
		Screen.Start();
		Screen.Click("High Scores");
		Assert.Contains("High Scores", Screen.Texts());
		Assert.Equal(Stored.Take(10).Select((line, i) => (i + 1) + ". " + line), Rows());
		Assert.Contains("Your Score: 0", Screen.Texts());
		Assert.Equal(new[] { "Reset Scores", "Back", "Submit Score" }, Screen.Buttons());
		Screen.Click("Back");
		Assert.Empty(Rows());
		Assert.Equal(MenuTests.TitleMenu, Screen.Buttons());
	}

	[Fact]
	public void ResetWritesTheTwentyLinesAndRedrawsTheRows()
	{
		string file = Screen.ScoresFile(Stored);
		Screen.Start();
		Screen.Click("High Scores");
		Screen.Click("Reset Scores");
		// i from 1 to 10 gives 1000 down to 100, in both halves.
		var expected = Enumerable.Range(1, 10).Select(i => "Computer .... " + (1100 - i * 100)).Concat(Enumerable.Range(1, 10).Select(i => (1100 - i * 100).ToString()));
		Assert.Equal(expected, System.IO.File.ReadAllLines(file));
		Assert.Equal(expected.Take(10).Select((line, i) => (i + 1) + ". " + line), Rows());
	}

	[Fact]
	public void SubmitInsertsAtItsRankAndCancelOrALowScoreChangesNothing()
	{
		string file = Screen.ScoresFile(Stored);
		RoundTests.StartRound();
		RoundTests.CrashTheComputer();
		Screen.Click("Main Menu");
		Screen.Click("High Scores");
		// The round the player won at Medium leaves the score at its bonus, 20.
		Assert.Contains("Your Score: 20", Screen.Texts());
		Screen.Click("Submit Score");
		Screen.Type("Kim");
		Screen.Click("Cancel");
		Assert.Equal(Stored, System.IO.File.ReadAllLines(file));
		Assert.DoesNotContain("Name", Screen.Texts());
		Screen.Click("Submit Score");
		Screen.Type("Kim");
		Screen.Click("OK");
		// A score of 20 ranks seventh, between Flo's 25 and Gus's 15; Jo's 0 drops off, and the
		// bare scores shift the same way.
		var ranked = Stored.Take(6).Concat(new[] { "Kim .... 20" }).Concat(Stored.Skip(6).Take(3))
			.Concat(Stored.Skip(10).Take(6)).Concat(new[] { "20" }).Concat(Stored.Skip(16).Take(3));
		Assert.Equal(ranked, System.IO.File.ReadAllLines(file));
		Assert.Equal("7. Kim .... 20", Rows()[6]);
		Assert.Contains("Your Score: 0", Screen.Texts());
		Assert.DoesNotContain("Name", Screen.Texts());
		// The score is back at 0, below the lowest kept score of 5, so the file must not change.
		Screen.Click("Submit Score");
		Screen.Type("Lee");
		Screen.Click("OK");
		Assert.Equal(ranked, System.IO.File.ReadAllLines(file));
	}
}
