using UnityEngine;

/// <summary>
/// Shows explosions on the map: a unit's death or a shell's landing (setExplosionDestroy) and the
/// effects Tower asks for by TYPE_EXPLOSION_ code (createParticleExplosion). Sits on the engine
/// object and also holds the sprite effect prefab that the path arrows use.
/// </summary>
public class Explosion : MonoBehaviour {
	
	private const float Z_LAYER_EXPLOSION = -8.0f;
	
	private const int TYPE_EXPLOSION_MISSILE = 1;
	private const int TYPE_EXPLOSION_UNIT_ENEMY_AIR = 2;
	private const int TYPE_EXPLOSION_UNIT_ENEMY = 3;
	private const int TYPE_EXPLOSION_TOWER = 4;
	private const int TYPE_EXPLOSION_WEAPON_GUN = 5;
	private const int TYPE_EXPLOSION_WEAPON_UNIT_TYPE_1 = 6;
	private const int TYPE_EXPLOSION_HOWITZER = 7;
	private const int TYPE_EXPLOSION_SMOKE = 8;
	
	private const int TOWER_TYPE_BASE = 100;
	private const int TOWER_ROCKET_LAUNCHER = 102;
	private const int TOWER_HOWITZER = 106;
	private const int UNIT_TYPE_2 = 2;
	private const int UNIT_TYPE_AIR_1 = 11;
	private const int UNIT_TYPE_AIR_5 = 15;
	
	/// <summary>
	/// Animation clip of each TYPE_EXPLOSION_ code.
	/// </summary>
	private static readonly string[] EXPLOSION_ANIMATION = { null, "explosion_missile", "explosion_air", "explosion_unit",
		"explosion_tower", "explosion_gun", "explosion_soldier", "explosion_howitzer", "smoke" };
	
	public GameObject SpriteEffectPrefab;
	
	public struct EXPLOSION_DATA
	{
		public Vector2 position;
		public int typeOfUnit;
		public int typeOfTower;
	}
	
	/// <summary>
	/// A shell carries its tower's type in typeOfUnit; a unit carries its own unit type.
	/// </summary>
	private void setExplosionDestroy(EXPLOSION_DATA data){
		int type;
		if( data.typeOfUnit > TOWER_TYPE_BASE ){
			if( data.typeOfTower == TOWER_HOWITZER ){
				type = TYPE_EXPLOSION_HOWITZER;
			}else if( data.typeOfTower == TOWER_ROCKET_LAUNCHER ){
				type = TYPE_EXPLOSION_MISSILE;
			}else{
				type = TYPE_EXPLOSION_WEAPON_GUN;
			}
		}else if( data.typeOfUnit >= UNIT_TYPE_AIR_1 && data.typeOfUnit <= UNIT_TYPE_AIR_5 ){
			type = TYPE_EXPLOSION_UNIT_ENEMY_AIR;
		}else if( data.typeOfUnit <= UNIT_TYPE_2 ){
			type = TYPE_EXPLOSION_WEAPON_UNIT_TYPE_1;
		}else{
			type = TYPE_EXPLOSION_UNIT_ENEMY;
		}
		createParticleExplosion(data.position, 1.0f, type, 0);
	}
	
	/// <summary>
	/// Plays the effect of the code at a map position in points; a duration above 0 ends it after
	/// that many seconds, otherwise it ends with its clip.
	/// </summary>
	public void createParticleExplosion(Vector2 position, float scale, int type, float duration){
		float scalePoints = GetComponent<gameEngine>().scalePoints;
		GameObject obj = (GameObject)Instantiate(SpriteEffectPrefab, new Vector3(position.x / scalePoints, position.y / scalePoints, Z_LAYER_EXPLOSION), Quaternion.identity);
		obj.transform.parent = transform;
		obj.transform.localScale = new Vector3(scale, scale, 1);
		SpriteEffect effect = obj.GetComponent<SpriteEffect>();
		effect.isAnimate = true;
		effect.animateName = EXPLOSION_ANIMATION[type];
		if( duration > 0 ){
			Destroy(obj, duration);
		}
	}
}
