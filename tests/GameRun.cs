// Test helper: one run of the player on a fresh data folder, with its log kept.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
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

	public static gameEngine Engine { get { return Find<gameEngine>("Engine"); } }
	public static UnitEnemy[] Units() { return PlayerLoop.Objects().Select(g => g.GetComponent<UnitEnemy>()).Where(u => u != null && !u.isRemove).ToArray(); }
	public static Tower[] Towers() { return PlayerLoop.Objects().Select(g => g.GetComponent<Tower>()).Where(t => t != null).ToArray(); }

	/// <summary>The screen pixels, as command words, of a map point given in points.</summary>
	public static string Screen(float x, float y)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(new Vector3(x / 32, y / 32, 0));
		return p.x.ToString(CultureInfo.InvariantCulture) + " " + p.y.ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>Presses the tower's button and drags it to the map point, where the pointer rests.</summary>
	public void Drag(string kind, float x, float y)
	{
		Vector3 b = Camera.main.WorldToScreenPoint(GameObject.Find("Button_" + kind).transform.position);
		Do("press " + b.x.ToString(CultureInfo.InvariantCulture) + " " + b.y.ToString(CultureInfo.InvariantCulture), "drag " + Screen(x, y));
	}

	/// <summary>Drops the tower on the map point and waits for its construction.</summary>
	public Tower Place(string kind, float x, float y)
	{
		Drag(kind, x, y);
		Do("release", "wait 400");
		return Towers().Single(t => Vector2.Distance(t.centerFloat, new Vector2(x, y)) < 2);
	}

	/// <summary>From the splash screen to the level select.</summary>
	public GameRun ToLevelSelect() { Do("tap BG", "tap Play_Button"); return this; }
}
