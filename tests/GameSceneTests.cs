// Every level's game scene loads with its own data, and the HUD is laid out.
using UnityEngine;
using Xunit;

/// <summary>
/// Loads every level's game scene in one run and checks the printed HUD: labels hold each level's
/// own constants, and tower buttons show locked or open art; a second test checks where HUD objects
/// land in screen pixels and that the settings panel shows only after Options is tapped.
/// </summary>
public class GameSceneTests
{
	/// <summary>
	/// Reads a public static int field, such as StartCash, by reflection from the type named level
	/// plus the number, looked up in level1's assembly.
	/// </summary>
	static int Const(int level, string name) { return (int)typeof(level1).Assembly.GetType("level" + level).GetField(name).GetValue(null); }

	[Fact]
	public void EveryLevelLoadsWithItsOwnHudArrowsAndTowerButtons()
	{
		var run = new GameRun();
		for (int level = 1; level <= 20; level++)
		{
			string screen = run.Do("load GameScene Level " + level, "show");
			Assert.Contains("Label_Health: Health 20", screen);
			Assert.Contains("Label_Money: " + Const(level, "StartCash") + "$", screen);
			Assert.Contains("Label_Wave: Wave 1/" + Const(level, "countWaves"), screen);
			Assert.Matches("effects: .*cursor3 x[1-9]", screen);
			Assert.Contains("Button_MachineGun [tower1_icon_active]", screen);
		}
		string first = run.Do("load GameScene Level 1", "show");
		Assert.Contains("Button_Howitzer [tower_button_lock]", first);
		Assert.DoesNotContain("label_Howitzer", first);
		Assert.Contains("Button_Howitzer [tower6_icon_noactive]", run.Do("load GameScene Level 12", "show"));
	}

	[Fact]
	public void HudFollowsTheCameraAndHidesItsPanelsUntilOpened()
	{
		var run = new GameRun();
		run.Do("load GameScene Level 2");
		var cam = Camera.main;
		Vector3 tower = cam.WorldToScreenPoint(GameObject.Find("Button_MachineGun").transform.position);
		Vector3 health = cam.WorldToScreenPoint(GameObject.Find("Label_Health").transform.position);
		Vector3 options = cam.WorldToScreenPoint(GameObject.Find("Button_Options").transform.position);
		// Tower buttons must fall near the bottom left, the health label within 100 pixels below
		// 768, and options beyond x 900.
		Assert.InRange(tower.x, 0, 200);
		Assert.InRange(tower.y, 0, 100);
		Assert.InRange(health.y, 668, 768);
		Assert.InRange(options.x, 900, 1024);
		string screen = run.Show();
		Assert.DoesNotContain("SettingPanel", screen);
		Assert.DoesNotContain("RightBackground", screen);
		Assert.Contains("SettingPanel [setting_panel]", run.Do("tap Button_Options", "show"));
	}
}
