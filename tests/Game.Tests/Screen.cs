// Drives the game as _Main joins it, through the library replacement's own click, key and mouse paths,
// and reads what the player sees.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.SmallBasic.Library;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

internal static class Screen
{
	private static bool joined;

	// init and startmenu on a wiped window, then the handlers, as _Main does.
	internal static void Start()
	{
		GraphicsWindow.Clear();
		_SmallBasicProgram.init();
		_SmallBasicProgram.startmenu();
		if (!joined) {
			GraphicsWindow.KeyDown += _SmallBasicProgram.key_down;
			Controls.ButtonClicked += _SmallBasicProgram.button_clicked;
			GraphicsWindow.MouseUp += _SmallBasicProgram.change_speed;
			joined = true;
		}
	}

	internal static List<string> Buttons()
	{
		// In the order added: each new control is brought to the front.
		return Window.Ui(() => Window.Instance.Controls.OfType<Button>().Select(b => b.Text.Trim()).Reverse().ToList());
	}

	// The texts of the shapes the player can see.
	internal static List<string> Texts()
	{
		lock (Window.Sync) {
			return Window.Instance.Shapes.Where(s => s.Visible && s.Text != null && s.Opacity > 0).Select(s => s.Text).ToList();
		}
	}

	internal static void Click(string caption)
	{
		Window.Ui(() => Window.Instance.Controls.OfType<Button>().First(b => b.Text.Trim() == caption).PerformClick());
	}

	internal static void Key(Keys key)
	{
		Window.Ui(() => Window.Instance.KeyPressed(key));
	}

	internal static void Mouse(int x, int y)
	{
		Window.Ui(() => Window.Instance.MouseReleased(x, y));
	}

	internal static void Type(string text)
	{
		Window.Ui(() => { Window.Instance.Controls.OfType<TextBox>().Single().Text = text; });
	}

	internal static string Cell(int x, int y)
	{
		return Microsoft.SmallBasic.Library.Array.GetValue("Grid", x + ", " + y).ToString();
	}

	// A field of the program that nothing on screen shows.
	internal static string Field(string name)
	{
		return typeof(_SmallBasicProgram).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null).ToString();
	}

	// A new working folder holding the scores file with these lines; returns the file's path.
	internal static string ScoresFile(params string[] lines)
	{
		string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(folder, "P:"));
		System.Environment.CurrentDirectory = folder;
		System.IO.File.WriteAllLines("P:/High Scores.docx", lines);
		return Path.Combine(folder, "P:", "High Scores.docx");
	}

	internal static void Tick(int count)
	{
		for (int i = 0; i < count; i++) {
			_SmallBasicProgram.play();
		}
	}
}
