// Starts the game as the engine would and reads the player's input, one command a line, until it ends.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Game.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			Game.Command(line);
		}
		Engine.Quit();
	}
}
