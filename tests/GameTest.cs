/*
 * Base class for the xUnit game tests. Boot sets the engine's platform, data folder, language,
 * fixed random seed 7 and unpaid billing, sends standard error to log and standard output to
 * output, then boots the game. Do and Screen then drive the game by text commands. Console and
 * Engine state is process-wide, so test parallelization is turned off for the assembly.
 */
using System;
using System.IO;
using PlayerHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Boots the game through the Player on a new persistent folder, as a new user would.</summary>
public abstract class GameTest
{
	protected string dir;
	protected StringWriter log;
	protected StringWriter output;

	protected void Boot(RuntimePlatform platform = RuntimePlatform.Android, string folder = null, SystemLanguage language = SystemLanguage.English)
	{
		// Passing the previous dir reopens the same save, which is how the tests imitate a
		// restart.
		dir = folder ?? Directory.CreateTempSubdirectory("game").FullName;
		Engine.platform = platform;
		Engine.persistentDataPath = dir;
		Engine.systemLanguage = language;
		Engine.randomSeed = 7;
		Engine.billingPaid = false;
		log = new StringWriter();
		Console.SetError(log);
		output = new StringWriter();
		Console.SetOut(output);
		Game.Boot();
	}

	protected string Do(params string[] commands)
	{
		// Only the reply to the last command is returned; earlier replies are discarded.
		string output = string.Empty;
		foreach (var command in commands) {
			output = Game.Do(command);
		}
		return output;
	}

	protected string Screen()
	{
		return Game.Do("screen");
	}
}
