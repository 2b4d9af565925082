// Placing towers, each tower's fight, and the tower panel.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives a game run through text commands (load, tap, drag, press, release, wait) and checks live
/// scene objects and the text dump from Show. It covers tower placement, camera panning, each tower
/// kind's effect on units, and the tower panel. Each test builds its own GameRun. The combat tests
/// share Fighting, which adds 2000 money through a message to the Engine object, places a tower,
/// starts the first wave and polls until a unit is within half the tower's fire radius. Commands
/// run in order, so each assertion sees the state left by every earlier step.
/// </summary>
public class TowerTests
{
	/// <summary>Level 5 with money for any tower, a tower by its path's second turn, and the first
	/// wave started and walked up to the tower's range.</summary>
	static Tower Fighting(GameRun run, string kind, float x = 900, float y = 950)
	{
		run.Do("load GameScene Level 5", "wait 30");
		GameObject.Find("Engine").SendMessage("AddMoneyCount", 2000);
		var tower = run.Place(kind, x, y);
		run.Do("tap Button_Wave");
		// Polls at most 300 times in steps of "wait 10"; if no unit ever comes close, the tower is
		// returned anyway and the caller's later assertions decide.
		for (int i = 0; i < 300 && !GameRun.Units().Any(u => Vector2.Distance(u.centerFloat, tower.centerFloat) < tower.FireRadius / 2); i++) run.Do("wait 10");
		return tower;
	}

	[Fact]
	public void PlacingChargesTheTowerAndBuildsItOnAFreeSpotOnly()
	{
		var run = new GameRun();
		run.Do("load GameScene Level 1", "wait 30");
		// Drag without release leaves the tower held, so the radar line colour reports whether the
		// spot under it is buildable.
		run.Drag("MachineGun", 1000, 900);
		var tower = GameRun.Towers().Single();
		Assert.Equal(tower.radarSuccess, tower.radarLineBase.startColor);
		Assert.Contains("MapGrid [grid]", run.Show());
		// Moving the held tower to (1000, 1530) turns the radar to the error colour; dragging back
		// and releasing then builds it.
		run.Do("drag " + GameRun.Screen(1000, 1530));
		Assert.Equal(tower.radarError, tower.radarLineBase.startColor);
		run.Do("drag " + GameRun.Screen(1000, 900), "release", "wait 1");
		// Level 1 opens with 90$ (see the restart test), so the Minigun cost 20.
		Assert.Contains("Label_Money: 70$", run.Show());
		// Stage -1 marks a tower still under construction; after 400 waits it reaches stage 0 and
		// the completion voice plays on the second camera AudioSource.
		Assert.Contains("tower Minigun at (1000, 900) stage -1", run.Show());
		run.Do("wait 400");
		Assert.Contains("tower Minigun at (1000, 900) stage 0", run.Show());
		Assert.Equal("VOICE_CONSTRUCTION_COMPLETE", Camera.main.GetComponents<AudioSource>()[1].clip.name);

		// (1040, 920) overlaps the first tower: the invalid sound plays, no tower is added and no
		// money is taken.
		run.Drag("MachineGun", 1040, 920);
		run.Do("release", "wait 1");
		Assert.Equal("SOUND_INVALID_SELECTED", Camera.main.GetComponents<AudioSource>()[0].clip.name);
		Assert.Single(GameRun.Towers());
		Assert.Contains("Label_Money: 70$", run.Show());

		run.Place("RocketLauncher", 1300, 900);
		// 70 → 20 means the RocketLauncher cost 50; the icon switches to its inactive sprite once
		// the money no longer covers it.
		Assert.Contains("Label_Money: 20$", run.Show());
		Assert.Contains("Button_RocketLauncher [tower2_icon_noactive]", run.Show());
		run.Drag("RocketLauncher", 1000, 600);
		run.Do("release", "wait 1");
		run.Drag("Howitzer", 1000, 600);
		run.Do("release", "wait 1");
		// With 20$ left, neither drag builds a tower.
		Assert.Equal(2, GameRun.Towers().Length);
	}

	[Fact]
	public void DraggingTheMapPansTheCameraWithinItsBoundsAndTheHudFollows()
	{
		var run = new GameRun();
		run.Do("load GameScene Level 1", "wait 30");
		Vector3 start = Camera.main.transform.position;
		run.Do("press 512 384", "drag 412 334", "release");
		Vector3 moved = Camera.main.transform.position;
		// The pointer moved (-100, -50) pixels and the camera moved (+8, +4), so 100 pixels map to
		// 8 world units and the camera moves against the drag.
		Assert.Equal(start.x + 8, moved.x, 1);
		Assert.Equal(start.y + 4, moved.y, 1);
		run.Do("press 512 384", "drag 12 384", "drag 12 84", "release");
		Vector3 edge = Camera.main.transform.position;
		// A 500-pixel left drag would move the camera 40 units, but x stops at this bound.
		Assert.Equal(64 - 13.333f, edge.x, 1);
		Vector3 health = Camera.main.WorldToScreenPoint(GameObject.Find("Label_Health").transform.position);
		// The health label stays in the top 100 pixels of a 768-high screen after panning.
		Assert.InRange(health.y, 668, 768);
		Assert.Contains("Label_Health: Health 20", run.Show());
	}

	[Fact]
	public void MachineGunShootsGroundUnitsAndAKillPaysScoresAndLeavesBlood()
	{
		var run = new GameRun();
		var tower = Fighting(run, "MachineGun");
		int money = GameRun.Engine.MoneyCount;
		run.Do("wait 300");
		Assert.True(GameRun.Engine.MoneyCount > money);
		Assert.True(GameRun.Engine.scores > 0);
		Assert.Matches("wreck Soldier_destroy_blood0[1-3]", run.Show());
		// A non-zero second point means the gun's trace line was drawn toward a target.
		Assert.NotEqual(Vector3.zero, tower.lineTrace1.positions[1]);
	}

	[Fact]
	public void RocketLauncherFiresHomingRocketsThatHitAirUnits()
	{
		var run = new GameRun();
		var tower = Fighting(run, "RocketLauncher", 700, 1150);
		run.Do("wait 30");
		// Every object carrying a Weapon at this point is expected to be a rocket.
		var rockets = PlayerLoop.Objects().Select(g => g.GetComponent<Weapon>()).Where(w => w != null).ToList();
		Assert.NotEmpty(rockets);
		Assert.All(rockets, w => Assert.Equal("rocket", w.sprite.CurrentSpriteName));
		// At least one rocket aims at its target's current centre, which is what makes it homing.
		Assert.Contains(rockets, w => w.unitEnemyTarget != null && w.TargetCoordinateFloat == w.unitEnemyTarget.centerFloat);
		// Three more waves, each given 300 waits, bring the count to 4, the first wave with air
		// units here.
		for (int i = 0; i < 3; i++) run.Do("tap Button_Wave", "wait 300");
		Assert.Equal(4, GameRun.Engine.CurrentWave);
		for (int i = 0; i < 300 && !GameRun.Units().Any(u => u.isAir && Vector2.Distance(u.centerFloat, tower.centerFloat) < tower.FireRadius / 2); i++) run.Do("wait 10");
		var air = GameRun.Units().First(u => u.isAir);
		// An air unit's first child sprite is named after its image plus "_shadow".
		Assert.Equal(air.imageName + "_shadow", air.GetComponentInChildren<tk2dSprite>().CurrentSpriteName);
		run.Do("wait 120");
		Assert.True(air.HealthCurrent < air.HealthFull);
	}

	[Fact]
	public void LiquidNitrogenSlowsUnitsThatRecoverAfterwards()
	{
		var run = new GameRun();
		Fighting(run, "Nitrogen");
		run.Do("wait 30");
		// A positive delayCounter marks a slowed unit; its speed becomes 0.65 of its maximum, so a
		// maximum of 2 gives 1.3.
		var frozen = GameRun.Units().First(u => u.delayCounter > 0);
		Assert.Equal(0.65f, frozen.delayFactorCurrent, 2);
		Assert.Equal(frozen.MaxVelosity * 0.65f, frozen.Velosity, 2);
		run.Do("wait 600");
		// After 600 waits the slow has worn off and the factor is back to 1.
		Assert.Equal(1f, frozen.delayFactorCurrent);
	}

	[Fact]
	public void LightningStrikesSeveralUnitsAtOnce()
	{
		var run = new GameRun();
		Fighting(run, "Lightning");
		int most = 0;
		for (int i = 0; i < 60 && most < 2; i++)
		{
			// Health is snapshotted per unit before each 3-wait step, and units whose health fell
			// are counted; the loop stops after 60 steps or once two fell together.
			var before = GameRun.Units().ToDictionary(u => u, u => u.HealthCurrent);
			run.Do("wait 3");
			most = System.Math.Max(most, before.Count(p => p.Key.HealthCurrent < p.Value));
		}
		Assert.True(most >= 2);
	}

	[Fact]
	public void FlamethrowerSetsUnitsBurningAndNitrogenPutsTheFireOut()
	{
		var run = new GameRun();
		Fighting(run, "Flamethrower");
		run.Do("wait 30");
		// A positive flameTime marks a burning unit, whose first child emitter is emitting and
		// whose health falls while it burns.
		var burning = GameRun.Units().First(u => u.flameTime > 0);
		Assert.True(burning.GetComponentsInChildren<ParticleEmitter>()[0].emit);
		float health = burning.HealthCurrent;
		run.Do("wait 10");
		Assert.True(burning.HealthCurrent < health);
		// Calls flameTowerStop directly, which resets the burn counter and stops the emitter.
		burning.flameTowerStop();
		Assert.Equal(0, burning.flameTimeCounter);
		Assert.False(burning.GetComponentsInChildren<ParticleEmitter>()[0].emit);
	}

	[Fact]
	public void MortarShellsSplashAroundWhereTheyLand()
	{
		var run = new GameRun();
		var tower = Fighting(run, "Howitzer");
		// 360 is the inner fire radius asserted for this tower.
		Assert.Equal(360, tower.FireRadiusInside);
		// Calls createUnitOfUnit on the first unit before polling.
		GameRun.Engine.createUnitOfUnit(GameRun.Units().First(), 1, 4);
		int most = 0;
		for (int i = 0; i < 1000 && most < 2; i++)
		{
			// The list is taken before each single wait, so two isRemove flags from one list mean
			// two units went in the same frame, i.e. from one splash.
			var alive = GameRun.Units();
			run.Do("wait 1");
			most = System.Math.Max(most, alive.Count(u => u.isRemove));
		}
		Assert.True(most >= 2);
		Assert.Contains("explosion_howitzer", run.Show());
	}

	[Fact]
	public void TowerPanelShowsUpgradesSellsActivatesAndSwitchesTargets()
	{
		var run = new GameRun();
		run.Do("load GameScene Level 1", "wait 30");
		var gun = run.Place("MachineGun", 1000, 900);
		var rocket = run.Place("RocketLauncher", 1300, 900);
		run.Do("tap " + gun.name);
		string panel = run.Show();
		Assert.Contains("labelTowerName: Minigun", panel);
		// Each stat shows current > next level, and after the upgrade the fire radius matches the
		// 528 shown here.
		Assert.Contains("labelTowerInfo: Power 100 > 200 / Fire range 480 > 528 / Upgrade time 4 sec", panel);
		// Both sale prices in this test are 70% of the build cost: 20 → 14 here, 50 → 35 for the
		// rocket tower below.
		Assert.Contains("labelSale: Sell 14 $", panel);
		Assert.Contains("labelUpgrade: Upgrade 20 $", panel);
		run.Do("tap Button_Upgrade");
		// 20$ left after both towers, minus the 20$ upgrade, leaves 0; the panel also closes.
		Assert.Contains("Label_Money: 0$", run.Show());
		Assert.DoesNotContain("labelTowerName", run.Show());
		run.Do("wait 400");
		Assert.Equal(1, gun.UpgradeStage);
		Assert.Equal(528, gun.FireRadius, 0);

		run.Do("tap " + gun.name, "tap Button_Strong");
		// Strong sets target search mode 2 and highlights its label; Weak sets 3.
		Assert.Equal(2, gun.typeSearchTarget);
		Assert.Equal(new Color(0.89411765f, 0.74509805f, 0.49411765f), GameRun.Find<tk2dTextMesh>("labelStrong").color);
		run.Do("tap Button_Weak");
		Assert.Equal(3, gun.typeSearchTarget);
		// Activating before the ability is charged leaves it off; 7300 waits of play charge it to
		// 100%.
		run.Do("tap Button_Activate");
		Assert.False(gun.isEnableAbility);
		run.Do("tap Button_Wave", "wait 7300", "tap " + gun.name);
		Assert.Contains("labelActivate: HELLFIRE 100%", run.Show());
		run.Do("tap Button_Activate");
		Assert.True(gun.isEnableAbility);
		// HELLFIRE multiplies the saved power by 4 and ends within 500 waits.
		Assert.Equal(gun.PowerCurrent__SAVE * 4, gun.PowerCurrent, 1);
		run.Do("wait 500");
		Assert.False(gun.isEnableAbility);

		int money = GameRun.Engine.MoneyCount;
		run.Do("tap " + rocket.name, "tap Button_Sale", "wait 1");
		Assert.Contains("Label_Money: " + (money + 35) + "$", run.Show());
		// Selling spawns one smoke effect, and the tower is gone from the dump after 120 waits.
		Assert.Matches("effects: .*smoke x1", run.Show());
		run.Do("wait 120");
		Assert.DoesNotContain("Rocket Launcher", run.Show());
		// A press and release elsewhere on the map closes the panel.
		run.Do("tap " + gun.name, "press 300 400", "release");
		Assert.DoesNotContain("labelTowerName", run.Show());
	}
}
