// C# needs a Main: _SmallBasicProgram._Main() is the program's whole start-up.
internal static class Start
{
	private static void Main()
	{
		_SmallBasicProgram._Main();
	}
}
