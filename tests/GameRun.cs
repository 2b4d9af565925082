// Test helper: one run of the player on a fresh data folder, with its log kept.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public class GameRun
{
	public readonly string DataPath;
	public readonly List<string> Log = new List<string>();
	public Player Player;

	public GameRun(string dataPath = null)
	{
		DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
		Debug.Sink = s => Log.Add(s);
		UnityEngine.Random.seed = 7;
		Player = new Player();
	}

	/// <summary>Runs the command lines and returns what the last of them printed.</summary>
	public string Do(params string[] lines)
	{
		string output = "";
		foreach (var line in lines) output = Player.Run(line);
		return output;
	}

	public string Show() { return Player.Run("show"); }

	public static T Find<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }
	public static DataManager Data { get { return GameObject.FindGameObjectWithTag("DataManager").GetComponent<DataManager>(); } }

	/// <summary>From the splash screen to the level select.</summary>
	public GameRun ToLevelSelect() { Do("tap BG", "tap Play_Button"); return this; }
}
