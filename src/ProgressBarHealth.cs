using UnityEngine;

/// <summary>
/// A unit's health bar: ShowProgress sizes the bar to progress (0..1 of health); it stays shown
/// until Time.time passes time, then hides itself.
/// </summary>
public class ProgressBarHealth : MonoBehaviour {
	
	public float progress = 1.0f;
	public float time;
	
	private void ShowProgress(){
		tk2dSprite bar = GetComponentInChildren<tk2dSprite>();
		if( bar != null ){
			bar.scale = new Vector3(progress, 1, 1);
		}
	}
	
	void Update () {
		if( Time.time > time ){
			gameObject.SetActiveRecursively(false);
		}
	}
}
