// Waves, enemy units walking their paths, and the game controls.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks wave flow, units walking to the path's end and costing health, the unit health bar, game
/// over, and the speed, pause and options controls. Each test starts its own GameRun, sends command
/// strings and reads the Show text and live objects. Waits advance the game, so each timing
/// assertion depends on the wait counts before it.
/// </summary>
public class WaveTests
{
	[Fact]
	public void WaveButtonStartsWavesThatCountDownAndWarnOfAirRaids()
	{
		var run = new GameRun();
		run.Do("load GameScene Level 5", "wait 30");
		Assert.Contains("Button_Wave [btn_wave]", run.Show());
		// Before the first wave a cursor marks path 1, and every unit of that wave walks path 1;
		// between waves the cursor is hidden.
		Assert.Contains("cursor on path 1", run.Show());
		run.Do("tap Button_Wave", "wait 200");
		Assert.Contains("Button_Wave [btn_wave_i]", run.Show());
		Assert.NotEmpty(GameRun.Units());
		Assert.All(GameRun.Units(), u => Assert.Equal(1, u.selectedPath));

		run.Do("wait 3000");
		string between = run.Show();
		Assert.Contains("Label_Wave: Wave 2/8", between);
		// Between waves the info label shows either the countdown or the air-raid warning.
		Assert.Matches("Next wave in [0-9]+ seconds|AIR raid in 2 waves", between);
		Assert.DoesNotContain("cursor on path", between);
		run.Do("wait 400");
		Assert.Contains("Label_Info: AIR raid in 2 waves", run.Show());
		// Tapping the wave button early starts wave 3 at once, and the warning counts down from "2
		// waves" to the singular "1 wave".
		run.Do("tap Button_Wave", "wait 5");
		string third = run.Show();
		Assert.Contains("Label_Wave: Wave 3/8", third);
		Assert.Contains("Label_Info: AIR raid in 1 wave", third);
	}

	[Fact]
	public void UnitsWalkTheirPathAndCostHealthAtItsEnd()
	{
		var run = new GameRun();
		run.Do("load GameScene Level 1", "wait 30", "tap Button_Wave", "wait 100");
		var unit = GameRun.Units().First();
		Vector2 start = unit.centerFloat;
		Assert.Equal(49, unit.HealthFull, 0);
		run.Do("wait 100");
		Assert.True(Vector2.Distance(start, unit.centerFloat) > 100);

		run.Do("wait 4600");
		// Level 1 starts at health 20 (see the camera test), so units reaching the end took 6.
		Assert.Contains("Label_Health: Health 14", run.Show());
		Assert.Empty(GameRun.Units());
	}

	[Fact]
	public void AHitShowsTheHealthBarForTwoSeconds()
	{
		var run = new GameRun();
		run.Do("load GameScene Level 1", "wait 30", "tap Button_Wave", "wait 100");
		var unit = GameRun.Units().First();
		// No health bar child exists until the unit is hit.
		var bar = unit.GetComponentsInChildren<Transform>().Any(t => t.name == "ProgressBarHealth");
		Assert.False(bar);
		unit.SendMessage("SubHealthUnitEnemy", 10f);
		var shown = unit.GetComponentInChildren<ProgressBarHealth>();
		// 10 damage on 49 health leaves 39/49 ≈ 0.80, and the bar sprite's x scale equals that
		// progress.
		Assert.Equal(39f / 49f, shown.progress, 2);
		Assert.Equal(shown.progress, shown.GetComponentInChildren<tk2dSprite>().scale.x, 2);
		run.Do("wait 110");
		Assert.NotNull(unit.GetComponentInChildren<ProgressBarHealth>());
		run.Do("wait 20");
		// The bar is still present after 110 waits and gone by 130.
		Assert.Null(unit.GetComponentInChildren<ProgressBarHealth>());
	}

	[Fact]
	public void HealthZeroEndsTheGameWithTheOptionsOpen()
	{
		var run = new GameRun();
		run.Do("load GameScene Level 1", "wait 30", "tap Button_Wave");
		// With health at 1, the first unit to reach the end drops it to 0, ends the level and
		// opens the settings panel.
		GameRun.Engine.HealthCurrent = 1;
		run.Do("wait 4800");
		string screen = run.Show();
		Assert.True(GameRun.Engine.isEndLevel);
		Assert.Contains("Label_Health: Health 0", screen);
		Assert.Contains("SettingPanel [setting_panel]", screen);
		Assert.DoesNotContain("unit ", screen);

		run.Do("load GameScene Level 1", "wait 30");
		GameRun.Engine.HealthCurrent = 1;
		// Damage larger than the remaining health ends the level too.
		GameRun.Engine.SendMessage("SubHealth", 3);
		run.Do("wait 5");
		Assert.True(GameRun.Engine.isEndLevel);
		Assert.Contains("SettingPanel [setting_panel]", run.Show());
	}

	[Fact]
	public void SpeedPauseAndOptionsControlTheGame()
	{
		var run = new GameRun();
		run.Do("load GameScene Level 1", "wait 30", "tap Button_Wave", "wait 100", "tap Button_Speed");
		// The first tap sets the fixed step to 0.02 and the second sets it to 0.04, switching the
		// button sprite.
		Assert.Equal(0.02f, Time.fixedDeltaTime);
		Assert.Contains("Button_Speed [btn_speed_i]", run.Show());
		run.Do("tap Button_Speed");
		Assert.Equal(0.04f, Time.fixedDeltaTime);

		run.Do("tap Button_Pause");
		Assert.Contains("Button_Pause [btn_pause_i]", run.Show());
		var unit = GameRun.Units().First();
		Vector2 at = unit.centerFloat;
		int count = GameRun.Units().Length;
		// While paused, units neither move nor spawn; the options panel freezes the game the same
		// way until Resume.
		run.Do("wait 100");
		Assert.Equal(at, unit.centerFloat);
		Assert.Equal(count, GameRun.Units().Length);
		run.Do("tap Button_Pause", "tap Button_Options");
		at = unit.centerFloat;
		run.Do("wait 100");
		Assert.Equal(at, unit.centerFloat);
		run.Do("tap ButtonResumeGame", "wait 10");
		Assert.NotEqual(at, unit.centerFloat);
		Assert.DoesNotContain("SettingPanel", run.Show());
	}

	[Fact]
	public void OptionsRestartSwitchSoundAndExitToLevelSelect()
	{
		var run = new GameRun().ToLevelSelect();
		run.Do("load GameScene Level 1", "wait 30", "tap Button_Wave", "wait 1500");
		run.Do("tap Button_Options", "tap Music_Button", "tap Sound_Button");
		string screen = run.Show();
		Assert.Contains("labelMusic: Music OFF", screen);
		Assert.Contains("labelSound: Sound OFF", screen);
		// With music off, the third camera AudioSource is not playing.
		Assert.False(Camera.main.GetComponents<AudioSource>()[2].isPlaying);

		// Restart clears units and the panel and resets the wave and the 90$ starting money.
		run.Do("tap ButtonRestartLevel", "wait 5");
		screen = run.Show();
		Assert.DoesNotContain("unit ", screen);
		Assert.DoesNotContain("SettingPanel", screen);
		Assert.Contains("Label_Wave: Wave 1/15", screen);
		Assert.Contains("Label_Money: 90$", screen);
		run.Do("tap Button_Wave", "wait 100");
		Assert.NotEmpty(GameRun.Units());

		run.Do("tap Button_Options", "tap ButtonExitGame", "wait 1");
		Assert.StartsWith("== LevelScene ==", run.Show());
		// A new GameRun on the same data path reloads saved settings, so the music choice
		// persists.
		new GameRun(run.DataPath).ToLevelSelect();
		Assert.False(GameRun.Data.isMusic);
	}
}
