using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game through the start, as the README's start command does, and keeps what it prints.
public static class GameTestRun
{
	static StringWriter log;

	// A boot of the main menu with the given data folder (a fresh one when null).
	public static string Boot(string dataFolder = null)
	{
		Host.DataFolder = dataFolder ?? NewDataFolder();
		log = new StringWriter();
		Console.SetOut(log);
		Scenes.Boot();
		return Host.DataFolder;
	}

	public static string NewDataFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), "ktb-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		return folder;
	}

	// Boots and starts play from the main menu (the trial of a fresh data folder).
	public static string Play(string dataFolder = null)
	{
		string folder = Boot(dataFolder);
		Do("wait 0.5", "call MainMenuController StartGame", "wait 1.5");
		return folder;
	}

	// Runs commands; returns what the game printed meanwhile.
	public static string Do(params string[] commands)
	{
		int from = log.GetStringBuilder().Length;
		foreach (string command in commands) {
			Program.Run(command);
		}
		return log.ToString().Substring(from);
	}

	public static string Log { get { return log.ToString(); } }

	public static string Show(string path)
	{
		return Do("show " + path).Trim().Substring(path.Length + 2);
	}
}
