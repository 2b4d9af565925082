/*
 * Plays one randomly chosen explosion clip for a given unit or tower type code and then removes
 * its own game object. A caller passes the code to playSoundExplosion, which picks a clip from a
 * pool that depends on the type and starts sndFX. Update then waits for that clip to stop playing
 * before destroying the object. sndFX is filled from this object's AudioSource in Start.
 */
using UnityEngine;

public class SoundExplosion : MonoBehaviour {
	
	#region CONST
	/// <summary>
	/// These are the type codes passed to playSoundExplosion. Codes 1 to 24 are units, including
	/// the air and boss groups, and only some of them have a case below.
	/// </summary>
	private const int UNIT_TYPE_1						= 1;
	private const int UNIT_TYPE_2						= 2;
	private const int UNIT_TYPE_3						= 3;
	private const int UNIT_TYPE_4						= 4;
	private const int UNIT_TYPE_5						= 5;
	private const int UNIT_TYPE_6						= 6;
	private const int UNIT_TYPE_7						= 7;
	private const int UNIT_TYPE_8						= 8;
	private const int UNIT_TYPE_9						= 9;
	private const int UNIT_TYPE_10						= 10;
	
	private const int UNIT_TYPE_AIR_1					= 11;
	private const int UNIT_TYPE_AIR_2					= 12;
	private const int UNIT_TYPE_AIR_3					= 13;
	private const int UNIT_TYPE_AIR_4					= 14;
	private const int UNIT_TYPE_AIR_5					= 15;
	
	private const int UNIT_TYPE_BOSS_1					= 16;
	private const int UNIT_TYPE_BOSS_2					= 17;
	private const int UNIT_TYPE_BOSS_3					= 18;
	
	private const int UNIT_TYPE_19						= 19;
	private const int UNIT_TYPE_20						= 20;
	private const int UNIT_TYPE_21						= 21;
	private const int UNIT_TYPE_22						= 22;
	private const int UNIT_TYPE_23						= 23;
	private const int UNIT_TYPE_24						= 24;
	
	/// <summary>
	/// Tower codes start at 100, so they never collide with unit codes.
	/// </summary>
	private const int TOWER_TYPE_BASE					= 100;
	private const int TOWER_MACHINE_GUN					= 101;
	private const int TOWER_ROCKET_LAUNCHER				= 102;
	private const int TOWER_NITROGEN					= 103;
	private const int TOWER_LIGHTNING					= 104;
	private const int TOWER_FLAMETHROWER				= 105;
	private const int TOWER_HOWITZER					= 106;
	#endregion
	
	public AudioSource sndFX;
	
	public AudioClip SOUND_EXPLOSION_01;
	public AudioClip SOUND_EXPLOSION_02;
	public AudioClip SOUND_EXPLOSION_03;
	public AudioClip SOUND_EXPLOSION_04;
	public AudioClip SOUND_EXPLOSION_05;
	public AudioClip SOUND_EXPLOSION_06;
	public AudioClip SOUND_EXPLOSION_07;
	public AudioClip SOUND_EXPLOSION_08;
	public AudioClip SOUND_EXPLOSION_09;
	public AudioClip SOUND_EXPLOSION_10;
	public AudioClip SOUND_EXPLOSION_11;
	public AudioClip SOUND_EXPLOSION_12;
	public AudioClip SOUND_EXPLOSION_13;
	public AudioClip SOUND_EXPLOSION_14;
	
	public AudioClip SOUND_UNIT_1_BLOOD_01;
	public AudioClip SOUND_UNIT_1_BLOOD_02;
	public AudioClip SOUND_UNIT_1_BLOOD_03;
	public AudioClip SOUND_UNIT_1_BLOOD_04;
	public AudioClip SOUND_UNIT_1_BLOOD_05;
	
	public AudioClip SOUND_UNIT_2_BLOOD_01;
	public AudioClip SOUND_UNIT_2_BLOOD_02;
	public AudioClip SOUND_UNIT_2_BLOOD_03;
	public AudioClip SOUND_UNIT_2_BLOOD_04;
	
	public bool isWeapon;
	
	/// <summary>
	/// This is set once a clip has been started. Until then Update skips the playback check, so the
	/// object is not removed before any sound has been chosen.
	/// </summary>
	private bool isStartPlay;
	
	// Use this for initialization
	void Start () {
		
		// This replaces any AudioSource assigned in the Inspector with the one on this game
		// object.
		sndFX = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		if( isStartPlay ){
			// Once the started clip has finished, the object has no further use and is removed.
			if( !sndFX.isPlaying ){
				Destroy(gameObject);
			}
		}
	}
	
	/// <summary>
	/// Each branch draws an index with Random.Range(int, int), whose upper bound is exclusive, and
	/// maps that index in order onto a slice of the explosion clips.
	/// </summary>
	public void playSoundExplosion( int unitType ){
		switch( unitType ){
		case UNIT_TYPE_1:
		case UNIT_TYPE_2:
			// Types 1 and 2 get no sound: the object is destroyed and the method returns before
			// any clip is played.
			Destroy(gameObject);
			return;
		case UNIT_TYPE_3:
		case UNIT_TYPE_19:
		case TOWER_ROCKET_LAUNCHER:
			// Range(0, 4) yields 0 to 3, so one of four clips is picked and clip 03 is not in this
			// pool. For example, 2 gives clip 04.
			int hit3 = Random.Range(0, 4);
			switch( hit3 ){
			case 0:
				sndFX.clip = SOUND_EXPLOSION_01;
				break;
			case 1:
				sndFX.clip = SOUND_EXPLOSION_02;
				break;
			case 2:
				sndFX.clip = SOUND_EXPLOSION_04;
				break;
			case 3:
				sndFX.clip = SOUND_EXPLOSION_05;
				break;
			}
			break;
		case UNIT_TYPE_4:
		case UNIT_TYPE_5:
		case UNIT_TYPE_AIR_1:
		case UNIT_TYPE_AIR_2:
		case UNIT_TYPE_20:
		case UNIT_TYPE_21:
			// Range(0, 12) yields 0 to 11, which maps to clips 01 to 12. For example, 7 gives clip
			// 08.
			int hit45 = Random.Range(0, 12);
			switch( hit45 ){
			case 0:
				sndFX.clip = SOUND_EXPLOSION_01;
				break;
			case 1:
				sndFX.clip = SOUND_EXPLOSION_02;
				break;
			case 2:
				sndFX.clip = SOUND_EXPLOSION_03;
				break;
			case 3:
				sndFX.clip = SOUND_EXPLOSION_04;
				break;
			case 4:
				sndFX.clip = SOUND_EXPLOSION_05;
				break;
			case 5:
				sndFX.clip = SOUND_EXPLOSION_06;
				break;
			case 6:
				sndFX.clip = SOUND_EXPLOSION_07;
				break;
			case 7:
				sndFX.clip = SOUND_EXPLOSION_08;
				break;
			case 8:
				sndFX.clip = SOUND_EXPLOSION_09;
				break;
			case 9:
				sndFX.clip = SOUND_EXPLOSION_10;
				break;
			case 10:
				sndFX.clip = SOUND_EXPLOSION_11;
				break;
			case 11:
				sndFX.clip = SOUND_EXPLOSION_12;
				break;
			}
			break;
		case UNIT_TYPE_6:
		case UNIT_TYPE_7:
		case UNIT_TYPE_8:
		case UNIT_TYPE_AIR_3:
		case UNIT_TYPE_AIR_4:
		case UNIT_TYPE_22:
		case UNIT_TYPE_23:
		case UNIT_TYPE_24:
		case TOWER_HOWITZER:
			// Range(0, 7) yields 0 to 6, which maps to clips 06 to 12. For example, 0 gives clip
			// 06.
			int hit678 = Random.Range(0, 7);
			switch( hit678 ){
			case 0:
				sndFX.clip = SOUND_EXPLOSION_06;
				break;
			case 1:
				sndFX.clip = SOUND_EXPLOSION_07;
				break;
			case 2:
				sndFX.clip = SOUND_EXPLOSION_08;
				break;
			case 3:
				sndFX.clip = SOUND_EXPLOSION_09;
				break;
			case 4:
				sndFX.clip = SOUND_EXPLOSION_10;
				break;
			case 5:
				sndFX.clip = SOUND_EXPLOSION_11;
				break;
			case 6:
				sndFX.clip = SOUND_EXPLOSION_12;
				break;
			}
			break;
		case UNIT_TYPE_9:
		case UNIT_TYPE_10:
		case UNIT_TYPE_AIR_5:
		case UNIT_TYPE_BOSS_1:
		case UNIT_TYPE_BOSS_2:
			// Range(0, 9) yields 0 to 8, which maps to clips 06 to 14. This is the only pool that
			// holds clips 13 and 14.
			int hit91011161718 = Random.Range(0, 9);
			switch( hit91011161718 ){
			case 0:
				sndFX.clip = SOUND_EXPLOSION_06;
				break;
			case 1:
				sndFX.clip = SOUND_EXPLOSION_07;
				break;
			case 2:
				sndFX.clip = SOUND_EXPLOSION_08;
				break;
			case 3:
				sndFX.clip = SOUND_EXPLOSION_09;
				break;
			case 4:
				sndFX.clip = SOUND_EXPLOSION_10;
				break;
			case 5:
				sndFX.clip = SOUND_EXPLOSION_11;
				break;
			case 6:
				sndFX.clip = SOUND_EXPLOSION_12;
				break;
			case 7:
				sndFX.clip = SOUND_EXPLOSION_13;
				break;
			case 8:
				sndFX.clip = SOUND_EXPLOSION_14;
				break;
			}
			break;
		default:
			// Codes without a case, such as 18, 100, 101 and 103 to 105, schedule the object for
			// destruction here.
			Destroy(gameObject);
			break;
		}
		
		sndFX.Play();
		// This turns on the end-of-playback check in Update.
		isStartPlay = true;
	}
	
}
