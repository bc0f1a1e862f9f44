// Starts the game: plays it through once from the menu back to the menu.
using System;

public static class Program
{
	public static int Main()
	{
		string scenes = string.Join(" ", Scenes.Play(300));
		Console.WriteLine("scenes: " + scenes);
		return scenes == "0 1 2 3 0" ? 0 : 1;
	}
}
