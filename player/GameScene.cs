// The start, part three: builds "GameScene Level N" with the engine object, the camera and its HUD
// panels, the map, and the prefabs the game's scripts instantiate (blank art, blank sounds, and
// the placement grid, whose asset is missing, as a blank grid on which every cell takes a tower).
using System.Linq;
using System.Text;
using UnityEngine;

public partial class Player
{
	/// <summary>
	/// Shared z for the Panels holder that BuildGame hangs under the camera, so the holder moves
	/// with the view.
	/// </summary>
	const float PanelsZ = -1.05f;
	/// <summary>
	/// The three arrays run in parallel, one entry per tower kind in the same order. PanelDown
	/// reads index i of each for the same button, and BuildGame builds TowerPrefab in towerKinds
	/// order, so adding a kind means adding it to all three.
	/// </summary>
	static readonly string[] towerKinds = { "MachineGun", "RocketLauncher", "Nitrogen", "Lightning", "Flamethrower", "Howitzer" };
	static readonly string[] towerMessages = { "MACHINE_GUN", "ROCKET_LAUNCHER", "NITROGEN", "LIGHTNING", "FLAMETHROWER", "HOWITZER" };
	/// <summary>
	/// Prices shown under the tower buttons; for example, index 0 gives the label text "20$".
	/// </summary>
	static readonly int[] towerPrices = { 20, 50, 30, 60, 120, 200 };

	void BuildGame(int level)
	{
		// The engine object carries the shared scripts plus the level's own script, whose type is
		// looked up from its name, so level 11 adds the component named level11.
		var engine = Obj("Engine", null, 0, 0, 0, "Engine", typeof(gameEngine), typeof(LevelData), typeof(Explosion), PlayerLoop.FindType("level" + level));
		// Fetched by name, because the level script's type is only known at run time.
		var levelData = engine.GetComponent("level" + level);
		// The level scripts read bytesGrid.bytes when they fill LevelData, so the field is set
		// here through reflection. It gets 1024 * 768 / 8 = 98304 bytes, each with all eight bits
		// set.
		levelData.GetType().GetField("bytesGrid").SetValue(levelData, new TextAsset { bytes = Enumerable.Repeat((byte)0xFF, 1024 * 768 / 8).ToArray() });

		// Orthographic size 10, and MainCamera adds no audio sources here; the camera's four
		// sources are added just below.
		var cam = MainCamera(10, 0);
		// Centred on the map, which sits at (32, 24) with a 64 by 48 box.
		cam.transform.position = new Vector3(32, 24, -10);
		for (int i = 0; i < 4; i++) cam.gameObject.AddComponent<AudioSource>();
		cam.gameObject.AddComponent<AutoResizePanel>();
		cam.gameObject.AddComponent<DragObject>();
		Obj("Panels", cam.transform, 0, 0, PanelsZ, null);

		var map = Obj("Map", null, 32, 24, 0, "Map");
		Sprite(map, "map_level" + level);
		Box(map, 64, 48);
		// The grid sprite shares the map's centre and lies 0.1 units nearer the camera.
		Sprite(Obj("MapGrid", null, 32, 24, -0.1f, "MapGrid"), "grid");

		var ge = engine.GetComponent<gameEngine>();
		// The same DataManager prefab that the menu scenes pass on.
		ge.DataManagerPrefab = dataManagerPrefab;
		ge.PanelDownPrefab = PlayerLoop.MakePrefab(() => PanelDown(engine));
		ge.PanelUpPrefab = PlayerLoop.MakePrefab(() => PanelUp());
		// The offset is the view's half-width less 3.2 units, taken from the camera when the
		// factory runs. With size 10 and a 4:3 aspect that is 13.33 - 3.2 = 10.13, and PanelRight
		// places its holder at x -10.13.
		ge.PanelRightPrefab = PlayerLoop.MakePrefab(() => PanelRight(engine, cam.orthographicSize * cam.aspect - 3.2f));
		ge.PanelSettingPrefab = PlayerLoop.MakePrefab(() => PanelSetting(engine));
		ge.unitEnemyPrefab = PlayerLoop.MakePrefab(UnitPrefab);
		ge.RadarTowerPrefab = PlayerLoop.MakePrefab(() => { var r = Obj("Radar", null, 0, 0, 0, null); r.AddComponent<TrailRenderer>(); return r; });
		ge.RadarLineTowerPrefab = PlayerLoop.MakePrefab(() => { var r = Obj("RadarLine", null, 0, 0, 0, null); r.AddComponent<LineRenderer>(); return r; });
		// DrawCursorPath reads LevelData and gameEngine from its parent in Start, so a cursor only
		// works when placed under the engine object.
		ge.drawCursorPathPrefab = PlayerLoop.MakePrefab(() => { var c = Obj("CursorPath", null, 0, 0, 0, "CursorPath", typeof(DrawCursorPath)); Sprite(c, "cursor_path"); return c; });
		// Explosion parents each effect it makes to the engine transform, which is why InMapObject
		// keeps effects out of the HUD and RenderMap lists them instead.
		engine.GetComponent<Explosion>().SpriteEffectPrefab = PlayerLoop.MakePrefab(() => Obj("SpriteEffect", null, 0, 0, 0, "SpriteEffect", typeof(tk2dAnimatedSprite), typeof(SpriteEffect)));
		// Five mount prefabs, Mount0 to Mount4, are shared by every tower kind. Each Select call
		// gives its lambda its own i, so each factory builds a different mount.
		var mounts = Enumerable.Range(0, 5).Select(i => PlayerLoop.MakePrefab(() => Mount(i))).ToArray();
		// A single weapon prefab, also shared by all tower prefabs.
		var weapon = PlayerLoop.MakePrefab(WeaponPrefab);
		// One tower prefab per kind, in towerKinds order, so TowerPrefab[1] is the rocket
		// launcher.
		ge.TowerPrefab = towerKinds.Select(kind => PlayerLoop.MakePrefab(() => TowerPrefab(kind, mounts, weapon))).ToArray();
	}

	static GameObject Emitter(string name, Transform parent)
	{
		var go = Obj(name, parent, 0, 0, 0, null);
		var e = go.AddComponent<ParticleEmitter>();
		// Particles live between half a second and a second.
		e.minEnergy = 0.5f;
		e.maxEnergy = 1f;
		return go;
	}

	static GameObject SoundChild(Transform parent)
	{
		// Obj fills any public AudioClip field of SoundExplosion with a blank clip named after the
		// field.
		return Obj("SoundExplosion", parent, 0, 0, 0, null, typeof(AudioSource), typeof(SoundExplosion));
	}

	GameObject UnitPrefab()
	{
		var unit = Obj("UnitEnemy", null, 0, 0, 0, "UnitEnemy", typeof(UnitEnemy));
		// The shadow sits down and to the right of the unit and 0.5 units behind it.
		Obj("shadow", unit.transform, 0.3f, -0.3f, 0.5f, null, typeof(tk2dSprite));
		Obj("sprite", unit.transform, 0, 0, 0, null, typeof(tk2dAnimatedSprite));
		// The bar floats 1.2 units above the unit and in front of it. ProgressBarHealth scales the
		// first tk2dSprite among its children, which is the bar sprite added next.
		var bar = Obj("ProgressBarHealth", unit.transform, 0, 1.2f, -0.5f, null, typeof(ProgressBarHealth));
		Sprite(Obj("bar", bar.transform, 0, 0, 0, null), "progressbar_health");
		Emitter("flame", unit.transform);
		Emitter("smoke", unit.transform);
		SoundChild(unit.transform);
		var u = unit.GetComponent<UnitEnemy>();
		// Each track is its own root prefab holding only an emitter, not a child of the unit.
		u.StreakTrackPrefab = PlayerLoop.MakePrefab(() => Emitter("StreakTrack", null));
		u.StreakTrackTankPrefab = PlayerLoop.MakePrefab(() => Emitter("StreakTrackTank", null));
		u.StreakTrackAirPrefab = PlayerLoop.MakePrefab(() => Emitter("StreakTrackAir", null));
		u.BloodTrackPrefab = PlayerLoop.MakePrefab(() => Emitter("BloodTrack", null));
		return unit;
	}

	static GameObject Mount(int i)
	{
		var mount = Obj("Mount" + i, null, 0, 0, 0, null, typeof(tk2dSprite));
		// Six ring emitters, ring0 to ring5, hang under each mount.
		for (int e = 0; e < 6; e++) Emitter("ring" + e, mount.transform);
		return mount;
	}

	static GameObject WeaponPrefab()
	{
		var weapon = Obj("Weapon", null, 0, 0, 0, null, typeof(Weapon), typeof(AudioSource));
		Obj("sprite", weapon.transform, 0, 0, 0, null, typeof(tk2dSprite));
		Emitter("flame", weapon.transform);
		Emitter("smoke", weapon.transform);
		SoundChild(weapon.transform);
		return weapon;
	}

	/// <summary>A tower: sparks then the body (which takes taps), its status label, and the
	/// tracer lines and emitters its kind uses.</summary>
	static GameObject TowerPrefab(string kind, GameObject[] mounts, GameObject weapon)
	{
		// Every tower has two audio sources. All kinds share the Tower tag, while the object name
		// carries the kind.
		var tower = Obj("Tower" + kind, null, 0, 0, 0, "Tower", typeof(Tower), typeof(AudioSource), typeof(AudioSource));
		var t = tower.GetComponent<Tower>();
		t.mountPrefab = mounts;
		t.weaponPrefab = weapon;
		// Lightning gets five spark sprites and every other kind two; all sit 0.5 units in front
		// of the body.
		int sparks = kind == "Lightning" ? 5 : 2;
		for (int i = 0; i < sparks; i++) Obj("spark" + i, tower.transform, 0, 0, -0.5f, null, typeof(tk2dAnimatedSprite));
		Box(Obj("body", tower.transform, 0, 0, 0, null, typeof(tk2dAnimatedSprite)), 2, 2);
		Label(Obj("labelUpgradeStatus", tower.transform, 0, 1.5f, -1, null), "");
		// Lightning gets seven tracer lines, MachineGun three, and the other kinds none.
		int lines = kind == "Lightning" ? 7 : kind == "MachineGun" ? 3 : 0;
		for (int i = 0; i < lines; i++) Obj("line" + i, tower.transform, 0, 0, 0, null).AddComponent<LineRenderer>();
		if (kind == "Flamethrower") { Emitter("flame", tower.transform); Emitter("flameSmoke", tower.transform); }
		if (kind == "Nitrogen") Emitter("nitrogen", tower.transform);
		return tower;
	}

	static GameObject PanelButton(string name, Transform parent, string image, GameObject engine, string message, float w, float h)
	{
		var go = Button(name, parent, 0, 0, image, engine, message, w, h);
		// The button keeps the camera found at build time. The tap command projects the button's
		// box centre through viewCamera, and falls back to Camera.main when viewCamera is unset.
		go.GetComponent<tk2dButton>().viewCamera = Camera.main;
		return go;
	}

	/// <summary>A press blocker just in front of its panel's buttons (AutoResizePanel sizes it).</summary>
	static GameObject Collider(string name, Transform parent, float y, float z)
	{
		// Tagged CollisionPanel, with a 1 by 1 box.
		var go = Obj(name, parent, 0, y, z, "CollisionPanel");
		Box(go, 1, 1);
		return go;
	}

	// Each panel's objects hang under a holder that undoes the offset gameEngine gives the panel,
	// so that AutoResizePanel places them from the camera's centre. The right and setting panels'
	// holders are also 0.3 units nearer the camera, so that at z 0 they are behind it (hidden).
	static GameObject PanelDown(GameObject engine)
	{
		var panel = Obj("PanelDown", null, 0, 0, 0, null);
		var p = Obj("DownPanelHolder", panel.transform, 0, 9.135037f, 0, null).transform;
		Sprite(Obj("downBorder", p, 0, 0, 0, null), "down_border");
		PanelButton("Button_Options", p, "btn_options", engine, "ButtonClick_OPTIONS", 2, 2);
		PanelButton("Button_Pause", p, "btn_pause", engine, "ButtonClick_PAUSE", 2, 2);
		PanelButton("Button_Speed", p, "btn_speed", engine, "ButtonClick_SPEED", 2, 2);
		// The wave button is built by hand, with an animated sprite and a 3 by 2 box. It gets no
		// viewCamera, so a tap projects it through Camera.main.
		var wave = Obj("Button_Wave", p, 0, 0, 0, null, typeof(tk2dAnimatedSprite));
		Sprite(wave, "btn_wave_i");
		Box(wave, 3, 2);
		var wb = wave.AddComponent<tk2dButton>();
		wb.targetObject = engine;
		wb.messageName = "ButtonClick_WAVE";
		for (int i = 0; i < 6; i++)
		{
			// For i = 0 this makes Button_MachineGun with image tower1_icon_active and message
			// ButtonClick_TOWER_MACHINE_GUN, plus a label_MachineGun reading "20$".
			PanelButton("Button_" + towerKinds[i], p, "tower" + (i + 1) + "_icon_active", engine, "ButtonClick_TOWER_" + towerMessages[i], 2, 2);
			Label(Obj("label_" + towerKinds[i], p, 0, 0, 0, null), towerPrices[i] + "$");
		}
		Collider("ColliderDownPanel", p, -9.1f, 0.9f);
		// These two objects only carry the scripts that lay out the menu buttons and the tower
		// buttons.
		Obj("DownMenuButtons", p, 0, 0, 0, null, typeof(DownMenuButtonsAutoResize));
		Obj("TowerButtons", p, 0, 0, 0, null, typeof(TowerButtonsAutoResize));
		return panel;
	}

	static GameObject PanelUp()
	{
		var panel = Obj("PanelUp", null, 0, 0, 0, null);
		var p = Obj("UpPanelHolder", panel.transform, 0, -8.918777f, 0, null).transform;
		Sprite(Obj("UpPanel", p, 0, 0, 0, null), "up_panel");
		// The health, info, money and wave labels start empty.
		foreach (var name in new[] { "Label_Health", "Label_Info", "Label_Money", "Label_Wave" }) Label(Obj(name, p, 0, 0, 0, null), "");
		Collider("ColliderUpPanel", p, 8.9f, 0.9f);
		return panel;
	}

	static GameObject PanelRight(GameObject engine, float x)
	{
		var panel = Obj("PanelRight", null, 0, 0, 0, null);
		// x is negated here, so a wider view moves the holder further left.
		var p = Obj("RightPanelHolder", panel.transform, -x, -4.661053f, -0.3f, null).transform;
		var bg = Obj("RightBackground", p, 0, 0, 0, null);
		Sprite(bg, "right_background");
		// This collider hangs under the background sprite, 0.2 units nearer the camera than it.
		Collider("ColliderRightPanel", bg.transform, 0, -0.2f);
		Sprite(Obj("Plate", p, 0, 0, 0, null), "plate");
		Sprite(Obj("progressUpgrade", p, 0, 0, 0, null), "progressbarUpgrade");
		Sprite(Obj("progressUpgradeBorder", p, 0, 0, 0, null), "progressbarUpgrade_border");
		foreach (var name in new[] { "Sale", "Upgrade", "Activate", "Nearest", "Strong", "Weak" })
		{
			// The image name is lower case, as in btn_upgrade, while the message keeps the
			// capital, as in ButtonClick_Upgrade.
			PanelButton("Button_" + name, p, "btn_" + name.ToLower(), engine, "ButtonClick_" + name, 4, 1.2f);
			// Every label repeats its button's name except Activate, whose label reads HELLFIRE.
			Label(Obj("label" + name, p, 0, 0, 0, null), name == "Activate" ? "HELLFIRE" : name);
		}
		Label(Obj("labelTowerInfo", p, 0, 0, 0, null), "");
		Label(Obj("labelTowerName", p, 0, 0, 0, null), "");
		return panel;
	}

	static GameObject PanelSetting(GameObject engine)
	{
		var panel = Obj("PanelSetting", null, 0, 0, 0, null);
		var p = Obj("SettingPanelHolder", panel.transform, 0, 0, -0.3f, null).transform;
		Sprite(Obj("SettingPanel", p, 0, 0, 0, null), "setting_panel");
		// Each row gives the button name, the label name, the message sent to the engine and the
		// label text. Resume sends ButtonClick_OPTIONS, the same message as the down panel's
		// options button.
		string[,] rows = {
			{ "ButtonResumeGame", "labelResumeGame", "ButtonClick_OPTIONS", "Resume" },
			{ "ButtonRestartLevel", "labelRestartLevel", "ButtonClick_RestartLevel", "Restart Level" },
			{ "Music_Button", "labelMusic", "ButtonClick_Music", "Music ON" },
			{ "Sound_Button", "labelSound", "ButtonClick_Sound", "Sound ON" },
			{ "ButtonExitGame", "labelExitGame", "ButtonClick_ExitGame", "Exit" },
			{ "ButtonExitGameSave", "labelExitGameSave", "ButtonClick_ExitGameSave", "Exit and Save" } };
		for (int i = 0; i < rows.GetLength(0); i++)
		{
			PanelButton(rows[i, 0], p, "btn_setting", engine, rows[i, 2], 6, 1.4f);
			Label(Obj(rows[i, 1], p, 0, 0, 0, null), rows[i, 3]);
		}
		return panel;
	}

	/// <summary>Objects of the map (units, towers, shots, effects) are listed by RenderMap, not as HUD.</summary>
	static bool InMapObject(GameObject g)
	{
		// Walks from the object up through each parent; if the object itself or any ancestor is
		// tagged Engine, it counts as a map object.
		for (var t = g.transform; t != null; t = t.parent)
			if (t.gameObject.tag == "Engine") return true;
		return false;
	}

	/// <summary>Each unit with its map position and health, each tower with its position and stage,
	/// the next-wave cursors, then the map's effects by image (positions in map points).</summary>
	static void RenderMap(StringBuilder sb)
	{
		var engine = GameObject.FindGameObjectWithTag("Engine");
		// Scenes without an engine object, such as the menus, print no map section.
		if (engine == null) return;
		var live = PlayerLoop.Objects();
		// Living units are those not flagged isRemove.
		foreach (var u in live.Select(g => g.GetComponent<UnitEnemy>()).Where(u => u != null && !u.isRemove))
			sb.AppendFormat("unit {0} at ({1:F0}, {2:F0}) health {3:F0}/{4:F0}\n", u.UnitName, u.centerFloat.x, u.centerFloat.y, u.HealthCurrent, u.HealthFull);
		// A removed unit that still has a sprite is printed as a wreck, named by its current
		// sprite.
		foreach (var u in live.Select(g => g.GetComponent<UnitEnemy>()).Where(u => u != null && u.isRemove && u.sprite != null))
			sb.AppendFormat("wreck {0} at ({1:F0}, {2:F0})\n", u.sprite.CurrentSpriteName, u.centerFloat.x, u.centerFloat.y);
		foreach (var t in live.Select(g => g.GetComponent<Tower>()).Where(t => t != null && t.isEnable))
			sb.AppendFormat("tower {0} at ({1:F0}, {2:F0}) stage {3}\n", t.UnitName, t.centerFloat.x, t.centerFloat.y, t.UpgradeStage);
		foreach (var c in live.Select(g => g.GetComponent<DrawCursorPath>()).Where(c => c != null))
			sb.AppendFormat("cursor on path {0} at ({1:F0}, {2:F0})\n", c.PathNumber, c.transform.position.x * 32, c.transform.position.y * 32);
		var effects = live.Select(g => g.GetComponent<SpriteEffect>()).Where(e => e != null)
			.GroupBy(e => e.isAnimate ? e.animateName : e.imageName).Select(grp => grp.Key + " x" + grp.Count()).ToList();
		if (effects.Count > 0) sb.Append("effects: " + string.Join(", ", effects) + "\n");
	}
}
