/*
 * Drives one enemy unit. Init reads its stats from LevelData.unitEnemyData by UnitType, scales
 * health and reward by difficulty and per-type coefficients, and sets up the path, sprite, shadow,
 * particles and track emitters. Init needs UnitType, unitNumber, selectedPath, selectedPathRandom,
 * counterAir and randDamage to be set first. FixedUpdate advances centerFloat along the control
 * points and applies flame damage and slowdown counters. Update copies that position into the
 * transform and removes the unit once health is gone. removeUnitEnemy either rewards the kill or
 * damages the player at the path end, then notifies gameEngine and destroys the object after the
 * longest particle, sound or fade time.
 */
using UnityEngine;

public class UnitEnemy : MonoBehaviour
{
	/// <summary>
	/// Init compares these to dataManager.levelDifficultyValue by exact float equality; any other
	/// value, Hard included, leaves the score factor at 1.
	/// </summary>
	private const float DifficultyEasy = 0.4f;
	private const float DifficultyMedium = 0.7f;
	private const float DifficultyHard = 0.9f;
	
	/// <summary>
	/// Stored in typeSourceUnit as the source of the last damage; lightning, flamethrower and
	/// howitzer change the death effects and spawning.
	/// </summary>
	private const int TOWER_TYPE_BASE = 100;
	private const int TOWER_MACHINE_GUN = 101;
	private const int TOWER_ROCKET_LAUNCHER = 102;
	private const int TOWER_NITROGEN = 103;
	private const int TOWER_LIGHTNING = 104;
	private const int TOWER_FLAMETHROWER = 105;
	private const int TOWER_HOWITZER = 106;
	
	/// <summary>
	/// Type ids start at 1; Init indexes unitEnemyData and both coefficient arrays with UnitType -
	/// 1.
	/// </summary>
	private const int UNIT_TYPE_1 = 1;
	private const int UNIT_TYPE_2 = 2;
	private const int UNIT_TYPE_3 = 3;
	private const int UNIT_TYPE_4 = 4;
	private const int UNIT_TYPE_5 = 5;
	private const int UNIT_TYPE_6 = 6;
	private const int UNIT_TYPE_7 = 7;
	private const int UNIT_TYPE_8 = 8;
	private const int UNIT_TYPE_9 = 9;
	private const int UNIT_TYPE_10 = 10;
	private const int UNIT_TYPE_AIR_1 = 11;
	private const int UNIT_TYPE_AIR_2 = 12;
	private const int UNIT_TYPE_AIR_3 = 13;
	private const int UNIT_TYPE_AIR_4 = 14;
	private const int UNIT_TYPE_AIR_5 = 15;
	private const int UNIT_TYPE_BOSS_1 = 16;
	private const int UNIT_TYPE_BOSS_2 = 17;
	private const int UNIT_TYPE_BOSS_3 = 18;
	private const int UNIT_TYPE_19 = 19;
	private const int UNIT_TYPE_20 = 20;
	private const int UNIT_TYPE_21 = 21;
	private const int UNIT_TYPE_22 = 22;
	private const int UNIT_TYPE_23 = 23;
	private const int UNIT_TYPE_24 = 24;
	
	/// <summary>
	/// Ground units are placed at Z_LAYER_UNIT and air units at Z_LAYER_UNIT_AIR; a destroyed
	/// unit's wreck is moved to z 0.
	/// </summary>
	private const float Z_LAYER_MAP = 0f;
	private const float Z_LAYER_BLOOD = 0f;
	private const float Z_LAYER_UNIT = -1f;
	private const float Z_LAYER_SPARKS = -2f;
	private const float Z_LAYER_TOWER_MOUNT = -2f;
	private const float Z_LAYER_TOWER_FLAMETHROWER = -3f;
	private const float Z_LAYER_TOWER = -4f;
	private const float Z_LAYER_UNIT_SMOKE = -4f;
	private const float Z_LAYER_MAP_TREES = -5f;
	private const float Z_LAYER_UNIT_AIR_SHADOW = -6f;
	private const float Z_LAYER_UNIT_AIR = -7f;
	private const float Z_LAYER_UNIT_AIR_SMOKE = -7f;
	private const float Z_LAYER_WEAPON = -7f;
	private const float Z_LAYER_EXPLOSION = -8f;
	
	/// <summary>
	/// Indices into particleEffect, which holds child emitters in GetComponentsInChildren order, so
	/// the flame emitter must come first and black smoke second in the prefab.
	/// </summary>
	private const int PARTICLE_FLAME = 0;
	private const int PARTICLE_SMOKE_BLACK = 1;
	
	public gameEngine gEngine;
	public float width;
	public float height;
	
	private float zLayer;
	
	public bool isRemove;
	public bool isDelete;
	public float direction;
    public Vector2 centerFloat;
    public string UnitName;
    public int UnitType;
    public int unitNumber;
    public float HealthFull;
    public float HealthCurrent;
	
	public int selectedPath;
	public int selectedPathRandom;
	
	public int score;
	private int HealthDamage;
	
	/// <summary>
	/// Flame damage is applied on FixedUpdates where flameTimeCounter, after its decrement, is
	/// nonzero and below flameTime; flameTimeDamage is subtracted each such tick.
	/// </summary>
	public int flameTime;
	public int flameTimeCounter;
	public float flameTimeDamage;
	
	private int waitCounter;
	
	/// <summary>
	/// delayFactorCurrent scales MaxVelosity; delayCounter counts FixedUpdates until the factor
	/// returns to 1 and the normal sprite is restored.
	/// </summary>
	public float delayFactorCurrent;
	public int delayCounter;
	
	public Vector2 TargetCoordinateFloat;
	public float Velosity;
	public float MaxVelosity;
	
	public bool isAir;
	private int countMoneyOnDestroy;
	
	/// <summary>
	/// Index of the next control point to aim at; it is advanced past each point taken as a target.
	/// </summary>
	public int counterAir;
	public int counter;
	public float weightCoefficientOfDamage;
    
    public float ImagesMoveDuration;
    
	public int typeSourceUnit;
	
	public bool isEnable;
	public bool isIce;
	private float scalePoints;
	
	public Vector2[] controlPoints;
	public Transform myTransform;
	
	public bool isAnimated;
	public string imageName;
    
    public GameObject StreakTrackPrefab;
    public GameObject StreakTrackTankPrefab;
    public GameObject StreakTrackAirPrefab;
	
	public ParticleEmitter trackLeft;
	public ParticleEmitter trackRight;
    
    private LevelData levelData;
    public tk2dAnimatedSprite sprite;
	private tk2dSprite spriteShadow;
	/// <summary>
	/// Entries are set to null when Init destroys an emitter this unit type doesn't use, so every
	/// access checks for null or relies on the type.
	/// </summary>
	private ParticleEmitter[] particleEffect;
	
	public float randDamage;
	
	public GameObject BloodTrackPrefab;
	private GameObject BloodTrackObject;
	
	private ProgressBarHealth progressBarHealth;
	
	/// <summary>
	/// How long, in seconds, the wreck sprite stays fully visible, then how long it fades.
	/// </summary>
	public float durationSprite;
	public float durationFadeSprite;
	private float timeStampSprite;
	private float deltaSprite;
	
	/// <summary>
	/// Seconds to wait before destroying the object, raised to cover particles, the explosion sound
	/// and the wreck fade.
	/// </summary>
	private float MaxEnergyParticle;
	
	private float EPSILON = 0.0001f;
	
	public float alphaSprite = 1.0f;
    
	/// <summary>
	/// Caching here makes myTransform ready for Init and for every Update.
	/// </summary>
	void Awake()
    {
		myTransform = transform;
	}
	
    /// <summary>
    /// Restores the normal look; updateUnitCoordinate calls it when a slowdown ends.
    /// </summary>
    public void animationSprite()
    {
        if(isAnimated)
        {
			sprite.Stop();
            sprite.Play(UnitName);
        }
        else
        {
			sprite.spriteId = sprite.GetSpriteIdByName(imageName);
        }
    }

    /// <summary>
    /// Air units never switch to the "_ICE" sprite or animation and keep their normal one.
    /// </summary>
    public void animationICESprite()
    {
    	if(isAir)
    	{
    		animationSprite();
    		return;
    	}
    	
        if(isAnimated)
        {
			sprite.Stop();
            sprite.Play(UnitName + "_ICE");
        }
        else
        {
			sprite.spriteId = sprite.GetSpriteIdByName(imageName + "_ICE");
        }
    }
    
    public void Init()
    {
        // The parent must carry both gameEngine and LevelData.
        gEngine = transform.parent.GetComponent<gameEngine>();
        scalePoints = gEngine.scalePoints;
        levelData = transform.parent.GetComponent<LevelData>();
        
        
        
        progressBarHealth = GetComponentInChildren<ProgressBarHealth>();
        // The health bar stays hidden until SubHealthUnitEnemy first applies damage.
        progressBarHealth.gameObject.SetActiveRecursively(false);
		
		isRemove = false;
		isDelete = false;
		direction = 0.0f;
		score = 0;
		waitCounter = 0;
		
		flameTime = 0;
		flameTimeCounter = 0;
		flameTimeDamage = 0.0f;
		
		delayFactorCurrent = 1.0f;
		
		delayCounter = 0;
		
		TargetCoordinateFloat = new Vector2(0.0f, 0.0f);
		
		weightCoefficientOfDamage = 0.0f;
        ImagesMoveDuration = 0.0f;
		typeSourceUnit = 0;
		
		zLayer = Z_LAYER_UNIT;
		
        // UnitType 0 or above the table length throws here.
        UnitName = levelData.unitEnemyData[UnitType - 1].UnitName;
        imageName = levelData.unitEnemyData[UnitType - 1].imageName;
        
        HealthFull = levelData.unitEnemyData[UnitType - 1].HEALTH;
        HealthDamage = levelData.unitEnemyData[UnitType - 1].HEALTH_DAMAGE;
        countMoneyOnDestroy = levelData.unitEnemyData[UnitType - 1].MONEY;
        MaxVelosity = levelData.unitEnemyData[UnitType - 1].VELOSITY;
        isAir = levelData.unitEnemyData[UnitType - 1].isAir;
        isAnimated = levelData.unitEnemyData[UnitType - 1].isAnimated;
        width = levelData.unitEnemyData[UnitType - 1].width;
        height = levelData.unitEnemyData[UnitType - 1].height;
        
        // updateUnitCoordinate moves centerFloat by Velosity each FixedUpdate, so the doubled
        // table value is the number of path points per physics step.
        MaxVelosity *= 2;
        
        Velosity = MaxVelosity * delayFactorCurrent;
        
		float k0 = 1.0f;
		if(gEngine.dataManager.levelDifficultyValue == DifficultyEasy)
			k0 = 0.8f;
		if(gEngine.dataManager.levelDifficultyValue == DifficultyMedium)
			k0 = 0.9f;
		
		// Score uses the base health before difficulty scaling: HEALTH 450 on Easy gives 450 * 0.8
		// / 100 = 3.6, truncated to 3, and any result below 1 becomes 1.
		score = (int)(HealthFull * k0 / 100);
		if(score == 0)
			score = 1;
		
		// Health is the table value times the difficulty value, for example 450 * 0.4 = 180 on
		// Easy, before the per-type coefficient.
		HealthFull = HealthFull * gEngine.dataManager.levelDifficultyValue;
		HealthCurrent = HealthFull;       
        
        float k1 = levelData.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[UnitType - 1];
		// A coefficient of 0 or less means no adjustment, not zero health.
		if(k1 > EPSILON)
        {
			HealthFull *= k1;
			HealthCurrent *= k1;
        }
        
        float k2 = levelData.MONEY_UNIT_COEFFICIENT[UnitType - 1];
        // Money is truncated toward zero: 25 * 1.5 = 37.5 gives 37.
        countMoneyOnDestroy = (int)(countMoneyOnDestroy * k2);
        
        name = "_" + UnitName + " " + unitNumber.ToString();
		
		// получаем ссылку и инициализируем sprite
        sprite = GetComponentInChildren<tk2dAnimatedSprite>();
        sprite.spriteId = sprite.GetSpriteIdByName(imageName);
        animationSprite();
        
		// Collected before any child is destroyed, so the flame and smoke indices stay valid and
		// destroyed entries are nulled rather than shifted.
		particleEffect = GetComponentsInChildren<ParticleEmitter>();
        
		// Air units get a shadow sprite and lose the flame emitter; ground units lose the shadow,
		// and types 1 and 2 also lose black smoke.
		if(isAir)
		{
			zLayer = Z_LAYER_UNIT_AIR;
	        
	        // получаем ссылку и инициализируем spriteShadow
	        spriteShadow = GetComponentInChildren<tk2dSprite>();
	        spriteShadow.spriteId = spriteShadow.GetSpriteIdByName(imageName + "_shadow");
	        
			Destroy(particleEffect[PARTICLE_FLAME].gameObject);
			particleEffect[PARTICLE_FLAME] = null;
		}
		else
		{
	        // получаем ссылку и инициализируем spriteShadow
	        spriteShadow = GetComponentInChildren<tk2dSprite>();
	        
	        Destroy(spriteShadow.gameObject);
	        spriteShadow = null;
			if(UnitType == UNIT_TYPE_1 || UnitType == UNIT_TYPE_2)
			{
				Destroy(particleEffect[PARTICLE_SMOKE_BLACK].gameObject);
				particleEffect[PARTICLE_SMOKE_BLACK] = null;
			}
		}
		
        // Air types are not listed, which matters because their flame entry is null; unlisted
        // types keep the prefab's sizes.
        switch(UnitType)
        {
        case UNIT_TYPE_1:
        case UNIT_TYPE_2:
			particleEffect[PARTICLE_FLAME].minSize = 0.4f;
			particleEffect[PARTICLE_FLAME].maxSize = 0.8f;
			break;
        case UNIT_TYPE_3:
        case UNIT_TYPE_19:
			particleEffect[PARTICLE_FLAME].minSize = 0.8f;
			particleEffect[PARTICLE_FLAME].maxSize = 1.0f;
			break;
        case UNIT_TYPE_4:
        case UNIT_TYPE_5:
        case UNIT_TYPE_6:
        case UNIT_TYPE_7:
        case UNIT_TYPE_8:
        case UNIT_TYPE_20:
        case UNIT_TYPE_21:
        case UNIT_TYPE_22:
        case UNIT_TYPE_23:
        case UNIT_TYPE_24:
			particleEffect[PARTICLE_FLAME].minSize = 1.0f;
			particleEffect[PARTICLE_FLAME].maxSize = 1.2f;
			break;
        case UNIT_TYPE_9:
        case UNIT_TYPE_10:
        case UNIT_TYPE_BOSS_1:
        case UNIT_TYPE_BOSS_2:
        case UNIT_TYPE_BOSS_3:
			particleEffect[PARTICLE_FLAME].minSize = 1.2f;
			particleEffect[PARTICLE_FLAME].maxSize = 1.4f;
			break;
        }
        
        // The path must have at least counterAir + 2 points, because the starting heading points
        // from point counterAir to the next one.
        controlPoints = levelData.PathMap[selectedPath, selectedPathRandom].PointsPath;
        
		Vector2 StartV = controlPoints[counterAir + 1] - controlPoints[counterAir];
		direction = gEngine.GetAngle(StartV.x, StartV.y);
		
        // Uses the same angle-to-rotation mapping as Update, so the first frame already faces
        // along the path.
        myTransform.eulerAngles = new Vector3(0.0f, 0.0f, direction * Mathf.Rad2Deg + 180);
      
        myTransform.position = new Vector3(controlPoints[counterAir].x / scalePoints, controlPoints[counterAir].y / scalePoints, zLayer);
        centerFloat = controlPoints[counterAir];
        
        // With the target equal to the position, the first updateUnitCoordinate sees distance 0,
        // which is at most Velosity, and searches for the first real waypoint.
        TargetCoordinateFloat = centerFloat;
        
        if(randDamage != 0)
        {
        	// Spawn damage goes through the normal path, so a surviving unit shows its health bar
        	// at once.
        	SubHealthUnitEnemy(randDamage);
        }
		
		isEnable = true;
		
		
		// Types 1 and 2 get one inactive blood track that is shown later by health; other listed
		// types get a left and right emitter pair placed streakX apart.
		BloodTrackObject = null;
		GameObject tmpBloodTrack = null;
		float streakX = 0.3f;
		float streakY = 15f;
		float streakSize = 0.35f;
		float streakHeigh = 0f;
		switch(UnitType)
		{
		case UNIT_TYPE_1:
		case UNIT_TYPE_2:
			BloodTrackObject = Instantiate(BloodTrackPrefab, gameObject.transform.position, Quaternion.identity) as GameObject;
			BloodTrackObject.transform.parent = transform;
			BloodTrackObject.SetActiveRecursively(false);
	        break;
		case UNIT_TYPE_3:
		case UNIT_TYPE_19:
			tmpBloodTrack = StreakTrackPrefab;
			streakX = 0.25f;
			streakY = 50f;
			streakSize = 0.2f;
	        break;
		case UNIT_TYPE_4:
		case UNIT_TYPE_20:
			tmpBloodTrack = StreakTrackPrefab;
			streakX = 0.3f;
			streakY = 15f;
			streakSize = 0.3f;
	        break;
		case UNIT_TYPE_5:
		case UNIT_TYPE_21:
			tmpBloodTrack = StreakTrackPrefab;
			streakX = 0.35f;
			streakY = 15f;
			streakSize = 0.35f;
	        break;
		case UNIT_TYPE_6:
		case UNIT_TYPE_22:
			tmpBloodTrack = StreakTrackTankPrefab;
			streakX = 0.35f;
			streakY = 15f;
			streakSize = 0.35f;
	        break;
		case UNIT_TYPE_7:
		case UNIT_TYPE_23:
			tmpBloodTrack = StreakTrackTankPrefab;
			streakX = 0.4f;
			streakY = 15f;
			streakSize = 0.4f;
	        break;
		case UNIT_TYPE_8:
		case UNIT_TYPE_24:
			tmpBloodTrack = StreakTrackTankPrefab;
			streakX = 0.45f;
			streakY = 15f;
			streakSize = 0.4f;
	        break;
		case UNIT_TYPE_BOSS_1:
			tmpBloodTrack = StreakTrackPrefab;
			streakX = 0.6f;
			streakY = 15f;
			streakSize = 0.5f;
	        break;
		case UNIT_TYPE_BOSS_2:
			tmpBloodTrack = StreakTrackTankPrefab;
			streakX = 0.8f;
			streakY = 15f;
			streakSize = 0.55f;
	        break;
		case UNIT_TYPE_AIR_1:
			tmpBloodTrack = StreakTrackAirPrefab;
			streakX = 0.01f;
			streakY = 150f;
			streakSize = 0.4f;
			// Air trails are lifted by a quarter of the unit height, converted to world units.
			streakHeigh = height / scalePoints / 4;
			break;
		case UNIT_TYPE_AIR_2:
			tmpBloodTrack = StreakTrackAirPrefab;
			streakX = 0.25f;
			streakY = 150f;
			streakSize = 0.45f;
			streakHeigh = height / scalePoints / 4;
			break;
		case UNIT_TYPE_AIR_3:
			tmpBloodTrack = StreakTrackAirPrefab;
			streakX = 0.2f;
			streakY = 150f;
			streakSize = 0.45f;
			streakHeigh = height / scalePoints / 4;
			break;
		case UNIT_TYPE_AIR_4:
			tmpBloodTrack = StreakTrackAirPrefab;
			streakX = 0.35f;
			streakY = 150f;
			streakSize = 0.5f;
			streakHeigh = height / scalePoints / 4;
			break;
		case UNIT_TYPE_AIR_5:
			tmpBloodTrack = StreakTrackAirPrefab;
			streakX = 0.6f;
			streakY = 150f;
			streakSize = 0.5f;
			streakHeigh = height / scalePoints / 4;
			break;
		}
		
		if(tmpBloodTrack != null)
		{
	        // Both emitters are children of the unit, so they follow it and are destroyed with it.
	        GameObject BloodTrackObjectLeft = Instantiate(tmpBloodTrack, gameObject.transform.position, Quaternion.identity) as GameObject;
	        GameObject BloodTrackObjectRight = Instantiate(tmpBloodTrack, gameObject.transform.position, Quaternion.identity) as GameObject;
	        
			BloodTrackObjectLeft.transform.parent = transform;
			BloodTrackObjectRight.transform.parent = transform;
			
			// Streak Track Left
			BloodTrackObjectLeft.transform.localPosition = new Vector3(-streakX, streakHeigh, 0.0f);
			
			// Streak Track Right
			BloodTrackObjectRight.transform.localPosition = new Vector3(streakX, streakHeigh, 0.0f);
			
			trackLeft = BloodTrackObjectLeft.GetComponent<ParticleEmitter>();
			trackRight = BloodTrackObjectRight.GetComponent<ParticleEmitter>();
			trackLeft.minSize = streakSize;
			trackLeft.maxSize = streakSize;
			trackLeft.minEmission = streakY;
			trackLeft.maxEmission = streakY;
			trackRight.minSize = streakSize;
			trackRight.maxSize = streakSize;
			trackRight.minEmission = streakY;
			trackRight.maxEmission = streakY;
		}
    }

    void FixedUpdate()
    {
        // While paused or in options, neither movement nor flame damage advances.
        if(gEngine.isPause)
        {
            return;
        }
        if(gEngine.isOptions)
        {
            return;
        }
        // обновляем координаты
		if(isEnable && !isRemove)
	        updateUnitCoordinate();
    }
	
	private void Update()
	{
		// Only the visual sync and the death check run here; removal is triggered from Update, not
		// from FixedUpdate.
		if(!isRemove)
		{
	        myTransform.eulerAngles = new Vector3(0.0f, 0.0f, direction * Mathf.Rad2Deg + 180);
	        myTransform.position = new Vector3(centerFloat.x / scalePoints, centerFloat.y / scalePoints, zLayer);
	        if(isAir)
	        {
				// The shadow offset is the sprite diagonal divided by 7, for example width 30 and
				// height 40 give 50 / 7 ≈ 7.1 points, applied right and down.
				float shadowOffset = Mathf.Sqrt((width * width) + (height * height));
				shadowOffset /= 7f;
				
	            spriteShadow.transform.eulerAngles = new Vector3(0.0f, 0.0f, direction * Mathf.Rad2Deg + 180);
	            spriteShadow.transform.position = new Vector3(myTransform.position.x + (shadowOffset / scalePoints), myTransform.position.y - (shadowOffset / scalePoints), spriteShadow.transform.position.z);
	        }
			
			if(HealthCurrent <= EPSILON)
			{
				// removeUnitEnemy(true) counts this as a kill, with score, money and an explosion.
				removeUnitEnemy(true);
			}
		}
		else
		{
			// Once durationSprite seconds have passed since the wreck was set, alpha drops by 0.01
			// every frame, so the fade speed follows the frame rate; setting timeStampSprite to 0
			// keeps deltaSprite past the threshold.
			if(durationSprite != 0)
			{
				deltaSprite = Time.time - timeStampSprite;
				if(deltaSprite >= durationSprite)
				{
					if(deltaSprite >= durationSprite + durationFadeSprite)
					{
						timeStampSprite = 0.0f;
					}
					alphaSprite -= 0.01f;
					sprite.color = new Color(1.0f, 1.0f, 1.0f, alphaSprite);
				}
			}
		}
	}
	
    /// <summary>
    /// Example with flameTime 3 and flameTimeCounter 3: calls return true (counter 2), true
    /// (counter 1), then false with the flame switched off (counter 0). A counter set above
    /// flameTime delays the first tick.
    /// </summary>
    public bool flameTowerDamage()
    {
		// Returns false when the unit has no child emitters.
		if(particleEffect.Length == 0)
		{
			return false;
		}
		
		if(flameTimeCounter != 0)
		{
			flameTimeCounter--;
			
			if(flameTimeCounter == 0)
			{
				if(particleEffect[PARTICLE_FLAME] != null)
					particleEffect[PARTICLE_FLAME].emit = false;

				return false;
			}
			
			if(flameTimeCounter < flameTime)
			{
				if(particleEffect[PARTICLE_FLAME] != null)
					particleEffect[PARTICLE_FLAME].emit = true;
				return true;
			}
			
		}
		
		return false;
    }
	
    private void updateUnitCoordinate()
    {
		// Flame damage is applied before the movement checks, so it keeps ticking while the unit
		// is stopped or waiting.
		if(flameTowerDamage())
		{
			typeSourceUnit = TOWER_FLAMETHROWER;
			SubHealthUnitEnemy(flameTimeDamage);
		}
		
		// A zero Velosity returns before the delay countdown, so delayCounter does not advance and
		// the factor is not reset here.
		if(Velosity == 0)
			return;
		
		
		if(waitCounter != 0)
		{
			return;
		}
		
		
		if(delayCounter != 0)
		{
			delayCounter--;
			
			if(delayCounter == 0)
			{
				animationSprite();
				
				delayFactorCurrent = 1.0f;
			}
		}
		
		// Velosity is recomputed after the countdown, so a slowdown that ends this step is already
		// at full speed.
		Velosity = MaxVelosity * delayFactorCurrent;
		
		
		float Rast = Vector2.Distance(TargetCoordinateFloat, centerFloat);
		// When the target is within one step, the loop walks forward through control points,
		// adding each point's distance from centerFloat until the sum exceeds Velosity. Example:
		// Velosity 4 with points 3 and 7 away gives R = 3, then 10, so the second point becomes
		// the target.
		if(Velosity >= Rast)
		{
			// Past the last control point and within reach: snap to it and remove the unit with no
			// reward.
			if(counterAir >= controlPoints.Length)
			{
				if(!isRemove)
				{
					centerFloat = TargetCoordinateFloat;
					myTransform.position = new Vector3(centerFloat.x / scalePoints, centerFloat.y / scalePoints, zLayer);
					removeUnitEnemy(false);
					return;
				}
			}
			
			float R = 0.0f;
			while(counterAir < controlPoints.Length)
			{
				TargetCoordinateFloat = controlPoints[counterAir];
				counterAir++;
				R += Vector2.Distance(TargetCoordinateFloat, centerFloat);

				if(R > Velosity)
					break;
			}
		}
		
		// Above 60 percent shows nothing; otherwise smoke starts, and between 30 and 60 types 1
		// and 2 show their blood track. Exactly 60 or 30 only starts smoke, and because types 1
		// and 2 have a null smoke entry, the below-30 branch never runs for them.
		float health = (HealthCurrent / HealthFull) * 100;
		if(health <= 100 && health > 60)
		{
		}
		else
		{
			if(particleEffect[PARTICLE_SMOKE_BLACK] != null)
				particleEffect[PARTICLE_SMOKE_BLACK].emit = true;
			
			if(health < 60 && health > 30)
			{
				if(UnitType == UNIT_TYPE_1 || UnitType == UNIT_TYPE_2)
				{
					if(!BloodTrackObject.active)
					{
						BloodTrackObject.SetActiveRecursively(true);
					}
				}
			}
			else if(health < 30 && particleEffect[PARTICLE_SMOKE_BLACK] != null)
			{
				particleEffect[PARTICLE_SMOKE_BLACK].minEmission = 2;
				particleEffect[PARTICLE_SMOKE_BLACK].maxEmission = 6;
				if(UnitType == UNIT_TYPE_1 || UnitType == UNIT_TYPE_2)
				{
					if(!BloodTrackObject.active)
					{
						BloodTrackObject.SetActiveRecursively(true);
					}
				}
			}
		}
		
		float apparent = Vector2.Distance(centerFloat, TargetCoordinateFloat);
		// Steps a full Velosity toward the target and takes the heading from that step; positions
		// within EPSILON of the target keep their last direction.
		if(apparent > EPSILON)
		{
			Vector2 newDirection = TargetCoordinateFloat - centerFloat;
			newDirection.Normalize();
			Vector2 newCenter = centerFloat + newDirection * Velosity;
			
			Vector2 newDirectionResult = newCenter - centerFloat;
			direction = gEngine.GetAngle(newDirectionResult.x, newDirectionResult.y);
			
			centerFloat = newCenter;
		}
    }
  
	private void removeUnitEnemy(bool isDestroyUnitEnemy)
	{
		// isRemove makes later calls do nothing, so Update's repeated death check removes the unit
		// only once.
		if(!isRemove)
		{
			isRemove = true;
			
			// Zeroing particle energies stops newly emitted particles from living, and the
			// returned longest lifetime delays destruction so existing ones can finish.
			MaxEnergyParticle = setAutoDestructParticle();
			
			Destroy(progressBarHealth.gameObject);
			
			if(isAir)
			{
				Destroy(spriteShadow.gameObject);
			}
			
			if(isDestroyUnitEnemy)
			{
				gEngine.scores += score;
			
				Explosion.EXPLOSION_DATA tmpStruct;
				tmpStruct.position = centerFloat;
				tmpStruct.typeOfUnit = UnitType;
				tmpStruct.typeOfTower = typeSourceUnit;
				gEngine.explosion.SendMessage("setExplosionDestroy", tmpStruct, SendMessageOptions.DontRequireReceiver);
			
				// Reward money goes to gameEngine by message; the player's health is not touched
				// on a kill.
				gEngine.SendMessage("AddMoneyCount", countMoneyOnDestroy);
			
				SoundExplosion tmpRef = gameObject.GetComponentInChildren(typeof(SoundExplosion)) as SoundExplosion;
				if(tmpRef != null)
				{
			        tmpRef.isWeapon = false;
			        
			        if(gEngine.dataManager.isSound)
			        {
			        	tmpRef.playSoundExplosion(UnitType);
			        }
			        
			        if(tmpRef.sndFX != null)
			        {
						// A longer explosion clip extends the destruction delay to its length.
						if (tmpRef.sndFX.clip && MaxEnergyParticle < tmpRef.sndFX.clip.length)
						{
							MaxEnergyParticle = tmpRef.sndFX.clip.length;
						}
					}
				}
			
				
				//этот юнит создает будет создавать юниты определённого типа при разрушении
				switch (UnitType)
				{
					case UNIT_TYPE_3:
					case UNIT_TYPE_19:
					{
						if(typeSourceUnit == TOWER_HOWITZER)
							break;
						
						int Rand = Random.Range(0, 3);
						if(Rand != 0)
						{
							gEngine.createUnitOfUnit(this, UNIT_TYPE_1, Rand);
						}
						break;
					}
					case UNIT_TYPE_4:
					{
						if(typeSourceUnit == TOWER_HOWITZER)
							break;
						
						int Rand = Random.Range(0, 4);
						if(Rand != 0)
						{
							gEngine.createUnitOfUnit(this, UNIT_TYPE_1, Rand);
						}
						break;
					}
					case UNIT_TYPE_20:
					{
						if(typeSourceUnit == TOWER_HOWITZER)
							break;
						
						int Rand = Random.Range(0, 5);
						if(Rand != 0)
						{
							gEngine.createUnitOfUnit(this, UNIT_TYPE_1, Rand);
						}
						break;
					}
					case UNIT_TYPE_5:
					{
						if(typeSourceUnit == TOWER_HOWITZER)
							break;
						
						int Rand = Random.Range(0, 3);
						if(Rand != 0)
						{
							gEngine.createUnitOfUnit(this, UNIT_TYPE_1, Rand);
						}
						break;
					}
					case UNIT_TYPE_21:
					{
						if(typeSourceUnit == TOWER_HOWITZER)
							break;
						
						int Rand = Random.Range(0, 4);
						if(Rand != 0)
						{
							gEngine.createUnitOfUnit(this, UNIT_TYPE_1, Rand);
						}
						break;
					}
					case UNIT_TYPE_6:
					case UNIT_TYPE_22:
					{
						if(typeSourceUnit == TOWER_HOWITZER)
							break;
						
						int Rand = Random.Range(0, 3);
						if(Rand != 0)
						{
							gEngine.createUnitOfUnit(this, UNIT_TYPE_1, Rand);
						}
						break;
					}
				}
				
				// The unit sprite becomes a static wreck; types 1 and 2 leave blood unless
				// lightning or flame killed them, and other listed types leave a black mark scaled
				// by the given percent range.
				sprite.Stop();
				// останавливает анимацию
				switch(UnitType)
				{
				case UNIT_TYPE_1:
					switch (typeSourceUnit)
					{
						case TOWER_LIGHTNING:
						case TOWER_FLAMETHROWER:
							setBlackDestroy(40, 50);
							break;
						default:
							setBloodDestroy(80, 90);
							break;
					}
					break;
				case UNIT_TYPE_2:
					switch (typeSourceUnit)
					{
						case TOWER_LIGHTNING:
						case TOWER_FLAMETHROWER:
							setBlackDestroy(50, 60);
							break;
						default:
							setBloodDestroy(90, 100);
							break;
					}
					break;
				case UNIT_TYPE_3:
				case UNIT_TYPE_4:
				case UNIT_TYPE_5:
				case UNIT_TYPE_19:
				case UNIT_TYPE_20:
				case UNIT_TYPE_21:
					setBlackDestroy(90, 110);
					break;
				case UNIT_TYPE_6:
				case UNIT_TYPE_7:
				case UNIT_TYPE_8:
				case UNIT_TYPE_9:
				case UNIT_TYPE_22:
				case UNIT_TYPE_23:
				case UNIT_TYPE_24:
					setBlackDestroy(120, 140);
					break;
				case UNIT_TYPE_10:
				case UNIT_TYPE_BOSS_1:
				case UNIT_TYPE_BOSS_2:
				case UNIT_TYPE_BOSS_3:
					setBlackDestroy(150, 180);
					break;
				}
				// Air units leave no wreck sprite; the object itself is still destroyed after the
				// delay.
				if(isAir)
				{
					Destroy(sprite.gameObject);
					Destroy(gameObject, 0.1f + MaxEnergyParticle);
				}
			}
			else
			{
				// Reaching the end costs the player HEALTH_DAMAGE and hides the unit's sprite.
				gEngine.gameObject.SendMessage("SubHealth", HealthDamage);
				Destroy(sprite.gameObject);
			}
			
			// The unit is taken out of the engine's unit list in both cases, before the delayed
			// destroy.
			gEngine.gameObject.SendMessage("clearUnitEnemyArray", this);

			Destroy(gameObject, 0.1f + MaxEnergyParticle);
		}
	}
	
	/// <summary>
	/// Returns 0 when there are no child emitters, which leaves only the sound or wreck time to
	/// extend the delay.
	/// </summary>
	private float setAutoDestructParticle()
	{
		float MaxEnergy = 0f;
		ParticleEmitter[] particleEmitterArray = GetComponentsInChildren<ParticleEmitter>();
		if(particleEmitterArray != null)
		{
			for(int j = 0; j < particleEmitterArray.Length; j++)
			{
				if(MaxEnergy < particleEmitterArray[j].maxEnergy)
				{
					MaxEnergy = particleEmitterArray[j].maxEnergy;
				}
				particleEmitterArray[j].minEnergy = 0;
				particleEmitterArray[j].maxEnergy = 0;
			}
		}
		
		return MaxEnergy;
	}

	
	/// <summary>
	/// Random.Range(1, 4) picks black1 to black3, and a range such as (90, 110) gives a scale of
	/// 0.90 to 1.09. The display time is 8 * FPS / 60 seconds, so 8 at 60 FPS and 4 at 30. The
	/// destroy delay is raised to cover display plus fade.
	/// </summary>
	public void setBlackDestroy(int iScaleMin, int iScaleMax)
	{
		myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, 0);
		
		int i = Random.Range(1, 4);
		sprite.spriteId = sprite.GetSpriteIdByName("black" + i.ToString());

		durationSprite = 8 * (gEngine.FPS / 60f);
		durationFadeSprite = 2f;
		
		int iScale = Random.Range(iScaleMin, iScaleMax);
		
		float scale = (float)iScale / 100;
		
		sprite.transform.localScale = new Vector3(scale, scale, 1.0f);
		
		myTransform.eulerAngles = new Vector3(0.0f, 0.0f, Random.Range(0, 360));
		
		timeStampSprite = Time.time;
		if(MaxEnergyParticle < durationSprite + durationFadeSprite)
		{
			MaxEnergyParticle = durationSprite + durationFadeSprite;
		}
	}
	
	/// <summary>
	/// Same timing and scaling as setBlackDestroy, picking one of four blood sprites, 01 to 04.
	/// </summary>
	public void setBloodDestroy(int iScaleMin, int iScaleMax)
	{
		myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, 0);
		
		int i = Random.Range(1, 5);
		sprite.spriteId = sprite.GetSpriteIdByName("Soldier_destroy_blood0" + i.ToString());
		
		durationSprite = 8 * (gEngine.FPS / 60f);
		durationFadeSprite = 2f;
		
		int iScale = Random.Range(iScaleMin, iScaleMax);
		
		float scale = (float)iScale / 100;
		
		sprite.transform.localScale = new Vector3(scale, scale, 1.0f);
		
		myTransform.eulerAngles = new Vector3(0.0f, 0.0f, Random.Range(0, 360));
		
		timeStampSprite = Time.time;
		if(MaxEnergyParticle < durationSprite + durationFadeSprite)
		{
			MaxEnergyParticle = durationSprite + durationFadeSprite;
		}
	}
  
	/// <summary>
	/// Ignored once health is gone or the unit is removed. A negative damage heals up to
	/// HealthFull. The bar is only updated while health stays above EPSILON.
	/// </summary>
	public void SubHealthUnitEnemy(float damage)
	{
		if(HealthCurrent <= EPSILON)
		{
			return;
		}
		
        if (isRemove)
            return;
        
        HealthCurrent -= damage;
        if (HealthCurrent > HealthFull)
        {
			HealthCurrent = HealthFull;
        }
		if(HealthCurrent > EPSILON && progressBarHealth != null)
		{
	        progressBarHealth.progress = HealthCurrent / HealthFull;
	        // The bar is given a time two seconds ahead and then told to show its progress.
	        progressBarHealth.time = Time.time + 2.0f;
	        
	        if(!progressBarHealth.gameObject.active)
	        {
	        	progressBarHealth.gameObject.SetActiveRecursively(true);
	        }
			progressBarHealth.SendMessage("ShowProgress"); 
		}
    }
    
    /// <summary>
    /// Ends flame damage at once; the counter reaching zero also stops the flame's emission.
    /// </summary>
    public void flameTowerStop()
    {
    	flameTimeCounter = 0;
		if(particleEffect[PARTICLE_FLAME] != null)
			particleEffect[PARTICLE_FLAME].emit = false;
    }
}
