// The level's end, and saving and continuing a game.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays levels through the player's commands and checks what outlasts them: finishing level 5
/// scores, saves, opens level 6 and returns to level select, while games saved on exit or on going
/// to the background are restored or discarded by Continue.
/// </summary>
public class LevelEndTests
{
	/// <summary>
	/// Keeps only the unit, tower and Label_ lines, so that two screens can be compared by game
	/// state alone.
	/// </summary>
	static string Units(string screen) { return string.Join("\n", screen.Split('\n').Where(l => l.StartsWith("unit ") || l.StartsWith("tower ") || l.StartsWith("Label_"))); }

	[Fact]
	public void FinishingALevelScoresSavesOpensTheNextAndReturnsToLevelSelect()
	{
		var run = new GameRun().ToLevelSelect();
		// The level arrays are zero-based, so index 4 is level 5 and index 5 is level 6.
		GameRun.Data.currentlevel = 5;
		GameRun.Data.levelState[4] = 1;
		run.Do("load GameScene Level 5", "wait 30");
		run.Place("MachineGun", 900, 950);
		run.Place("RocketLauncher", 700, 1150);
		run.Place("Flamethrower", 1150, 1100);
		run.Place("Nitrogen", 600, 800);
		// The loop bounds cap the run, so the test ends even if the level never does.
		for (int i = 0; i < 12 && !GameRun.Engine.isEndLevel; i++) run.Do("tap Button_Wave", "wait 500");
		for (int i = 0; i < 300 && !GameRun.Engine.isEndLevel; i++) run.Do("wait 10");
		int health = GameRun.Engine.HealthCurrent, score = GameRun.Engine.scores;
		Assert.True(score > health * 100);
		Assert.Contains("Label_Info: HighScore: " + score, run.Show());
		Assert.Contains("OpenFeint: score " + score + " on leaderboard 1003456", run.Log);
		Assert.Equal("MUSIC_FINAL", Camera.main.GetComponents<AudioSource>()[2].clip.name);
		var data = GameRun.Data;
		Assert.Equal(new[] { score, health, 6, 1 }, new[] { data.levelScore[4], data.levelHealth[4], data.currentlevel, data.levelState[5] });

		run.Do("wait 70");
		Assert.StartsWith("== LevelScene ==", run.Show());
		Assert.Contains("SpriteIcon06 [map_border]", run.Show());
		Assert.Equal(health.ToString(), GameRun.Find<tk2dTextMesh>("LabelAward05").shownText);
		// A new run on the same folder reads the settings file again, so the score must have
		// reached disk.
		new GameRun(run.DataPath).ToLevelSelect();
		Assert.Equal(score, GameRun.Data.levelScore[4]);
	}

	[Fact]
	public void ExitAndSaveLetsContinueRestoreThePausedGame()
	{
		var run = new GameRun().ToLevelSelect();
		run.Do("tap Play_Button", "wait 30");
		run.Do("pause");
		// With no wave sent yet, pausing leaves no save; the file appears only after
		// ButtonExitGameSave is tapped.
		Assert.False(File.Exists(run.DataPath + "/GameSaveData.binary.medium.1"));
		run.Do("tap ButtonResumeGame");
		run.Place("MachineGun", 930, 780);
		run.Do("tap Button_Wave", "wait 600", "tap Button_Options");
		string before = Units(run.Show());
		run.Do("tap ButtonExitGameSave", "wait 2");
		Assert.True(File.Exists(run.DataPath + "/GameSaveData.binary.medium.1"));
		Assert.Contains("Continue_Button01 [continue_button]", run.Show());

		run.Do("tap Continue_Button01", "wait 2");
		Assert.Equal(before, Units(run.Show()));
		Assert.Contains("tower Minigun at (930, 780) stage 0", before);
		Assert.Contains("Button_Pause [btn_pause_i]", run.Show());
		// After Continue the units stay as saved until Button_Pause is tapped and time passes.
		run.Do("tap Button_Pause", "wait 100");
		Assert.NotEqual(before, Units(run.Show()));
	}

	[Fact]
	public void GoingToTheBackgroundSavesAndAMismatchedSaveIsDiscarded()
	{
		var run = new GameRun().ToLevelSelect();
		run.Do("tap Play_Button", "wait 30", "tap Button_Wave", "wait 300", "pause");
		string save = run.DataPath + "/GameSaveData.binary.medium.1";
		Assert.True(File.Exists(save));
		Assert.Contains("SettingPanel [setting_panel]", run.Show());
		run.Do("tap ButtonExitGame", "wait 2");
		// Copied under the easy name, the save no longer matches its difficulty: Continue deletes
		// it and starts the level fresh, with no units and 90$.
		File.Copy(save, run.DataPath + "/GameSaveData.binary.easy.1");
		run.Do("tap Easy_Button");
		Assert.Contains("Continue_Button01", run.Show());
		run.Do("tap Continue_Button01", "wait 2");
		Assert.False(File.Exists(run.DataPath + "/GameSaveData.binary.easy.1"));
		string screen = run.Show();
		Assert.DoesNotContain("unit ", screen);
		Assert.Contains("Button_Pause [btn_pause]", screen);
		Assert.Contains("Label_Money: 90$", screen);
	}
}
