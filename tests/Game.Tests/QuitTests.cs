using System.Diagnostics;
using System.Linq;
using Microsoft.SmallBasic.Library;
using Xunit;

public class QuitTests
{
	private static string[] Xdotool(string arguments)
	{
		var xdotool = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true });
		string[] lines = xdotool.StandardOutput.ReadToEnd().Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		xdotool.WaitForExit();
		return lines;
	}

	// The game as its own process on the same display: Escape is pressed in its window until it ends.
	[Fact]
	public void EscapeEndsTheGame()
	{
		// The title init gives the window; this process has a window of that title open already.
		Screen.Start();
		string title = Window.Ui(() => Window.Instance.Text);
		string[] before = Xdotool("search --name \"" + title + "\"");
		var game = Process.Start(new ProcessStartInfo("mono", "\"" + System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Game.exe") + "\"") { UseShellExecute = false });
		for (int i = 0; i < 40 && !game.HasExited; i++) {
			foreach (string window in Xdotool("search --name \"" + title + "\"").Except(before)) {
				Xdotool("windowfocus " + window + " key Escape");
			}
			game.WaitForExit(500);
		}
		Assert.True(game.HasExited);
		Assert.Equal(0, game.ExitCode);
	}
}
