/*
 * Shows a tk2d sprite effect. An animated effect removes itself when its animation completes; a
 * still image holds for duration and then fades out. Timing counts frames, not seconds: every 60
 * frames one unit of duration is spent, and after that one unit of durationFade.
 */
using UnityEngine;

public class SpriteAnimateEffect : MonoBehaviour {
	
	public GameObject SpriteEffectObject;

	

	
    tk2dAnimatedSprite sprite;
	
	public string imageName;
	
	public string animateName;
	
	public bool isAnimate;
	
	public int duration;

	public int durationFade;
	
	private int counter;
	
	private int counterFade;
	
	/// <summary>
	/// These colour channels use a 0 to 255 scale. Start resets all four to 255, and Update divides
	/// by 255 when applying them.
	/// </summary>
	public float r;
	public float g;
	public float b;
	public float a;

	
	/* destroy gameobject when effect is over */
	public void DestroyWhenTriggerered(tk2dAnimatedSprite aSprite, int clipId) 
 	{
  		Destroy(this.gameObject);
 	}
	
	void Start () {
		
		r = 255f;
		g = 255f;
		b = 255f;
		a = 255f;
		sprite = GetComponent<tk2dAnimatedSprite>();
		
		sprite.spriteId = sprite.GetSpriteIdByName(imageName);
		
		if( isAnimate )
			sprite.Play(animateName);
		
		counter = 0;
		counterFade = 0;
		
		if( isAnimate )
			sprite.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(DestroyWhenTriggerered);
	}
	
	
	
	// Update is called once per frame
	void Update () {
		
		counter++;
		if( counter == 60 ){
			counter = 0;
			if( duration != 0 )
				duration--;
			if( duration == 0 ){
				if( durationFade != 0 )
					durationFade--;
				// The object goes only when durationFade is spent and alpha is 0. Alpha drops by 1
				// each frame after duration ends, so it takes 255 frames to fade.
				if( durationFade == 0 && a <= 0f )
					Destroy(gameObject);
			}
			
			
		}
		
		if( duration == 0 ){
			if( durationFade != 0 )
				counterFade++;
			
			if( a > 0f )
				a -= 1f;
		}
				
		if( !isAnimate && duration == 0 ){
			sprite.color = new Color(r/255f,g/255f,b/255f,a/255f);
		}
		
		
	}
}
