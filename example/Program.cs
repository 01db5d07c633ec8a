using System;
using UnityEngine;

// dotnet run --project example [-- --prefs FILE]: loads MainMenuScene on an Android phone and reads commands, one a
// line, printing what the game logged after each.
public static class Program {

	public static void Main(string[] args) {
		int prefs = Array.IndexOf(args, "--prefs");
		if (prefs >= 0 && prefs + 1 < args.Length) PlayerPrefs.UseFile(args[prefs + 1]);
		Console.Write(Commands.Start());
		string line;
		while (!EngineHost.HasQuit && (line = Console.ReadLine()) != null) Console.Write(Commands.Run(line));
	}
}
