// Stand-in for the 2D Toolkit sprite plug-in (not its code): sprites by name over one shared name
// table, timed animation clips, text meshes and buttons, plus the project's own additions
// sizeBoxCollider (tk2dSprite) and messageNameEx (tk2dButton). Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	static List<string> names = new List<string> { "" };
	public int spriteId;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	/// <summary>The collider size first seen by AutoResizePanel, kept as the base it scales from.</summary>
	public Vector3 sizeBoxCollider;

	public int GetSpriteIdByName(string name)
	{
		int id = names.IndexOf(name);
		if (id < 0) { names.Add(name); id = names.Count - 1; }
		return id;
	}
	/// <summary>The name of the image this sprite shows.</summary>
	public string CurrentSpriteName { get { return names[spriteId]; } }
}

public class tk2dAnimatedSprite : tk2dSprite
{
	/// <summary>How long any clip runs, in seconds.</summary>
	public const float ClipTime = 0.5f;
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);
	public AnimationCompleteDelegate animationCompleteDelegate;
	public string clipName = "";
	float endTime;
	bool playing;

	public void Play(string name) { clipName = name; Play(); }
	public void Play() { playing = true; endTime = Time.time + ClipTime; }
	public void Stop() { playing = false; }

	void Update()
	{
		if (playing && Time.time >= endTime)
		{
			playing = false;
			if (animationCompleteDelegate != null) animationCompleteDelegate(this, 0);
		}
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	/// <summary>The text as last committed, which is what the screen shows.</summary>
	public string shownText = "";
	public void Commit() { shownText = text; }
}

/// <summary>A press whose ray hits the button's box collider sends messageName to targetObject,
/// and messageNameEx with the button's own object.</summary>
public class tk2dButton : MonoBehaviour
{
	public Camera viewCamera;
	public GameObject targetObject;
	public string messageName = "";
	public string messageNameEx = "";
	public string buttonDownSprite, buttonUpSprite, buttonPressedSprite;
	public float targetScale = 1.1f;

	void Update()
	{
		if (!Input.GetMouseButtonDown(0) || targetObject == null) return;
		Camera cam = viewCamera != null ? viewCamera : Camera.main;
		BoxCollider box = GetComponent<BoxCollider>();
		RaycastHit hit;
		if (cam == null || box == null || !box.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, 1e8f)) return;
		if (!string.IsNullOrEmpty(messageName)) targetObject.SendMessage(messageName);
		if (!string.IsNullOrEmpty(messageNameEx)) targetObject.SendMessage(messageNameEx, gameObject);
	}
}
