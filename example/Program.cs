// The example program: plays Unity's part for the game's scripts. It builds the scene named as
// its first argument (BadMinions when none), then reads one command a line from standard input
// until the input ends or the game quits. Saved values go to saved-prefs.txt in the working folder.
using System;

public static class Program
{
	public static void Main (string[] args)
	{
		GameHost host = new GameHost("saved-prefs.txt", Console.Out);
		if (!host.Start(args.Length > 0 ? args[0] : "BadMinions")) return;
		string line;
		while (!host.QuitRequested && (line = Console.ReadLine()) != null) host.Execute(line);
	}
}
