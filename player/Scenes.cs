// The start, part two: builds each scene the scripts load, by name, with the objects they find, the
// components they fetch, their Inspector fields and prefabs. Art and sound are blank placeholders.
using System.Reflection;
using UnityEngine;

public partial class Player
{
	/// <summary>
	/// Built once per Player on the first Build, then handed to LevelScene, LoadScene and
	/// gameEngine in every later scene.
	/// </summary>
	GameObject dataManagerPrefab;

	void Build(string scene)
	{
		// Reset so that a show command before the next frame prints lastScreen, the screen
		// captured as the previous scene was left.
		framesInScene = 0;
		if (dataManagerPrefab == null)
			dataManagerPrefab = PlayerLoop.MakePrefab(() => Obj("DataManager", null, 0, 0, 0, "DataManager", typeof(DataManager)));
		switch (scene)
		{
			case "SplashScene": PlayerLoop.LoadScene(scene, BuildSplash); break;
			case "MenuScene": PlayerLoop.LoadScene(scene, BuildMenu); break;
			case "LevelScene": PlayerLoop.LoadScene(scene, BuildLevelSelect); break;
			case "LoadScene": PlayerLoop.LoadScene(scene, BuildLoading); break;
			default:
				int level;
				// "GameScene Level " is 16 characters long, so "GameScene Level 11" yields 11.
				// Only levels 1 to 20 build a game; any other name falls through to an empty
				// scene.
				if (scene.StartsWith("GameScene Level ") && int.TryParse(scene.Substring(16), out level) && level >= 1 && level <= 20)
				{
					PlayerLoop.LoadScene(scene, () => BuildGame(level));
					break;
				}
				// An unknown name still loads, as an empty scene, so the scene name changes and
				// the log reports that the scene is missing.
				PlayerLoop.LoadScene(scene, () => { });
				Debug.Log("scene " + scene + " does not exist");
				break;
		}
	}

	// ---- building blocks ----

	/// <summary>A named object at a local position, with the given components; every AudioClip field of a script gets a blank clip named after it.</summary>
	static GameObject Obj(string name, Transform parent, float x, float y, float z, string tag, params System.Type[] components)
	{
		var go = new GameObject(name);
		if (tag != null) go.tag = tag;
		// The parent is set before the position, so x, y and z are relative to the parent.
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		foreach (var type in components)
		{
			Component c = go.AddComponent(type);
			// Only public instance fields typed exactly AudioClip get a clip.
			foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.FieldType == typeof(AudioClip)) f.SetValue(c, Clip(f.Name));
		}
		return go;
	}

	static AudioClip Clip(string name) { return new AudioClip(name, 1f); }

	static tk2dSprite Sprite(GameObject go, string image)
	{
		// An existing sprite is reused, so a second call swaps the image rather than adding
		// another component.
		var s = go.GetComponent<tk2dSprite>() ?? go.AddComponent<tk2dSprite>();
		s.spriteId = s.GetSpriteIdByName(image);
		return s;
	}

	static tk2dTextMesh Label(GameObject go, string text)
	{
		var t = go.AddComponent<tk2dTextMesh>();
		t.text = text;
		t.Commit();
		return t;
	}

	static BoxCollider Box(GameObject go, float w, float h)
	{
		var box = go.AddComponent<BoxCollider>();
		// w and h give the width and height; the depth is always 0.2 units.
		box.size = new Vector3(w, h, 0.2f);
		return box;
	}

	/// <summary>A sprite button of w x h units that sends message to target when pressed.</summary>
	static GameObject Button(string name, Transform parent, float x, float y, string image, GameObject target, string message, float w, float h)
	{
		var go = Obj(name, parent, x, y, 0, null);
		// A null image gives a button with no sprite, only its box.
		if (image != null) Sprite(go, image);
		Box(go, w, h);
		var b = go.AddComponent<tk2dButton>();
		b.targetObject = target;
		b.messageName = message;
		return go;
	}

	/// <summary>The main camera at z -10 with its audio sources, the first holding the button sound.</summary>
	static Camera MainCamera(float size, int audioSources)
	{
		// The MainCamera tag is what lets Camera.main find this camera.
		var go = Obj("Main Camera", null, 0, 0, -10, "MainCamera");
		var cam = go.AddComponent<Camera>();
		cam.orthographicSize = size;
		// Every source after the first holds MUSIC_MENU; BuildLevelSelect asks for two sources, so
		// it gets one of each.
		for (int i = 0; i < audioSources; i++) go.AddComponent<AudioSource>().clip = Clip(i == 0 ? "SOUND_BUTTON" : "MUSIC_MENU");
		return cam;
	}

	// ---- the menu scenes ----

	void BuildSplash()
	{
		MainCamera(10, 1);
		var splash = Obj("SplashScene", null, 0, 0, 0, null, typeof(SplashScene));
		// The button is 40 by 30 units, larger than the 20-unit-high view, so a press anywhere on
		// the screen hits it.
		Button("BG", null, 0, 0, "Main-hd", splash, "ButtonClick", 40, 30);
	}

	void BuildMenu()
	{
		MainCamera(10, 1);
		var menu = Obj("MenuScene", null, 0, 0, 0, null, typeof(MenuScene));
		// The background sits at z 1, behind the play button at z 0.
		Sprite(Obj("BG", null, 0, 0, 1, null), "menu_bg");
		Button("Play_Button", null, 0, -4, "play_button", menu, "ButtonClick", 8, 3);
	}

	void BuildLevelSelect()
	{
		MainCamera(10, 2);
		Sprite(Obj("BG", null, 0, 0, 5, null), "level_bg");
		var list = Obj("LevelList", null, 0, 0, 0, null);
		// The level buttons below send their messages to the LevelScene script on this strip.
		var strip = Obj("LevelStrip", list.transform, 0, 0, 0, null, typeof(LevelScene));
		strip.GetComponent<LevelScene>().DataManagerPrefab = dataManagerPrefab;
		for (int i = 1; i <= 20; i++)
		{
			string n = i.ToString("00");
			// Icons sit 18 units apart along the strip: Level01_Button at x 0, Level20_Button at x
			// 342.
			var icon = Obj("Level" + n + "_Button", strip.transform, 18 * (i - 1), 0, 0, null);
			Box(icon, 14, 10);
			Sprite(Obj("SpriteIcon" + n, icon.transform, 0, 0, 0, null), "map_border");
			// The award sits at the icon's lower right, one unit in front, and its label one more
			// unit in front.
			var award = Obj("SpriteAward" + n, icon.transform, 5, -5, -1, null);
			Sprite(award, "award");
			Label(Obj("LabelAward" + n, award.transform, 0, 0, -1, null), "");
			Button("Continue_Button" + n, icon.transform, 0, -6.2f, "continue_button", strip, "ButtonClick_ContinueGame", 8, 2);
		}
		// The difficulty buttons and bottom buttons are not under LevelStrip, so moving the strip
		// leaves them in place.
		Button("Easy_Button", null, -7, 8, "easy_but", strip, "ButtonClick_Easy", 6, 2);
		Button("Medium_Button", null, 0, 8, "medium_but", strip, "ButtonClick_Medium", 6, 2);
		Button("Hard_Button", null, 7, 8, "hard_but", strip, "ButtonClick_Hard", 6, 2);
		Button("Play_Button", null, 0, -8.8f, "play_button", strip, "ButtonClick_PlayGame", 6, 2);
		Button("HighScore_Button", null, -9, -8.8f, "highscore_button", strip, "ButtonClick_HighScore", 6, 2);
		Button("Exit_Button", null, 9, -8.8f, "exit_button", strip, "ButtonClick_ExitGame", 6, 2);
	}

	void BuildLoading()
	{
		MainCamera(10, 1);
		var load = Obj("LoadScene", null, 0, 0, 0, null, typeof(LoadScene));
		load.GetComponent<LoadScene>().DataManagerPrefab = dataManagerPrefab;
		Sprite(Obj("BG", null, 0, 0, 1, null), "loading_bg");
		Label(Obj("labelInfo", null, 0, -6, 0, null), "");
	}
}
