// The host's console: loads the saved PlayerPrefs, boots the game, then runs the typed commands
// of standard input, one a line, and prints what each shows. At the end the PlayerPrefs are saved.
using System;
using UnityEngine;

public static class Program
{
	/// Seconds of frames after boot: the world loads, then NGUI_ScreenManager keeps the loading
	/// overlay 3 s more before it shows the main menu.
	public const float BootSeconds = 4f;

	public static void Main()
	{
		PlayerPrefs.LoadFile(Commands.PrefsFile);
		Scenes.Boot();
		Engine.Run(BootSeconds);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			string output = Commands.Run(line);
			if (output.Length > 0)
				Console.WriteLine(output);
			if (line.Trim() == "quit")
				return;
		}
		Console.WriteLine(Commands.Run("quit"));
	}
}
