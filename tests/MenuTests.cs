// The splash screen, main menu, level select, loading screen and the settings file.
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

/// <summary>
/// Walks the splash, menu, level select and loading screens through player commands and checks
/// UserData.bin: defaults are written, read back by a new run on the same folder, and replace files
/// holding another type or nothing; level select follows locks, awards, saved games, difficulty,
/// swipes and the demo's limit.
/// </summary>
public class MenuTests
{
	[Fact]
	public void SplashShowsLiteArtAndLeadsThroughMenuToLevelSelect()
	{
		var run = new GameRun();
		Assert.Contains("BG [Main_Lite-hd]", run.Show());
		// Sound starts on the press, before the release leaves the splash for the menu.
		var sound = GameRun.Find<AudioSource>("Main Camera");
		Assert.False(sound.isPlaying);
		run.Do("press 512 384");
		Assert.True(sound.isPlaying);
		run.Do("release");
		Assert.StartsWith("== MenuScene ==", run.Show());
		run.Do("tap Play_Button");
		Assert.StartsWith("== LevelScene ==", run.Show());
	}

	[Fact]
	public void SettingsFileIsCreatedWithDefaultsThenReadBack()
	{
		var run = new GameRun().ToLevelSelect();
		string file = Path.Combine(run.DataPath, "UserData.bin");
		Assert.True(File.Exists(file));
		var data = GameRun.Data;
		// By default level 1 is open, level 2 is locked, and index 10 is open as well.
		Assert.Equal(new[] { 1, 0 }, new[] { data.levelState[0], data.levelState[1] });
		Assert.Equal(1, data.levelState[10]);
		Assert.True(data.isMusic && data.isSound);
		Assert.Equal(0.7f, data.levelDifficultyValue);
		Assert.Equal(1, data.currentlevel);

		// Hard is picked and the screen left before saving; the new run must show difficulty 0.9
		// and Hard's pressed sprite.
		run.Do("tap Hard_Button", "tap Exit_Button");
		data.SaveGameData();
		new GameRun(run.DataPath).ToLevelSelect();
		Assert.Equal(0.9f, GameRun.Data.levelDifficultyValue);
		Assert.Equal("hard_but_press", GameRun.Find<tk2dSprite>("Hard_Button").CurrentSpriteName);
	}

	[Fact]
	public void SettingsFileWithAnotherTypeOrNoDataIsRefusedForTheDefaults()
	{
		// Both a serialized List<string> and an empty file are tried, each in a fresh folder;
		// either way defaults load and the file ends up holding a GAMEDATA.
		foreach (bool empty in new[] { false, true })
		{
			string dir = Path.Combine(Path.GetTempPath(), "game-test-bad-" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string file = Path.Combine(dir, "UserData.bin");
			using (var f = File.Create(file))
				if (!empty) new BinaryFormatter().Serialize(f, new System.Collections.Generic.List<string> { "x" });
			Assert.StartsWith("== LevelScene ==", new GameRun(dir).ToLevelSelect().Show());
			Assert.Equal(1, GameRun.Data.currentlevel);
			Assert.Equal(0.7f, GameRun.Data.levelDifficultyValue);
			using (var f = File.OpenRead(file))
				Assert.IsType<GAMEDATA>(new BinaryFormatter().Deserialize(f));
		}
	}

	[Fact]
	public void LevelSelectShowsLocksAwardsAndSavedGameFromTheSave()
	{
		var run = new GameRun().ToLevelSelect();
		var data = GameRun.Data;
		data.levelState[1] = 1;
		data.levelScore[1] = 2500;
		data.levelHealth[1] = 17;
		data.currentlevel = 2;
		data.SaveGameData();
		// Even an empty file makes the continue button appear, but only while Medium, the
		// difficulty in its name, is selected.
		File.WriteAllText(run.DataPath + "/GameSaveData.binary.medium.2", "");
		run.Do("tap Exit_Button", "tap Play_Button");
		string screen = run.Show();
		Assert.Contains("SpriteIcon02 [map_border]", screen);
		Assert.Contains("LabelAward02: 17", screen);
		Assert.Contains("Continue_Button02 [continue_button]", screen);
		run.Do("tap Easy_Button");
		Assert.DoesNotContain("Continue_Button02", run.Show());
		Assert.Contains("Easy_Button [easy_but_press]", run.Show());
		Assert.Contains("Medium_Button [medium_but]", run.Show());
		run.Do("tap Medium_Button");
		Assert.Contains("Continue_Button02 [continue_button]", run.Show());

		// A leftward drag from 512 to 400 moves from level 2 to level 3, which is locked, unsaved
		// and without an award.
		run.Do("press 512 384", "drag 400 384", "release", "wait 40");
		Assert.Equal(3, GameRun.Data.currentlevel);
		Assert.Null(GameObject.Find("Continue_Button02"));
		Assert.Contains("SpriteIcon03 [lock_icon]", run.Show());
		Assert.DoesNotContain("SpriteAward03", run.Show());
	}

	[Fact]
	public void SwipeCentresALevelAndFourFingersUnlockIt()
	{
		var run = new GameRun().ToLevelSelect();
		// A 100 pixel left swipe centres level 2, leaving the strip at x -18 to three decimals;
		// Play then does nothing, four touches open level 2, and a right swipe returns to level 1.
		run.Do("press 512 384", "drag 412 384", "release", "wait 40");
		Assert.Equal(2, GameRun.Data.currentlevel);
		Assert.Equal(-18f, GameRun.Find<LevelScene>("LevelStrip").transform.localPosition.x, 3);
		run.Do("tap Play_Button");
		Assert.StartsWith("== LevelScene ==", run.Show());
		run.Do("touch 4");
		Assert.Contains("SpriteIcon02 [map_border]", run.Show());
		run.Do("press 512 384", "drag 612 384", "release", "wait 40");
		Assert.Equal(1, GameRun.Data.currentlevel);
	}

	[Fact]
	public void PlayDeletesTheSavedGameAndOpensTheLoadingScreenWithTheTip()
	{
		var run = new GameRun().ToLevelSelect();
		string save = run.DataPath + "/GameSaveData.binary.medium.1";
		// Play deletes the level's medium save and shows the tip on the loading screen; one wait
		// later the game scene is up.
		File.WriteAllText(save, "");
		run.Do("tap Play_Button");
		Assert.False(File.Exists(save));
		string screen = run.Show();
		Assert.StartsWith("== LoadScene ==", screen);
		Assert.Contains("labelInfo: Upgrade your turrets", screen);
		run.Do("wait 1");
		Assert.StartsWith("== GameScene Level 1 ==", run.Show());
	}

	[Fact]
	public void DemoBuildSendsLevelsAboveThreeToTheStoreAndHighScoreOpensTheLeaderboard()
	{
		var run = new GameRun().ToLevelSelect();
		run.Do("tap HighScore_Button");
		Assert.Contains("OpenFeint: leaderboard 1003316", run.Log);
		// Each difficulty has its own leaderboard; level 4, opened by hand, goes to the store link
		// and requests quit rather than playing.
		run.Do("tap Hard_Button", "tap HighScore_Button");
		Assert.Contains("OpenFeint: leaderboard 1003326", run.Log);
		GameRun.Data.currentlevel = 4;
		GameRun.Data.levelState[3] = 1;
		run.Do("tap Play_Button");
		Assert.Contains("OpenURL " + MenuScene.ITUNES_LINK, run.Log);
		Assert.True(PlayerLoop.QuitRequested);
	}

	[Fact]
	public void LockedLevelDoesNothingAndExitReturnsToTheMenu()
	{
		var run = new GameRun().ToLevelSelect();
		// Level 2 is locked by default, so Play keeps the level select showing.
		GameRun.Data.currentlevel = 2;
		run.Do("tap Play_Button");
		Assert.StartsWith("== LevelScene ==", run.Show());
		run.Do("tap Exit_Button");
		Assert.StartsWith("== MenuScene ==", run.Show());
	}
}
