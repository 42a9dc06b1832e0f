using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share the engine stand-in's static scene and the game's static state, so they run one
/// at a time, and each starts from a new game and builds its scene anew.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		UserPrefs.totalCoins = 0;
		UserPrefs.playerID = 1;
		UserPrefs.playerUnlockArray = new[] { true, false, false, false, false };
		UserPrefs.currentPlayer = 0;
		UserPrefs.currentLevel = 1;
		UserPrefs.isIgnoreAds = UserPrefs.isAmazonBuild = UserPrefs.isRatesUS = false;
		Input.acceleration = Vector3.zero;
	}

	protected static void Run(float seconds)
	{
		for (float t = 0; t < seconds - 0.001f; t += 0.02f)
		{
			Host.Frame(0.02f);
		}
	}

	protected static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static bool Playing(string sound)
	{
		return Find<AudioSource>(sound).isPlaying;
	}

	// What the game wrote to the console while it did the action.
	protected static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
