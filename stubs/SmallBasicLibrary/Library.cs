// Stand-in for the Small Basic library (Microsoft.SmallBasic.Library), which no registry serves:
// named arrays, line files, Math, Program, Sound, TextWindow, the handlers' delegate and the start and end.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Microsoft.SmallBasic.Library
{
	public delegate void SmallBasicCallback();

	// Arrays kept by name for the whole run; a missing entry reads as empty.
	public static class Array
	{
		private static readonly Dictionary<string, Dictionary<string, Primitive>> arrays = new Dictionary<string, Dictionary<string, Primitive>>();

		public static Primitive GetValue(Primitive arrayName, Primitive index)
		{
			lock (arrays) {
				Dictionary<string, Primitive> array;
				Primitive value;
				if (arrays.TryGetValue(arrayName.ToString(), out array) && array.TryGetValue(index.ToString(), out value)) {
					return value;
				}
				return "";
			}
		}

		public static void SetValue(Primitive arrayName, Primitive index, Primitive value)
		{
			lock (arrays) {
				Dictionary<string, Primitive> array;
				if (!arrays.TryGetValue(arrayName.ToString(), out array)) {
					arrays[arrayName.ToString()] = array = new Dictionary<string, Primitive>();
				}
				array[index.ToString()] = value;
			}
		}
	}

	// Text files read and written a line at a time, lines counted from 1.
	public static class File
	{
		public static Primitive ReadLine(Primitive filePath, Primitive lineNumber)
		{
			int line = (int)lineNumber.Number;
			if (!System.IO.File.Exists(filePath.ToString())) {
				return "";
			}
			string[] lines = System.IO.File.ReadAllLines(filePath.ToString());
			return line >= 1 && line <= lines.Length ? lines[line - 1] : "";
		}

		public static void WriteLine(Primitive filePath, Primitive lineNumber, Primitive contents)
		{
			string path = filePath.ToString();
			var lines = System.IO.File.Exists(path) ? System.IO.File.ReadAllLines(path).ToList() : new List<string>();
			int line = (int)lineNumber.Number;
			while (lines.Count < line) {
				lines.Add("");
			}
			lines[line - 1] = contents.ToString();
			string folder = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(folder);
			System.IO.File.WriteAllLines(path, lines);
		}
	}

	public static class Math
	{
		public static Primitive Abs(Primitive number)
		{
			return System.Math.Abs(number.Number);
		}
	}

	public static class Program
	{
		public static void Delay(Primitive milliSeconds)
		{
			Thread.Sleep((int)milliSeconds.Number);
		}

		// Closes the window and ends the process, from either thread.
		public static void End()
		{
			Environment.Exit(0);
		}
	}

	public static class Sound
	{
		// There is no sound device here: the bell is not heard.
		public static void PlayBellRing()
		{
		}
	}

	public static class TextWindow
	{
		// The program never opens a text window, so there is nothing to wait for.
		public static void PauseIfVisible()
		{
		}
	}
}

namespace Microsoft.SmallBasic.Library.Internal
{
	// The start and the end need nothing more: the window opens on first use and Program.End ends the process.
	public static class SmallBasicApplication
	{
		public static void BeginProgram()
		{
		}

		public static void EndProgram()
		{
		}
	}
}
