// Starts the game from level 0 and plays the input script named on the command line, or standard
// input when none is named. Saved settings live in playerprefs.txt in the working folder.
using System;
using System.IO;

public static class Program
{
	public static void Main(string[] args)
	{
		TextReader script = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		Host.Start("playerprefs.txt", Console.Out);
		string line;
		while (Host.running && (line = script.ReadLine()) != null)
		{
			Host.Play(line);
		}
		Host.End();
	}
}
