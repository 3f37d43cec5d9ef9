using System;

/// <summary>
/// dotnet run --project example -- [SCENE [SEED]]: starts the game in that scene (MainMenu unless told), Random
/// seeded by SEED, and plays the commands read from standard input, one a line.
/// </summary>
static class Program
{
	static void Main(string[] args)
	{
		Host.Launch(args.Length > 0 ? args[0] : "MainMenu", args.Length > 1 ? int.Parse(args[1]) : 0);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try { Host.Run(line); }
			catch (Exception e) { Console.WriteLine("Can't do \"" + line + "\": " + e.Message); }
		}
	}
}
