/*
 * Runs one defensive tower in the game, from its configuration to its firing. Init sets stats by
 * UnitType and scales them into a doubled point space. It also finds the child sprites, emitters
 * and line renderers, and builds the mount, the radar sweep and the range rings. Each FixedUpdate
 * tick runs upgrades, ability timers, the cooldown, target search and turning, and finally
 * TowerFire, which either deals damage directly or spawns Weapon objects registered with gEngine.
 * Update only draws: it fades the upgrade label, shows the radar, renders the tracers and bolts
 * that TowerFire queues through lightningPoints and isLightningStatus, and moves the flame
 * emitters. Positions are in points, and dividing by gEngine.scalePoints gives world units.
 */
using System;
using UnityEngine;

public class Tower : MonoBehaviour
{
    /// <summary>
    /// Number of segments used to split a full circle when drawing range rings: phase_step = 2π /
    /// 359 ≈ 0.0175 rad, so 359 steps make exactly one turn.
    /// </summary>
    private const float PHASE_COUNT_SEGMENTS = 359f;
    /// <summary>
    /// Divisor for the radar sweep speed. Update subtracts 2π / 100 ≈ 0.063 rad from phase each
    /// frame, so one full sweep takes 100 rendered frames.
    /// </summary>
    private const float PHASE_VELOSITY = 100f;
    /// <summary>
    /// Health at or below this value counts as dead in every target search and in the sound check
    /// after a shot, so units whose float health is only rounding noise above zero are skipped.
    /// </summary>
    private const float EPSILON = 0.0001f;
    private const float M_PI = (float)Math.PI;
    private const float M_PI_2 = M_PI / 2f;
    /// <summary>
    /// Values of isUpgrade. FixedUpdate turns BEGIN into PROCESS through setUpgradeTower and counts
    /// PROCESS up in setUpgradeProgressTower. Whenever the value is not FREE, FixedUpdate returns
    /// before any combat logic.
    /// </summary>
    private const int UPGRADE_STATUS_FREE = 0;
    private const int UPGRADE_STATUS_BEGIN = 1;
    private const int UPGRADE_STATUS_PROCESS = 2;
    /// <summary>
    /// Values of typeSearchTarget, which choose how searchTowerTarget picks a new unit: by smallest
    /// turn and distance, by highest predicted health, or by lowest predicted health.
    /// </summary>
    private const int TYPE_SEARCH_TARGET_DISTANCE = 1;
    private const int TYPE_SEARCH_TARGET_STRONG = 2;
    private const int TYPE_SEARCH_TARGET_WEAK = 3;
    /// <summary>
    /// Upper bound, in degrees per FixedUpdate tick, for angleVelosity while the tower turns toward
    /// a new target.
    /// </summary>
    private const float MAX_SPEED_ANGLE_STEP_TOWER_ROTATION = 5f;
    private const float STREAK_WIDTH_UNIT_DEFAULT = 10f;
    private const float TIME_WAIT_UPGRADE = 2f;
    /// <summary>
    /// Cap for DamageCountTargets, the number of extra units a lightning strike chains to. Together
    /// with the primary target that makes at most five, which matches the five-slot targets array
    /// in TowerFire.
    /// </summary>
    private const int MAX_DAMAGE_COUNT_TARGETS = 4;
    private const int TIMEOUT_GAME_FRAME = 30;
    /// <summary>
    /// Factor by which searchTowerTarget briefly widens FireRadius to find a unit the tower can
    /// turn toward without firing. For example, a doubled machine-gun FireRadius of 480 becomes 720
    /// during that search.
    /// </summary>
    private const float TOWER_SPY_RADIUS_COEFF = 1.5f;
    /// <summary>
    /// Threshold for stopFlame's count of consecutive target-less calls; once the count passes it,
    /// the flame emitters and the fire sound are switched off.
    /// </summary>
    private const int TIME_FLAME_NOT_FOUND_TARGET = 40;
    /// <summary>
    /// Number of segments in one drawn bolt. lightningDraw keeps 65 sideways offsets, one for each
    /// segment boundary, and writes 65 line positions.
    /// </summary>
    private const int MAX_LENGTH_LIGHTNING = 64;
    /// <summary>
    /// Explosion kinds passed to gEngine.explosion. Only the smoke kind is requested in this class,
    /// when eraseTower sells the tower.
    /// </summary>
    private const int TYPE_EXPLOSION_MISSILE = 1;
    private const int TYPE_EXPLOSION_UNIT_ENEMY_AIR = 2;
    private const int TYPE_EXPLOSION_UNIT_ENEMY = 3;
    private const int TYPE_EXPLOSION_TOWER = 4;
    private const int TYPE_EXPLOSION_WEAPON_GUN = 5;
    private const int TYPE_EXPLOSION_WEAPON_UNIT_TYPE_1 = 6;
    private const int TYPE_EXPLOSION_HOWITZER = 7;
    private const int TYPE_EXPLOSION_SMOKE = 8;
    /// <summary>
    /// Tower kind ids compared against UnitType. Init sets stats only for the six ids after
    /// TOWER_TYPE_BASE; any other UnitType keeps the zero values set at the top of Init.
    /// </summary>
    private const int TOWER_TYPE_BASE = 100;
    private const int TOWER_MACHINE_GUN = 101;
    private const int TOWER_ROCKET_LAUNCHER = 102;
    private const int TOWER_NITROGEN = 103;
    private const int TOWER_LIGHTNING = 104;
    private const int TOWER_FLAMETHROWER = 105;
    private const int TOWER_HOWITZER = 106;
    /// <summary>
    /// Enemy kind ids compared with UnitEnemy.UnitType. In this class only the first two are
    /// checked, to decide whether a machine-gun hit plays a blood sound.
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
    /// Share of Price refunded on sale. eraseTower sends (int)(Price * 0.7), so a 20-point tower
    /// refunds 14 and a 50-point tower refunds 35.
    /// </summary>
    private const float COEFFICIENT_SALE = 0.7f;
    /// <summary>
    /// Multiplier applied to PriceUpgrade after each upgrade, so the cost of the next stage
    /// doubles.
    /// </summary>
    private const float COEFFICIENT_PRICE_UPGRADE = 2f;
    /// <summary>
    /// Growth of the firing radii per upgrade. upgradeTower multiplies FireRadius and
    /// FireRadiusWeapon by 1.1 at each stage, e.g. 480 → 528 → 580.8.
    /// </summary>
    private const float COEFFICIENT_FIRE_RADIUS = 1.1f;
    private const float COEFFICIENT_FIRE_RADIUS_INSIDE = 1.1f;
    private const float COEFFICIENT_FIRE_RADIUS_WEAPON = 1.1f;
    /// <summary>
    /// Per-upgrade multiplier for PowerFull, PowerBurn and PowerView.
    /// </summary>
    private const float COEFFICIENT_POWER = 2f;
    /// <summary>
    /// Per-upgrade multiplier for the nitrogen tower's TimeIceFlame: 23 ticks become 46, then 92.
    /// </summary>
    private const float COEFFICIENT_TIME_ICE_FLAME = 2f;
    /// <summary>
    /// Divisor applied to frozenVelosity at each upgrade: 0.65 becomes about 0.591, then about
    /// 0.537.
    /// </summary>
    private const float COEFFICIENT_FROZEN_VELOSITY = 1.1f;
    /// <summary>
    /// Z depths for the sprites, particles and line renderers this class creates or moves, so
    /// overlapping elements keep a fixed depth order.
    /// </summary>
    private const float Z_LAYER_MAP = 0f;
    private const float Z_LAYER_BLOOD = 0f;
    private const float Z_LAYER_UNIT = -1f;
    private const float Z_LAYER_SPARKS = -2f;
    private const float Z_LAYER_TOWER_MOUNT = -2f;
    private const float Z_LAYER_TOWER = -3f;
    private const float Z_LAYER_TOWER_FLAMETHROWER_SMOKE = -4.2f;
    private const float Z_LAYER_TOWER_FLAMETHROWER = -4.5f;
    private const float Z_LAYER_LIGHTNING = -4f;
    private const float Z_LAYER_MAP_TREES = -5f;
    private const float Z_LAYER_RADAR = -6f;
    private const float Z_LAYER_UNIT_AIR_SHADOW = -6f;
    private const float Z_LAYER_UNIT_AIR = -7f;
    private const float Z_LAYER_WEAPON = -7f;
    private const float Z_LAYER_EXPLOSION = -8f;
    private const int PARTICLE_NITROGEN = 0;
    private const int PARTICLE_FLAMETHROWER = 1;
    private const int PARTICLE_SMOKE_BLACK = 2;
    private const int PARTICLE_LIGHTNING = 3;

    /// <summary>
    /// Reassigned in Init from the parent object's gameEngine component. It supplies the pause
    /// state, the enemy and weapon arrays, sounds, prefabs and the point-to-world scale.
    /// </summary>
    public gameEngine gEngine;
    /// <summary>
    /// Init instantiates mountPrefab[mountNumberPrefab] as the platform under the tower, so the
    /// index must lie within the array.
    /// </summary>
    public GameObject[] mountPrefab;
    public int mountNumberPrefab;
    public GameObject weaponPrefab;
    public GameObject spriteMount;

    /// <summary>
    /// Set at the start of every lightningDraw call and read only inside it.
    /// </summary>
    private int COUNT_NODES_POINT;
    private int COUNT_LEVEL_LIGHTNING;
    private int LENGTH_LIGHTNING;
    private int MAX_WIDTH_LIGHTNING;
    /// <summary>
    /// Degrees per tick added to angleVelosity on each rotation tick. The lightning tower leaves it
    /// at 0 and never enters the rotation path, because searchTowerTarget fires it directly.
    /// </summary>
    private float accelerationTowerRotation;
    /// <summary>
    /// Current turning speed in degrees per tick. It is reset to 0 whenever a new target starts a
    /// rotation.
    /// </summary>
    private float angleVelosity;

    /// <summary>
    /// Footprint radius in points, doubled in Init. setTowerBaseRadius draws it, and Update uses it
    /// as the inner edge of the radar sweep band.
    /// </summary>
    public float baseRadius;
    /// <summary>
    /// Target position captured on each rotation tick, so the flame can be pointed at it when the
    /// turn snaps to its final angle.
    /// </summary>
    private Vector2 vectorVelosity;
    /// <summary>
    /// isRemove is set once by eraseTower and stops combat logic. isDelete, when true, stops both
    /// Update and FixedUpdate.
    /// </summary>
    public bool isRemove;
    public bool isDelete;
    /// <summary>
    /// isRotate is true while the tower turns toward a newly chosen target. isBusy is true from the
    /// moment a target is chosen until the cooldown frees the tower. FixedUpdate starts a search
    /// only when both are false.
    /// </summary>
    public bool isRotate;
    public bool isBusy;
    /// <summary>
    /// Angle to the current target in radians, as returned by getDirectionUnitTarget.
    /// </summary>
    public float direction;
    /// <summary>
    /// Tower centre in points, the same space as UnitEnemy.centerFloat. Every range and aim
    /// calculation measures from here, and drawing divides it by scalePoints.
    /// </summary>
    public Vector2 centerFloat;
    public string UnitName;
    public int UnitType;
    public int unitNumber;
    public float FireRadius;
    public float FireRadiusInside;
    /// <summary>
    /// Cooldown in FixedUpdate ticks. TowerFire reloads FireCounter from FireInterval, and
    /// updateUnitFireCounter lowers it by one per tick.
    /// </summary>
    public int FireInterval;
    public int FireCounter;
    /// <summary>
    /// -1 until the first upgrade cycle finishes, then 0 up to MaxUpgradeValue. Sprite names use
    /// the stage number, capped at 3.
    /// </summary>
    public int UpgradeStage;
    /// <summary>
    /// Per-shot power after Init scaling. For the rocket launcher it is further divided among the
    /// CountShots rockets of a salvo.
    /// </summary>
    private float PowerFull;
    /// <summary>
    /// Damage dealt per TowerFire by the direct-hit towers. setTowerAbility raises it temporarily.
    /// </summary>
    public float PowerCurrent;
    public float PowerRadius;
    public float FireRadiusWeapon;
    public bool isShowRadius;
    public float WeaponVelosity;
    public int PowerView;
    /// <summary>
    /// Handshake between TowerFire and Update. At 0, TowerFire may write new lightningPoints; 1
    /// means a draw is pending. Update passes through 2 back to 0 after drawing, so each shot's
    /// points are drawn once, in the next frame.
    /// </summary>
    private int isLightningStatus;
    /// <summary>
    /// Endpoint pairs for tracers and bolts: entries 2k and 2k+1 are the start and end of line k.
    /// Ten slots hold the five bolts of a full lightning chain.
    /// </summary>
    private Vector2[] lightningPoints;
    private int lightningPointsCount;
    private int soundFXCounter;
    /// <summary>
    /// Countdown that runs only while no target is found. When it reaches zero, the rocket tube
    /// index and the salvo counter reset and it reloads from FireInterval.
    /// </summary>
    private int FireCounterWait;
    public int MaxUpgradeValue;
    public int isUpgrade;
    /// <summary>
    /// Burn value handed to the flamethrower's primary target through flameTimeDamage. It doubles
    /// on each upgrade.
    /// </summary>
    private float PowerBurn;
    /// <summary>
    /// Factor the nitrogen tower writes into the delayFactorCurrent of the units it hits.
    /// </summary>
    public float frozenVelosity;
    /// <summary>
    /// Number of extra ground units a lightning strike also damages. It starts at 1 for lightning,
    /// rises by one per upgrade and stops at MAX_DAMAGE_COUNT_TARGETS.
    /// </summary>
    private int DamageCountTargets;
    private int countTimerBetweenFire;
    /// <summary>
    /// Index of the launch tube for the next rocket. It cycles 0-1 before stage 2 and 0-1-2 from
    /// stage 2 on.
    /// </summary>
    public int currentPipe;
    /// <summary>
    /// Duration in ticks that flamethrower and nitrogen shots write into a unit's flame or freeze
    /// counters.
    /// </summary>
    public int TimeIceFlame;
    /// <summary>
    /// Rockets per salvo, and also the divisor that splits PowerFull between them.
    /// </summary>
    private int CountShots;
    /// <summary>
    /// In weak-target mode, marks that the current lock has already been dropped once to force a
    /// fresh search. restoreOriginalTower clears it.
    /// </summary>
    private bool isNextTarget;
    public int typeSearchTarget;
    /// <summary>
    /// Counts consecutive target-less stopFlame calls; see TIME_FLAME_NOT_FOUND_TARGET.
    /// </summary>
    private int flameCounterTarget;
    /// <summary>
    /// Goal angle in degrees. spriteAngleTower is the angle actually drawn, and rotation moves it
    /// toward this value.
    /// </summary>
    public float angleTower;
    private float angleFlame;
    public int Price;
    public int PriceUpgrade;
    public int countTimer;
    public Vector2 FireCoordinate;
    public float radiusColorR;
    public float radiusColorG;
    public float radiusColorB;
    public float radiusColorA;
    /// <summary>
    /// When true, a target outside FireRadius is kept so the tower can go on facing it.
    /// searchTowerTarget sets it true only when it finds a unit with the widened spy radius.
    /// </summary>
    private bool isRotateHideTarget;
    /// <summary>
    /// Length in ticks of the current upgrade, and the ticks elapsed so far.
    /// </summary>
    public int maxUpdateProgress;
    public int counterUpdateProgress;
    /// <summary>
    /// Transform of the tower sprite, not of this object. Update rotates it every frame; the mount
    /// and the root object are not turned by that rotation.
    /// </summary>
    public Transform myTransform;
    /// <summary>
    /// Points per world unit, copied from gEngine. Every conversion from points to world positions
    /// divides by it.
    /// </summary>
    private float scalePoints;
    private string animationName;
    private string towerMountName;
    private string towerName;
    public string weaponImageName;

    public UnitEnemy unitEnemyTarget;
    private tk2dAnimatedSprite sprite;
    /// <summary>
    /// Spark animations placed at hit points. Init fills two or five of them, depending on how many
    /// animated sprites the prefab has.
    /// </summary>
    private tk2dAnimatedSprite[] spriteSparks;
    private ParticleEmitter particleFlamethrower;
    private ParticleEmitter particleFlamethrowerSmoke;
    public float spriteAngleTower;
    /// <summary>
    /// flameThrowerPosition is the nozzle offset from the sprite in world units.
    /// flameThrowerWorldVelosity is the emitter's world velocity, of length 20, along the aim.
    /// </summary>
    private Vector2 flameThrowerPosition;
    private Vector2 flameThrowerWorldVelosity;
    public LineRenderer lineTrace1;
    public LineRenderer lineTrace2;
    public LineRenderer lineTrace3;
    public LineRenderer lineTrace4;
    public LineRenderer lineTrace5;
    public LineRenderer lineTrace6;

    /// <summary>
    /// phase is the radar sweep angle in radians, counting down from 2π. phase_step is the
    /// ring-drawing step, and phase_step_velosity is the sweep step per frame.
    /// </summary>
    public float phaseAbility;
    public float phase;
    public float phase_step;
    public float phase_step_velosity;
    public Color radarSuccess;
    public Color radarError;
    private TrailRenderer radarTrail;
    private LineRenderer radarLine;
    public LineRenderer radarLineBase;
    private LineRenderer radarLineInside;
    public bool isEnable;
    /// <summary>
    /// Shows upgrade progress as a percentage. Update fades it out once the upgrade is done.
    /// </summary>
    public tk2dTextMesh labelUpgradeStatus;
    public float labelUpgradeStatusAlpha;
    public bool isInitComplete;
    public AudioClip SOUND_TOWER_FIRE;
    private AudioSource sndFire;
    private AudioSource sndFX;
    /// <summary>
    /// Ability timers in FixedUpdate ticks. counterAbilityProgress counts down the 3000-tick
    /// recharge and counterAbility the 200-tick active period; restoreTowerAbility drives both.
    /// </summary>
    public int MaxCounterAbilityProgress;
    public int counterAbilityProgress;
    public int MaxCounterAbility;
    public int counterAbility;
    public bool isEnableAbility;
    /// <summary>
    /// Stats saved by setTowerAbility and put back by restoreTowerAbility when the active period
    /// ends.
    /// </summary>
    public int FireInterval_SAVE;
    public int TimeIceFlame_SAVE;
    public float PowerCurrent__SAVE;

    /// <summary>
    /// Six emitters on the mount: slots 0-2 show that the ability is ready, slots 3-5 that it is
    /// active.
    /// </summary>
    public ParticleEmitter[] progressCircleEffect;
    /// <summary>
    /// Distance in points from the tower centre to the flame nozzle. Init sets 70 for the
    /// flamethrower and 50 for nitrogen.
    /// </summary>
    private float H_FLAMETHROWER = 70f;

    /// <summary>
    /// Must run once, after UnitType, the prefabs and SOUND_TOWER_FIRE are set and while the object
    /// is a child of the gameEngine object. Update and FixedUpdate use the sprite, label and
    /// renderers it assigns. It resets state, picks base stats by kind and scales them, finds the
    /// sprites and emitters among the children, then builds the mount, radar sweep and rings.
    /// </summary>
    public void Init()
    {
        counterAbility = 0;
        MaxCounterAbility = 200;
        MaxCounterAbilityProgress = 3000;
        counterAbilityProgress = MaxCounterAbilityProgress;
        isEnableAbility = false;
        radarSuccess = new Color(0.627451f, 0.627451f, 0.74509805f);
        radarError = new Color(0.78431374f, 0.23529412f, 0.23529412f);
        isEnable = false;
        sndFX = null;
        // The tower must be parented to the object that holds gameEngine; otherwise this lookup
        // yields null and every later gEngine access throws.
        gEngine = transform.parent.GetComponent<gameEngine>();
        scalePoints = gEngine.scalePoints;
        isLightningStatus = 0;
        lineTrace1 = null;
        lineTrace2 = null;
        // Fetched before the switch. Tracer and bolt renderers are taken from index 1 upward, so
        // index 0 is never used as a tracer.
        LineRenderer[] components = GetComponentsInChildren<LineRenderer>();
        // The sweep starts at angle 2π and Update lowers it, so it turns in the direction of
        // decreasing angle.
        phase = 2f * M_PI;
        phase_step = 2f * M_PI / PHASE_COUNT_SEGMENTS;
        phase_step_velosity = 2f * M_PI / PHASE_VELOSITY;
        phaseAbility = phase;
        accelerationTowerRotation = 0f;
        angleVelosity = 0f;
        isShowRadius = true;
        PowerFull = 0f;
        PowerCurrent = 0f;
        PowerRadius = 0f;
        FireRadiusWeapon = 0f;
        FireRadius = 0f;
        FireInterval = 0;
        FireCounter = 0;
        FireRadiusInside = 0f;
        WeaponVelosity = 0f;
        isBusy = false;
        direction = 0f;
        isRotate = false;
        isRemove = false;
        isDelete = false;
        UnitName = string.Empty;
        unitEnemyTarget = null;
        lightningPoints = new Vector2[10];
        lightningPointsCount = 0;
        FireCounterWait = 0;
        soundFXCounter = 0;
        maxUpdateProgress = 0;
        counterUpdateProgress = 0;
        isRotateHideTarget = true;
        typeSearchTarget = TYPE_SEARCH_TARGET_DISTANCE;
        flameCounterTarget = 0;
        currentPipe = 0;
        TimeIceFlame = 0;
        CountShots = 0;
        radiusColorR = 0f;
        radiusColorG = 255f;
        radiusColorB = 0f;
        radiusColorA = 40f;
        FireCoordinate = new Vector2(0f, 0f);
        countTimer = 0;
        PriceUpgrade = 0;
        isRemove = false;
        UpgradeStage = -1;
        MaxUpgradeValue = 4;
        isUpgrade = UPGRADE_STATUS_FREE;
        isNextTarget = false;
        isBusy = false;
        isRotate = false;
        FireCounter = 0;
        // The first AudioSource becomes the looping fire sound and the second, if present, the FX
        // source. Machine-gun shots call sndFX.Play without a null check, so that tower needs two
        // sources.
        AudioSource[] audioSources = GetComponents<AudioSource>();
        if ((audioSources != null) && (audioSources.Length > 0))
        {
            sndFire = audioSources[0];
            sndFire.clip = SOUND_TOWER_FIRE;
            sndFire.Play();
            sndFire.Stop();
            sndFire.loop = true;
            if (audioSources.Length > 1)
            {
                sndFX = audioSources[1];
            }
        }
        // Base stats per kind, in points and ticks. They are scaled after the switch, so values
        // here stay in unscaled form.
        switch (UnitType)
        {
            case TOWER_MACHINE_GUN:
                if (components.Length >= 2)
                {
                    lineTrace1 = components[1];
                    lineTrace2 = components[2];
                }
                UnitName = "Minigun";
                Price = 20;
                baseRadius = 32f;
                animationName = "TOWER_MACHINE_GUN_0";
                towerMountName = "tower1_platform_upgrade";
                towerName = "tower1_upgrade";
                PowerView = 100;
                FireRadius = 240f;
                FireRadiusInside = 0f;
                FireRadiusWeapon = 0f;
                FireInterval = 5;
                PowerFull = 2.25f;
                PowerCurrent = PowerFull;
                WeaponVelosity = 0f;
                DamageCountTargets = 0;
                accelerationTowerRotation = 2f;
                frozenVelosity = 0f;
                PowerBurn = 0f;
                TimeIceFlame = 0;
                CountShots = 0;
                break;

            case TOWER_ROCKET_LAUNCHER:
                UnitName = "Rocket Launcher";
                Price = 50;
                baseRadius = 26f;
                animationName = null;
                towerMountName = "tower2_platform_upgrade";
                towerName = "tower2_upgrade";
                weaponImageName = "rocket";
                PowerView = 500;
                FireRadius = 360f;
                FireRadiusInside = 0f;
                FireRadiusWeapon = 0f;
                FireInterval = 90;
                PowerFull = 5.6f;
                PowerCurrent = PowerFull;
                WeaponVelosity = 6f;
                DamageCountTargets = 0;
                accelerationTowerRotation = 1f;
                frozenVelosity = 0f;
                PowerBurn = 0f;
                TimeIceFlame = 0;
                CountShots = 2;
                break;

            case TOWER_HOWITZER:
                UnitName = "Mortar";
                Price = 200;
                baseRadius = 45f;
                animationName = "TOWER_HOWITZER_0";
                towerMountName = "tower6_platform_upgrade";
                towerName = "tower6_upgrade";
                weaponImageName = "howitzer_weapon";
                PowerView = 3000;
                FireRadius = 360f;
                FireRadiusInside = 180f;
                FireRadiusWeapon = 50f;
                FireInterval = 135;
                PowerFull = 22.4f;
                PowerCurrent = PowerFull;
                WeaponVelosity = 25f;
                DamageCountTargets = 0;
                accelerationTowerRotation = 0.1f;
                frozenVelosity = 0f;
                PowerBurn = 0f;
                TimeIceFlame = 0;
                CountShots = 0;
                break;

            // The flamethrower needs two emitters among its children: flame first, smoke second.
            // Both start off, and TowerFire switches them on.
            case TOWER_FLAMETHROWER:
                {
                    ParticleEmitter[] emitters = GetComponentsInChildren<ParticleEmitter>();
                    particleFlamethrower = emitters[0];
                    particleFlamethrower.emit = false;
                    particleFlamethrowerSmoke = emitters[1];
                    particleFlamethrowerSmoke.emit = false;
                    UnitName = "Flamethrower";
                    Price = 120;
                    baseRadius = 34f;
                    animationName = null;
                    towerMountName = "tower5_platform_upgrade";
                    towerName = "tower5_upgrade";
                    weaponImageName = "howitzer_weapon";
                    H_FLAMETHROWER = 70f;
                    PowerView = 1000;
                    FireRadius = 190f;
                    FireRadiusInside = 0f;
                    FireRadiusWeapon = 60f;
                    FireInterval = 5;
                    PowerFull = 1.3f;
                    PowerCurrent = PowerFull;
                    WeaponVelosity = 0f;
                    DamageCountTargets = 0;
                    accelerationTowerRotation = 0.5f;
                    frozenVelosity = 0f;
                    PowerBurn = 1.4f;
                    TimeIceFlame = 450;
                    CountShots = 0;
                    break;
                }
            case TOWER_LIGHTNING:
                if (components.Length >= 4)
                {
                    lineTrace1 = components[1];
                    lineTrace2 = components[2];
                    lineTrace3 = components[3];
                    lineTrace4 = components[4];
                    lineTrace5 = components[5];
                    lineTrace6 = components[6];
                }
                UnitName = "Lightning bolt";
                Price = 60;
                baseRadius = 35f;
                animationName = null;
                towerMountName = "tower3_platform_upgrade";
                towerName = null;
                weaponImageName = "howitzer_weapon";
                PowerView = 300;
                FireRadius = 250f;
                FireRadiusInside = 0f;
                FireRadiusWeapon = 0f;
                FireInterval = 0;
                PowerFull = 5.7f;
                PowerCurrent = PowerFull;
                WeaponVelosity = 0f;
                DamageCountTargets = 1;
                accelerationTowerRotation = 0f;
                frozenVelosity = 0f;
                PowerBurn = 0f;
                TimeIceFlame = 0;
                CountShots = 0;
                break;

            case TOWER_NITROGEN:
                // Nitrogen uses one emitter and no smoke. Its PowerFull is 0, and its branch in
                // TowerFire sends no damage, so its shots only slow units.
                particleFlamethrower = GetComponentInChildren<ParticleEmitter>();
                particleFlamethrower.emit = false;
                UnitName = "Liquid Nitrogen";
                Price = 30;
                baseRadius = 32f;
                animationName = null;
                towerMountName = "tower4_platform_upgrade";
                towerName = "tower4_upgrade";
                weaponImageName = null;
                H_FLAMETHROWER = 50f;
                PowerView = 0;
                FireRadius = 190f;
                FireRadiusInside = 0f;
                FireRadiusWeapon = 60f;
                FireInterval = 10;
                PowerFull = 0f;
                PowerCurrent = PowerFull;
                WeaponVelosity = 0f;
                DamageCountTargets = 0;
                accelerationTowerRotation = 0.5f;
                frozenVelosity = 0.65f;
                PowerBurn = 0f;
                TimeIceFlame = 23;
                CountShots = 0;
                break;
        }
        // Radii and speed are doubled to match checkFireRadiusUnitTarget, which also doubles
        // distances. The machine gun's 240 becomes 480 but still reaches units up to 240 points
        // away, and baseRadius 32 becomes 64.
        FireRadius *= 2f;
        FireRadiusInside *= 2f;
        FireRadiusWeapon *= 2f;
        WeaponVelosity *= 2f;
        baseRadius *= 2f;
        // Per-shot power is the base rate times the cooldown: machine gun 2.25 × 5 = 11.25 every 5
        // ticks, rocket 5.6 × 90 = 504. Lightning has FireInterval 0, so its 5.7 is used
        // unchanged.
        if (FireInterval > 0)
        {
            PowerFull *= FireInterval;
        }
        // PowerRadius and PowerCurrent take the value before the salvo split below. For the rocket
        // launcher, PowerCurrent is 504 while PowerFull becomes 504 / 2 = 252.
        PowerRadius = PowerFull;
        PowerCurrent = PowerFull;
        PriceUpgrade = Price;
        if (CountShots > 0)
        {
            PowerFull = PowerFull / CountShots;
        }
        // The tower sprite is the last animated sprite found. With 3 or 6 sprites, the others
        // become spark animations (2 or 5). Prefabs must have 1, 3 or 6 animated sprites; other
        // counts leave sprite unassigned.
        tk2dAnimatedSprite[] spriteList = GetComponentsInChildren<tk2dAnimatedSprite>();
        if (spriteList.Length == 1)
        {
            sprite = spriteList[0];
        }
        if (spriteList.Length == 3)
        {
            sprite = spriteList[2];
            spriteSparks = new tk2dAnimatedSprite[2];
            spriteSparks[0] = spriteList[0];
            spriteSparks[1] = spriteList[1];
        }
        if (spriteList.Length == 6)
        {
            sprite = spriteList[5];
            spriteSparks = new tk2dAnimatedSprite[5];
            spriteSparks[0] = spriteList[0];
            spriteSparks[1] = spriteList[1];
            spriteSparks[2] = spriteList[2];
            spriteSparks[3] = spriteList[3];
            spriteSparks[4] = spriteList[4];
        }
        myTransform = sprite.transform;
        // Without a towerName (the lightning tower), the sprite is kept but drawn with alpha 0.
        // The click button below is still attached to it.
        if (towerName != null)
        {
            sprite.spriteId = sprite.GetSpriteIdByName(towerName + "0");
        }
        else
        {
            sprite.color = new Color(1f, 1f, 1f, 0f);
        }
        labelUpgradeStatus = gameObject.GetComponentInChildren<tk2dTextMesh>();
        labelUpgradeStatus.text = string.Empty;
        labelUpgradeStatusAlpha = 1f;
        // A click on the tower sprite is routed to the gameEngine object as the
        // selectedTowerHandler message.
        tk2dButton button = sprite.gameObject.AddComponent("tk2dButton") as tk2dButton;
        button.targetObject = gEngine.gameObject;
        button.viewCamera = Camera.main;
        button.messageNameEx = "selectedTowerHandler";
        button.buttonPressedSprite = string.Empty;
        button.buttonDownSprite = string.Empty;
        button.buttonUpSprite = string.Empty;
        button.targetScale = 1f;
        // The mount platform is a separate object parented to the tower at the mount depth, so the
        // turret's per-frame rotation does not turn it.
        spriteMount = Instantiate(mountPrefab[mountNumberPrefab], new Vector3(transform.position.x, transform.position.y, Z_LAYER_TOWER_MOUNT), Quaternion.identity) as GameObject;
        spriteMount.transform.parent = transform;
        tk2dSprite mountSprite = spriteMount.GetComponent<tk2dSprite>();
        mountSprite.spriteId = mountSprite.GetSpriteIdByName(towerMountName + "0");
        // The mount prefab must contain at least six emitters. Its last three become the ready
        // indicators (slots 0-2) and its first three the active indicators (slots 3-5).
        ParticleEmitter[] emitterList = spriteMount.GetComponentsInChildren<ParticleEmitter>();
        progressCircleEffect = new ParticleEmitter[6];
        progressCircleEffect[0] = emitterList[3];
        progressCircleEffect[1] = emitterList[4];
        progressCircleEffect[2] = emitterList[5];
        progressCircleEffect[3] = emitterList[0];
        progressCircleEffect[4] = emitterList[1];
        progressCircleEffect[5] = emitterList[2];
        // Random.Range with int arguments excludes the upper bound, so the mount gets a whole
        // angle from 0 to 360. A second draw gives the turret its own starting angle.
        spriteAngleTower = UnityEngine.Random.Range(0, 361);
        spriteMount.transform.eulerAngles = new Vector3(0f, 0f, spriteAngleTower);
        spriteAngleTower = UnityEngine.Random.Range(0, 361);
        // The sweep trail starts hidden; Update moves it and shows it when the range is displayed.
        GameObject radar = Instantiate(gEngine.RadarTowerPrefab, new Vector3(transform.position.x, transform.position.y, Z_LAYER_RADAR), Quaternion.identity) as GameObject;
        radar.transform.parent = transform;
        radarTrail = radar.GetComponent<TrailRenderer>();
        radar.active = false;
        GameObject radarLineRender = Instantiate(gEngine.RadarLineTowerPrefab, new Vector3(transform.position.x, transform.position.y, Z_LAYER_RADAR), Quaternion.identity) as GameObject;
        radarLineRender.transform.parent = transform;
        radarLine = radarLineRender.GetComponent<LineRenderer>();
        // Only the mortar gets an inner ring, since it is the only kind with a nonzero
        // FireRadiusInside.
        if (UnitType == TOWER_HOWITZER)
        {
            GameObject radarLineRenderInside = Instantiate(gEngine.RadarLineTowerPrefab, new Vector3(transform.position.x, transform.position.y, Z_LAYER_RADAR), Quaternion.identity) as GameObject;
            radarLineRenderInside.transform.parent = transform;
            radarLineInside = radarLineRenderInside.GetComponent<LineRenderer>();
        }
        GameObject radarLineRenderBase = Instantiate(gEngine.RadarLineTowerPrefab, new Vector3(transform.position.x, transform.position.y, Z_LAYER_RADAR), Quaternion.identity) as GameObject;
        radarLineRenderBase.transform.parent = transform;
        radarLineBase = radarLineRenderBase.GetComponent<LineRenderer>();
        // The rings are drawn last because they need the scaled radii and the renderers created
        // above.
        isInitComplete = true;
        setTowerRadius();
        setTowerBaseRadius();
    }

    /// <summary>
    /// Saves the current stats, then boosts them for MaxCounterAbility ticks. Rockets and mortars
    /// fire five times as often, and the machine gun and lightning deal four times the power.
    /// Nitrogen freezes four times as long, and the flamethrower burns four times as long with ten
    /// times the power. The saved values are overwritten, so it must not be called again while
    /// isEnableAbility is true.
    /// </summary>
    public void setTowerAbility()
    {
        FireInterval_SAVE = FireInterval;
        TimeIceFlame_SAVE = TimeIceFlame;
        PowerCurrent__SAVE = PowerCurrent;
        switch (UnitType)
        {
            case TOWER_ROCKET_LAUNCHER:
            case TOWER_HOWITZER:
                // Integer division: a rocket FireInterval of 90 becomes 18 and a mortar's 135
                // becomes 27. restoreTowerAbility restores the saved value.
                FireInterval /= 5;
                break;

            case TOWER_MACHINE_GUN:
            case TOWER_LIGHTNING:
                PowerCurrent *= 4f;
                break;

            case TOWER_NITROGEN:
                TimeIceFlame *= 4;
                break;

            case TOWER_FLAMETHROWER:
                TimeIceFlame *= 4;
                PowerCurrent *= 10f;
                break;
        }
        // Starts the active period and swaps the mount effects from ready (0-2) to active (3-5).
        counterAbility = MaxCounterAbility;
        progressCircleEffect[0].emit = false;
        progressCircleEffect[1].emit = false;
        progressCircleEffect[2].emit = false;
        progressCircleEffect[3].emit = true;
        progressCircleEffect[4].emit = true;
        progressCircleEffect[5].emit = true;
        isEnableAbility = true;
    }

    /// <summary>
    /// Called once per FixedUpdate tick, after the first wave, for towers upgraded at least once.
    /// While active, it counts counterAbility down; at zero it restores the saved stats, restarts
    /// the recharge and notifies gEngine. While inactive, it counts the recharge down and notifies
    /// gEngine once when it reaches zero. Both notifications use the ActivateComplete message.
    /// </summary>
    public void restoreTowerAbility()
    {
        if (isEnableAbility)
        {
            if (counterAbility == 0)
            {
                FireInterval = FireInterval_SAVE;
                TimeIceFlame = TimeIceFlame_SAVE;
                PowerCurrent = PowerCurrent__SAVE;
                isEnableAbility = false;
                counterAbilityProgress = MaxCounterAbilityProgress;
                gEngine.SendMessage("ActivateComplete", this);
                progressCircleEffect[0].emit = false;
                progressCircleEffect[1].emit = false;
                progressCircleEffect[2].emit = false;
                progressCircleEffect[3].emit = false;
                progressCircleEffect[4].emit = false;
                progressCircleEffect[5].emit = false;
            }
            else
            {
                // During the active period the active effects are switched back on every tick
                // while the counter runs down.
                counterAbility--;
                if (!progressCircleEffect[3].emit)
                {
                    progressCircleEffect[3].emit = true;
                }
                if (!progressCircleEffect[4].emit)
                {
                    progressCircleEffect[4].emit = true;
                }
                if (!progressCircleEffect[5].emit)
                {
                    progressCircleEffect[5].emit = true;
                }
            }
        }
        else
        {
            // Once the recharge is finished, the ready effects are kept on every tick until
            // setTowerAbility is called.
            if (counterAbilityProgress == 0)
            {
                if (!progressCircleEffect[0].emit)
                {
                    progressCircleEffect[0].emit = true;
                }
                if (!progressCircleEffect[1].emit)
                {
                    progressCircleEffect[1].emit = true;
                }
                if (!progressCircleEffect[2].emit)
                {
                    progressCircleEffect[2].emit = true;
                }
            }
            if (counterAbilityProgress != 0)
            {
                counterAbilityProgress--;
                // The notification fires only on the tick the counter reaches zero, not on later
                // ticks while it stays there.
                if (counterAbilityProgress == 0)
                {
                    progressCircleEffect[0].emit = true;
                    progressCircleEffect[1].emit = true;
                    progressCircleEffect[2].emit = true;
                    gEngine.SendMessage("ActivateComplete", this);
                }
            }
        }
    }

    /// <summary>
    /// Applies one colour to the range ring, the base ring and the sweep trail. The mortar's inner
    /// ring always gets its own fixed colour, whatever the argument. Each renderer is checked for
    /// null first.
    /// </summary>
    public void setTowerRadiusColor(Color color)
    {
        if (radarLine != null)
        {
            radarLine.SetColors(color, color);
        }
        if (radarLineBase != null)
        {
            radarLineBase.SetColors(color, color);
        }
        if (radarTrail != null)
        {
            radarTrail.material.color = color;
        }
        if (radarLineInside != null)
        {
            radarLineInside.SetColors(new Color(1f, 0.5f, 0.5f, 0.5f), new Color(1f, 0.5f, 0.5f, 0.5f));
        }
    }

    /// <summary>
    /// Rebuilds the range ring as a thick band and, for the mortar, the inner ring. Init calls it,
    /// and so does each upgrade, because FireRadius grows. With FireRadius 480 and scale s, the
    /// band is 120/s wide and centred at 180/s, so it covers 120/s to 240/s and its outer edge
    /// matches the 240-point reach.
    /// </summary>
    public void setTowerRadius()
    {
        float phase = 2f * M_PI;
        float radiusSize = (((FireRadius / 2f) / scalePoints)) / 2f;
        radarLine.SetWidth(radiusSize, radiusSize);
        Vector3 Position = new Vector3();
        int count = 359;
        float radius = (FireRadius / 2f) / scalePoints;
        radius = (radius - (radiusSize / 2f));
        float phase_step_value = phase_step;
        // Runs 361 times. After 359 full steps the point reaches angle 0, one step short of the
        // first vertex. The last two steps are shortened to step / 1.7, which carries the band
        // about 0.18 of a step past its first vertex, so it overlaps its start.
        for (int index = 0; index <= (count + 1); index++)
        {
            if (index == count)
            {
                phase_step_value /= 1.7f;
            }
            phase = (phase - phase_step_value);
            Position.x = (radius * Mathf.Cos(phase));
            Position.y = (radius * Mathf.Sin(phase));
            Position.z = 0f;
            // The vertex count grows with each point; the final count is 361.
            radarLine.SetVertexCount(index + 1);
            radarLine.SetPosition(index, Position);
        }
        if (radarLineInside != null)
        {
            phase = 2f * M_PI;
            radiusSize = (((FireRadiusInside / 2f) / scalePoints)) / 2f;
            radarLineInside.SetWidth(radiusSize, radiusSize);
            count = 359;
            radius = (FireRadiusInside / 2f) / scalePoints;
            radius = (radius - (radiusSize / 2f));
            // The inner ring uses 360 vertices at the unchanged step, so its last vertex lands
            // exactly on its first.
            for (int index = 0; index <= count; index++)
            {
                phase = (phase - phase_step);
                Position.x = (radius * Mathf.Cos(phase));
                Position.y = (radius * Mathf.Sin(phase));
                Position.z = 0f;
                radarLineInside.SetVertexCount(index + 1);
                radarLineInside.SetPosition(index, Position);
            }
        }
    }

    /// <summary>
    /// Draws the footprint as a thin ring, 0.5 world units wide, at baseRadius / scalePoints /
    /// 1.15. For the machine gun that is 64 / s / 1.15 ≈ 55.7 / s; the last of the 360 vertices
    /// lands on the first.
    /// </summary>
    public void setTowerBaseRadius()
    {
        float phase = 2f * M_PI;
        radarLineBase.SetWidth(0.5f, 0.5f);
        Vector3 Position = new Vector3();
        int count = 359;
        float radius = baseRadius / scalePoints;
        radius = radius / 1.15f;
        for (int index = 0; index <= count; index++)
        {
            phase = (phase - phase_step);
            Position.x = (radius * Mathf.Cos(phase));
            Position.y = (radius * Mathf.Sin(phase));
            Position.z = 0f;
            radarLineBase.SetVertexCount(index + 1);
            radarLineBase.SetPosition(index, Position);
        }
    }

    /// <summary>
    /// A target flagged isRemove is dropped here, so callers that check first never keep working
    /// with a removed unit.
    /// </summary>
    private bool checkTarget()
    {
        if (unitEnemyTarget == null)
        {
            return false;
        }
        if (unitEnemyTarget.isRemove)
        {
            unitEnemyTarget = null;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Per-frame visuals only; combat state changes in FixedUpdate. Pausing or opening options
    /// stops both audio sources but does not skip the visual work below.
    /// </summary>
    private void Update()
    {
        if (gEngine.isPause || gEngine.isOptions)
        {
            if (sndFX != null)
            {
                sndFX.Stop();
            }
            if (sndFire != null)
            {
                sndFire.Stop();
            }
        }
        if (!isDelete)
        {
            // After an upgrade the percentage label loses 0.01 alpha per frame and is cleared
            // after about 100 frames. The colour is set before the decrement, so the first fading
            // frame still uses full alpha.
            if ((isUpgrade == UPGRADE_STATUS_FREE) && (labelUpgradeStatus.text.Length != 0))
            {
                labelUpgradeStatus.color = new Color(0.92156863f, 0.8627451f, 0.56078434f, labelUpgradeStatusAlpha);
                labelUpgradeStatusAlpha -= 0.01f;
                if (labelUpgradeStatusAlpha < 0.01f)
                {
                    labelUpgradeStatus.text = string.Empty;
                }
                labelUpgradeStatus.Commit();
            }
            if (isEnable)
            {
                if (isShowRadius)
                {
                    if (isUpgrade == UPGRADE_STATUS_FREE)
                    {
                        // The sweep band spans from the footprint edge to the reach. For the
                        // machine gun it is (240 − 64) / s = 176 / s world units wide.
                        radarTrail.startWidth = ((FireRadius / 2f) - baseRadius) / scalePoints; 
                        radarTrail.endWidth = ((FireRadius / 2f) - baseRadius) / scalePoints; 
                        // One sweep step per frame; wrapping back to 2π keeps the angle positive.
                        phase -= phase_step_velosity;
                        if (phase < 0f)
                        {
                            phase = 2f * M_PI;
                        }
                        Vector3 pos;
                        pos.x = (Mathf.Cos(phase));
                        pos.y = (Mathf.Sin(phase));
                        pos.z = 0f;
                        float radius = (baseRadius / scalePoints);
                        // The band is centred half its width beyond the footprint. For the mortar
                        // it is placed at a third of the width instead.
                        if (FireRadiusInside != 0f)
                        {
                            radius += (radarTrail.startWidth/3f);
                        }
                        else
                        {
                            radius += (radarTrail.startWidth / 2f); 
                        }
                        radarTrail.transform.position = ((pos * radius) + new Vector3(myTransform.position.x, myTransform.position.y, Z_LAYER_RADAR));
                        radarTrail.gameObject.active = true;
                    }
                    radarLine.gameObject.active = true;
                    radarLineBase.gameObject.active = true;
                    if (radarLineInside != null)
                    {
                        radarLineInside.gameObject.active= true;
                    }
                }
                else if (isUpgrade == UPGRADE_STATUS_FREE)
                {
                    radarLine.gameObject.active = false;
                    // With the range hidden, the footprint ring stays visible only while
                    // gEngine.selectNumberTower is nonzero.
                    if (gEngine.selectNumberTower != 0)
                    {
                        radarLineBase.gameObject.active = true;
                    }
                    else
                    {
                        radarLineBase.gameObject.active = false;
                    }
                    radarTrail.gameObject.active = false;
                    if (radarLineInside != null)
                    {
                        radarLineInside.gameObject.active = false;
                    }
                }
            }
            switch (UnitType)
            {
                case TOWER_MACHINE_GUN:
                    // A pending tracer from TowerFire is drawn for this frame, and the status
                    // returns to 0. On the next frame without a new shot the else branch hides the
                    // lines, so each tracer shows for one frame.
                    if (isLightningStatus == 1)
                    {
                        isLightningStatus = 2;
                        if (lightningPointsCount == 2)
                        {
                            // Stage-0 tracer: lightningPoints are in points, so both ends are
                            // divided by scalePoints.
                            Vector3 start1 = new Vector3(lightningPoints[0].x / scalePoints, lightningPoints[0].y / scalePoints, Z_LAYER_SPARKS);
                            Vector3 end1 = new Vector3(lightningPoints[1].x / scalePoints, lightningPoints[1].y / scalePoints, Z_LAYER_SPARKS);
                            lineTrace1.SetPosition(0, start1);
                            lineTrace1.SetPosition(1, end1);
                            lineTrace1.gameObject.active = true;
                        }
                        // Twin-barrel tracers from stage 1 on. Pairs (0,1) and (2,3) are the
                        // muzzle-to-impact lines of the two barrels.
                        if (lightningPointsCount == 4)
                        {
                            Vector3 start1 = new Vector3(lightningPoints[0].x / scalePoints, lightningPoints[0].y / scalePoints, Z_LAYER_SPARKS);
                            Vector3 end1 = new Vector3(lightningPoints[1].x / scalePoints, lightningPoints[1].y / scalePoints, Z_LAYER_SPARKS);
                            Vector3 start2 = new Vector3(lightningPoints[2].x / scalePoints, lightningPoints[2].y / scalePoints, Z_LAYER_SPARKS);
                            Vector3 end2 = new Vector3(lightningPoints[3].x / scalePoints, lightningPoints[3].y / scalePoints, Z_LAYER_SPARKS);
                            lineTrace1.SetPosition(0, start1);
                            lineTrace1.SetPosition(1, end1);
                            lineTrace2.SetPosition(0, start2);
                            lineTrace2.SetPosition(1, end2);
                            lineTrace1.gameObject.active = true;
                            lineTrace2.gameObject.active = true;
                        }
                        isLightningStatus = 0;
                    }
                    else
                    {
                        lineTrace1.gameObject.active = false;
                        lineTrace2.gameObject.active = false;
                    }
                    break;

                case TOWER_LIGHTNING:
                    if (isLightningStatus == 1)
                    {
                        isLightningStatus = 2;
                        if (lightningPointsCount == 2)
                        {
                            // The primary bolt goes to lineTrace2 with CountLightning 2, which
                            // lets lightningDraw add one branch into lineTrace1. Chain bolts use
                            // count 1 and draw no branches, and each extra pair of points enables
                            // one more renderer.
                            lightningDraw(lightningPoints[0], lightningPoints[1], 1, 2, lineTrace2);
                            lineTrace1.gameObject.active = true;
                            lineTrace2.gameObject.active = true;
                            lineTrace3.gameObject.active = false;
                            lineTrace4.gameObject.active = false;
                            lineTrace5.gameObject.active = false;
                            lineTrace6.gameObject.active = false;
                        }
                        if (lightningPointsCount == 4)
                        {
                            lightningDraw(lightningPoints[0], lightningPoints[1], 1, 2, lineTrace2);
                            lightningDraw(lightningPoints[2], lightningPoints[3], 1, 1, lineTrace3);
                            lineTrace1.gameObject.active = true;
                            lineTrace2.gameObject.active = true;
                            lineTrace3.gameObject.active = true;
                            lineTrace4.gameObject.active = false;
                            lineTrace5.gameObject.active = false;
                            lineTrace6.gameObject.active = false;
                        }
                        if (lightningPointsCount == 6)
                        {
                            lightningDraw(lightningPoints[0], lightningPoints[1], 1, 2, lineTrace2);
                            lightningDraw(lightningPoints[2], lightningPoints[3], 1, 1, lineTrace3);
                            lightningDraw(lightningPoints[4], lightningPoints[5], 1, 1, lineTrace4);
                            lineTrace1.gameObject.active = true;
                            lineTrace2.gameObject.active = true;
                            lineTrace3.gameObject.active = true;
                            lineTrace4.gameObject.active = true;
                            lineTrace5.gameObject.active = false;
                            lineTrace6.gameObject.active = false;
                        }
                        if (lightningPointsCount == 8)
                        {
                            lightningDraw(lightningPoints[0], lightningPoints[1], 1, 2, lineTrace2);
                            lightningDraw(lightningPoints[2], lightningPoints[3], 1, 1, lineTrace3);
                            lightningDraw(lightningPoints[4], lightningPoints[5], 1, 1, lineTrace4);
                            lightningDraw(lightningPoints[6], lightningPoints[7], 1, 1, lineTrace5);
                            lineTrace1.gameObject.active = true;
                            lineTrace2.gameObject.active = true;
                            lineTrace3.gameObject.active = true;
                            lineTrace4.gameObject.active = true;
                            lineTrace5.gameObject.active = true;
                            lineTrace6.gameObject.active = false;
                        }
                        if (lightningPointsCount == 10)
                        {
                            lightningDraw(lightningPoints[0], lightningPoints[1], 1, 2, lineTrace2);
                            lightningDraw(lightningPoints[2], lightningPoints[3], 1, 1, lineTrace3);
                            lightningDraw(lightningPoints[4], lightningPoints[5], 1, 1, lineTrace4);
                            lightningDraw(lightningPoints[6], lightningPoints[7], 1, 1, lineTrace5);
                            lightningDraw(lightningPoints[8], lightningPoints[9], 1, 1, lineTrace6);
                            lineTrace1.gameObject.active = true;
                            lineTrace2.gameObject.active = true;
                            lineTrace3.gameObject.active = true;
                            lineTrace4.gameObject.active = true;
                            lineTrace5.gameObject.active = true;
                            lineTrace6.gameObject.active = true;
                        }
                        isLightningStatus = 0;
                    }
                    else if (unitEnemyTarget == null)
                    {
                        lineTrace1.gameObject.active = false;
                        lineTrace2.gameObject.active = false;
                        lineTrace3.gameObject.active = false;
                        lineTrace4.gameObject.active = false;
                        lineTrace5.gameObject.active = false;
                        lineTrace6.gameObject.active = false;
                    }
                    break;
            }
            // Applies the turret angle every frame, so angles changed in FixedUpdate show up here.
            myTransform.eulerAngles = new Vector3(0f, 0f, spriteAngleTower);
            // The flame emitters follow the turret sprite, offset by the nozzle vector and moving
            // with the velocity set by setDirectionFlame.
            if (particleFlamethrower != null)
            {
                particleFlamethrower.worldVelocity = flameThrowerWorldVelosity;
                particleFlamethrower.transform.position = new Vector3(myTransform.position.x + flameThrowerPosition.x, myTransform.position.y + flameThrowerPosition.y, Z_LAYER_TOWER_FLAMETHROWER);
            }
            if (particleFlamethrowerSmoke != null)
            {
                particleFlamethrowerSmoke.worldVelocity = flameThrowerWorldVelosity;
                particleFlamethrowerSmoke.transform.position = new Vector3(myTransform.position.x + flameThrowerPosition.x, myTransform.position.y + flameThrowerPosition.y, Z_LAYER_TOWER_FLAMETHROWER_SMOKE);
            }
        }
    }

    /// <summary>
    /// Sells the tower once; later calls do nothing because isRemove is already set. It refunds 70%
    /// of Price, shows a smoke explosion and destroys the sprites at once. The root object is
    /// destroyed after 0.1 s plus the longest flame particle lifetime, which is read before the
    /// emitters' lifetimes are set to zero.
    /// </summary>
    public void eraseTower()
    {
        if (!isRemove)
        {
            isRemove = true;
            // Stops the animation and the fire sound and collapses the tracers before removal.
            restoreOriginalTower();
            float time = 0;
            if (particleFlamethrowerSmoke != null)
            {
                time = particleFlamethrowerSmoke.maxEnergy;
                particleFlamethrowerSmoke.minEnergy = 0;
                particleFlamethrowerSmoke.maxEnergy = 0;
                particleFlamethrowerSmoke = null;
            }
            if (particleFlamethrower != null)
            {
                if (time < particleFlamethrower.maxEnergy)
                {
                    time = particleFlamethrower.maxEnergy;
                }
                particleFlamethrower.minEnergy = 0;
                particleFlamethrower.maxEnergy = 0;
                particleFlamethrower = null;
            }
            // Truncating cast: a Price of 50 refunds 35, and a Price of 45 refunds 31.
            gEngine.SendMessage("AddMoneyCount", (int)(Price * COEFFICIENT_SALE));
            gEngine.explosion.createParticleExplosion(centerFloat, 0.5f, TYPE_EXPLOSION_SMOKE, 1f);
            sprite.Stop();
            Destroy(sprite.gameObject);
            Destroy(spriteMount.gameObject);
            Destroy(gameObject, 0.1f + time);
        }
    }

    /// <summary>
    /// Fixed-rate game logic in a set order. Pause, options, disabled and deleted states skip
    /// everything, but the FX sound counter still ticks for a removed tower. Upgrades suspend
    /// combat; after that come the ability timers, tracking, the cooldown, search and rotation.
    /// </summary>
    private void FixedUpdate()
    {
        if (gEngine.isPause)
        {
            return;
        }
        if (gEngine.isOptions)
        {
            return;
        }
        if (!isEnable)
        {
            return;
        }
        if (isDelete)
        {
            return;
        }
        if (soundFXCounter != 0)
        {
            soundFXCounter--;
        }
        if (isRemove)
        {
            return;
        }
        // setUpgradeTower turns BEGIN into PROCESS, so the first progress tick runs in the same
        // call.
        if (isUpgrade == UPGRADE_STATUS_BEGIN)
        {
            setUpgradeTower();
        }
        if (isUpgrade == UPGRADE_STATUS_PROCESS)
        {
            setUpgradeProgressTower();
        }
        if (isUpgrade != UPGRADE_STATUS_FREE)
        {
            return;
        }
        // Ability timers run only after the first wave, and only once the tower has been upgraded
        // at least once.
        if ((!gEngine.isFirstWave && (UpgradeStage > 0)))
        {
            restoreTowerAbility();
        }
        // A busy tower that has finished turning keeps tracking its target. The cooldown then
        // counts down, and if that frees the tower, a search runs on this same tick.
        if (isBusy && !isRotate)
        {
            watchTowerToUnitEnemy();
        }
        updateUnitFireCounter();
        if (!isBusy && !isRotate)
        {
            searchTowerTarget();
        }
        // Turns the sprite toward the target with rising speed. The machine gun (acceleration 2)
        // steps 2, 4, 5, 5 degrees; the mortar (0.1) needs 50 ticks to reach full speed.
        if (isRotate)
        {
            if (checkTarget())
            {
                direction = getDirectionUnitTarget(unitEnemyTarget);
                angleTower = (direction * Mathf.Rad2Deg);
                vectorVelosity = unitEnemyTarget.centerFloat;
                angleVelosity = (angleVelosity + accelerationTowerRotation);
                if (angleVelosity > MAX_SPEED_ANGLE_STEP_TOWER_ROTATION)
                {
                    angleVelosity = MAX_SPEED_ANGLE_STEP_TOWER_ROTATION;
                }
                float step = angleVelosity;
                // Signed shortest turn. With angleTower 10 and spriteAngleTower 350, r is −340 and
                // becomes 20, so the turret turns forward through 0 instead of back around.
                float r = (angleTower - spriteAngleTower);
                while (r > 180f){
            r -= 360f;
        }
        while (r < -180f){
            r += 360f;
        }
                // When within one step the tower snaps to the exact angle and stops rotating. The
                // step below still runs on that tick, so the final angle ends up one step past the
                // target. Watching on the next tick reassigns it.
                if (gEngine.absf(r) < step)
                {
                    spriteAngleTower = angleTower;
                    setDirectionFlame(vectorVelosity);
                    isRotate = false;
                }
                if (r > 0f)
                {
                    spriteAngleTower = (spriteAngleTower + step);
                    // The flame direction is rotated by the same step, so it keeps pointing along
                    // the turret.
                    setDirectionFlame(step);
                }
                else
                {
                    spriteAngleTower = (spriteAngleTower - step);
                    setDirectionFlame(-step);
                }
            }
            else
            {
                // The target vanished mid-turn, so rotation stops and the next tick searches
                // again.
                isRotate = false;
            }
        }
    }

    /// <summary>
    /// isBusy is cleared only on a tick where FireCounter is already zero. A counter of 1 drops to
    /// 0 on one tick, and the tower is freed on the next.
    /// </summary>
    public void updateUnitFireCounter()
    {
        if (FireCounter != 0)
        {
            FireCounter--;
        }
        else if (isBusy)
        {
            isBusy = false;
        }
    }

    /// <summary>
    /// Starts an upgrade. It resets combat state and effects, plays the upgrade sound through
    /// gEngine's shared towerFx source and picks the duration from the current stage. Durations
    /// double: 60, 120, 240, 480 and 960 ticks for stages −1 to 3.
    /// </summary>
    public void setUpgradeTower()
    {
        if (gEngine.isPause)
        {
            return;
        }
        if (isUpgrade != UPGRADE_STATUS_BEGIN)
        {
            return;
        }
        isUpgrade = UPGRADE_STATUS_PROCESS;
        labelUpgradeStatusAlpha = 1f;
        labelUpgradeStatus.color = new Color(0.92156863f, 0.8627451f, 0.56078434f, labelUpgradeStatusAlpha);
        labelUpgradeStatus.Commit();
        // Stops the animation, tracers and sound before the target is dropped.
        restoreOriginalTower();
        unitEnemyTarget = null;
        FireCoordinate = new Vector2(0f, 0f);
        countTimer = 0;
        currentPipe = 0;
        stopFlameEx();
        if (sndFire != null)
        {
            sndFire.Stop();
        }
        gEngine.towerFx.Stop();
        gEngine.towerFx.loop = false;
        gEngine.towerFx.clip = gEngine.SOUND_UPGRADE_WAVE;
        switch (UpgradeStage)
        {
            case -1:
                maxUpdateProgress = 60;
                break;

            case 0:
                maxUpdateProgress = 120;
                break;

            case 1:
                maxUpdateProgress = 240;
                break;

            case 2:
                maxUpdateProgress = 480;
                break;

            case 3:
                maxUpdateProgress = 960;
                break;
        }
        if (gEngine.dataManager.isSound)
        {
            gEngine.towerFx.Play();
        }
        counterUpdateProgress = 0;
    }

    /// <summary>
    /// Counts one tick and shows the percentage; 30 of 60 shows 50%. On the final tick it sets the
    /// tower back to FREE, applies upgradeTower, redraws both rings at the new radii and notifies
    /// gEngine. Update then fades the 100% label.
    /// </summary>
    public void setUpgradeProgressTower()
    {
        if (isUpgrade == UPGRADE_STATUS_PROCESS)
        {
            counterUpdateProgress++;
            int perc = (int)((counterUpdateProgress / ((float)maxUpdateProgress) * 100f));
            labelUpgradeStatus.text = perc + "%";
            labelUpgradeStatus.Commit();
            // Equality is enough: the counter restarts at 0 in setUpgradeTower and grows by
            // exactly one per tick.
            if (counterUpdateProgress == maxUpdateProgress)
            {
                gEngine.towerFx.Stop();
                isUpgrade = UPGRADE_STATUS_FREE;
                upgradeTower();
                setTowerRadius();
                setTowerBaseRadius();
                gEngine.SendMessage("upgradeCompleteHandler", this);
            }
        }
    }

    /// <summary>
    /// Applies one completed upgrade. The first completion only moves the tower from −1 to stage 0,
    /// with no stat change. Each later one raises Price, doubles PriceUpgrade and grows range and
    /// power, plus chain targets, slow and freeze time by kind. At MaxUpgradeValue nothing changes.
    /// </summary>
    public void upgradeTower()
    {
        if (sndFire != null)
        {
            sndFire.Stop();
        }
        if (UpgradeStage == -1)
        {
            UpgradeStage = 0;
            return;
        }
        if (UpgradeStage == MaxUpgradeValue)
        {
            return;
        }
        // Price trace for a 20-point machine gun. Stage 0→1 gives 20 + 20 = 40. Stage 1→2 sets
        // Price to 40 and adds 40, giving 80; the next gives 160. Price therefore stays at twice
        // the previous PriceUpgrade.
        if (UpgradeStage != 0)
        {
            Price = PriceUpgrade;
        }
        Price += PriceUpgrade;
        UpgradeStage++;
        float coefficient = 1f;
        // Salvos grow while power per rocket keeps rising. Starting from 252 with 2 rockets, stage
        // 1 gives 252 × 2 × 2 / 4 = 252 per rocket over 4 rockets. Stage 2 gives 252 × 4 × 2 / 6 =
        // 336 over 6, stage 3 gives 672 and stage 4 gives 1344.
        if (UnitType == TOWER_ROCKET_LAUNCHER)
        {
            switch (UpgradeStage)
            {
                case 0:
                    CountShots = 2;
                    break;

                case 1:
                    CountShots = 4;
                    coefficient = 2f;
                    break;

                case 2:
                    CountShots = 6;
                    coefficient = 4f;
                    break;

                case 3:
                case 4:
                    CountShots = 6;
                    coefficient = 6f;
                    break;
            }
        }
        PriceUpgrade = (int)(PriceUpgrade * COEFFICIENT_PRICE_UPGRADE);
        FireRadius = (FireRadius * COEFFICIENT_FIRE_RADIUS);
        FireRadiusWeapon = (FireRadiusWeapon * COEFFICIENT_FIRE_RADIUS_WEAPON);
        if (CountShots > 0)
        {
            PowerFull = (PowerFull * coefficient);
            PowerFull = (PowerFull * COEFFICIENT_POWER);
            PowerFull = (PowerFull / CountShots);
        }
        else
        {
            // Other kinds simply double: the machine gun's 11.25 becomes 22.5, and the
            // flamethrower's burn value doubles too.
            PowerFull = (PowerFull * COEFFICIENT_POWER);
            if (PowerBurn != 0f)
            {
                PowerBurn = (PowerBurn * COEFFICIENT_POWER);
            }
        }
        PowerView = (int)(PowerView * COEFFICIENT_POWER);
        // Raised for every kind, but read only by the lightning strike in TowerFire.
        DamageCountTargets++;
        if (DamageCountTargets > MAX_DAMAGE_COUNT_TARGETS)
        {
            DamageCountTargets = MAX_DAMAGE_COUNT_TARGETS;
        }
        frozenVelosity = (frozenVelosity / COEFFICIENT_FROZEN_VELOSITY);
        if (UnitType == TOWER_NITROGEN)
        {
            TimeIceFlame = (int)(TimeIceFlame * COEFFICIENT_TIME_ICE_FLAME);
        }
        PowerRadius = PowerFull;
        PowerCurrent = PowerFull;
        // Stage 4 changes stats only and keeps the stage-3 sprites and animation.
        if (UpgradeStage > 3)
        {
            return;
        }
        switch (UnitType)
        {
            case TOWER_MACHINE_GUN:
                animationName = "TOWER_MACHINE_GUN_" + UpgradeStage;
                break;

            case TOWER_HOWITZER:
                animationName = "TOWER_HOWITZER_" + UpgradeStage;
                break;
        }
        tk2dSprite mountSprite = spriteMount.GetComponent<tk2dSprite>();
        // Sprite names are the base name plus the stage digit, so the sprite collection must hold
        // entries for stages 1 to 3 of each kind.
        mountSprite.spriteId = mountSprite.GetSpriteIdByName(towerMountName + UpgradeStage);

        sprite.spriteId = sprite.GetSpriteIdByName(towerName + UpgradeStage);
    }

    /// <summary>
    /// Keeps a turned tower facing its target. In range, the turret angle snaps straight to the
    /// target each tick. Out of range, the response depends on the kind. If no valid target
    /// remains, a new search runs at once.
    /// </summary>
    private void watchTowerToUnitEnemy()
    {
        if (checkTarget())
        {
            if (checkFireRadiusUnitTarget(unitEnemyTarget))
            {
                direction = getDirectionUnitTarget(unitEnemyTarget);
                switch (UnitType)
                {
                    case TOWER_MACHINE_GUN:
                    case TOWER_ROCKET_LAUNCHER:
                    case TOWER_HOWITZER:
                        spriteAngleTower = (direction * Mathf.Rad2Deg);
                        break;

                    case TOWER_NITROGEN:
                    case TOWER_FLAMETHROWER:
                        spriteAngleTower = (direction * Mathf.Rad2Deg);
                        setDirectionFlame(unitEnemyTarget.centerFloat);
                        break;
                }
            }
            else
            {
                // A target outside range is kept only when it was found with the widened spy
                // radius.
                if (!isRotateHideTarget)
                {
                    unitEnemyTarget = null;
                }
                switch (UnitType)
                {
                    case TOWER_HOWITZER:
                        // The mortar always drops a target that leaves its band, including one
                        // that has moved into the inner dead zone.
                        unitEnemyTarget = null;
                        break;

                    case TOWER_MACHINE_GUN:
                        restoreOriginalTower();
                        break;

                    case TOWER_ROCKET_LAUNCHER:
                        // A rocket launcher in the middle of a salvo is freed to pick a new
                        // target.
                        if (countTimer != 0)
                        {
                            isBusy = false;
                        }
                        break;
                }
            }
        }
        else if (!isRotateHideTarget)
        {
            unitEnemyTarget = null;
        }
        if (!checkTarget())
        {
            searchTowerTarget();
        }
    }

    /// <summary>
    /// Predicted health: current health minus the Power of every registered weapon already aimed at
    /// this unit. For example, 100 health with two rockets of power 60 in flight gives −20, so the
    /// searches treat the unit as already dead and skip it.
    /// </summary>
    private float getUnitEnemyHealth(UnitEnemy unitEnemyTest)
    {
        float unitEnemyTestHealthCurrent = unitEnemyTest.HealthCurrent;
        Weapon weaponTest;
        Weapon[] weaponArray = gEngine.arrayWeapon;
        for (int index = 0; index < weaponArray.Length; index++)
        {
            if (weaponArray[index] == null)
            {
                continue;
            }
            weaponTest = weaponArray[index];
            if (weaponTest.unitEnemyTarget == unitEnemyTest)
            {
                unitEnemyTestHealthCurrent -= weaponTest.Power;
            }
        }
        return unitEnemyTestHealthCurrent;
    }

    /// <summary>
    /// Chooses what to shoot. A valid current target in range with positive predicted health is
    /// kept; otherwise a new one is picked according to typeSearchTarget. If nothing is in range,
    /// non-lightning towers search again with FireRadius × 1.5 and only turn toward what they find.
    /// Depending on whether the target changed, the tower then starts turning or fires.
    /// </summary>
    public void searchTowerTarget()
    {
        UnitEnemy unitTarget = null;
        if (checkTarget() && checkFireRadiusUnitTarget(unitEnemyTarget))
        {
            float unitEnemyHealthCurrent = getUnitEnemyHealth(unitEnemyTarget);
            if (unitEnemyHealthCurrent <= EPSILON)
            {
                unitEnemyTarget = null;
            }
            unitTarget = unitEnemyTarget;
        }
        // Weak mode drops a kept target once per lock, so a weaker unit can replace it.
        // isNextTarget stops this from repeating every tick.
        if ((typeSearchTarget == TYPE_SEARCH_TARGET_WEAK) && (unitTarget != null) && !isNextTarget)
        {
            unitTarget = null;
            isNextTarget = true;
        }
        if (unitTarget == null)
        {
            switch (typeSearchTarget)
            {
                // Distance mode. Lightning takes the nearest ground unit. The rocket launcher
                // tries air units first, by smallest turn and then nearest. Every other kind then
                // falls back to ground units, by smallest turn and then nearest.
                case TYPE_SEARCH_TARGET_DISTANCE:
                    if (UnitType == TOWER_LIGHTNING)
                    {
                        unitTarget = searchTowerTargetNearest(false);
                    }
                    else
                    {
                        if (UnitType == TOWER_ROCKET_LAUNCHER)
                        {
                            unitTarget = searchTowerTargetNearestAngle(true);
                            if (unitTarget == null)
                            {
                                unitTarget = searchTowerTargetNearest(true);
                            }
                        }
                        if (unitTarget == null)
                        {
                            unitTarget = searchTowerTargetNearestAngle(false);
                        }
                        if (unitTarget == null)
                        {
                            unitTarget = searchTowerTargetNearest(false);
                        }
                    }
                    break;

                case TYPE_SEARCH_TARGET_STRONG:
                    if (UnitType == TOWER_ROCKET_LAUNCHER)
                    {
                        unitTarget = searchTowerTargetStrong(true, true);
                    }
                    if (unitTarget == null)
                    {
                        unitTarget = searchTowerTargetStrong(true, false);
                    }
                    break;

                case TYPE_SEARCH_TARGET_WEAK:
                    if (UnitType == TOWER_ROCKET_LAUNCHER)
                    {
                        unitTarget = searchTowerTargetStrong(false, true);
                    }
                    if (unitTarget == null)
                    {
                        unitTarget = searchTowerTargetStrong(false, false);
                    }
                    break;
            }
        }
        bool hideTarget = true;
        if (unitTarget == null)
        {
            isRotateHideTarget = false;
            if (UnitType != TOWER_LIGHTNING)
            {
                // FireRadius is widened only for these calls and restored right after. No return
                // lies in between, so the real radius is never left enlarged.
                float FireRadius_SAVE = FireRadius;
                FireRadius = FireRadius * TOWER_SPY_RADIUS_COEFF;
                if (UnitType == TOWER_ROCKET_LAUNCHER)
                {
                    unitTarget = searchTowerTargetNearestAngle(true);
                    if (unitTarget == null)
                    {
                        unitTarget = searchTowerTargetNearest(true);
                    }
                }
                if (unitTarget == null)
                {
                    unitTarget = searchTowerTargetNearestAngle(false);
                }
                if (unitTarget == null)
                {
                    unitTarget = searchTowerTargetNearest(false);
                }
                FireRadius = FireRadius_SAVE;
                // A unit found only by the spy search sets hideTarget to false, so the tower turns
                // toward it but does not fire.
                if (unitTarget != null)
                {
                    hideTarget = false;
                    isRotateHideTarget = true;
                }
            }
        }
        if (unitTarget == null)
        {
            unitEnemyTarget = null;
            // While nothing is found, FireCounterWait counts down. On reaching zero, the tube and
            // salvo counters reset and the wait reloads from FireInterval.
            if (FireCounterWait != 0)
            {
                FireCounterWait--;
            }
            if (FireCounterWait == 0)
            {
                currentPipe = 0;
                FireCounterWait = FireInterval;
                countTimer = 0;
            }
        }
        if (unitTarget != null)
        {
            isBusy = true;
            bool unitTargetChanged = false;
            // && binds tighter than ||, so this reads as (a current target exists with another
            // unitNumber) or (the current target is invalid). A change starts a new turn from zero
            // speed; otherwise the tower tracks and fires.
            if ((unitEnemyTarget != null) && (unitEnemyTarget.unitNumber != unitTarget.unitNumber) || (!checkTarget()))
            {
                unitTargetChanged = true;
            }
            unitEnemyTarget = unitTarget;
            switch (UnitType)
            {
                case TOWER_MACHINE_GUN:
                case TOWER_ROCKET_LAUNCHER:
                case TOWER_NITROGEN:
                case TOWER_FLAMETHROWER:
                case TOWER_HOWITZER:
                    if (unitTargetChanged)
                    {
                        if (UnitType == TOWER_MACHINE_GUN)
                        {
                            restoreOriginalTower();
                        }
                        isRotate = true;
                        direction = getDirectionUnitTarget(unitTarget);
                        angleTower = (direction * Mathf.Rad2Deg);
                        angleVelosity = 0f;
                    }
                    else
                    {
                        spriteAngleTower = (direction * Mathf.Rad2Deg);
                        direction = getDirectionUnitTarget(unitTarget);
                        setDirectionFlame(unitTarget.centerFloat);
                        if (hideTarget)
                        {
                            TowerFire();
                        }
                    }
                    break;
                // Lightning strikes without turning.
                case TOWER_LIGHTNING:
                    TowerFire();
                    break;
            }
        }
        else
        {
            if (UnitType == TOWER_MACHINE_GUN)
            {
                restoreOriginalTower();
            }
            if (UnitType == TOWER_LIGHTNING)
            {
                sndFire.Stop();
            }
            // Without a target the flame keeps burning for a grace period, which stopFlame counts.
            if (particleFlamethrower != null)
            {
                stopFlame();
                return;
            }
        }
    }

    /// <summary>
    /// Scans the air or ground array for live units in range. A unit is considered only when its
    /// counterAir / controlPoints.Length ratio beats the best ratio seen so far (or that best is
    /// exactly 1); among considered units, the closer one wins. Example: A (0.2, 100 points), B
    /// (0.5, 150), C (0.4, 50) yields A. B is considered but farther, and C is skipped because 0.4
    /// does not beat 0.5.
    /// </summary>
    public UnitEnemy searchTowerTargetNearest(bool isAir)
    {
        UnitEnemy[] unitEnemyArray;
        if (isAir)
        {
            unitEnemyArray = gEngine.arrayUnitEnemyAir;
        }
        else
        {
            unitEnemyArray = gEngine.arrayUnitEnemy;
        }
        float speedMaxLast = 0f;
        float distanceLast = 0f;
        UnitEnemy target = null;
        UnitEnemy unitEnemyTest = null;
        for (int index = 0; index < unitEnemyArray.Length; index++)
        {
            if (unitEnemyArray[index] == null)
            {
                continue;
            }
            unitEnemyTest = unitEnemyArray[index];
            // Units are also filtered by isAir, so a unit whose flag does not match the requested
            // array is ignored.
            if (unitEnemyTest.isAir != isAir)
            {
                continue;
            }
            if (unitEnemyTest.isRemove)
            {
                continue;
            }
            if (unitEnemyTest.HealthCurrent <= EPSILON)
            {
                continue;
            }
            if (checkFireRadiusUnitTarget(unitEnemyTest))
            {
                float speedMax = (unitEnemyTest.counterAir / ((float)unitEnemyTest.controlPoints.Length));
                if ((speedMaxLast == 1f) || (speedMaxLast < speedMax))
                {
                    speedMaxLast = speedMax;
                    float distance = Vector2.Distance(unitEnemyTest.centerFloat, centerFloat);
                    if (distanceLast == 0f)
                    {
                        distanceLast = distance;
                        target = unitEnemyTest;
                    }
                    if (distance < distanceLast)
                    {
                        distanceLast = distance;
                        target = unitEnemyTest;
                    }
                }
            }
        }
        return target;
    }

    /// <summary>
    /// Same scan and ratio rule as searchTowerTargetNearest, but it also skips units with
    /// non-positive predicted health. It ranks units by how far the turret must turn: the unit's
    /// angle minus spriteAngleTower, wrapped to ±180 and compared by magnitude through
    /// gEngine.absf.
    /// </summary>
    private UnitEnemy searchTowerTargetNearestAngle(bool isAir)
    {
        UnitEnemy[] unitEnemyArray;
        if (isAir)
        {
            unitEnemyArray = gEngine.arrayUnitEnemyAir;
        }
        else
        {
            unitEnemyArray = gEngine.arrayUnitEnemy;
        }
        float speedMaxLast = 0f;
        float distanceLast = 0f;
        UnitEnemy target = null;
        UnitEnemy unitEnemyTest = null;
        for (int index = 0; index < unitEnemyArray.Length; index++)
        {
            if (unitEnemyArray[index] == null)
            {
                continue;
            }
            unitEnemyTest = unitEnemyArray[index];
            if (unitEnemyTest.isAir != isAir)
            {
                continue;
            }
            if (unitEnemyTest.isRemove)
            {
                continue;
            }
            if (unitEnemyTest.HealthCurrent <= EPSILON)
            {
                continue;
            }
            if (checkFireRadiusUnitTarget(unitEnemyTest))
            {
                float health = getUnitEnemyHealth(unitEnemyTest);
                if (health <= EPSILON)
                {
                    continue;
                }
                float speedMax = (unitEnemyTest.counterAir / ((float)unitEnemyTest.controlPoints.Length));
                if ((speedMaxLast == 1f) || (speedMaxLast < speedMax))
                {
                    speedMaxLast = speedMax;
                    float directionUnit = getDirectionUnitTarget(unitEnemyTest);
                    float distance = ((directionUnit * Mathf.Rad2Deg) - spriteAngleTower);
                    while (distance > 180f){
            distance -= 360f;
        }
        while (distance < -180f){
            distance += 360f;
        }
                    if (distanceLast == 0f)
                    {
                        distanceLast = distance;
                        target = unitEnemyTest;
                    }
                    if (gEngine.absf(distance) < gEngine.absf(distanceLast))
                    {
                        distanceLast = distance;
                        target = unitEnemyTest;
                    }
                }
            }
        }
        return target;
    }

    /// <summary>
    /// Picks the unit with the highest (isStrong) or lowest predicted health among live, in-range
    /// units not already doomed by weapons in flight. Equal health is settled by the counterAir /
    /// controlPoints.Length ratio, with the same beat-the-best rule as the other searches.
    /// </summary>
    private UnitEnemy searchTowerTargetStrong(bool isStrong, bool isAir)
    {
        UnitEnemy[] unitEnemyArray;
        if (isAir)
        {
            unitEnemyArray = gEngine.arrayUnitEnemyAir;
        }
        else
        {
            unitEnemyArray = gEngine.arrayUnitEnemy;
        }
        float speedMaxLast = 0f;
        float targetLast = 0f;
        UnitEnemy target = null;
        UnitEnemy unitEnemyTest = null;
        for (int index = 0; index < unitEnemyArray.Length; index++)
        {
            if (unitEnemyArray[index] == null)
            {
                continue;
            }
            unitEnemyTest = unitEnemyArray[index];
            if (unitEnemyTest.isAir != isAir)
            {
                continue;
            }
            if (unitEnemyTest.isRemove)
            {
                continue;
            }
            if (unitEnemyTest.HealthCurrent <= EPSILON)
            {
                continue;
            }
            if (checkFireRadiusUnitTarget(unitEnemyTest))
            {
                float health = getUnitEnemyHealth(unitEnemyTest);
                if (health <= EPSILON)
                {
                    continue;
                }
                // The first candidate seeds targetLast. Every candidate has health above EPSILON,
                // so a zero targetLast only means none has been seen yet.
                if (targetLast == 0f)
                {
                    targetLast = health;
                    target = unitEnemyTest;
                }
                if (!isStrong)
                {
                    if (health <= targetLast)
                    {
                        if (health == targetLast)
                        {
                            float speedMax = (unitEnemyTest.counterAir / ((float)unitEnemyTest.controlPoints.Length));
                            if ((speedMaxLast == 1f) || (speedMaxLast < speedMax))
                            {
                                speedMaxLast = speedMax;
                                targetLast = health;
                                target = unitEnemyTest;
                            }
                        }
                        else
                        {
                            targetLast = health;
                            target = unitEnemyTest;
                        }
                    }
                }
                else if (health >= targetLast)
                {
                    if (health == targetLast)
                    {
                        float speedMax = (unitEnemyTest.counterAir / ((float)unitEnemyTest.controlPoints.Length));
                        if ((speedMaxLast == 1f) || (speedMaxLast < speedMax))
                        {
                            speedMaxLast = speedMax;
                            targetLast = health;
                            target = unitEnemyTest;
                        }
                    }
                    else
                    {
                        targetLast = health;
                        target = unitEnemyTest;
                    }
                }
            }
        }
        return target;
    }

    /// <summary>
    /// Returns the tower to its idle look. It stops the animation and shows the static sprite for
    /// the current stage (stage 3's for stage 4), collapses both tracers onto the turret position,
    /// stops the loop sound and clears the weak-mode flag. Before the first upgrade (stage −1) the
    /// sprite frame is left unchanged.
    /// </summary>
    public void restoreOriginalTower()
    {
        sprite.Stop();
        if (UpgradeStage >= 0)
        {
            if (UpgradeStage > 3)
            {
                sprite.spriteId = sprite.GetSpriteIdByName(towerName + "3");
            }
            else
            {
                sprite.spriteId = sprite.GetSpriteIdByName(towerName + UpgradeStage);
            }
        }
        if (lineTrace1 != null)
        {
            lineTrace1.SetPosition(0, myTransform.position);
            lineTrace1.SetPosition(1, myTransform.position);
        }
        if (lineTrace2 != null)
        {
            lineTrace2.SetPosition(0, myTransform.position);
            lineTrace2.SetPosition(1, myTransform.position);
        }
        if (sndFire != null)
        {
            sndFire.Stop();
        }
        soundFXCounter = 0;
        isNextTarget = false;
    }

    /// <summary>
    /// Fires one shot at unitEnemyTarget if the cooldown is zero, then reloads the cooldown from
    /// FireInterval. Depending on kind, a shot deals direct damage with tracers, spawns a rocket or
    /// shell registered with gEngine, burns or freezes with splash, or strikes with chained
    /// lightning. Afterwards, if the target died, the machine gun or lightning tower stops its loop
    /// sound.
    /// </summary>
    public void TowerFire()
    {
        if (!checkTarget())
        {
            return;
        }
        if (FireCounter != 0)
        {
            return;
        }
        UnitEnemy unitTarget = unitEnemyTarget;
        // Lightning has FireInterval 0, so it fires on every call.
        FireCounter = FireInterval;
        switch (UnitType)
        {
            case TOWER_MACHINE_GUN:
                unitTarget.typeSourceUnit = UnitType;
                // Damage is sent through the unit's SubHealthUnitEnemy message, after the tower
                // kind is recorded on the unit.
                unitTarget.SendMessage("SubHealthUnitEnemy", PowerCurrent);
                if (!sndFire.isPlaying && gEngine.dataManager.isSound)
                {
                    sndFire.Play();
                }
                if (!gEngine.dataManager.isSound)
                {
                    sndFire.Stop();
                }
                int randomSound = 0;
                if (gEngine.dataManager.isSound)
                {
                    // Range(0, 20) returns 0 to 19, so each of the three ricochet sounds has a
                    // 1-in-20 chance per shot.
                    randomSound = UnityEngine.Random.Range(0, 20);
                    if (randomSound == 1)
                    {
                        sndFX.clip = gEngine.SOUND_RICOCHET1;
                        sndFX.Play();
                    }
                    if (randomSound == 2)
                    {
                        sndFX.clip = gEngine.SOUND_RICOCHET2;
                        sndFX.Play();
                    }
                    if (randomSound == 3)
                    {
                        sndFX.clip = gEngine.SOUND_RICOCHET3;
                        sndFX.Play();
                    }
                }
                sprite.Play(animationName);
                // Blood sounds play only for the first two enemy kinds, only when no ricochet was
                // chosen this shot and only when the FX source is idle. Each of the seven is
                // equally likely.
                if ((unitTarget.UnitType == UNIT_TYPE_1) || (unitTarget.UnitType == UNIT_TYPE_2))
                {
                    if (gEngine.dataManager.isSound && (randomSound != 1) && (randomSound != 2) && (randomSound != 3) && !sndFX.isPlaying)
                    {
                        randomSound = UnityEngine.Random.Range(0, 7);
                        switch (randomSound)
                        {
                            case 0:
                                sndFX.clip = gEngine.SOUND_BLOOD_01;
                                sndFX.Play();
                                break;

                            case 1:
                                sndFX.clip = gEngine.SOUND_BLOOD_02;
                                sndFX.Play();
                                break;

                            case 2:
                                sndFX.clip = gEngine.SOUND_BLOOD_03;
                                sndFX.Play();
                                break;

                            case 3:
                                sndFX.clip = gEngine.SOUND_BLOOD_04;
                                sndFX.Play();
                                break;

                            case 4:
                                sndFX.clip = gEngine.SOUND_BLOOD_05;
                                sndFX.Play();
                                break;

                            case 5:
                                sndFX.clip = gEngine.SOUND_BLOOD_06;
                                sndFX.Play();
                                break;

                            case 6:
                                sndFX.clip = gEngine.SOUND_BLOOD_07;
                                sndFX.Play();
                                break;
                        }
                    }
                }
                // Stage 0: one tracer from the tower centre to the target, written only after the
                // previous one has been drawn, plus a spark near the target. The x jitter is −6 to
                // 6 points and the y jitter −6 to 5.
                if (UpgradeStage == 0)
                {
                    if (isLightningStatus == 0)
                    {
                        lightningPointsCount = 2;
                        lightningPoints[0] = centerFloat;
                        lightningPoints[1] = unitTarget.centerFloat;
                        isLightningStatus = 1;
                    }
                    Vector3 sparkStart = new Vector3((unitTarget.centerFloat.x + (UnityEngine.Random.Range(-6, 7))) / scalePoints, (unitTarget.centerFloat.y + (UnityEngine.Random.Range(-6, 6))) / scalePoints, Z_LAYER_SPARKS);
                    spriteSparks[0].transform.position = sparkStart;
                    spriteSparks[0].SendMessage("Stop", SendMessageOptions.DontRequireReceiver);
                    spriteSparks[0].SendMessage("Play", SendMessageOptions.DontRequireReceiver);
                }
                // Twin barrels. The muzzles sit 30 points along the aim and 20 points to either
                // side; the impacts sit 5 points short of the target, also 20 points to either
                // side. Example: a target 100 points along +x gives muzzles at centre + (30, ±20)
                // and impacts at target + (−5, ±20).
                if ((UpgradeStage == 1) || (UpgradeStage == 2) || (UpgradeStage == 3) || (UpgradeStage == 4))
                {
                    Vector2 start1;
                    Vector2 end1;
                    Vector2 start2;
                    Vector2 end2;
                    float xC = centerFloat.x;
                    float yC = centerFloat.y;
                    Vector2 tmpVec = unitTarget.centerFloat - centerFloat;
                    float vecX = tmpVec.x;
                    float vecY = tmpVec.y;
                    float coeffOffset = 30f;
                    float coeffWidthLaser = STREAK_WIDTH_UNIT_DEFAULT;
                    coeffWidthLaser *= 2f;
                    float endX1;
                    float endY1;
                    float startX2;
                    float startY2;
                    float length = Mathf.Sqrt(vecX * vecX + vecY * vecY);
                    float offsetX1 = (coeffOffset * vecX / length);
                    float offsetY1 = (coeffOffset * vecY / length);
                    float shiftX1 = (-coeffWidthLaser * vecY / length);
                    float shiftY1 = (coeffWidthLaser * vecX / length);
                    float shiftX2 = (coeffWidthLaser * vecY / length);
                    float shiftY2 = (-coeffWidthLaser * vecX / length);
                    endX1 = (xC + offsetX1 + shiftX1);
                    endY1 = (yC + offsetY1 + shiftY1);
                    startX2 = (xC + offsetX1 + shiftX2);
                    startY2 = (yC + offsetY1 + shiftY2);
                    start1 = new Vector2(endX1, endY1);
                    end1 = new Vector2(startX2, startY2);
                    float xU = unitTarget.centerFloat.x;
                    float yU = unitTarget.centerFloat.y;
                    Vector2 tmpEndVec = unitTarget.centerFloat - centerFloat;
                    float endVecX = tmpEndVec.x;
                    float endVecY = tmpEndVec.y;
                    float coeffEndOffset = 5f;
                    float coeffEndWidthLaser = STREAK_WIDTH_UNIT_DEFAULT;
                    coeffEndWidthLaser *= 2f;
                    float endEndX1;
                    float endEndY1;
                    float endStartX2;
                    float endStartY2;
                    float endLength = Mathf.Sqrt(endVecX * endVecX + endVecY * endVecY);
                    float offsetEndX1 = (-coeffEndOffset * endVecX / endLength);
                    float offsetEndY1 = (-coeffEndOffset * endVecY / endLength);
                    float shiftEndX1 = (-coeffEndWidthLaser * endVecY / endLength);
                    float shiftEndY1 = (coeffEndWidthLaser * endVecX / endLength);
                    float shiftEndX2 = (coeffEndWidthLaser * endVecY / endLength);
                    float shiftEndY2 = (-coeffEndWidthLaser * endVecX / endLength);
                    endEndX1 = (xU + offsetEndX1 + shiftEndX1);
                    endEndY1 = (yU + offsetEndY1 + shiftEndY1);
                    endStartX2 = (xU + offsetEndX1 + shiftEndX2);
                    endStartY2 = (yU + offsetEndY1 + shiftEndY2);
                    start2 = new Vector2(endEndX1, endEndY1);
                    end2 = new Vector2(endStartX2, endStartY2);
                    Vector3 sparkStart1 = new Vector3((start2.x + (UnityEngine.Random.Range(-6, 7))) / scalePoints, (start2.y + (UnityEngine.Random.Range(-6, 6))) / scalePoints, Z_LAYER_SPARKS);
                    spriteSparks[0].transform.position = sparkStart1;
                    spriteSparks[0].SendMessage("Stop", SendMessageOptions.DontRequireReceiver);
                    spriteSparks[0].SendMessage("Play", SendMessageOptions.DontRequireReceiver);
                    Vector3 sparkEnd1 = new Vector3((end2.x + (UnityEngine.Random.Range(-6, 7))) / scalePoints, (end2.y + (UnityEngine.Random.Range(-6, 6))) / scalePoints, Z_LAYER_SPARKS);
                    spriteSparks[1].transform.position = sparkEnd1;
                    spriteSparks[1].SendMessage("Stop", SendMessageOptions.DontRequireReceiver);
                    spriteSparks[1].SendMessage("Play", SendMessageOptions.DontRequireReceiver);
                    // Pairs are stored as (left muzzle, left impact) and (right muzzle, right
                    // impact) for Update to draw.
                    if (isLightningStatus == 0)
                    {
                        lightningPointsCount = 4;
                        lightningPoints[0] = start1;
                        lightningPoints[1] = start2;
                        lightningPoints[2] = end1;
                        lightningPoints[3] = end2;
                        isLightningStatus = 1;
                    }
                }
                break;

            case TOWER_ROCKET_LAUNCHER:
                // Salvo bookkeeping: countTimer holds the rockets still to fire. With CountShots
                // 2, the first rocket sets it to 1 with a short cooldown of 90 / 1.5 / 5 = 12
                // ticks. The second sets it to 0 and keeps the full 90-tick cooldown.
                if (countTimer == 0)
                {
                    countTimer = CountShots;
                }
                if (countTimer != 0)
                {
                    countTimer--;
                    if (countTimer != 0)
                    {
                        FireCounter = (int)(FireInterval / 1.5f / 5f);
                    }
                }
                // Each rocket is a new Weapon object, parented to the tower and aimed at the
                // current unit and its present position.
                GameObject rocketObject = Instantiate(weaponPrefab, new Vector3(0f, 0f, -6f), Quaternion.identity) as GameObject;
                rocketObject.transform.parent = transform;
                Weapon weaponRocket = rocketObject.GetComponent<Weapon>();
                weaponRocket.tower = GetComponent<Tower>();
                weaponRocket.unitEnemyTarget = unitEnemyTarget;
                weaponRocket.TargetCoordinateFloat = unitTarget.centerFloat;
                float pipeOffset = 24f;
                float pipeWidth = 4f;
                pipeOffset *= 2f;
                pipeWidth *= 2f;
                // From stage 2 on, rockets leave three tubes in turn: left, centre, right. All sit
                // 48 points ahead of the tower centre along the aim, and the outer two are 8
                // points to the side.
                if (UpgradeStage >= 2)
                {
                    Vector2 rocketVec = unitTarget.centerFloat - centerFloat;
                    float rocketLength = Mathf.Sqrt(rocketVec.x * rocketVec.x + rocketVec.y * rocketVec.y);
                    if (rocketLength != 0f)
                    {
                        float pipeOffsetX = (pipeOffset * rocketVec.x / rocketLength);
                        float pipeOffsetY = (pipeOffset * rocketVec.y / rocketLength);
                        Vector2 pipeCenter = new Vector2(centerFloat.x + pipeOffsetX, centerFloat.y + pipeOffsetY);
                        float rocketX = centerFloat.x;
                        float rocketY = centerFloat.y;
                        float rocketVecX = rocketVec.x;
                        float rocketVecY = rocketVec.y;
                        pipeWidth = 8f;
                        pipeOffsetX = (-pipeOffset * rocketVecX / rocketLength);
                        pipeOffsetY = (-pipeOffset * rocketVecY / rocketLength);
                        float shiftLeftX = (-pipeWidth * rocketVecY / rocketLength);
                        float shiftLeftY = (pipeWidth * rocketVecX / rocketLength);
                        float shiftRightX = (pipeWidth * rocketVecY / rocketLength);
                        float shiftRightY = (-pipeWidth * rocketVecX / rocketLength);
                        Vector2 pipeLeft = new Vector2(rocketX - pipeOffsetX + shiftLeftX, rocketY - pipeOffsetY + shiftLeftY);
                        Vector2 pipeRight = new Vector2(rocketX - pipeOffsetX + shiftRightX, rocketY - pipeOffsetY + shiftRightY);
                        switch (currentPipe)
                        {
                            case 0:
                                weaponRocket.centerFloat = pipeLeft;
                                currentPipe++;
                                break;

                            case 1:
                                weaponRocket.centerFloat = pipeCenter;
                                currentPipe++;
                                break;

                            case 2:
                                weaponRocket.centerFloat = pipeRight;
                                currentPipe = 0;
                                break;
                        }
                    }
                }
                else
                {
                    // Before stage 2, rockets alternate between two tubes 48 points ahead and 8
                    // points to either side. A zero-length aim is replaced by 1 so the divisions
                    // stay finite.
                    float launcherX = centerFloat.x;
                    float launcherY = centerFloat.y;
                    Vector2 launcherVec = unitTarget.centerFloat - centerFloat;
                    float launcherVecX = launcherVec.x;
                    float launcherVecY = launcherVec.y;
                    float launcherLength = Mathf.Sqrt(launcherVecX * launcherVecX + launcherVecY * launcherVecY);
                    if (launcherLength == 0f)
                    {
                        launcherLength = 1f;
                    }
                    float backOffsetX = (-pipeOffset * launcherVecX / launcherLength);
                    float backOffsetY = (-pipeOffset * launcherVecY / launcherLength);
                    float sideLeftX = (-pipeWidth * launcherVecY / launcherLength);
                    float sideLeftY = (pipeWidth * launcherVecX / launcherLength);
                    float sideRightX = (pipeWidth * launcherVecY / launcherLength);
                    float sideRightY = (-pipeWidth * launcherVecX / launcherLength);
                    float leftX = (launcherX - backOffsetX + sideLeftX);
                    float leftY = (launcherY - backOffsetY + sideLeftY);
                    float rightX = (launcherX - backOffsetX + sideRightX);
                    float rightY = (launcherY - backOffsetY + sideRightY);
                    switch (currentPipe)
                    {
                        case 0:
                            weaponRocket.centerFloat = new Vector2(leftX, leftY);
                            currentPipe++;
                            break;

                        case 1:
                            weaponRocket.centerFloat = new Vector2(rightX, rightY);
                            currentPipe = 0;
                            break;
                    }
                }
                // In strong and weak modes the target is dropped after every rocket, so each
                // rocket re-checks predicted health.
                if ((typeSearchTarget == TYPE_SEARCH_TARGET_WEAK) || (typeSearchTarget == TYPE_SEARCH_TARGET_STRONG))
                {
                    unitEnemyTarget = null;
                }
                // Registering the weapon with gEngine makes its Power count in getUnitEnemyHealth.
                gEngine.SendMessage("setWeaponArray", weaponRocket);
                break;

            case TOWER_HOWITZER:
                // The shell starts 40 points from the centre, toward the target. A target exactly
                // at the centre leaves the start position unchanged.
                GameObject weaponObject = Instantiate(weaponPrefab, new Vector3(0f, 0f, -6f), Quaternion.identity) as GameObject;
                weaponObject.transform.parent = transform;
                Weapon weaponMortar = weaponObject.GetComponent<Weapon>();
                weaponMortar.tower = GetComponent<Tower>();
                weaponMortar.unitEnemyTarget = unitEnemyTarget;
                weaponMortar.TargetCoordinateFloat = unitTarget.centerFloat;
                Vector2 offsetVec = unitTarget.centerFloat - centerFloat;
                float lengthV = Mathf.Sqrt(offsetVec.x * offsetVec.x + offsetVec.y * offsetVec.y);
                float offsetV = 20f;
                offsetV *= 2f;
                if (lengthV != 0f)
                {
                    float offsetXV = (offsetV * offsetVec.x / lengthV);
                    float offsetYV = (offsetV * offsetVec.y / lengthV);
                    float startX3 = (centerFloat.x + offsetXV);
                    float startY3 = (centerFloat.y + offsetYV);
                    weaponMortar.centerFloat = new Vector2(startX3, startY3);
                }
                weaponMortar.TargetCoordinateFloat = unitTarget.centerFloat;
                sprite.Play(animationName);
                gEngine.SendMessage("setWeaponArray", weaponMortar);
                break;

            case TOWER_FLAMETHROWER:
                // A slowed primary target has delayCounter cleared, animationSprite called and
                // delayFactorCurrent reset to 1 before it is set alight.
                if (unitTarget.delayCounter != 0)
                {
                    unitTarget.delayCounter = 0;
                    unitTarget.animationSprite();
                    unitTarget.delayFactorCurrent = 1f;
                }
                setDirectionFlame(unitTarget.centerFloat);
                startFlame();
                // The primary target receives TimeIceFlame (450 at stage 0) as its flame time and
                // PowerBurn as its burn damage.
                unitTarget.flameTime = TimeIceFlame;
                unitTarget.flameTimeCounter = TimeIceFlame;
                unitTarget.flameTimeDamage = PowerBurn;
                if (!sndFire.isPlaying && gEngine.dataManager.isSound)
                {
                    sndFire.Play();
                }
                if (!gEngine.dataManager.isSound)
                {
                    sndFire.Stop();
                }
                unitTarget.typeSourceUnit = UnitType;
                // A direct hit with PowerCurrent lands on top of the burn.
                unitTarget.SendMessage("SubHealthUnitEnemy", PowerCurrent);
                UnitEnemy unitEnemyTest3 = null;
                UnitEnemy[] unitEnemyArray3 = gEngine.arrayUnitEnemy;
                // Splash: ground units within FireRadiusWeapon / 2 points of the target (60 points
                // at stage 0) that are not already burning have any delay cleared and get
                // TimeIceFlame with PowerCurrent as their burn damage. The primary target was just
                // given a nonzero flame counter, so it is skipped here.
                for (int index3 = 0; index3 < unitEnemyArray3.Length; index3++)
                {
                    if (unitEnemyArray3[index3] == null)
                    {
                        continue;
                    }
                    unitEnemyTest3 = unitEnemyArray3[index3];
                    if (unitEnemyTest3.isAir)
                    {
                        continue;
                    }
                    if (unitEnemyTest3.flameTimeCounter != 0)
                    {
                        continue;
                    }
                    if (unitEnemyTest3.isRemove)
                    {
                        continue;
                    }
                    if (checkFireRadiusUnitTargetEx(unitTarget.centerFloat, unitEnemyTest3.centerFloat, FireRadiusWeapon))
                    {
                        if (unitEnemyTest3.delayCounter != 0)
                        {
                            unitEnemyTest3.delayCounter = 0;
                            unitEnemyTest3.delayFactorCurrent = 1f;
                        }
                        unitEnemyTest3.flameTime = TimeIceFlame;
                        unitEnemyTest3.flameTimeCounter = TimeIceFlame;
                        unitEnemyTest3.flameTimeDamage = PowerCurrent;
                    }
                }
                break;

            // The primary target gets frozenVelosity as its delay factor for TimeIceFlame ticks,
            // then animationICESprite and flameTowerStop are called on it.
            case TOWER_NITROGEN:
                setDirectionFlame(unitTarget.centerFloat);
                startFlame();
                unitTarget.delayFactorCurrent = frozenVelosity;
                unitTarget.delayCounter = TimeIceFlame;
                float duration = unitTarget.ImagesMoveDuration;
                duration /= unitTarget.delayFactorCurrent;
                duration = (Mathf.Floor(duration * 10f) / 10f);
                unitTarget.animationICESprite();
                unitTarget.flameTowerStop();
                if (!sndFire.isPlaying && gEngine.dataManager.isSound)
                {
                    sndFire.Play();
                }
                if (!gEngine.dataManager.isSound)
                {
                    sndFire.Stop();
                }
                // Splash freeze: nearby ground units that are not burning get the same factor and
                // duration. Burning units are skipped, and flameTowerStop is not called on the
                // others.
                UnitEnemy[] unitEnemyArray = gEngine.arrayUnitEnemy;
                UnitEnemy unitEnemyTest = null;
                for (int index = 0; index < unitEnemyArray.Length; index++)
                {
                    if (unitEnemyArray[index] == null)
                    {
                        continue;
                    }
                    unitEnemyTest = unitEnemyArray[index];
                    if (unitEnemyTest.isAir)
                    {
                        continue;
                    }
                    if (unitEnemyTest.flameTimeCounter != 0)
                    {
                        continue;
                    }
                    if (unitEnemyTest.isRemove)
                    {
                        continue;
                    }
                    if (checkFireRadiusUnitTargetEx(unitTarget.centerFloat, unitEnemyTest.centerFloat, FireRadiusWeapon))
                    {
                        unitEnemyTest.delayFactorCurrent = frozenVelosity;
                        unitEnemyTest.delayCounter = TimeIceFlame;
                        duration = unitEnemyTest.ImagesMoveDuration;
                        duration /= unitEnemyTest.delayFactorCurrent;
                        duration = (Mathf.Floor(duration * 10f) / 10f);
                        unitEnemyTest.animationICESprite();
                    }
                }
                break;

            case TOWER_LIGHTNING:
                // The strike point on the primary target is jittered by −3 to 3 points, and a
                // spark plays there with a 1-in-5 chance.
                Vector2 pointStart = new Vector2(unitTarget.centerFloat.x + (UnityEngine.Random.Range(-3, 4)), unitTarget.centerFloat.y + (UnityEngine.Random.Range(-3, 4)));
                if ((UnityEngine.Random.Range(0, 5)) == 1)
                {
                    spriteSparks[0].transform.position = new Vector3(pointStart.x / scalePoints, pointStart.y / scalePoints, Z_LAYER_SPARKS);
                    spriteSparks[0].SendMessage("Stop", SendMessageOptions.DontRequireReceiver);
                    spriteSparks[0].SendMessage("Play", SendMessageOptions.DontRequireReceiver);
                }
                unitTarget.typeSourceUnit = UnitType;
                // divider counts the chain slots still open. dividerOriginal is the number of
                // extra targets, at least 1, so the loops below cover the primary target plus that
                // many slots.
                int divider = DamageCountTargets;
                int dividerOriginal = divider;
                if (divider == 0)
                {
                    dividerOriginal = 1;
                }
                unitTarget.weightCoefficientOfDamage = 1;
                UnitEnemy unitTest = null;
                int index1 = 1;
                UnitEnemy[] targets = new UnitEnemy[5];
                for (int index = 0; index <= dividerOriginal; index++)
                {
                    targets[index] = null;
                }
                targets[0] = unitTarget;
                UnitEnemy[] unitEnemyArray1 = gEngine.arrayUnitEnemy;
                // Chaining adds up to DamageCountTargets other ground units within FireRadius / 2
                // points of the primary target. Each gets weight (FireRadius − d) / FireRadius,
                // with d the raw distance. Being in range requires 2d ≤ FireRadius, so these
                // weights lie between 0.5 and 1; the primary target has weight 1.
                for (int index = 0; index < unitEnemyArray1.Length; index++)
                {
                    if (unitEnemyArray1[index] == null)
                    {
                        continue;
                    }
                    unitTest = unitEnemyArray1[index];
                    if (divider == 0)
                    {
                        break;
                    }
                    if (unitTest == unitTarget)
                    {
                        continue;
                    }
                    if (unitTest.isRemove)
                    {
                        continue;
                    }
                    if (unitTest.isAir)
                    {
                        continue;
                    }
                    if (checkFireRadiusUnitTargetEx(unitTest.centerFloat, unitTarget.centerFloat, FireRadius))
                    {
                        targets[index1] = unitTest;
                        index1++;
                        float distance = Vector2.Distance(unitTarget.centerFloat, unitTest.centerFloat);
                        unitTest.weightCoefficientOfDamage = (FireRadius - distance) / FireRadius;
                        divider--;
                    }
                }
                // Weights are normalised to sum to 1, so PowerCurrent is shared out. Example:
                // FireRadius 500 and one extra unit at d = 100, which gets 0.8. The sum is 1.8, so
                // the primary takes 5.7 / 1.8 ≈ 3.17 and the other 5.7 × 0.8 / 1.8 ≈ 2.53.
                float sumWeightCoefficientOfDamage = 0;
                for (int index = 0; index <= dividerOriginal; index++)
                {
                    if (targets[index] == null)
                    {
                        break;
                    }
                    unitTest = targets[index];
                    sumWeightCoefficientOfDamage += unitTest.weightCoefficientOfDamage;
                }
                for (int index = 0; index <= dividerOriginal; index++)
                {
                    if (targets[index] == null)
                    {
                        break;
                    }
                    unitTest = targets[index];
                    unitTest.weightCoefficientOfDamage = unitTest.weightCoefficientOfDamage / sumWeightCoefficientOfDamage;
                }
                unitTarget.typeSourceUnit = UnitType;
                unitTarget.SendMessage("SubHealthUnitEnemy", PowerCurrent * unitTarget.weightCoefficientOfDamage);
                // divider is reused as the bolt count: 1 for the primary bolt plus one per chained
                // unit. That gives a lightningPointsCount of 2 to 10, the counts Update can draw.
                divider = 1;
                if (isLightningStatus == 0)
                {
                    lightningPoints[0] = centerFloat;
                    lightningPoints[1] = pointStart;
                }
                // Each chained unit gets a bolt from the primary target to itself at pair index*2,
                // and a 1-in-5 spark at its own slot index. Reaching index 4 needs the five spark
                // sprites of a six-sprite prefab.
                for (int index = 1; index <= dividerOriginal; index++)
                {
                    if (targets[index] == null)
                    {
                        break;
                    }
                    unitTest = targets[index];
                    if (unitTest == unitTarget)
                    {
                        continue;
                    }
                    pointStart = new Vector2(unitTest.centerFloat.x + (UnityEngine.Random.Range(-3, 4)), unitTest.centerFloat.y + (UnityEngine.Random.Range(-3, 4)));
                    Vector2 pointEnd = new Vector2(unitTarget.centerFloat.x + (UnityEngine.Random.Range(-3, 4)), unitTarget.centerFloat.y + (UnityEngine.Random.Range(-3, 4)));
                    unitTest.typeSourceUnit = UnitType;
                    unitTest.SendMessage("SubHealthUnitEnemy", PowerCurrent * unitTest.weightCoefficientOfDamage);
                    if (isLightningStatus == 0)
                    {
                        lightningPoints[index * 2] = pointEnd;
                        lightningPoints[index * 2 + 1] = pointStart;
                        divider++;
                    }
                    if ((UnityEngine.Random.Range(0, 5)) == 1)
                    {
                        spriteSparks[index].transform.position = new Vector3(pointStart.x / scalePoints, pointStart.y / scalePoints, Z_LAYER_SPARKS);
                        spriteSparks[index].SendMessage("Stop", SendMessageOptions.DontRequireReceiver);
                        spriteSparks[index].SendMessage("Play", SendMessageOptions.DontRequireReceiver);
                    }
                }
                if (isLightningStatus == 0)
                {
                    lightningPointsCount = (divider * 2);
                    isLightningStatus = 1;
                }
                if (!sndFire.isPlaying && gEngine.dataManager.isSound)
                {
                    sndFire.Play();
                }
                if (!gEngine.dataManager.isSound)
                {
                    sndFire.Stop();
                }
                break;
        }
        // Health is read right after the damage messages. If the target died, the machine gun or
        // lightning tower stops its loop sound.
        if (unitTarget.HealthCurrent <= EPSILON)
        {
            switch (UnitType)
            {
                case TOWER_MACHINE_GUN:
                case TOWER_LIGHTNING:
                    if (sndFire != null)
                    {
                        sndFire.Stop();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Aims the flame at a point. The world velocity gets length 20 along the direction, and the
    /// nozzle sits H_FLAMETHROWER points from the centre along it, in world units. Towers without
    /// an emitter are left unchanged.
    /// </summary>
    private void setDirectionFlame(Vector2 targetPosition)
    {
        if (particleFlamethrower != null)
        {
            Vector2 vector = targetPosition - centerFloat;
            vector.Normalize();
            flameThrowerWorldVelosity = new Vector3(vector.x, vector.y, 0f) * 20f;
            vector *= H_FLAMETHROWER / scalePoints;
            flameThrowerPosition = vector;
        }
    }

    /// <summary>
    /// Rotates the emitter's current velocity direction by angle degrees with the standard 2D
    /// rotation, so flame and turret turn together step by step. It reads the emitter's own
    /// worldVelocity, which Update copies from flameThrowerWorldVelosity each frame.
    /// </summary>
    private void setDirectionFlame(float angle)
    {
        if (particleFlamethrower != null)
        {
            Vector2 vectorRotate;
            float alfa = Mathf.Deg2Rad * angle;
            Vector2 tmpV = particleFlamethrower.worldVelocity;
            tmpV.Normalize();
            vectorRotate.x = tmpV.x * Mathf.Cos(alfa) - tmpV.y * Mathf.Sin(alfa);
            vectorRotate.y = tmpV.x * Mathf.Sin(alfa) + tmpV.y * Mathf.Cos(alfa);
            vectorRotate.Normalize();
            flameThrowerWorldVelosity = new Vector3(vectorRotate.x, vectorRotate.y, 0f) * 20f;
            vectorRotate *= H_FLAMETHROWER / scalePoints;
            flameThrowerPosition = vectorRotate;
        }
    }

    /// <summary>
    /// Sets only the nozzle offset toward a point and leaves the velocity as it is.
    /// </summary>
    private void setPositionFlame(Vector2 targetPosition)
    {
        Vector2 vector = targetPosition - centerFloat;
        vector.Normalize();
        vector *= H_FLAMETHROWER / scalePoints;
        flameThrowerPosition = vector;
    }

    /// <summary>
    /// Switches on the flame and, for the flamethrower, the smoke.
    /// </summary>
    private void startFlame()
    {
        if (particleFlamethrower != null)
        {
            particleFlamethrower.emit = true;
            if (particleFlamethrowerSmoke != null)
            {
                particleFlamethrowerSmoke.emit = true;
            }
        }
    }

    /// <summary>
    /// Called on each search that finds nothing. The first 41 calls only count; the 42nd switches
    /// the emitters and the fire sound off and resets the counter.
    /// </summary>
    private void stopFlame()
    {
        if (particleFlamethrower != null)
        {
            if (flameCounterTarget > TIME_FLAME_NOT_FOUND_TARGET)
            {
                flameCounterTarget = 0;
                particleFlamethrower.emit = false;
                if (particleFlamethrowerSmoke != null)
                {
                    particleFlamethrowerSmoke.emit = false;
                }
                if (sndFire != null)
                {
                    sndFire.Stop();
                }
            }
            else
            {
                flameCounterTarget++;
            }
        }
    }

    /// <summary>
    /// Immediate shutdown with no grace period; setUpgradeTower uses it when an upgrade starts.
    /// </summary>
    private void stopFlameEx()
    {
        if (particleFlamethrower != null)
        {
            flameCounterTarget = 0;
            particleFlamethrower.emit = false;
            if (particleFlamethrowerSmoke != null)
            {
                particleFlamethrowerSmoke.emit = false;
            }
            if (sndFire != null)
            {
                sndFire.Stop();
            }
        }
    }

    /// <summary>
    /// Angle to the target in radians, shifted by π to match the sprite's orientation. Multiplying
    /// by Mathf.Rad2Deg elsewhere converts it to degrees.
    /// </summary>
    private float getDirectionUnitTarget(UnitEnemy unitTarget)
    {
        Vector2 vector = unitTarget.centerFloat - centerFloat;
        return gEngine.GetAngle(vector.x, vector.y) + M_PI;
    }

    /// <summary>
    /// True when the unit lies in the ring between FireRadiusInside and FireRadius, with twice the
    /// distance compared against both. For the mortar (720 and 360 after doubling), that accepts
    /// distances above 180 and up to 360 points.
    /// </summary>
    private bool checkFireRadiusUnitTarget(UnitEnemy unitTarget)
    {
        float subVectorX = unitTarget.centerFloat.x - centerFloat.x;
        float subVectorY = unitTarget.centerFloat.y - centerFloat.y;
        float distance = Mathf.Sqrt(subVectorX * subVectorX + subVectorY * subVectorY);
        distance *= 2f;
        if ((FireRadius >= distance) && (FireRadiusInside < distance))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The same doubled-distance test between two arbitrary points, with only an outer radius; used
    /// for splash and chaining.
    /// </summary>
    private bool checkFireRadiusUnitTargetEx(Vector2 Target1, Vector2 Target2, float outRadius)
    {
        float subVectorX = Target1.x - Target2.x;
        float subVectorY = Target1.y - Target2.y;
        float distance = Mathf.Sqrt(subVectorX * subVectorX + subVectorY * subVectorY);
        distance *= 2f;
        if (outRadius >= distance)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Draws a jagged bolt by midpoint displacement. It builds 65 sideways offsets level by level
    /// and lays them along the segment, each offset unit moving a point 1/64 of the bolt length
    /// sideways. While levelEnclosure is below CountLightning, it also draws one branch into
    /// lineTrace1 through a recursive call at the next level. The renderer must already hold at
    /// least 65 vertices, since only positions are set here.
    /// </summary>
    private void lightningDraw(Vector2 startPoint, Vector2 endPoint, int levelEnclosure, int CountLightning, LineRenderer lineRender)
    {
        float vecX = endPoint.x - startPoint.x;
        float vecY = endPoint.y - startPoint.y;
        float length = Mathf.Sqrt(vecX * vecX + vecY * vecY);
        COUNT_NODES_POINT = 1;
        COUNT_LEVEL_LIGHTNING = 6;
        LENGTH_LIGHTNING = MAX_LENGTH_LIGHTNING;
        MAX_WIDTH_LIGHTNING = 40;
        if (length > 50f)
        {
            MAX_WIDTH_LIGHTNING = 20;
        }
        // The largest deviation scales with bolt length relative to reach. A 100-point bolt with
        // FireRadius 500 gives 100 × 20 / 250 = 8; bolts of 50 points or less use 40 instead of
        // 20.
        float width = (length * MAX_WIDTH_LIGHTNING) / (FireRadius / 2f);
        int[] mLightning = new int[65];
        for (int i = 0; i <= MAX_LENGTH_LIGHTNING; i++)
        {
            mLightning[i] = 0;
        }
        // The end offset is random within about ±max_t / 2, with max_t at least 1. Deeper levels
        // halve this allowance.
        float max_t = width / Mathf.Pow(2f, levelEnclosure);
        if (max_t < 1f)
        {
            max_t = 1f;
        }
        mLightning[LENGTH_LIGHTNING] = (UnityEngine.Random.Range(0, (int)max_t)) - (int)(max_t / 2.0f);
        int enclosure;
        // Six levels split the 64 segments into halves, then quarters, and so on down to pairs.
        // Each midpoint gets the average of its two ends plus a jitter that shrinks with width /
        // multi, so every index between the ends is filled.
        for (enclosure = 0; enclosure < COUNT_LEVEL_LIGHTNING; enclosure++)
        {
            int multi = (int)Mathf.Pow(2f, enclosure);
            for (int i = 0; i < multi; i++)
            {
                float m = (i * (LENGTH_LIGHTNING / multi) + LENGTH_LIGHTNING / multi / 2);
                int median = (int)m;
                int steep_begin = (i * (LENGTH_LIGHTNING / multi));
                int steep_end = (i * (LENGTH_LIGHTNING / multi) + LENGTH_LIGHTNING / multi);
                int median_hight = (mLightning[steep_begin] + mLightning[steep_end]) / 2;
                int maxEx = (int)(width / multi) + 1;
                mLightning[median] = (UnityEngine.Random.Range(0, maxEx)) - maxEx / 2 + median_hight;
            }
        }
        float X_Section = endPoint.x - startPoint.x;
        float Y_Section = endPoint.y - startPoint.y;
        float StepX = X_Section / LENGTH_LIGHTNING;
        float StepY = Y_Section / LENGTH_LIGHTNING;
        // (DeltaX, DeltaY) is the step vector turned 90 degrees, the unit of sideways
        // displacement.
        float DeltaX = -StepY;
        float DeltaY = StepX;
        enclosure = CountLightning;
        if (levelEnclosure < enclosure)
        {
            // Range(0, 1) returns 0, so exactly one branch is drawn. It starts at a random point
            // in the first three quarters of the bolt and ends near the bolt's end, jittered
            // sideways.
            int count = (UnityEngine.Random.Range(0, COUNT_NODES_POINT)) + 1;
            for (int i = 0; i < count; i++)
            {
                int iPoint = (UnityEngine.Random.Range(0, (LENGTH_LIGHTNING - (LENGTH_LIGHTNING / 4))));
                int Slice_X = (int)(iPoint * StepX + mLightning[iPoint] * DeltaX + startPoint.x);
                int Slice_Y = (int)(iPoint * StepY + mLightning[iPoint] * DeltaY + startPoint.y);
                max_t = width / (int)Mathf.Pow(2f, levelEnclosure);
                if (max_t < 2f)
                {
                    max_t = 2f;
                }
                max_t = ((UnityEngine.Random.Range(0, (int)max_t)) - (max_t / 2f));
                int Node_X = (int)(endPoint.x + max_t * DeltaX);
                int Node_Y = (int)(endPoint.y + max_t * DeltaY);
                lightningDraw(new Vector2(Slice_X, Slice_Y), new Vector2(Node_X, Node_Y), levelEnclosure + 1, CountLightning, lineTrace1);
            }
        }
        float nextX = 0f;
        float nextY = 0f;
        // The first point sits at the spark depth and the other 64 at the lightning depth; all are
        // converted from points to world units.
        lineRender.SetPosition(0, new Vector3(startPoint.x / scalePoints, startPoint.y / scalePoints, Z_LAYER_SPARKS));
        for (int i = 0; i < LENGTH_LIGHTNING; i++)
        {
            nextX += StepX;
            nextY += StepY;
            float offSetBreakX = nextX + DeltaX * mLightning[i];
            float offSetBreakY = nextY + DeltaY * mLightning[i];
            Vector2 offSet = new Vector2(startPoint.x + offSetBreakX, startPoint.y + offSetBreakY);
            lineRender.SetPosition(i + 1, new Vector3(offSet.x / scalePoints, offSet.y / scalePoints, Z_LAYER_LIGHTNING));
        }
    }
}
