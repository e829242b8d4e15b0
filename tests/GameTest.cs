// The base of every test: clean PlayerPrefs, the host's scenes booted to the main menu, the log kept.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	static readonly List<string> log = new List<string>();

	static GameTest()
	{
		Debug.Logged += (level, message) => log.Add(level + ": " + message);
	}

	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		Debug.Silent = true;
		Scenes.Boot();
		Engine.Run(Program.BootSeconds);
		log.Clear();
	}

	/// Every line the game logged since the test's boot, as "Level: message".
	protected static List<string> Log { get { return log; } }

	/// Runs the typed commands as the host does and returns what they printed.
	protected static string Do(params string[] lines)
	{
		string printed = "";
		foreach (string line in lines)
			printed += Commands.Run(line) + "\n";
		return printed;
	}

	/// The first active component of the type, as a command finds it.
	protected static T Active<T>() where T : Component
	{
		return (T)Commands.Find(typeof(T), 1);
	}
}
