// The start: a console program doing the Unity player's part for the game. It builds each scene the
// scripts load (player/Scenes.cs), runs frames, turns typed commands into taps, drags and touches,
// and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public partial class Player
{
	int framesInScene;
	string lastScreen;

	public static void Main()
	{
		var player = new Player();
		string line;
		while (!PlayerLoop.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string output = player.Run(line);
			if (output.Length > 0) Console.Write(output);
		}
	}

	public Player()
	{
		PlayerLoop.Reset();
		PlayerLoop.SceneBuilder = Build;
		PlayerLoop.SceneLeaving = () => lastScreen = Render();
		Build("SplashScene");
		Frame();
	}

	void Frame()
	{
		framesInScene++;
		PlayerLoop.Frame();
	}

	/// <summary>Carries out one command line and returns what it prints.</summary>
	public string Run(string line)
	{
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return "";
		string rest = line.Trim().Substring(w[0].Length).Trim().Trim('"');
		switch (w[0])
		{
			case "tap":
				GameObject go = GameObject.Find(rest);
				if (go == null) return "no " + rest + " on screen\n";
				var button = go.GetComponent<tk2dButton>();
				Camera cam = button != null && button.viewCamera != null ? button.viewCamera : Camera.main;
				var box = go.GetComponent<BoxCollider>();
				Vector3 p = cam.WorldToScreenPoint(box != null ? box.transform.TransformPoint(box.center) : go.transform.position);
				Input.Press(p.x, p.y);
				Frame();
				Input.Release();
				Frame();
				break;
			case "press":
				Input.Press(Number(w[1]), Number(w[2]));
				Frame();
				break;
			case "drag":
				// The pointer moves at most 10 pixels a frame, then rests there for a frame.
				Vector3 from = Input.mousePosition, to = new Vector3(Number(w[1]), Number(w[2]), 0);
				int steps = Math.Max(1, (int)Math.Ceiling(Vector3.Distance(from, to) / 10));
				for (int i = 1; i <= steps; i++)
				{
					Vector3 at = from + (to - from) * ((float)i / steps);
					Input.Move(at.x, at.y);
					Frame();
				}
				Frame();
				break;
			case "release":
				Input.Release();
				Frame();
				break;
			case "touch":
				Input.Touches(int.Parse(w[1]));
				Frame();
				break;
			case "wait":
				int n = int.Parse(w[1]);
				for (int i = 0; i < n && !PlayerLoop.QuitRequested; i++) Frame();
				break;
			case "load":
				Application.LoadLevel(rest);
				Frame();
				Frame();
				break;
			case "pause":
				PlayerLoop.Pause();
				Frame();
				break;
			case "show":
				return framesInScene == 0 && lastScreen != null ? lastScreen : Render();
			case "quit":
				PlayerLoop.QuitRequested = true;
				break;
			default:
				return "unknown command: " + w[0] + "\n";
		}
		return "";
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Within the screen and beyond the camera's near plane.</summary>
	static bool OnScreen(Camera cam, Transform t)
	{
		Vector3 p = cam.WorldToScreenPoint(t.position);
		return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height && p.z >= cam.nearClipPlane;
	}

	/// <summary>A sprite at the same spot and nearer the camera hides its sibling behind.</summary>
	static bool Covers(Vector3 front, Vector3 back)
	{
		return Mathf.Abs(front.x - back.x) < 0.01f && Mathf.Abs(front.y - back.y) < 0.01f && front.z < back.z;
	}

	/// <summary>The screen as text: the scene, its visible labels and named sprites, then units and towers.</summary>
	public string Render()
	{
		var sb = new StringBuilder("== " + PlayerLoop.SceneName + " ==\n");
		Camera cam = Camera.main;
		if (cam == null) return sb.ToString();
		var shown = PlayerLoop.Objects().Where(g => OnScreen(cam, g.transform) && !InMapObject(g)).ToList();
		foreach (var g in shown)
			foreach (var label in g.GetComponents<tk2dTextMesh>())
				if (label.enabled && label.shownText.Trim().Length > 0) sb.Append(g.name + ": " + label.shownText.Replace("\n", " / ") + "\n");
		var sprites = shown.SelectMany(g => g.GetComponents<tk2dSprite>()).Where(s => s.enabled && s.color.a > 0 && s.CurrentSpriteName.Length > 0).ToList();
		foreach (var sprite in sprites)
			if (!sprites.Any(s => s.transform.parent == sprite.transform.parent && Covers(s.transform.position, sprite.transform.position)))
				sb.Append(sprite.name + " [" + sprite.CurrentSpriteName + "]\n");
		RenderMap(sb);
		return sb.ToString();
	}
}
