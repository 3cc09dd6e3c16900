// The start: a console program that does the Unity player's part for the game. It builds the scenes
// and prefabs that the editor would hold (MenuScenes.cs, MatchScenes.cs, Build.cs), runs the frame
// loop (1/60 s a frame) and turns typed commands into touches (Game.cs). Commands come from standard input.
using System;
using UnityEngine;

namespace PlayerHost
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Engine.LoadSettingsFromEnvironment();
			Game.Boot();
			Console.WriteLine(Game.Do("screen"));
			string line;
			while ((line = Console.ReadLine()) != null) {
				if (line.Trim().Length == 0) {
					continue;
				}
				string output = Game.Do(line);
				if (output.Length > 0) {
					Console.WriteLine(output);
				}
				if (Game.quit) {
					return 0;
				}
			}
			Game.Do("quit");
			return 0;
		}
	}
}
