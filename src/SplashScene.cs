/*
 * Sets up the splash screen: Awake fixes the frame rate and stops screen dimming, and Start picks
 * the background by MenuScene.IS_DEMO_APP. ButtonClick plays the camera's sound and loads
 * MenuScene.
 */
using UnityEngine;

public class SplashScene : MonoBehaviour {
	
	private AudioSource sndFX;
	
	// Use this for initialization
	void Awake () {
		Application.targetFrameRate = 60;
		iPhoneSettings.screenCanDarken = false;
	}
	
	void Start () {
		
		GameObject go = GameObject.Find("BG");
		tk2dSprite bg = go.GetComponent<tk2dSprite>();
		if( !MenuScene.IS_DEMO_APP ){
			bg.spriteId = bg.GetSpriteIdByName("Main-hd");
		}else{
			bg.spriteId = bg.GetSpriteIdByName("Main_Lite-hd");
		}
		
		sndFX = Camera.main.GetComponent<AudioSource>();
	}
	
	
	private void ButtonClick(){
		if( sndFX != null )
			sndFX.Play();
		Application.LoadLevel("MenuScene");
	}
}
