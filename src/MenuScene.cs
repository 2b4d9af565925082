using UnityEngine;

/// <summary>
/// Main menu: holds the build's demo flag and store address, and its button opens the level
/// select.
/// </summary>
public class MenuScene : MonoBehaviour {
	
	/// <summary>
	/// Demo build: the splash shows the lite artwork and levels above 3 send the player to the
	/// store instead of loading.
	/// </summary>
	public const bool IS_DEMO_APP = true;
	public const string ITUNES_LINK = "http://itunes.apple.com/app/";
	
	private void ButtonClick(){
		Application.LoadLevel("LevelScene");
	}
}
