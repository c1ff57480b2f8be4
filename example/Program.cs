// The start: does Unity's part for the game scripts. It loads a scene (main_menu when none is
// named) and plays it with the commands typed on standard input, one a line (see README.md).
using System;

public static class Program {

	public static void Main(string[] args) {
		Scenes.RegisterAll();
		string scene = args.Length > 0 ? args[0] : "main_menu";
		if (!Player.Load(scene)) Console.WriteLine("no scene named " + scene);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string output = Player.Run(line);
			if (output != "") Console.WriteLine(output);
		}
	}
}
