/*
 * Shows a tk2d sprite effect, optionally at a random rotation. An animated effect is destroyed
 * through the animation-complete delegate. A still image with a nonzero duration stays opaque for
 * duration seconds, fades over durationFade seconds, and is then destroyed.
 */
using UnityEngine;

public class SpriteEffect : MonoBehaviour {

	public GameObject SpriteEffectObject;

	public float alpha = 1.0f;

	
    tk2dAnimatedSprite sprite;
	
	public bool isRandomAngle = true;
	
	public string imageName;
	
	public string animateName;
	
	public bool isAnimate;
	
	public float duration;

	public float durationFade;
	
	private float timeStamp;
	
	float delta;
	
	/* destroy gameobject when effect is over */
	public void DestroyWhenTriggerered(tk2dAnimatedSprite aSprite, int clipId) 
 	{
  		Destroy(this.gameObject);
 	}
	
	void Start () {
		sprite = GetComponent<tk2dAnimatedSprite>();
		
		if( !isAnimate && imageName != null ){
			sprite.spriteId = sprite.GetSpriteIdByName(imageName);
		}
		
		if( isRandomAngle ){
			// The integer overload of Random.Range gives a whole-degree angle from 0 to 359.
			this.transform.eulerAngles = new Vector3(0, 0, Random.Range(0,360));
		}
		
		if( isAnimate ){
			sprite.animationCompleteDelegate = new tk2dAnimatedSprite.AnimationCompleteDelegate(DestroyWhenTriggerered);
			sprite.Play(animateName);
		}
			
		timeStamp = Time.time;
	}
	
	
	
	// Update is called once per frame
	void Update () {
		if( !isAnimate && duration != 0 ){
			delta = Time.time - timeStamp;
			// For example, with duration 2 and durationFade 0.5, at delta 2.25 alpha is 1 -
			// 0.25/0.5 = 0.5, and at delta 2.5 the object is destroyed.
			if( delta >= duration ){
				if( delta >= duration + durationFade ){
					timeStamp = 0;	
					Destroy(gameObject);
				}
				// Fades from 1 to 0 over durationFade seconds.
				alpha = 1.0f - (delta - duration) / durationFade;
				sprite.color = new Color(1,1,1,alpha);
			}
		}
	}
}
