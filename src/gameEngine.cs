/*
 * Runs one level of a tower-defense game as a single MonoBehaviour. Start builds the UI panels,
 * finds or creates the DataManager, loads the level through LevelData, caches UI components, calls
 * InitEngine and may restore a saved state. FixedUpdate then drives gameLoopCreateUnits, which
 * spawns enemies path by path, counts down between waves and ends the level. Update lets the
 * player drag a new tower onto the map, and checkSetTowerOnMap validates it against a bitmask grid
 * and the other towers. Units, air units, weapons and towers sit in fixed-size slot arrays that
 * also feed the per-level XML save.
 */
using UnityEngine; 


public class gameEngine : MonoBehaviour  {		
	
	/// <summary>
	/// Single-precision pi. M_PI_2 is a quarter turn, and EPSILON is the threshold below which
	/// GetAngle treats the x component as zero.
	/// </summary>
	private const float M_PI = (float)System.Math.PI;
	private const float M_PI_2 = M_PI / 2.0f;
	private const float EPSILON = 0.0001f;
	/// <summary>
	/// Map points per world unit. Point-space positions such as centerFloat are divided by 32 to
	/// get transform coordinates, so point (320, 160) sits at world (10, 5).
	/// </summary>
	public float scalePoints = 32.0f;
	public float mScale = 1.0f; 
	
	/// <summary>
	/// Last snapshot written or read. LoadGameState treats null as having no usable save.
	/// </summary>
	public global::GAMESTATEDATA gameStateData;
	
	/// <summary>
	/// Slot arrays in which a null entry is free. Units and towers are added at the first free
	/// entry, and clearUnitEnemyArray nulls a unit's entry again.
	/// </summary>
	public UnitEnemy[] arrayUnitEnemy;
	public UnitEnemy[] arrayUnitEnemyAir;

	public Weapon[] arrayWeapon;	
	public Tower[] arrayTower;
	
	/// <summary>
	/// Seconds between FPS refreshes in Update; timeleft counts down from this value.
	/// </summary>
	private float updateInterval = 0.5f;
	private int countRemoveBoss;
	/// <summary>
	/// Incremented once per FixedUpdate step while playing. gameStartNextLevel compares it with the
	/// level's gameGlobalTimeMax to award up to 300 time points.
	/// </summary>
	private int gameGlobalTime; //global time	
	private float frameInterval;
		
	
	
	/// <summary>
	/// Enemy type codes as passed to createUnitEnemy. Types 11 to 15 are routed to
	/// arrayUnitEnemyAir by gameLoopCreateUnits, and types 1 and 2 skip the pi/2 spacing factor
	/// there.
	/// </summary>
	private const int UNIT_TYPE_24 = 24;
	private const int UNIT_TYPE_23 = 23;
	private const int UNIT_TYPE_22 = 22;
	private const int UNIT_TYPE_21 = 21;
	private const int UNIT_TYPE_20 = 20;
	private const int UNIT_TYPE_19 = 19;
	private const int UNIT_TYPE_BOSS_3 = 18;
	private const int UNIT_TYPE_BOSS_2 = 17;
	private const int UNIT_TYPE_BOSS_1 = 16;
	private const int UNIT_TYPE_AIR_5 = 15;
	private const int UNIT_TYPE_AIR_4 = 14;
	private const int UNIT_TYPE_AIR_3 = 13;
	private const int UNIT_TYPE_AIR_2 = 12;
	private const int UNIT_TYPE_AIR_1 = 11;
	private const int UNIT_TYPE_10 = 10;
	private const int UNIT_TYPE_9 = 9;	
	private const int UNIT_TYPE_8 = 8;
	private const int UNIT_TYPE_7 = 7;
	private const int UNIT_TYPE_6 = 6;
	private const int UNIT_TYPE_5 = 5;
	private const int UNIT_TYPE_4 = 4;
	private const int UNIT_TYPE_3 = 3;
	private const int UNIT_TYPE_2 = 2;
	private const int UNIT_TYPE_1 = 1;

	/// <summary>
	/// Tower type codes. The prefab for a type is TowerPrefab[type - 101], so 101 maps to index 0
	/// and 106 to index 5; the same order is used for levelData.IsTowers in initTowerLabelPanel.
	/// </summary>
	private const int TOWER_TYPE_BASE = 100;
	private const int TOWER_MACHINE_GUN = 101;
	private const int TOWER_ROCKET_LAUNCHER = 102;
	private const int TOWER_NITROGEN = 103;
	private const int TOWER_LIGHTNING = 104;
	private const int TOWER_FLAMETHROWER = 105;
	private const int TOWER_HOWITZER = 106;	
	
	/// <summary>
	/// Depth values for each kind of sprite. Units are created at Z_LAYER_UNIT and dragged towers
	/// at Z_LAYER_TOWER, and several layers share one value.
	/// </summary>
	private const float Z_LAYER_MAP = 0.0f;
	private const float Z_LAYER_BLOOD = 0.0f;
	private const float Z_LAYER_UNIT = -1.0f;
	private const float Z_LAYER_SPARKS = -2.0f;
	private const float Z_LAYER_TOWER_MOUNT = -2.0f;
	private const float Z_LAYER_WEAPON = -7.0f;
	private const float Z_LAYER_EXPLOSION = -8.0f;
	private const float Z_LAYER_TOWER_FLAMETHROWER = -3.0f;
	private const float Z_LAYER_TOWER = -4.0f;
	private const float Z_LAYER_MAP_TREES = -5.0f;
	private const float Z_LAYER_UNIT_AIR_SHADOW = -6.0f;
	private const float Z_LAYER_UNIT_AIR = -7.0f;

	/// <summary>
	/// Targeting modes stored in Tower.typeSearchTarget by the Nearest, Strong and Weak buttons;
	/// ShowTowerInfo highlights the label that matches the mode.
	/// </summary>
	private const int TYPE_SEARCH_TARGET_DISTANCE = 1; 
	private const int TYPE_SEARCH_TARGET_STRONG = 2; 
	private const int TYPE_SEARCH_TARGET_WEAK = 3;
	/// <summary>
	/// COEFFICIENT_POWER and COEFFICIENT_FIRE_RADIUS give the next-level figures in ShowTowerInfo
	/// (power times 2, range times 1.1), and COEFFICIENT_SALE gives the sell price (70 percent of
	/// Price).
	/// </summary>
	private const float COEFFICIENT_POWER = 2;
	private const float COEFFICIENT_FIRE_RADIUS = 1.1f;
	private const float COEFFICIENT_FIRE_RADIUS_INSIDE = 1.1f;
	private const float COEFFICIENT_FIRE_RADIUS_WEAPON = 1.1f;
	private const float COEFFICIENT_PRICE_UPGRADE = 2;
	private const float COEFFICIENT_TIME_ICE_FLAME = 2;	
	private const float COEFFICIENT_FROZEN_VELOSITY = 1.1f;
	private const float COEFFICIENT_SALE = 0.7f;
	
	/// <summary>
	/// Values of Tower.isUpgrade. Placing a tower or paying for an upgrade sets status 1, and
	/// ShowTowerInfo enables the sell, activate and upgrade buttons only while the status is 0.
	/// </summary>
	private const float TIME_WAIT_UPGRADE = 2.0f; 
	private const int UPGRADE_STATUS_PROCESS = 2;
	private const int UPGRADE_STATUS_BEGIN = 1;
	private const int UPGRADE_STATUS_FREE = 0;
	
	
	private const int MAX_PATH_LEVEL = 7;
	private const int MAX_ALTERNATIVE_PATH = 4;
	/// <summary>
	/// gameCounter value at which the spawning phase runs. Between waves gameCounter climbs from 0
	/// toward 330 one fixed step at a time, and passing it (331) advances the wave.
	/// </summary>
	private const int TIME_WAIT_NEXT_WAVE = 330;
	private const int MAX_COUNTER_CURSOR_TARGET = 300; //время показывания курсора
	private const int STATUS_BUTTON_WAVE_IS_NEXT_WAVE = 1;
	private const int STATUS_BUTTON_WAVE_IS_NONE = 0; 
	/// <summary>
	/// Fixed steps per countdown second in gameLoopCreateUnits. That is 1.2 real seconds at
	/// fixedDeltaTime 0.04 and 0.6 at double speed.
	/// </summary>
	private const int TIMEOUT_GAME_FRAME = 30; 
	private const int TIMEOUT_GAME_FRAME_2X = 60;
	
	/// <summary>
	/// checkTowerPaid uses these build prices, in tower order 101 to 106. The amount actually
	/// deducted on placement is the placed tower's own Price field.
	/// </summary>
	private const int iPrice1 = 20;//машинка
	private const int iPrice2 = 50;//ракетница
	private const int iPrice3 = 30;	
	private const int iPrice4 = 60;
	private const int iPrice5 = 120;
	private const int iPrice6 = 200;
	
	private const int IDEAL_AchievementId = 1433752;

	// Available game levels
	private const float DifficultyEasy = 0.4f;
	/// <summary>
	/// Difficulty values are matched by exact float equality against
	/// dataManager.levelDifficultyValue to choose the leaderboard and the save file suffix. A value
	/// matching none gives leaderboard 0 and the "easy" suffix.
	/// </summary>
	private const float DifficultyMedium = 0.7f;
	private const float DifficultyHard = 0.9f;
	
	/// <summary>
	/// Capacities of the slot arrays created in Start. A unit or tower that finds no free slot is
	/// not recorded in its array.
	/// </summary>
	public const int MAX_UNITS = 300;
	public const int MAX_UNITS_AIR = 30;	
	public const int MAX_TOWERS = 100;
	public const int MAX_WEAPONS = 100;	

	public GameObject unitEnemyPrefab;	
	public Explosion explosion;
	public int countUnitsCreated;
	private int countTimer;
	private Vector2 locationTouchBegan;
	private Vector2 positionTouchBegan;
	private Vector2 positionTouch2Began;

	//Zooming
	private float ZoomFactor;
	private float ZoomStartDistance; 
	private float initialScale; 
	private float initialDistance; 

	private int MapWidth;
	private int MapHeight;
	public int countUnits;
		
	
	private LevelData levelData;
	private AutoResizePanel autoResizePanel;	
	/// <summary>
	/// CurrentWave is 1-based and indexes THE_WAVES_PATH as CurrentWave - 1.
	/// </summary>
	public int CountWaves = 0;
	public int CurrentWave = 0;
	
	public int gameCounter;
	public int MoneyCount = 0;
	private int HealthFull;
	public int HealthCurrent;
	public bool gameLoopBusy;  //занятость цикла игрового цикла
	/// <summary>
	/// Set by the wave button. gameLoopCreateUnits consumes it and clears it when it jumps into the
	/// spawning phase.
	/// </summary>
	public bool isStartNextWave;
	public bool isEndLevel;
	public bool isPause;
	public bool isOptions;
	public float gameSpeedFloat;
	
	public GameObject RadarTowerPrefab;
	public GameObject RadarLineTowerPrefab;

	public GameObject mapGridObject;	
	private int TypeUnitsCreate;
	
	private float sizeCellPrevUnit;
	public GameObject drawCursorPathPrefab;
	private float oldZoom;
	private Vector2 cgPointCenterSave;
	private bool isToucheBeginOne;
	private Vector2 prevStepPosition;
	private bool isMenuShowRadius;
	private bool isDrawCursorCreated;
	private int cursorTargetCounter;
	
	public bool isFirstWave;
	private bool isRetina;
	private int countLifeAirUnits;
	private int secTimeOut;
	private bool isScrollingBegin;
	private bool isVoiceStartWave;
	
	public GameObject[] TowerPrefab;
	private GameObject createdTowerObject;
	private Tower createdTower;
	public Tower selectedTower;
	/// <summary>
	/// Tower type armed by a build button (101 to 106), or 0 when no placement is in progress.
	/// </summary>
	public int selectNumberTower;	

	private int countExplosion;
	/// <summary>
	/// Mirrors the wave button: STATUS_BUTTON_WAVE_IS_NEXT_WAVE when it is enabled, NONE when it is
	/// disabled.
	/// </summary>
	public int statusButtonWave;
	public int scores;
	private int LeaderboardsId;	
  
  
	/* Font textmesh in panel */
	public tk2dTextMesh labelNearest;
	public tk2dTextMesh labelStrong;
	public tk2dTextMesh labelWeak;
	public tk2dTextMesh labelSale;
	public tk2dTextMesh labelUpgrade;
	public tk2dTextMesh labelActivate;
	public tk2dTextMesh labelTowerName;
	public tk2dTextMesh labelTowerInfo;
	public tk2dTextMesh label_Health;
	public tk2dTextMesh label_Info;
	public tk2dTextMesh label_Money;
	public tk2dTextMesh label_Wave;	
	public tk2dTextMesh labelSound;
	public tk2dTextMesh labelMusic;	
	
	public tk2dTextMesh label_Flamethrower;
	public tk2dTextMesh label_Howitzer;
	public tk2dTextMesh label_Lightning;
	public tk2dTextMesh label_MachineGun;
	public tk2dTextMesh label_Nitrogen;
	public tk2dTextMesh label_RocketLauncher;
	public tk2dSprite sprite_Flamethrower;
	public tk2dSprite sprite_Howitzer;
	public tk2dSprite sprite_Lightning;
	public tk2dSprite sprite_MachineGun;
	public tk2dSprite sprite_Nitrogen;
	public tk2dSprite sprite_RocketLauncher;
	public tk2dButton button_Flamethrower;
	public tk2dButton button_Howitzer;
	public tk2dButton button_Lightning;
	public tk2dButton button_MachineGun;
	public tk2dButton button_Nitrogen;
	public tk2dButton button_RocketLauncher;
	
	public tk2dSprite sprite_ButtonSpeed;
	public tk2dSprite sprite_ButtonOptions;
	public tk2dAnimatedSprite sprite_ButtonWave;
	public tk2dButton buttonWave;
    public tk2dSprite sprite_ButtonPause;
	public tk2dSprite sprite_ProgressBar;
	public tk2dButton button_Upgrade;
	public tk2dButton button_Activate;
	public tk2dButton button_Sale;
		
	/// <summary>
	/// Placement bitmask copied from LevelData in Start. It holds one bit per 2-by-2 point cell,
	/// 1024 cells per row, lowest bit first, and a set bit marks ground where a tower may stand.
	/// </summary>
	private byte[] bytesGrid;
	public bool isInitEngine = false;
	
	public DataManager dataManager;
	
	public AudioClip SOUND_BUTTON_TOWER_SELECTED;	
	public AudioClip SOUND_SHOW_SETTINGS;	
	public AudioClip SOUND_TIMEOUT_END;	
	public AudioClip SOUND_TIMEOUT;
	public AudioClip SOUND_INVALID_SELECTED;
	public AudioClip SOUND_BUILDING;
	public AudioClip SOUND_PLACEMENT;
	
	public AudioClip VOICE_NEXT_WAVE;	
	public AudioClip VOICE_NEAREST_TARGET;	
	public AudioClip VOICE_STRONG_TARGET;	
	public AudioClip VOICE_WEAK_TARGET;	
	public AudioClip VOICE_UPDATE;	
	public AudioClip VOICE_SALE;	
	public AudioClip VOICE_UPDATE_COMPLETE;
	public AudioClip VOICE_CONSTRUCTION_COMPLETE;
	public AudioClip SOUND_UPGRADE_WAVE;
	
	public AudioClip SOUND_RICOCHET1;	
	public AudioClip SOUND_RICOCHET2;	
	public AudioClip SOUND_RICOCHET3;
		
	public AudioClip SOUND_BLOOD_01;
	public AudioClip SOUND_BLOOD_02;
	public AudioClip SOUND_BLOOD_03;
	public AudioClip SOUND_BLOOD_04;
	public AudioClip SOUND_BLOOD_05;
	public AudioClip SOUND_BLOOD_06;
	public AudioClip SOUND_BLOOD_07;

	public AudioClip MUSIC_FOREST;
	public AudioClip MUSIC_DESERT;
	public AudioClip MUSIC_WINTER;
	public AudioClip MUSIC_JUNGLE;
	public AudioClip MUSIC_ROCKS;
	public AudioClip MUSIC_SWAMP;
	public AudioClip MUSIC_FINAL;
	
	private AudioSource soundFx;
	private AudioSource voiceFx;
	private AudioSource musicFx;
	public AudioSource towerFx;
	
	public GameObject DataManagerPrefab;	
	
	private float accum = 0.0f;
    private float frames = 0.0f;
    private float timeleft;
    public float FPS;
	
	public GameObject PanelDownPrefab;
	public GameObject PanelRightPrefab;
	public GameObject PanelSettingPrefab;
	public GameObject PanelUpPrefab;
	
	/// <summary>
	/// Guards the placement block in Update; it is set and cleared within the same call.
	/// </summary>
	private bool isCheckTowerBusy;
	private int frameCounter;
	
	/// <summary>
	/// Order matters here. DataManager must exist before CheckSound and InitEngine read it, and the
	/// UI components must be cached before InitEngine writes labels. The slot arrays must exist
	/// before LoadGameState fills them.
	/// </summary>
	void Start()
	{		
		// Keeps the device screen from dimming and asks for 60 rendered frames per second. Game
		// logic pacing comes from fixedDeltaTime instead.
		Application.targetFrameRate = 60;
		iPhoneSettings.screenCanDarken = false;
			
		arrayUnitEnemy = new UnitEnemy[MAX_UNITS];
		arrayUnitEnemyAir = new UnitEnemy[MAX_UNITS_AIR];
		arrayWeapon = new Weapon[MAX_WEAPONS];
		arrayTower = new Tower[MAX_TOWERS];		
		
		timeleft = updateInterval;
		autoResizePanel = Camera.main.GetComponent<AutoResizePanel>();

		GameObject Panels = GameObject.Find("Panels");
		if (Panels != null)
		{
			// The panels are placed at fixed offsets from the "Panels" object and parented to it.
			// If that object is absent, none of them is created.
			GameObject objPDown = Instantiate(PanelDownPrefab, new Vector3(Panels.transform.position.x, Panels.transform.position.y - 9.135037f, Panels.transform.position.z + 1.0f), Quaternion.identity) as GameObject;
			objPDown.transform.parent = Panels.transform;
			GameObject objPUp = Instantiate(PanelUpPrefab, new Vector3(Panels.transform.position.x, Panels.transform.position.y + 8.918777f, Panels.transform.position.z + 1.0f), Quaternion.identity) as GameObject;
			objPUp.transform.parent = Panels.transform;
			GameObject objSDown = Instantiate(PanelSettingPrefab, new Vector3(Panels.transform.position.x, Panels.transform.position.y, Panels.transform.position.z + 1.5f), Quaternion.identity) as GameObject;
			objSDown.transform.parent = Panels.transform;
			
			// The right panel sits 3.2 units in from the camera's right edge. With
			// orthographicSize 5 and aspect 1.5 the view is 15 units wide, so the panel lands 4.3
			// units right of the Panels origin.
			float cameraHeight = Camera.main.orthographicSize*2;
			float cameraWidth = cameraHeight * Camera.main.aspect;
			float RPHoldlersX = cameraWidth/2 - 3.2f;
			
			GameObject objRDown = Instantiate(PanelRightPrefab, new Vector3(Panels.transform.position.x + RPHoldlersX, Panels.transform.position.y + 4.661053f, Panels.transform.position.z + 1.5f), Quaternion.identity) as GameObject;
			objRDown.transform.parent = Panels.transform;
		}
		
		
		
		// An existing object tagged DataManager is reused; otherwise one is instantiated from the
		// prefab. If neither gives an object, the error is logged, the editor is paused and
		// dataManager stays unset.
		GameObject DataManagerObject = GameObject.FindGameObjectWithTag("DataManager");		
		if (DataManagerObject == null)
		{
			DataManagerObject = Instantiate(DataManagerPrefab, new Vector3(0,0,0), Quaternion.identity) as GameObject;
		}		
		if (DataManagerObject != null)
		{						
			dataManager = DataManagerObject.GetComponent<DataManager>();			
		}
		else
		{
			Debug.Log("ERROR: Dont create DataManager Object!");
			Debug.Break();
		}
		dataManager.CheckSound();		
		
		explosion = GetComponent<Explosion>();
		levelData = GetComponent<LevelData>();
		// Unit data is initialised before LoadLevel. bytesGrid, StartCash, Health and the wave
		// tables read later all come from the loaded level.
		levelData.InitUnitEnemyData();
		levelData.LoadLevel();
		
		//MUSIC
		AudioSource[] audios;		
		// The main camera must carry at least four AudioSource components, taken by position: 0
		// for effects, 1 for voice, 2 for music and 3 exposed as towerFx.
		audios = GameObject.FindGameObjectWithTag("MainCamera").GetComponents<AudioSource>();
		soundFx = audios[0];
		voiceFx = audios[1]; //Voice
		musicFx = audios[2];
		towerFx = audios[3];		
		
		// The grid overlay stays hidden until a tower is being dragged.
		bytesGrid = levelData.bytesGrid;		
		mapGridObject = GameObject.FindGameObjectWithTag("MapGrid");
		if (mapGridObject != null)
		{
			mapGridObject.active = false;
		}
		
		// GameObject.Find matches these names exactly. If a name is not found, GetComponent is
		// called on null and throws here, before InitEngine runs.
		sprite_ProgressBar = GameObject.Find("progressUpgrade").GetComponent<tk2dSprite>();
		sprite_ButtonSpeed = GameObject.Find("Button_Speed").GetComponent<tk2dSprite>();
		sprite_ButtonOptions = GameObject.Find("Button_Options").GetComponent<tk2dSprite>();
				
		sprite_ButtonPause = GameObject.Find("Button_Pause").GetComponent<tk2dSprite>();
		sprite_ButtonWave = GameObject.Find("Button_Wave").GetComponent<tk2dAnimatedSprite>();		
				
		buttonWave = GameObject.Find("Button_Wave").GetComponent<tk2dButton>();
		button_Activate = GameObject.Find("Button_Activate").GetComponent<tk2dButton>();
		button_Upgrade = GameObject.Find("Button_Upgrade").GetComponent<tk2dButton>();
		button_Sale = GameObject.Find("Button_Sale").GetComponent<tk2dButton>();
		
		labelSound = GameObject.Find("labelSound").GetComponent<tk2dTextMesh>();			
		labelMusic = GameObject.Find("labelMusic").GetComponent<tk2dTextMesh>();		
		labelUpgrade = GameObject.Find("labelUpgrade").GetComponent<tk2dTextMesh>();
		labelActivate = GameObject.Find("labelActivate").GetComponent<tk2dTextMesh>();
		labelSale = GameObject.Find("labelSale").GetComponent<tk2dTextMesh>();
		labelTowerName = GameObject.Find("labelTowerName").GetComponent<tk2dTextMesh>();
		labelTowerInfo = GameObject.Find("labelTowerInfo").GetComponent<tk2dTextMesh>();
		labelNearest = GameObject.Find("labelNearest").GetComponent<tk2dTextMesh>();
		labelStrong = GameObject.Find("labelStrong").GetComponent<tk2dTextMesh>();
		labelWeak = GameObject.Find("labelWeak").GetComponent<tk2dTextMesh>();
				
		sprite_Flamethrower = GameObject.Find("Button_Flamethrower").GetComponent<tk2dSprite>();
		sprite_Howitzer = GameObject.Find("Button_Howitzer").GetComponent<tk2dSprite>();
		sprite_Lightning = GameObject.Find("Button_Lightning").GetComponent<tk2dSprite>();
		sprite_MachineGun = GameObject.Find("Button_MachineGun").GetComponent<tk2dSprite>();
		sprite_Nitrogen = GameObject.Find("Button_Nitrogen").GetComponent<tk2dSprite>();
		sprite_RocketLauncher = GameObject.Find("Button_RocketLauncher").GetComponent<tk2dSprite>();
		
		button_Flamethrower = GameObject.Find("Button_Flamethrower").GetComponent<tk2dButton>();
		button_Howitzer = GameObject.Find("Button_Howitzer").GetComponent<tk2dButton>();
		button_Lightning = GameObject.Find("Button_Lightning").GetComponent<tk2dButton>();
		button_MachineGun = GameObject.Find("Button_MachineGun").GetComponent<tk2dButton>();
		button_Nitrogen = GameObject.Find("Button_Nitrogen").GetComponent<tk2dButton>();
		button_RocketLauncher = GameObject.Find("Button_RocketLauncher").GetComponent<tk2dButton>();
		
		label_Flamethrower = GameObject.Find("label_Flamethrower").GetComponent<tk2dTextMesh>();
		label_Howitzer = GameObject.Find("label_Howitzer").GetComponent<tk2dTextMesh>();
		label_Lightning = GameObject.Find("label_Lightning").GetComponent<tk2dTextMesh>();
		label_MachineGun = GameObject.Find("label_MachineGun").GetComponent<tk2dTextMesh>();
		label_Nitrogen = GameObject.Find("label_Nitrogen").GetComponent<tk2dTextMesh>();
		label_RocketLauncher = GameObject.Find("label_RocketLauncher").GetComponent<tk2dTextMesh>();
		
		label_Health = GameObject.Find("Label_Health").GetComponent<tk2dTextMesh>();
		label_Info = GameObject.Find("Label_Info").GetComponent<tk2dTextMesh>();
		label_Money = GameObject.Find("Label_Money").GetComponent<tk2dTextMesh>();
		label_Wave = GameObject.Find("Label_Wave").GetComponent<tk2dTextMesh>();
				
		gameSpeedFloat = 1.0f;
		// A fixed step of 0.04 s is normal speed, which gives 25 game-loop steps per second;
		// ButtonClick_SPEED halves it.
		Time.fixedDeltaTime = 0.040f;
		sprite_ButtonSpeed.spriteId = sprite_ButtonSpeed.GetSpriteIdByName("btn_speed");
		InitEngine();
		
		tk2dTextMesh objLSound = GameObject.Find("labelSound").GetComponent<tk2dTextMesh>();
		if (dataManager.isSound)
		{
			objLSound.text = "Sound ON";					
		}
		else
		{
			objLSound.text = "Sound OFF";
		}
		objLSound.Commit();
		
		tk2dTextMesh objLMusic = GameObject.Find("labelMusic").GetComponent<tk2dTextMesh>();
		if (dataManager.isMusic)
		{
			objLMusic.text = "Music ON";					
		}
		else
		{
			objLMusic.text = "Music OFF";
		}
		objLMusic.Commit();

		// A save is restored only when saving is enabled. AddMoneyCount(0) then refreshes the
		// money label, build buttons and tower panel from the loaded MoneyCount without changing
		// it.
		if (dataManager.isSaveStateEnable)
		{
			//load data state....
			if (LoadGameState())
			{
				AddMoneyCount(0);
				initTowerLabelPanel();
			}
		}		
	}
	
	
	
	/// <summary>
	/// Resets the level to its LevelData values (money, health, wave counters, flags and labels)
	/// and starts the music. Start and ButtonClick_RestartLevel both call it. statusButtonWave is
	/// assigned directly, not through setButtonNextWave, so the wave button's sprite is left
	/// untouched.
	/// </summary>
	void InitEngine()
	{		
		if (mapGridObject == null)
		{
			mapGridObject = GameObject.FindGameObjectWithTag("MapGrid");
		}		
		if (mapGridObject != null)
		{
			mapGridObject.active = false;
		}
		
		rightPanelHide();
		settingPanelHide();
		selectedTower = null;
		selectNumberTower = 0;
		isDrawCursorCreated = false;
		MoneyCount = levelData.StartCash;
		HealthFull = levelData.Health;
		HealthCurrent = HealthFull;
		
		CountWaves = levelData.countWaves;
		isEndLevel = false;
		gameCounter = 0;
		statusButtonWave = STATUS_BUTTON_WAVE_IS_NONE;
		scores = 0;
		gameGlobalTime = 0;
		statusButtonWave = STATUS_BUTTON_WAVE_IS_NONE;
		secTimeOut = 0;
		countRemoveBoss = 0;
		countLifeAirUnits = 0; 
		isFirstWave = true;
		isStartNextWave = false;
		
		cursorTargetCounter = 0;
		sizeCellPrevUnit = 0;
		isVoiceStartWave = true;
		CurrentWave = 1;
								
		isPause = false;
		isOptions = false;
		gameLoopBusy = false;
		label_Health.text = "Health " + HealthCurrent.ToString();
		label_Money.text = MoneyCount.ToString() + "$";
		label_Money.Commit();
		label_Health.Commit();
		initTowerLabelPanel();
				
		showWaveLabel();				
		// The path arrows are drawn once here and stay until clearPathUnits runs at the start of
		// the first wave.
		drawPathUnits();
		isCheckTowerBusy = false;
		
		// Music is chosen by level number. Levels outside the listed cases get the desert track.
		switch (dataManager.currentlevel)
		{
			case 1: case 10: case 11: case 18:
				musicFx.clip = MUSIC_FOREST;
				break;			
			case 2: case 6: case 8: case 17:
				musicFx.clip = MUSIC_WINTER;
				break;
			case 7: case 12: case 14: case 19: case 20:
				musicFx.clip = MUSIC_ROCKS;
				break;
			case 3: case 4: case 9: case 16:
				musicFx.clip = MUSIC_DESERT;
				break;
			case 5: case 15:
				musicFx.clip = MUSIC_JUNGLE;
				break;
			case 13:
				musicFx.clip = MUSIC_SWAMP;
				break;
			default:
				musicFx.clip = MUSIC_DESERT;
				break;
		}
		
		musicFx.loop = true;		
		if (dataManager.isMusic)
		{
			musicFx.Play();
		}
		
		// isInitEngine gates FixedUpdate and gameLoopCreateUnits, so nothing spawns before this
		// point.
		isInitEngine = true;
	}
	
    /// <summary>
    /// Runs every rendered frame. It handles the FPS average, the ability percentage of the
    /// selected tower and dragging a new tower.
    /// </summary>
    void Update()
	{				
		// FPS averages timeScale/deltaTime over each 0.5 s window. For example, 30 frames of 1/60
		// s at timeScale 1 give accum 1800, which yields FPS 60.
		timeleft -= Time.deltaTime;
		accum += Time.timeScale/ Time.deltaTime;
		++frames;
		if (timeleft <= 0.0f) 
		{
			FPS = accum / frames;
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
		
		if (selectedTower != null)
		{
			updateActivate();
		}
		
		// Placement by drag: a build button sets selectNumberTower, then while the button is held
		// the tower follows the pointer and is re-checked each frame. On release it is bought if
		// the check passes, and destroyed otherwise.
		if (selectNumberTower != 0 && isCheckTowerBusy == false)
		{			
			isCheckTowerBusy = true;
			if (Input.GetMouseButton(0))
			{
				Vector3 mousePoint = Input.mousePosition;
				Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(mousePoint.x, mousePoint.y, Z_LAYER_TOWER));			
				if (createdTowerObject == null)
				{
					// The first held frame only creates the tower; checking starts on the next
					// frame. The prefab index is the type minus 101, so TOWER_NITROGEN (103) uses
					// TowerPrefab[2].
					createdTowerObject = (GameObject)Instantiate(TowerPrefab[(selectNumberTower - TOWER_TYPE_BASE - 1)], new Vector3(pos.x, pos.y, Z_LAYER_TOWER), Quaternion.identity);
					createdTowerObject.transform.parent = transform; 		
					createdTower = createdTowerObject.GetComponent<Tower>();
					createdTower.UnitType = selectNumberTower;
					createdTower.mountNumberPrefab = levelData.mountNumberPrefab;
					createdTower.Init();						
					selectedTower = createdTower;
					mapGridObject.active = true;
				}
				else
				{					
					createdTower.transform.position = new Vector3(pos.x, pos.y, Z_LAYER_TOWER);
					// centerFloat is the point-space position (world times scalePoints), which
					// checkSetTowerOnMap and the tower overlap test use.
					createdTower.centerFloat = new Vector2((createdTower.transform.position.x * scalePoints), (createdTower.transform.position.y * scalePoints));
					checkSetTowerOnMap(createdTower);
				}		
			}
			else
			{
				if (createdTowerObject != null)
				{
					if (createdTower != null && selectNumberTower != 0)
					{
						// checkSetTowerOnMap returns true when placement is blocked, so false here
						// means the spot is valid.
						if (checkSetTowerOnMap(createdTower) == false)
						{
							playSound(SOUND_PLACEMENT);
							// Paying marks the tower as under construction (status 1) before it
							// joins arrayTower. Its child BoxCollider is then enlarged 1.5 times
							// in x and y, with z unchanged.
							AddMoneyCount(-createdTower.Price);
							createdTower.isUpgrade = UPGRADE_STATUS_BEGIN;
							createdTower.isEnable = true;
							setTowerArray(createdTower);
							BoxCollider tmpBoxCollider = createdTower.GetComponentInChildren<BoxCollider>();
							tmpBoxCollider.size = new Vector3(tmpBoxCollider.size.x*1.5f, tmpBoxCollider.size.y*1.5f, tmpBoxCollider.size.z);
						}
						else
						{
							playSound(SOUND_INVALID_SELECTED);
							Destroy(createdTowerObject);
						}									
					}
				}				

				// Whether the tower was placed or destroyed, the drag state is cleared and the
				// grid hidden. A release before any tower was created therefore just cancels the
				// selection.
				createdTowerObject = null;
				createdTower = null;				
				selectNumberTower = 0;	
				mapGridObject.active = false;			
			}
			isCheckTowerBusy = false;
		}
		
	}
		
	/// <summary>
	/// Does nothing once CurrentWave passes CountWaves, so the label keeps showing the last wave.
	/// </summary>
	void showWaveLabel()
	{
		if (CurrentWave <= CountWaves)
		{
			label_Wave.text = "Wave " + CurrentWave.ToString() + "/" + CountWaves.ToString();
			label_Wave.Commit();
		}		
	}
	
	/// <summary>
	/// Looks from the current wave forward for the first wave whose path column 0 equals 1, and
	/// warns when that wave is 1 to 3 waves ahead. For example, at wave 4 with wave 6 flagged,
	/// diffWave is 2 and the text reads "AIR raid in 2 waves".
	/// </summary>
	void showAirRaid()
	{
		int diffWave = -1;
		for (int i = CurrentWave; i <= CountWaves; i++)
		{
			if (levelData.THE_WAVES_PATH[i-1, 0] == 1)
			{
				diffWave = i - CurrentWave;
				break;
			}			
		}				
		
		if (diffWave != -1)
		{			
			if (diffWave != 0 && diffWave <= 3)
			{
				string sText;
				if (diffWave != 1)
				{
					sText = "AIR raid in " + diffWave.ToString() + " waves";
				}
				else
				{
					sText = "AIR raid in 1 wave";
				}
				// The label is written only while it holds fewer than two characters, so a
				// countdown or score message already shown is not overwritten. The clearing branch
				// has the same guard.
				if (label_Info.text.Length < 2)
				{
					label_Info.color = new Color(0.92156863f, 0.8627451f, 0.56078434f);
					label_Info.text = sText;
					label_Info.Commit();			
				}				
			}
			else
			{
				if (label_Info.text.Length < 2)
				{
					label_Info.text = string.Empty;
					label_Info.Commit();
				}
			}
		}
	}
	
	/// <summary>
	/// Stores the unit in the first null slot of the ground or air array. When every slot is taken
	/// the unit is not recorded, so it is neither counted as alive nor saved.
	/// </summary>
	void setUnitEnemyArray(UnitEnemy unitEnemyItem, bool isAir)
	{
		if (isAir == false)
		{		
			for (int index = 0; index < arrayUnitEnemy.Length; index++)
			{			
				if (arrayUnitEnemy[index] == null)
				{
					arrayUnitEnemy[index] = unitEnemyItem;
					break;
				}
			}
		}
		else
		{
			for (int index = 0; index < arrayUnitEnemyAir.Length; index++)
			{			
				if (arrayUnitEnemyAir[index] == null)
				{
					arrayUnitEnemyAir[index] = unitEnemyItem;
					break;
				}
			}
		}
	}	
	
	/// <summary>
	/// Picks the array by the unit's own isAir flag and nulls the first slot that holds that same
	/// reference. Nothing changes if the unit is not found.
	/// </summary>
	public void clearUnitEnemyArray(UnitEnemy unitEnemyItem)
	{
		if (unitEnemyItem.isAir == false)
		{		
			for (int index = 0; index < arrayUnitEnemy.Length; ++index)
			{			
				if (arrayUnitEnemy[index] == unitEnemyItem)
				{
					arrayUnitEnemy[index] = null; 				
					break;
				}	
			}
		}
		else
		{
			for (int index = 0; index < arrayUnitEnemyAir.Length; ++index)
			{			
				if (arrayUnitEnemyAir[index] == unitEnemyItem)
				{
					arrayUnitEnemyAir[index] = null; 				
					break;
				}	
			}
		}		
	}
		
	/// <summary>
	/// Same first-free-slot rule as setUnitEnemyArray; a weapon is not recorded when all 100 slots
	/// are full.
	/// </summary>
	public void setWeaponArray(Weapon weaponItem)
	{
		for (int index = 0; index < arrayWeapon.Length; index++)
		{			
			if (arrayWeapon[index] == null)
			{
				arrayWeapon[index] = weaponItem;
				break;
			}				
		}
	}
	
	/// <summary>
	/// Counts occupied slots in both arrays. A unit flagged isRemove still counts until
	/// clearUnitEnemyArray runs for it, so a wave is only treated as cleared after that.
	/// </summary>
	int getLengthArrayUnitEnemy()
	{
		int li = 0;
		for (int index = 0; index < arrayUnitEnemy.Length; index++)
		{
			if (arrayUnitEnemy[index] != null)
			{
				li++;
			}
		}
		
		for (int index = 0; index < arrayUnitEnemyAir.Length; index++)
		{
			if (arrayUnitEnemyAir[index] != null)
			{
				li++;
			}
		}		
		return li;
	}	
	
	/// <summary>
	/// First-free-slot insert. A tower that finds no slot is not stored, so it takes no part in
	/// overlap checks or saving.
	/// </summary>
	void setTowerArray(Tower towerItem)
	{		
		for (int index = 0; index < arrayTower.Length; index++)
		{
			if (arrayTower[index] == null)
			{
				arrayTower[index] = towerItem;
				break;
			}				
		}
	}	
	
	/// <summary>
	/// Called once per fixed step. While gameCounter equals TIME_WAIT_NEXT_WAVE it spawns, with
	/// every path active in the current wave walking its own list of type, interval and count
	/// entries. Otherwise it runs the pause between waves, and once gameCounter passes 330 it
	/// advances CurrentWave. The first wave waits for the wave button instead of the countdown.
	/// </summary>
	void gameLoopCreateUnits()
	{				
		if (!isInitEngine) { return; }
		if (isEndLevel) { return; }
		if (isPause) { return; }
		if (isOptions) { return; }
		// gameLoopBusy acts as both a re-entry guard and a stop. It stays true after the level
		// ends and while LoadGameState rebuilds the map, and any path still waiting between spawns
		// clears it so the rest of this step is skipped.
		if (gameLoopBusy) { return; }
		gameLoopBusy = true;		
		
		int countActivePaths = 0;
		if (gameCounter == TIME_WAIT_NEXT_WAVE)
		{
			for (int x = 0; x < levelData.CountPathLevel; x++)
			{		
				// THE_WAVES_PATH[wave - 1, path] is zero for a path that sends nothing in that
				// wave.
				if (levelData.THE_WAVES_PATH[CurrentWave-1, x] == 0) { continue; }
					
				int[] unitTypeArray = levelData.arrayWaves[x].UnitType;
				int[] unitIntervalArray = levelData.arrayWaves[x].UnitInterval;
				int[] unitCountArray = levelData.arrayWaves[x].UnitCount;
				int currentIndex = levelData.arrayWaves[x].currentIndex;
				
				// A non-positive type marks the end of this path's entries for the wave. Such
				// paths subtract one from countActivePaths, while spawning paths add one.
				TypeUnitsCreate = unitTypeArray[currentIndex];
				
				if (TypeUnitsCreate > 0)
				{	
					countActivePaths++;
					// A unit spawns when the path's gameTimeCounter reaches the entry's interval.
					// Subtracting the interval restarts the count at zero for the next unit.
					if (levelData.arrayWaves[x].gameTimeCounter == unitIntervalArray[currentIndex])
					{
						levelData.arrayWaves[x].gameTimeCounter -= unitIntervalArray[currentIndex];
						levelData.arrayWaves[x].currentIndex++;
						
						UnitEnemy enemyRound = null;
						bool isAir = false;
						switch (TypeUnitsCreate)
						{
							case UNIT_TYPE_AIR_1: case UNIT_TYPE_AIR_2: case UNIT_TYPE_AIR_3: 
							case UNIT_TYPE_AIR_4: case UNIT_TYPE_AIR_5: 
								isAir = true;
								break;
						}
						// selectedPathRandom is 0 to 3, one of the MAX_ALTERNATIVE_PATH variants
						// of path x.
						enemyRound = createUnitEnemy(TypeUnitsCreate, x, UnityEngine.Random.Range (0, 4));
						if (enemyRound != null)
						{		
							// sizeCellPrevUnit keeps the larger side of the newest unit,
							// multiplied by pi/2 for every type except 1 and 2. A 20-by-30 unit of
							// type 5 gives about 47.1.
							sizeCellPrevUnit = enemyRound.width; 
							if (enemyRound.height > sizeCellPrevUnit)
							{
								sizeCellPrevUnit = enemyRound.height;
							}
							if (TypeUnitsCreate != UNIT_TYPE_1 && TypeUnitsCreate != UNIT_TYPE_2)
							{
								sizeCellPrevUnit *= M_PI_2;
							}			
							
							setUnitEnemyArray(enemyRound, isAir);
							if (isAir == true) {countLifeAirUnits++;}
						}
						
						// An entry's count repeats it: currentIndex was advanced above and is
						// stepped back while units remain. With count 3 the entry spawns three
						// times (3 to 2, 2 to 1, 1 to 0) before the index stays on the next entry;
						// with count 0 it spawns once.
						if (unitCountArray[currentIndex] != 0)
						{
							unitCountArray[currentIndex]--;							
							if (unitCountArray[currentIndex] != 0) 
							{
								levelData.arrayWaves[x].currentIndex--;
							}
						}
					}
					else
					{					
						// Between spawns the path's counter advances only when no ground unit lies
						// within half its diagonal of the start point of a randomly chosen
						// variant. A 30-by-40 unit blocks a radius of 25 points. Air units are not
						// checked.
						bool is_R = false;
						UnitEnemy unitEnemyItem = null;											
						for (int i = 0; i < arrayUnitEnemy.Length; i++)
						{								
							if (arrayUnitEnemy[i] == null) {continue;}							
							unitEnemyItem = arrayUnitEnemy[i];
							if (unitEnemyItem.isRemove) {continue;}
							
							int randomE = UnityEngine.Random.Range(0, MAX_ALTERNATIVE_PATH);
							Vector2 newPointFloat = levelData.PathMap[x, randomE].PointsPath[0];
							float r1 = unitEnemyItem.width*unitEnemyItem.width + unitEnemyItem.height*unitEnemyItem.height;
							r1 = Mathf.Sqrt(r1) / 2.0f;
							if (checkR(unitEnemyItem.centerFloat, newPointFloat, r1))
							{						
								is_R = true;
								break;
							}							
						}											
						if (is_R == false)
						{
							levelData.arrayWaves[x].gameTimeCounter++;
						}
						// Clearing gameLoopBusy makes the method return right after the path loop.
						// Countdown and wave logic therefore wait until no path is between spawns.
						gameLoopBusy = false;
						continue;
					}
				}
				else
				{
					countActivePaths--;
				}
			}
		}
		else
		{
			//DrawCursor
			if (cursorTargetCounter == 0)
			{
				// Outside the spawning phase, one DrawCursorPath per active path of the current
				// wave is created once per wave, except on the last wave. FixedUpdate counts
				// cursorTargetCounter down only after the first wave has started, then destroys
				// the cursors.
				if (CurrentWave < CountWaves)
				{
					if (isDrawCursorCreated == false)
					{
						for (int i = 0; i < levelData.CountPathLevel; i++)
						{
							if (levelData.THE_WAVES_PATH[CurrentWave-1, i] == 0) {continue;}
							drawCursor(i);
						}
						cursorTargetCounter = MAX_COUNTER_CURSOR_TARGET;						
						isDrawCursorCreated = true;						
					}
				}
			}
		}
		
		// showAirRaid runs when the map is empty or a wave start has been requested.
		int countUnitAlive = getLengthArrayUnitEnemy();
		if (countUnitAlive == 0 || isStartNextWave == true)
		{
			showAirRaid();
		}		
		if (gameLoopBusy == false) {return;}
		
		//показываем информацию на экран
		if (countUnitAlive == 0)
		{						
			// The countdown runs only after the first wave has started. Before that, gameCounter
			// stays at 0 until the wave button sets isStartNextWave.
			if (!isFirstWave) { gameCounter++; }
			// With no units alive, a wave-button press jumps straight to the spawning phase of
			// CurrentWave. On the very first wave it also starts fading the path arrows.
			if (isStartNextWave)
			{
				isStartNextWave = false;
				gameCounter = TIME_WAIT_NEXT_WAVE;
				label_Info.text = string.Empty;
				label_Info.Commit();
				setButtonNextWaveNone();
				showWaveLabel();	
				showAirRaid();
				if (isFirstWave)
				{
					clearPathUnits();
				}
				isFirstWave = false;
			}
			else {
				if (levelData.countWaves >= CurrentWave)
				{						
					if (!isFirstWave)
					{
						// li is the number of whole TIMEOUT_GAME_FRAME blocks left. At gameCounter
						// 1 it is (330 - 1) / 30 = 10 and at 300 it is 1; from 301 to 330 it is 0,
						// which clears the text and shows the new wave number. The label, sound
						// and button change only when li changes, and at 1 the button is disabled.
						int li = (TIME_WAIT_NEXT_WAVE - gameCounter) / TIMEOUT_GAME_FRAME;												
						if (li > 0)
						{		
							if (secTimeOut != li)
							{	
								secTimeOut = li;							
								string sText;	
								if (li != 1)  
								{
									sText = "Next wave in " + li.ToString() + " seconds";
								}
								else
								{
									sText = "Next wave in 1 second";
								}
								label_Info.color = new Color(0.654902f, 0.627451f, 0.49803922f);
								label_Info.text = sText;
								label_Info.Commit();	
								if (secTimeOut == 1)
								{
									playSound(SOUND_TIMEOUT_END);
									setButtonNextWaveNone();
								}							
								else
								{
									playSound(SOUND_TIMEOUT, 0.5f);
									setButtonNextWave();									
								}
							}
						}
						else
						{																
							label_Info.text = string.Empty;
							label_Info.Commit();
							showWaveLabel();
							setButtonNextWaveNone();
						}
					}
					else
					{
						label_Info.color = new Color(0.654902f, 0.627451f, 0.49803922f);
						label_Info.text = string.Empty;
						label_Info.Commit();	
						if (isVoiceStartWave == true)
						{
							isVoiceStartWave = false;
							setButtonNextWave();
						}							
					}
				}
			}			
		}
		else
		{
			// If units are still alive, a press sets gameCounter past the threshold. The block
			// below then advances the wave at once and reopens spawning alongside the surviving
			// units.
			if (isStartNextWave == true)
			{
				gameCounter = TIME_WAIT_NEXT_WAVE+1;
			}
		}				
		
		// countActivePaths is negative only when more paths have reached their end entry than are
		// still spawning. The wave button is then offered if another wave exists, and cleared on
		// the last one.
		if (countActivePaths < 0)
		{
			if (!isFirstWave)
			{
				if (levelData.countWaves >= CurrentWave+1)
				{
					setButtonNextWave();
				}
				else
				{
					setButtonNextWaveNone();
					label_Info.text = string.Empty;
					label_Info.Commit();
				}
			}
		}		
				
		// Advancing: each active path's currentIndex steps over its end entry, CurrentWave
		// increases and the cursors may be drawn again. The voice plays only when the new wave
		// number is still below CountWaves.
		if (gameCounter > TIME_WAIT_NEXT_WAVE)
		{
			gameCounter = 0;
			for (int x = 0; x < levelData.CountPathLevel; x++)
			{
				if (levelData.THE_WAVES_PATH[CurrentWave-1, x] == 0) continue;
				levelData.arrayWaves[x].currentIndex++;
			}
			CurrentWave++;			
			isDrawCursorCreated = false;
			
			if (isFirstWave == false && CurrentWave < CountWaves)
			{
				playVoice(VOICE_NEXT_WAVE);
			}
			if (isStartNextWave == true)
			{
				gameCounter = TIME_WAIT_NEXT_WAVE;
				isStartNextWave = false;				
				label_Info.text = string.Empty;
				label_Info.Commit();
				setButtonNextWaveNone();
				showWaveLabel();
				showAirRaid();				
			}
			
			// The level ends only at an advance past the last wave with no unit alive.
			// gameLoopBusy is left true so later calls return at once, and FixedUpdate waits for
			// the final track to stop before exiting.
			if (CurrentWave > levelData.countWaves)
			{				
				//нет юнитов на карте
				if (countUnitAlive == 0)
				{						
					musicFx.clip = MUSIC_FINAL;
					musicFx.loop = false;
					if (dataManager.isMusic)
					{
						musicFx.Play();
					}
					gameStartNextLevel();
					gameLoopBusy = true;
					return;
				}
			}
		}		
		gameLoopBusy = false;		
	}

	
	/// <summary>
	/// Both button setters act only when the status changes, so calling them every step does not
	/// reassign the sprite each time.
	/// </summary>
	public void setButtonNextWaveNone()
	{
		if (statusButtonWave != STATUS_BUTTON_WAVE_IS_NONE)
		{
			statusButtonWave = STATUS_BUTTON_WAVE_IS_NONE;
			buttonWave.enabled = false;
			sprite_ButtonWave.spriteId = sprite_ButtonWave.GetSpriteIdByName("btn_wave_i");
		}
	}
	
	public void setButtonNextWave()
	{
		if (statusButtonWave != STATUS_BUTTON_WAVE_IS_NEXT_WAVE)
		{
			statusButtonWave = STATUS_BUTTON_WAVE_IS_NEXT_WAVE;
			buttonWave.enabled = true;
			sprite_ButtonWave.spriteId = sprite_ButtonWave.GetSpriteIdByName("btn_wave");
		}
	}
	
	/// <summary>
	/// Spawns unitCount units of unitType around an existing unit. They inherit its path, target,
	/// counters and damage source, and each gets a random offset and delay. They are always
	/// registered as ground units.
	/// </summary>
	public void createUnitOfUnit(UnitEnemy unitEnemy, int unitType, int unitCount)
	{
		for (int i = 0; i < unitCount; i ++)
		{					
			UnitEnemy temp = createUnitEnemy(unitType, unitEnemy.selectedPath, unitEnemy.selectedPathRandom);
			// The integer form of Random.Range excludes the upper bound, so each offset is -40 to
			// 39 points on each axis.
			Vector2 newCenter = new Vector2(unitEnemy.centerFloat.x + UnityEngine.Random.Range(-40,40), unitEnemy.centerFloat.y + UnityEngine.Random.Range(-40,40));																				
			// delayCounter is 30 to 99 steps from the integer Random.Range; delayFactorCurrent is
			// 0.3 to 1.0 from the float form.
			temp.delayCounter = UnityEngine.Random.Range(30, 100);
			temp.delayFactorCurrent = UnityEngine.Random.Range(0.3f, 1.0f);
			temp.centerFloat = newCenter;										
			temp.myTransform.position = new Vector3((temp.centerFloat.x / scalePoints), (temp.centerFloat.y / scalePoints), unitEnemy.myTransform.position.z);
			temp.TargetCoordinateFloat = unitEnemy.TargetCoordinateFloat;
			temp.score = 0;
			temp.counterAir = unitEnemy.counterAir;
			temp.counter = unitEnemy.counter;			
			temp.typeSourceUnit = unitEnemy.typeSourceUnit;
			temp.selectedPath = unitEnemy.selectedPath;
			temp.selectedPathRandom = unitEnemy.selectedPathRandom;
			
			// randDamage is a random value from 0 up to but not including HealthFull / 2. When the
			// parent's typeSourceUnit is the lightning or flamethrower tower, HealthFull / 3 is
			// added, capped at one below current health. For HealthFull 90 that gives 0 to 44 plus
			// 30, so 30 to 74.
			float flameTimeDamage = 0;
			if (unitEnemy.typeSourceUnit == TOWER_LIGHTNING || unitEnemy.typeSourceUnit == TOWER_FLAMETHROWER)
			{				 
				flameTimeDamage = UnityEngine.Random.Range(0, (int)(temp.HealthFull / 2));				
				flameTimeDamage += (temp.HealthFull/3);
				if (flameTimeDamage > temp.HealthCurrent)
				{
					flameTimeDamage = temp.HealthCurrent - 1;
				}
			}
			else
			{
				flameTimeDamage = UnityEngine.Random.Range(0, (int)(temp.HealthFull / 2));
			}
			
			temp.randDamage = flameTimeDamage;			
			
			setUnitEnemyArray(temp, false);		
		}
	}
	
	/// <summary>
	/// Instantiates a unit under this object at the unit depth and numbers it with the running
	/// countUnits total. Type and path are set before Init is called. The unit is not registered
	/// here; callers pass it to setUnitEnemyArray.
	/// </summary>
	private UnitEnemy createUnitEnemy(int UnitType, int selectedPath, int selectedPathRandom)
	{		
		countUnits++;
		GameObject obj = (GameObject)Instantiate(unitEnemyPrefab, new Vector3(0,0,Z_LAYER_UNIT), Quaternion.identity);
		obj.transform.parent = transform;		
		UnitEnemy objClass = (UnitEnemy)obj.GetComponent("UnitEnemy");		
		objClass.UnitType = UnitType;
		objClass.unitNumber = countUnits;
		objClass.selectedPathRandom = selectedPathRandom;
		objClass.selectedPath = selectedPath;
		objClass.Init();		
		return objClass;	
	}
	
	/// <summary>
	/// Test spawner that pins health and money at 9999 on every call. On every 81st call it spawns
	/// a type-4 ground unit on path 1, since Random.Range(4, 4) returns 4.
	/// </summary>
	private void gameLoopCreateUnitsDebug()
	{			
		HealthCurrent = 9999;
		MoneyCount = 9999;
		frameCounter++;
		if (frameCounter > 80)
		{
			frameCounter = 0;
		}
		else
		{
			return;
		}
					
		setUnitEnemyArray(createUnitEnemy(UnityEngine.Random.Range(UNIT_TYPE_4, UNIT_TYPE_4), 1, UnityEngine.Random.Range(0,4)), false);	
	}
	
	/// <summary>
	/// Performs one game-loop step per fixed update, so ButtonClick_SPEED doubles the pace by
	/// halving fixedDeltaTime. Pause and the options panel stop everything, including the
	/// end-of-level exit.
	/// </summary>
	void FixedUpdate ()
	{
		if (isPause) { return; }
		if (isOptions) { return; }
		if (!isInitEngine) { return; }
		if (isEndLevel)
		{
			if (!musicFx.isPlaying)
			{
				// isInitEngine is cleared before exiting so that no later step repeats the exit.
				isInitEngine = false;
				ButtonClick_ExitGame();
			}
			return;
		}
		
		// Health at or below 0 is game over; SubHealth can push it below 0.
		if (HealthCurrent <= 0)
		{
			// Game over clears the map and then toggles the options panel through
			// ButtonClick_OPTIONS.
			isEndLevel = true;
			RemoveAllElementsOnMap();
			ButtonClick_OPTIONS();
		}
		
		gameGlobalTime ++;		
		gameLoopCreateUnits();
		
		//draw cursor... move next... ***			
		if (cursorTargetCounter != 0)
		{
			if (!isFirstWave)
			{
				if (isPause == false)
				{
					cursorTargetCounter--;		
				}		
				if (cursorTargetCounter == 0)
				{
					GameObject[] objs = GameObject.FindGameObjectsWithTag("CursorPath");
					for (int i = 0; i < objs.Length; i++)
					{
						Destroy(objs[i]);
					}
				}	
			}
		}
	}
	
	/// <summary>
	/// Selects the Tower on the parent of the touched sprite object and shows its panel and range.
	/// It is ignored while another tower is already selected.
	/// </summary>
	void selectedTowerHandler(GameObject spriteTowerObject)
	{
		if (selectedTower == null)
		{
			Transform parent = spriteTowerObject.transform.parent;
			GameObject rr = parent.gameObject;
			selectedTower = rr.GetComponent<Tower>();			
			ShowTowerInfo();
			selectedTower.isShowRadius = true;
			playSound(SOUND_BUTTON_TOWER_SELECTED);
		}		
	}
	
	/// <summary>
	/// Plays the upgrade voice when the tower is past stage 0 and the construction voice otherwise.
	/// The panel is refreshed only if this tower is the selected one.
	/// </summary>
	void upgradeCompleteHandler(Tower tower)
	{				
		if (tower.UpgradeStage > 0)
		{
			playVoice(VOICE_UPDATE_COMPLETE);
		}
		else
		{
			playVoice(VOICE_CONSTRUCTION_COMPLETE);
		}
		
		if (selectedTower == tower)
		{
			ShowTowerInfo();
		}		
	}
	
	/// <summary>
	/// Shows how far the ability has recharged. progView is 100 minus the counter's share of its
	/// maximum, so counter 30 of 120 shows "HELLFIRE 75%".
	/// </summary>
	void updateActivate() //Activate
	{
		if (selectedTower != null)
		{			
			int progView = (int) ((float) selectedTower.counterAbilityProgress / (float) selectedTower.MaxCounterAbilityProgress * 100);						
			progView = 100 - progView;
			labelActivate.text = "HELLFIRE " + progView.ToString() + "%";
			labelActivate.Commit();
		}
	}
	
	/// <summary>
	/// Rebuilds the right panel for selectedTower from its current stats and MoneyCount, then shows
	/// it. It does nothing for a missing or removed tower. Money changes, targeting buttons and
	/// tower callbacks call it again to keep the enabled states current.
	/// </summary>
	void ShowTowerInfo()
	{		
		if (selectedTower != null)
		{
			if (!selectedTower.isRemove)
			{
				Color a = new Color(0.5058824f, 0.4862745f, 0.42352942f);
				Color b = new Color(0.89411765f, 0.74509805f, 0.49411765f);
				if (selectedTower.isUpgrade != UPGRADE_STATUS_FREE)
				{	
					labelSale.color = a;							
					button_Sale.enabled = false;
				}
				else
				{
					labelSale.color = new Color(0.7058824f, 0.7058824f, 0.7058824f);
					button_Sale.enabled = true;
				}		
				// The sell price is 70 percent of Price, truncated, so Price 50 gives 35.
				int priceSale = (int) (selectedTower.Price * COEFFICIENT_SALE);							
				labelSale.text = "Sell " + priceSale.ToString() + " $"; 
				labelSale.Commit();		
				
				// Activate is offered only when the ability is off, no build or upgrade is running
				// and the recharge counter is back at 0.
				if (!selectedTower.isEnableAbility && selectedTower.isUpgrade == UPGRADE_STATUS_FREE && selectedTower.counterAbilityProgress == 0)
				{
					Color e = new Color(0.8745098f, 0.24705882f, 0.24705882f);
					labelActivate.color = e;		
					button_Activate.enabled = true;
				}
				else
				{
					labelActivate.color = a;
					button_Activate.enabled = false;
				}	
				labelActivate.Commit();		
								
				// Upgrade is enabled only with stages left, a positive price, enough money, no
				// upgrade running and the ability off. It is hidden when no upgrade exists and
				// greyed otherwise. The text set in these branches is replaced below by the stage
				// check.
				if (
					selectedTower.MaxUpgradeValue > selectedTower.UpgradeStage 
					&& 
					selectedTower.PriceUpgrade > 0 
					&& 
					MoneyCount >= selectedTower.PriceUpgrade 
					&& 
					selectedTower.isUpgrade == UPGRADE_STATUS_FREE 
					&&
					selectedTower.isEnableAbility == false
				)
				{
					labelUpgrade.color = b;	
					button_Upgrade.enabled = true;					
				}
				else if (selectedTower.PriceUpgrade == 0 || selectedTower.MaxUpgradeValue == selectedTower.UpgradeStage)
				{
					labelUpgrade.text = string.Empty;
					button_Upgrade.enabled = false;
				}
				else
				{			
					labelUpgrade.color = a;
					button_Upgrade.enabled = false;					
				}							
				// Progress bar sprite by stage: stages -1 and 0 hide the bar, 1 to 3 use numbered
				// sprites and 4 uses the full one. Any other stage leaves the bar as it was.
				switch (selectedTower.UpgradeStage)
				{
					case -1: case 0:
						sprite_ProgressBar.gameObject.active = false;
						break;
					case 1:
						sprite_ProgressBar.spriteId = sprite_ProgressBar.GetSpriteIdByName("progressbarUpgrade1");						
						sprite_ProgressBar.gameObject.active = true;
						break;
					case 2: 
						sprite_ProgressBar.spriteId = sprite_ProgressBar.GetSpriteIdByName("progressbarUpgrade2");	
						sprite_ProgressBar.gameObject.active = true;
						break;
					case 3:
						sprite_ProgressBar.spriteId = sprite_ProgressBar.GetSpriteIdByName("progressbarUpgrade3");	
						sprite_ProgressBar.gameObject.active = true;
						break;
					case 4:
						sprite_ProgressBar.spriteId = sprite_ProgressBar.GetSpriteIdByName("progressbarUpgrade");	
						sprite_ProgressBar.gameObject.active = true;
						break;
				}		
																		
				if (selectedTower.MaxUpgradeValue > selectedTower.UpgradeStage)
				{
					labelUpgrade.text = "Upgrade " + selectedTower.PriceUpgrade.ToString() + " $";
				}
				else
				{
					labelUpgrade.text = string.Empty;
				}						
				labelUpgrade.Commit();
								
				labelNearest.color = a;
				labelStrong.color = a;
				labelWeak.color = a;
				switch (selectedTower.typeSearchTarget)
				{
					case TYPE_SEARCH_TARGET_DISTANCE:						
						labelNearest.color = b;
						break;
					case TYPE_SEARCH_TARGET_STRONG:						
						labelStrong.color = b;
						break;
					case TYPE_SEARCH_TARGET_WEAK:						
						labelWeak.color = b;
						break;
				}						
				labelNearest.Commit();
				labelStrong.Commit();
				labelWeak.Commit();												
				
				labelTowerName.text = selectedTower.UnitName;				
				labelTowerName.Commit();
				
				// The displayed upgrade time is 2^(stage + 2): 4 at stage 0, 8 at stage 1 and 16
				// at stage 2.
				int progressUpgradeTime = (int) Mathf.Pow(2.0f, (selectedTower.UpgradeStage + 2)); 
				int powerCur = selectedTower.PowerView;
				// Next-level figures double the power and add 10 percent to the range, truncated.
				// PowerView 15 shows "15 > 30" and FireRadius 100 shows "100 > 110".
				int powerNext = (int) (selectedTower.PowerView * COEFFICIENT_POWER);
				int fireRadiusCur = (int) selectedTower.FireRadius;
				int fireRadiusNext = (int) (selectedTower.FireRadius * COEFFICIENT_FIRE_RADIUS);
				if(selectedTower.MaxUpgradeValue > selectedTower.UpgradeStage)
				{
					labelTowerInfo.text = "Power " + powerCur.ToString() + " > " + powerNext.ToString() + "\nFire range " + fireRadiusCur.ToString() + " > " + fireRadiusNext.ToString() + "\nUpgrade time " + progressUpgradeTime.ToString() + " sec";
				}
				else
				{
					labelTowerInfo.text = "Power " + powerCur.ToString() + "\nFire range " + fireRadiusCur.ToString() + "\nUpgrade full";	
				}								
				labelTowerInfo.Commit();
				
				rightPanelShow();
			}			
		}
	}
	
	/// <summary>
	/// Starts the tower ability and closes the panel. The selection is cleared so the panel is not
	/// redrawn for that tower.
	/// </summary>
	void ButtonClick_Activate()
	{
		if (selectedTower != null && !selectedTower.isEnableAbility)
		{					
			selectedTower.setTowerAbility();			
			rightPanelHide();
			selectedTower = null;
		}		
	}
	
	/// <summary>
	/// Repeats the enabling checks of ShowTowerInfo except the positive-price test, then pays and
	/// sets status 1. The panel is then closed and the selection cleared.
	/// </summary>
	void ButtonClick_Upgrade()
	{				
		if (selectedTower != null)
		{
			if (selectedTower.MaxUpgradeValue > selectedTower.UpgradeStage)			
			{
				if (selectedTower.isUpgrade == UPGRADE_STATUS_FREE)				
				{
					if (MoneyCount >= selectedTower.PriceUpgrade)
					{
						if (!selectedTower.isEnableAbility)
						{
							playVoice(VOICE_UPDATE);							
							AddMoneyCount(-selectedTower.PriceUpgrade);
							selectedTower.isUpgrade = UPGRADE_STATUS_BEGIN;
							rightPanelHide();
							selectedTower = null;
						}
					}
				}
			}
		}
	}
		
	
	/// <summary>
	/// Marks the tower for deletion and calls eraseTower. No status check is made here;
	/// ShowTowerInfo disables the sell button during builds and upgrades.
	/// </summary>
	void ButtonClick_Sale()
	{		
		if (selectedTower != null)
		{	
			playVoice(VOICE_SALE);
			selectedTower.isDelete = true;
			selectedTower.eraseTower();
			selectedTower = null;			
			rightPanelHide();			
		}
	}
	
	/// <summary>
	/// Each targeting button sets the tower's mode, plays its voice line and redraws the panel so
	/// the chosen mode is highlighted.
	/// </summary>
	void ButtonClick_Nearest()
	{
		if (selectedTower != null)
		{
			playVoice(VOICE_NEAREST_TARGET);
			selectedTower.typeSearchTarget = TYPE_SEARCH_TARGET_DISTANCE;
			ShowTowerInfo();
		}				
	}
	
	void ButtonClick_Strong()
	{
		if (selectedTower != null)
		{
			playVoice(VOICE_STRONG_TARGET);
			selectedTower.typeSearchTarget = TYPE_SEARCH_TARGET_STRONG;
			ShowTowerInfo();
		}		
	}
	
	void ButtonClick_Weak()
	{
		if (selectedTower != null)
		{
			playVoice(VOICE_WEAK_TARGET);
			selectedTower.typeSearchTarget = TYPE_SEARCH_TARGET_WEAK;
			ShowTowerInfo();
		}
	}
	
	/// <summary>
	/// Refreshes the panel when the finished tower is the selected one.
	/// </summary>
	void ActivateComplete(Tower tower)
	{
		if ((selectedTower != null) && (selectedTower == tower))
		{
			ShowTowerInfo();
		}
	}
  
	/// <summary>
	/// Tells whether MoneyCount covers the fixed build price of a tower type. Any other type
	/// returns false, and the build buttons then leave selectNumberTower unchanged.
	/// </summary>
	bool checkTowerPaid(int unitT)
	{
		bool state = false;
		switch (unitT)
		{
			case TOWER_MACHINE_GUN:
				if (MoneyCount >= iPrice1)
				{
					state = true;
				}
				else
				{
					state = false;
				}
				break;
			case TOWER_ROCKET_LAUNCHER:
				if (MoneyCount >= iPrice2)
				{
					state = true;
				}
				else
				{
					state = false;
				}
				break;
			case TOWER_NITROGEN:
				if (MoneyCount >= iPrice3)
				{
					state = true;
				}
				else
				{
					state = false;
				}
				break;
			case TOWER_LIGHTNING:				
				if (MoneyCount >= iPrice4)
				{
					state = true;
				}
				else
				{
					state = false;
				}
				break;
			case TOWER_FLAMETHROWER:
				if (MoneyCount >= iPrice5)
				{
					state = true;
				}
				else
				{
					state = false;
				}
				break;
			case TOWER_HOWITZER:
				if (MoneyCount >= iPrice6)
				{
					state = true;
				}
				else
				{
					state = false;
				}
				break;
		}				
		return state;
	}
	
	/// <summary>
	/// Updates the six build buttons in the order machine gun, rocket launcher, nitrogen,
	/// lightning, flamethrower, howitzer. IsTowers[i] of -1 locks button i (text cleared, lock
	/// sprite); otherwise the button is enabled only if MoneyCount reaches that tower's price.
	/// </summary>
	void initTowerLabelPanel()
	{
		Color cText = new Color(1.0f, 0.9411765f, 0.6392157f);
		Color cError = new Color(0.9019608f, 0.11764706f, 0.11764706f);
	
		if (levelData.IsTowers[0] != -1)
		{
			if (MoneyCount >= iPrice1)
			{
				label_MachineGun.color = cText;
				sprite_MachineGun.spriteId = sprite_MachineGun.GetSpriteIdByName("tower1_icon_active");
				button_MachineGun.enabled = true;
			}
			else
			{
				label_MachineGun.color = cError;
				sprite_MachineGun.spriteId = sprite_MachineGun.GetSpriteIdByName("tower1_icon_noactive");
				button_MachineGun.enabled = false;
			}
		}
		else
		{
			label_MachineGun.text = string.Empty;
			label_MachineGun.Commit();
			button_MachineGun.enabled = false;			
			sprite_MachineGun.spriteId = sprite_MachineGun.GetSpriteIdByName("tower_button_lock");
		}
			
		if (levelData.IsTowers[1] != -1)
		{
			if (MoneyCount >= iPrice2)
			{
				label_RocketLauncher.color = cText;
				sprite_RocketLauncher.spriteId = sprite_RocketLauncher.GetSpriteIdByName("tower2_icon_active");
				button_RocketLauncher.enabled = true;
			}
			else
			{
				label_RocketLauncher.color = cError;
				sprite_RocketLauncher.spriteId = sprite_RocketLauncher.GetSpriteIdByName("tower2_icon_noactive");
				button_RocketLauncher.enabled = false;
			}
		}
		else
		{
			label_RocketLauncher.text = string.Empty;
			label_RocketLauncher.Commit();
			button_RocketLauncher.enabled = false;			
			sprite_RocketLauncher.spriteId = sprite_RocketLauncher.GetSpriteIdByName("tower_button_lock");	
		}
			
		if (levelData.IsTowers[2] != -1)
		{
			if (MoneyCount >= iPrice3)
			{
				label_Nitrogen.color = cText;
				sprite_Nitrogen.spriteId = sprite_Nitrogen.GetSpriteIdByName("tower4_icon_active");
				button_Nitrogen.enabled = true;
			}
			else
			{
				label_Nitrogen.color = cError;
				sprite_Nitrogen.spriteId = sprite_Nitrogen.GetSpriteIdByName("tower4_icon_noactive");
				button_Nitrogen.enabled = false;
			}
		}
		else
		{
			label_Nitrogen.text = string.Empty;
			label_Nitrogen.Commit();		
			button_Nitrogen.enabled = false;
			sprite_Nitrogen.spriteId = sprite_Nitrogen.GetSpriteIdByName("tower_button_lock");
		}
			
		if (levelData.IsTowers[3] != -1)
		{
			if (MoneyCount >= iPrice4)
			{
				label_Lightning.color = cText;
				sprite_Lightning.spriteId = sprite_Lightning.GetSpriteIdByName("tower3_icon_active");
				button_Lightning.enabled = true;
			}
			else
			{
				label_Lightning.color = cError;
				sprite_Lightning.spriteId = sprite_Lightning.GetSpriteIdByName("tower3_icon_noactive");
				button_Lightning.enabled = false;
			}
		}
		else
		{
			label_Lightning.text = string.Empty;
			label_Lightning.Commit();
			button_Lightning.enabled = false;
			sprite_Lightning.spriteId = sprite_Lightning.GetSpriteIdByName("tower_button_lock");
		}
			
		if (levelData.IsTowers[4] != -1)
		{
			if (MoneyCount >= iPrice5)
			{
				label_Flamethrower.color = cText;
				sprite_Flamethrower.spriteId = sprite_Flamethrower.GetSpriteIdByName("tower5_icon_active");
				button_Flamethrower.enabled = true;
			}
			else
			{
				label_Flamethrower.color = cError;
				sprite_Flamethrower.spriteId = sprite_Flamethrower.GetSpriteIdByName("tower5_icon_noactive");
				button_Flamethrower.enabled = false;
			}
		}
		else
		{
			label_Flamethrower.text = string.Empty;
			label_Flamethrower.Commit();
			button_Flamethrower.enabled = false;
			sprite_Flamethrower.spriteId = sprite_Flamethrower.GetSpriteIdByName("tower_button_lock");
		}
			
		if (levelData.IsTowers[5] != -1)
		{
			if (MoneyCount >= iPrice6)
			{
				label_Howitzer.color = cText;
				sprite_Howitzer.spriteId = sprite_Howitzer.GetSpriteIdByName("tower6_icon_active");
				button_Howitzer.enabled = true;
			}
			else
			{
				label_Howitzer.color = cError;
				sprite_Howitzer.spriteId = sprite_Howitzer.GetSpriteIdByName("tower6_icon_noactive");
				button_Howitzer.enabled = false;
			}
		}
		else
		{
			label_Howitzer.text = string.Empty;
			label_Howitzer.Commit();
			button_Howitzer.enabled = false;
			sprite_Howitzer.spriteId = sprite_Howitzer.GetSpriteIdByName("tower_button_lock");
		}
		
		label_MachineGun.Commit();
		label_RocketLauncher.Commit();
		label_Nitrogen.Commit();
		label_Lightning.Commit();
		label_Flamethrower.Commit();
		label_Howitzer.Commit();		
	}
	
	/// <summary>
	/// Every money change goes through here, so the money label, build buttons and open tower panel
	/// stay in step. Negative values pay for things.
	/// </summary>
	void AddMoneyCount(int val)
	{
		MoneyCount += val;
		label_Money.text = MoneyCount.ToString() + "$";
		label_Money.Commit();
		initTowerLabelPanel();
		if (rightPanelIsEnable())
		{
			ShowTowerInfo();
		}
	}
	
	/// <summary>
	/// Damage is applied only while health is positive: one hit can take it below zero, but later
	/// hits do not lower it further.
	/// </summary>
	void SubHealth(int HealthDamage)
	{
		if (HealthCurrent > 0)
		{
			HealthCurrent -= HealthDamage;			
		}
		label_Health.text = "Health " + HealthCurrent.ToString();
		label_Health.Commit();
	}
	
	/// <summary>
	/// Clears the map, unpauses, toggles the options panel, restarts the wave button animation and
	/// rebuilds the path points for the wave tables. InitEngine then resets the counters.
	/// </summary>
	void ButtonClick_RestartLevel()
	{		
		RemoveAllElementsOnMap();
		label_Info.text = string.Empty;
		label_Info.Commit();
		if (isPause)
		{
			ButtonClick_PAUSE();
		}				
		ButtonClick_OPTIONS();
		sprite_ButtonWave.Play();
		isFirstWave = true;
		levelData.InitPathPoints(levelData.arrayWaves);
		InitEngine();		
	}
		
	/// <summary>
	/// Flips the music flag, updates its label and starts or stops musicFx, then calls
	/// dataManager.CheckSound.
	/// </summary>
	void ButtonClick_Music()
	{		
		if (dataManager.isMusic)
		{
			dataManager.isMusic = false;
			labelMusic.text = "Music OFF";
			labelMusic.Commit();
			musicFx.Stop();
		}
		else
		{
			dataManager.isMusic = true;
			labelMusic.text = "Music ON";
			labelMusic.Commit();
			musicFx.Play();
		}				
		dataManager.CheckSound();
	}
	
	/// <summary>
	/// Flips the sound flag. The flag gates both playSound overloads and playVoice.
	/// </summary>
	void ButtonClick_Sound()
	{		
		if (dataManager.isSound)
		{
			dataManager.isSound = false;
			labelSound.text = "Sound OFF";
			labelSound.Commit();
		}
		else
		{
			dataManager.isSound = true;
			labelSound.text = "Sound ON";
			labelSound.Commit();
		}
		
		dataManager.CheckSound();
	}
	
	/// <summary>
	/// Saves only while a level is in progress: after the first wave has started and before the
	/// level has ended.
	/// </summary>
	void AutoSaveGameStateData()
	{
		if ((isEndLevel == false) && (isFirstWave == false))
		{
			SaveGameState();
		}
	}
	
	/// <summary>
	/// Asks the DataManager to save by message, destroys the map object, the main camera and this
	/// object, and loads the scene named LevelScene.
	/// </summary>
	void ButtonClick_ExitGame()
	{		
		dataManager.SendMessage("SaveGameData");
		Destroy(GameObject.FindGameObjectWithTag("Map"));
		Destroy(Camera.main.gameObject);		
		Application.LoadLevel("LevelScene");
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Used for leaving mid-level: the state is saved first, under the same conditions as
	/// AutoSaveGameStateData.
	/// </summary>
	void ButtonClick_ExitGameSave()
	{
		AutoSaveGameStateData();
		ButtonClick_ExitGame();
	}
	
	/// <summary>
	/// When the app is paused, progress is saved and the options panel is opened if it was closed.
	/// Because of that, FixedUpdate stays halted when the app returns.
	/// </summary>
	void OnApplicationPause() 
	{
		if (dataManager != null)
		{
			dataManager.SendMessage("SaveGameData");
			AutoSaveGameStateData();
			
			if (isOptions == false)
			{
				ButtonClick_OPTIONS();
			}
		}
	}
	
	/// <summary>
	/// Toggles the options panel. While isOptions is true FixedUpdate does nothing, so opening the
	/// panel also halts play.
	/// </summary>
	void ButtonClick_OPTIONS()
	{		
		playVoice(SOUND_SHOW_SETTINGS);
		if (isOptions == false)
		{			
			sprite_ButtonOptions.spriteId = sprite_ButtonPause.GetSpriteIdByName("btn_options_i");			
			isOptions = true;
			settingPanelShow();			
		}
		else 
		{
			sprite_ButtonOptions.spriteId = sprite_ButtonPause.GetSpriteIdByName("btn_options");			
			isOptions = false;
			settingPanelHide();
		}
	}
	
	/// <summary>
	/// Only records a request. gameLoopCreateUnits acts on isStartNextWave in a later step and
	/// clears it there.
	/// </summary>
	void ButtonClick_WAVE()
	{	
		sprite_ButtonWave.Stop();
		isStartNextWave = true;
		//Hide button	
		setButtonNextWaveNone();
	}
	
	/// <summary>
	/// Toggles between normal and double speed by switching fixedDeltaTime between 0.04 and 0.02
	/// seconds, which doubles the FixedUpdate calls. gameSpeedFloat records the mode for saving.
	/// </summary>
	void ButtonClick_SPEED()
	{
		if (gameSpeedFloat == 1.0f)
		{
			sprite_ButtonSpeed.spriteId = sprite_ButtonSpeed.GetSpriteIdByName("btn_speed_i");
			Time.fixedDeltaTime = 0.020f;	
			gameSpeedFloat = 2.0f;
		}
		else
		{
			sprite_ButtonSpeed.spriteId = sprite_ButtonSpeed.GetSpriteIdByName("btn_speed");
			Time.fixedDeltaTime = 0.040f;
			gameSpeedFloat = 1.0f;
		}
	}
	
	/// <summary>
	/// Toggles isPause and the button sprite; FixedUpdate returns immediately while it is set.
	/// </summary>
	void ButtonClick_PAUSE()
	{	
		if (isPause == false)
		{
			sprite_ButtonPause.spriteId = sprite_ButtonPause.GetSpriteIdByName("btn_pause_i");
			isPause = true;			
		}
		else 
		{
			sprite_ButtonPause.spriteId = sprite_ButtonPause.GetSpriteIdByName("btn_pause");
			isPause = false;
		}
	}
	
	/// <summary>
	/// Each build button arms placement for its tower type only if the tower can be paid for.
	/// Update then creates the tower on the next held touch.
	/// </summary>
	void ButtonClick_TOWER_MACHINE_GUN()
	{
		if (checkTowerPaid(TOWER_MACHINE_GUN))
		{
			selectNumberTower = TOWER_MACHINE_GUN;
		}
	}
	
	void ButtonClick_TOWER_ROCKET_LAUNCHER()
	{
		if (checkTowerPaid(TOWER_ROCKET_LAUNCHER))
		{
			selectNumberTower = TOWER_ROCKET_LAUNCHER;
		}
	}
	
	void ButtonClick_TOWER_NITROGEN()
	{
		if (checkTowerPaid(TOWER_NITROGEN))
		{
			selectNumberTower = TOWER_NITROGEN;
		}
	}
	
	void ButtonClick_TOWER_LIGHTNING()
	{
		if (checkTowerPaid(TOWER_LIGHTNING))
		{
			selectNumberTower = TOWER_LIGHTNING;
		}
	}
	
	void ButtonClick_TOWER_FLAMETHROWER()
	{
		if (checkTowerPaid(TOWER_FLAMETHROWER))
		{
			selectNumberTower = TOWER_FLAMETHROWER;
		}
	}
	
	void ButtonClick_TOWER_HOWITZER()
	{
		if (checkTowerPaid(TOWER_HOWITZER))
		{
			selectNumberTower = TOWER_HOWITZER;
		}
	}
		
	/// <summary>
	/// Absolute value of a float.
	/// </summary>
	public float absf(float a)
	{
		if (a < 0) return -a;
		return a;
	}
	
	/// <summary>
	/// Returns the angle of (-ax, -ay) measured from the positive y axis, counter-clockwise, in
	/// radians. (0, -1) gives 0 and (-1, 0) gives -pi/2. When |ax| is within EPSILON, the sign of
	/// the negated y picks the vertical case.
	/// </summary>
	public float GetAngle(float ax, float ay)
	{
		ax = -ax;
		ay = -ay;

		float fRet;
		if ( absf(ax) > EPSILON)
		{
			fRet = ay / ax;

			fRet = Mathf.Atan(fRet);
			if (ax < 0)
			{
				fRet += M_PI;
			}
		}
		else if (ay > 0)
		{
			fRet = M_PI_2;
		}
		else
		{
			fRet =  -M_PI_2;
		}

		fRet -= M_PI_2;

		return fRet;
	}
	
	/// <summary>
	/// Radians to degrees, so pi/2 gives 90.
	/// </summary>
	public float CC_RADIANS_TO_DEGREES(float radian)
	{
		return ((radian) * (180.0f / M_PI));
	}

	/// <summary>
	/// Euclidean distance between two points. checkR is true only when the distance is strictly
	/// less than r.
	/// </summary>
	private float getR(Vector2 point1, Vector2 point2)
	{
		float x = point1.x - point2.x;
		float y = point1.y - point2.y;		
		return Mathf.Sqrt(x*x + y*y);
	}
	
	private bool checkR(Vector2 point1, Vector2 point2, float r)
	{
		if (getR(point1, point2) < r)
		{
			return true;
		}		
		return false;
	}
	
	/// <summary>
	/// Lays arrow sprites every 10 points along variant 0 of each path, rotated to the walking
	/// direction. Path 0 is included only when some wave has column 0 set to 1; it gets the
	/// "cursor" image, and other paths get "cursor3".
	/// </summary>
	void drawPathUnits()
	{		
		int i0 = 1;
		for (int i = 0; i < CountWaves; i++)
		{
			if (levelData.THE_WAVES_PATH[i, 0] == 1)
			{
				i0 = 0;
				break;
			}			
		}		
		
		float dist = 5;	
		dist = dist * 2;
		
		// destPointFloat is the last arrow position. When the current path point is within 10, gg
		// moves on until the summed distances from destPointFloat reach 10; otherwise the same
		// point is approached again. Each iteration therefore moves destPointFloat 10 points
		// toward a path point.
		for (int i = i0; i < levelData.CountPathLevel; i++)
		{
			int gg = 0;
			if (levelData.PathMap[i, 0].PointsPath.Length == 0) continue;
			Vector2 destPointFloat = levelData.PathMap[i, 0].PointsPath[0];
			while (gg < levelData.PathMap[i, 0].PointsPath.Length)
			{			
				Vector2 newPointFloat = levelData.PathMap[i, 0].PointsPath[gg];
				float oldR = Vector2.Distance(newPointFloat, destPointFloat);
								
				if (dist >= oldR)
				{
					if (gg >= levelData.PathMap[i, 0].PointsPath.Length)
					{
						break;
					}
					
					float oldRSum = 0;
					do
					{												
						if (gg >= levelData.PathMap[i, 0].PointsPath.Length)
						{
							break;
						}
						newPointFloat = levelData.PathMap[i, 0].PointsPath[gg];
						oldRSum += Vector2.Distance(destPointFloat, newPointFloat);
						gg++;						
					} while (oldRSum < dist);					
				}				
				
				// v is the step reversed, and GetAngle negates it back, so the angle follows the
				// step direction k. A step toward +y gives angle 0.
				Vector2 k = newPointFloat - destPointFloat;
				k.Normalize();				
				Vector2 v = destPointFloat + k * dist;					
				v = (v - destPointFloat);
				v.x = -v.x;
				v.y = -v.y;												
				destPointFloat = (destPointFloat + k * dist);
				float angle = GetAngle(v.x, v.y);
				
				// Point space is divided by scalePoints to get world coordinates.
				Vector3 cursorPos = new Vector3((destPointFloat.x / scalePoints), (destPointFloat.y / scalePoints), Z_LAYER_UNIT);
				
				bool isCreate = true;
				// An arrow is skipped when any SpriteEffect lies within 50 points (about 1.56
				// units). The distance includes the 1-unit gap between the arrow's z of -1 and the
				// 0 used for the other sprite.
				GameObject[] objsSE = GameObject.FindGameObjectsWithTag("SpriteEffect");
				if (objsSE != null)
				{
					for (int j = 0; j < objsSE.Length; j++)
					{   						
						if (objsSE[j] != null)
						{	
							Vector3 spritePosition = objsSE[j].transform.position;
							float r = Vector3.Distance(cursorPos, new Vector3(spritePosition.x, spritePosition.y, 0));
							if (r < (50.0f/scalePoints))
							{
								isCreate = false;
								break;
							}
						}						
					}
				}		
				
				if (!isCreate)
				{
					continue;
				}
				
				// Arrows are static, unanimated sprites with zero duration and a 3-second fade.
				// clearPathUnits later gives them a duration of 4.
				GameObject obj = (GameObject)Instantiate(explosion.SpriteEffectPrefab, cursorPos, Quaternion.identity);
				obj.isStatic = true; 
				SpriteEffect SpriteEffectObject = obj.GetComponent<SpriteEffect>();
				obj.transform.parent = this.transform;					
				SpriteEffectObject.isAnimate = false;    	
				SpriteEffectObject.isRandomAngle = false;    	
				obj.transform.eulerAngles = new Vector3(0, 0, CC_RADIANS_TO_DEGREES(angle));
				if (i == 0)
				{
					SpriteEffectObject.imageName = "cursor";
				}
				else
				{
					SpriteEffectObject.imageName = "cursor3";
				}								
				SpriteEffectObject.duration = 0;
				SpriteEffectObject.durationFade = 3.0f;
			}			
		}		
	}
	
	/// <summary>
	/// Sets duration 4 on every object tagged SpriteEffect, not only the arrows. It is called when
	/// the first wave starts.
	/// </summary>
	void clearPathUnits()
	{
		GameObject[] objsBlood = GameObject.FindGameObjectsWithTag("SpriteEffect");
		if (objsBlood != null)
		{
			for (int i = 0; i < objsBlood.Length; i++)
			{   
				SpriteEffect currentSE = objsBlood[i].GetComponent<SpriteEffect>();
				currentSE.duration = 4.0f;				
			}	
		}
	}	
	
	/// <summary>
	/// Creates a DrawCursorPath for one path number, parented to this object. FixedUpdate destroys
	/// it through the CursorPath tag.
	/// </summary>
	void drawCursor(int PathNumber)
	{
		GameObject objCursor = (GameObject)Instantiate(drawCursorPathPrefab, new Vector3(0, 0, 0), Quaternion.identity);
		DrawCursorPath currentDC = objCursor.GetComponent<DrawCursorPath>();
		currentDC.PathNumber = PathNumber;
		objCursor.transform.parent = transform;
	}		
	
	/// <summary>
	/// Destroys every tagged tower, unit and sprite effect. The slot arrays keep their references,
	/// and destroyed Unity objects compare equal to null once destruction takes effect at the end
	/// of the frame.
	/// </summary>
	private void RemoveAllElementsOnMap()
	{		
		GameObject[] objsTower = GameObject.FindGameObjectsWithTag("Tower");
		for (int i = 0; i < objsTower.Length; i++)
		{
			Destroy(objsTower[i]);
		}
		
		GameObject[] objsUnitEnemy = GameObject.FindGameObjectsWithTag("UnitEnemy");		
		for (int i = 0; i < objsUnitEnemy.Length; i++)
		{
			Destroy(objsUnitEnemy[i]);
		}
		
		GameObject[] objsBlood = GameObject.FindGameObjectsWithTag("SpriteEffect");
		for (int i = 0; i < objsBlood.Length; i++)
		{
			Destroy(objsBlood[i]);
		}
	}
	
	/// <summary>
	/// Scores the finished level, reports it, stores the best score and health, unlocks the next
	/// level and saves. isEndLevel is set first so that FixedUpdate switches to waiting for the
	/// music.
	/// </summary>
	void gameStartNextLevel()
	{		
		isEndLevel = true;		
		// The time bonus is 300 scaled down by the share of gameGlobalTimeMax used. 3000 of 6000
		// steps gives 150, and using all of it or more adds nothing.
		float k1 = (float) gameGlobalTime / (float) levelData.gameGlobalTimeMax;
		int timeScore = (int) (300 - 300 * k1);
		if (timeScore > 0)
		{
			scores += timeScore;
		}
		
		// The level achievement unlocks only when countRemoveBoss is 0 and the level defines a
		// non-zero achievement id.
		if (countRemoveBoss == 0)
		{			
			if (levelData.Achievement_ID != 0)
			{
				OpenFeintController.UnlockAchievement(levelData.Achievement_ID);
			}
		}
		
		// Finishing at full health reports progress of (currentlevel + 1) * 10 to a fixed
		// achievement id. Remaining health then adds 100 points each, so 15 health adds 1500.
		if (HealthCurrent == levelData.Health)
		{
			float kk = ((dataManager.currentlevel + 1) * 10);
			OpenFeintController.UpdateAchievement(IDEAL_AchievementId, kk);
		}
		
		scores = scores + (HealthCurrent*100);
		int currentLeaderBoard = 0;
		
		// If the difficulty matches none of the three constants, currentLeaderBoard stays 0.
		if (dataManager.levelDifficultyValue == DifficultyEasy) { currentLeaderBoard = levelData.Leaderboards_ID_EASY; }
		if (dataManager.levelDifficultyValue == DifficultyHard) { currentLeaderBoard = levelData.Leaderboards_ID_HARD; }
		if (dataManager.levelDifficultyValue == DifficultyMedium) { currentLeaderBoard = levelData.Leaderboards_ID_MEDIUM; }
		
		OpenFeintController.ReportScore(scores, currentLeaderBoard.ToString());			
		OpenFeintController.InGameNotificationHighScores(scores);
		
		// The best score and remaining health are stored for the level just played before
		// currentlevel advances. At the last level the index stays put. levelState of the
		// resulting current level is then set to 1.
		int bestScore = dataManager.levelScore[dataManager.currentlevel-1];
		if (scores > bestScore)
		{
			dataManager.levelScore[dataManager.currentlevel-1] = scores;
		}
		
		dataManager.levelHealth[dataManager.currentlevel-1] = HealthCurrent;
		if (dataManager.currentlevel == 10)
		{
			dataManager.isAllOpenLevels = true;
		}
		if (dataManager.currentlevel < (dataManager.MAX_COUNT_LEVELS_IN_GAME))
		{
			dataManager.currentlevel++;
		}
		dataManager.levelState[dataManager.currentlevel-1] = 1;
		
		label_Info.text = "HighScore: " + scores.ToString();
		label_Info.Commit();		
		dataManager.SendMessage("SaveGameData");
	}	
	
	/// <summary>
	/// Returns true when the tower may not be placed and false when it may, colouring the radar as
	/// it goes. A tower fails when it overlaps another registered tower or has a clear grid bit
	/// under its centre. It also fails when any of 8 points on its base circle, at 45-degree steps,
	/// is off the 2048 by 1536 point map or on a clear bit.
	/// </summary>
	bool checkSetTowerOnMap(Tower tower)
	{
		if (tower == null) { return true; }
		if (tower.isInitComplete == false) { return true; }
		
		for (int index = 0; index < arrayTower.Length; index++)
		{			
			if (arrayTower[index] == null) {continue;}
			if (arrayTower[index] == tower) {continue;}
			
			float distCenter = Vector2.Distance(tower.centerFloat, arrayTower[index].centerFloat);
			if (distCenter <= (tower.baseRadius + arrayTower[index].baseRadius))
			{	
				tower.setTowerRadiusColor(tower.radarError);
				return true;
			}
		}
		
		// Each bit covers 2 by 2 points, with 1024 cells per row. A centre at (100, 50) gives cell
		// 25 * 1024 + 50 = 25650, which is byte 3206, bit 2.
		int tmpindex = (((int) ((tower.centerFloat.y) / 2)) * 1024) + ((int) (tower.centerFloat.x / 2));
		int index1 = tmpindex / 8;
		// An index outside the array counts as blocked, without recolouring the radar.
		if (index1 >= bytesGrid.Length) {return true;}
		if (index1 < 0) {return true;}
		byte grid11 = bytesGrid[index1]; 		
		int d1 = tmpindex % 8;		
		int i = grid11 & (1 << d1);		
		if (i == 0) 
		{
			tower.setTowerRadiusColor(tower.radarError);
			return true;
		}
		
		float angle1 = 0.0f;
		int k = 8;
		bool b1 = true; 			
		float x1, y1;				
		float r1 = tower.baseRadius;
		Vector2  upgradeRangePointFloat = tower.centerFloat;
		
		//выходим если дошли до лимита	
		for (int i1 = 0; i1 < k; i1++)
		{
			x1 = upgradeRangePointFloat.x + r1 * Mathf.Cos(angle1);
			y1 = upgradeRangePointFloat.y + r1 * Mathf.Sin(angle1);						
			if (x1 > 2048.0f) {tower.setTowerRadiusColor(tower.radarError); return true;} 
			if (y1 > 1536.0f) {tower.setTowerRadiusColor(tower.radarError); return true;} 				
			if (x1 < 1.0f) {tower.setTowerRadiusColor(tower.radarError); return true;} 				
			if (y1 < 1.0f) {tower.setTowerRadiusColor(tower.radarError); return true;} 
			
			int tmpindex1 = (((int) ((y1) / 2)) * 1024 ) + ((int) (x1 / 2));			 
			int index = tmpindex1 / 8;			
			if (index >= bytesGrid.Length) {return true;}
			if (index < 0) {return true;}
			byte grid1 = bytesGrid[index]; 
			int d = tmpindex1 % 8;			
			i = grid1 & (1 << d);						

			if (i == 0) 
			{
				b1 = false;
			}
			// The angle step is 2 pi / 8, a 45-degree turn per sample.
			angle1 += (M_PI + M_PI) / k;
		}

		if (b1)
		{
			tower.setTowerRadiusColor(tower.radarSuccess);
			return false;
		}
		else
		{
			tower.setTowerRadiusColor(tower.radarError);
			return true;
		}		
	}
	
	/// <summary>
	/// Replaces the clip on the effects source and plays it, which cuts off the effect that was
	/// playing.
	/// </summary>
	private void playSound(AudioClip audioClip)
	{
		if (dataManager.isSound)
		{
			soundFx.clip = audioClip;     
			soundFx.Play();
		}
	}
	
	/// <summary>
	/// PlayOneShot overlaps the current clip at the given volume, so countdown ticks do not cut off
	/// other effects.
	/// </summary>
	private void playSound(AudioClip audioClip, float vol)
	{
		if (dataManager.isSound == true)
		{
			soundFx.PlayOneShot(audioClip, vol);
		}
	}
	
	/// <summary>
	/// Uses the voice source, so voice lines do not interrupt effects. It is gated by the sound
	/// flag, not the music flag.
	/// </summary>
	private void playVoice(AudioClip audioClip)
	{
		if (dataManager.isSound == true)
		{
			voiceFx.clip = audioClip;     
			voiceFx.Play();
		}
	}
	
	
	/// <summary>
	/// Panels are shown or hidden by setting a z value on AutoResizePanel, 1.2 for shown and 0 for
	/// hidden. UpdatePanel is called only when the value changes, and rightPanelIsEnable treats any
	/// non-zero value as open.
	/// </summary>
	public void rightPanelHide()
	{		
		if (autoResizePanel.Z_RIGHT_PANEL != 0)
		{
			autoResizePanel.Z_RIGHT_PANEL = 0;
			autoResizePanel.UpdatePanel();
		}
	}
	
	private void rightPanelShow()
	{
		if (autoResizePanel.Z_RIGHT_PANEL != 1.2f)
		{
			autoResizePanel.Z_RIGHT_PANEL = 1.2f;
			autoResizePanel.UpdatePanel();
		}
	}
	
	private void settingPanelHide()
	{
		if (autoResizePanel.Z_SETTING_PANEL != 0)
		{
			autoResizePanel.Z_SETTING_PANEL = 0;
			autoResizePanel.UpdatePanel();
		}
	}
	
	private void settingPanelShow()
	{
		if (autoResizePanel.Z_SETTING_PANEL != 1.2f)
		{
			autoResizePanel.Z_SETTING_PANEL = 1.2f;
			autoResizePanel.UpdatePanel();
		}
	}
	
	private bool rightPanelIsEnable()
	{
		if (autoResizePanel.Z_RIGHT_PANEL != 0)
		{
			return true;
		}
		return false;		
	}
	
	/// <summary>
	/// Snapshots the level counters, labels, every live unit and tower, and each path's wave index
	/// into a fresh gameStateData, then writes it with SaveGameStateData. An entry with UnitType 0
	/// is an empty slot. Units and towers flagged isDelete, and towers not enabled, are written as
	/// empty.
	/// </summary>
	private void SaveGameState()
	{			
		gameStateData = new global::GAMESTATEDATA();
		gameStateData.currentIndex = new int[MAX_PATH_LEVEL];
		gameStateData.TowerData = new global::GAMESTATEDATA.TOWER_DATA[MAX_TOWERS];
		// The unit table has MAX_UNITS + MAX_UNITS_AIR (330) slots. Ground units keep their array
		// index (0..299). Air units then take the first free slots after them, so 300 ground plus
		// 30 air fits exactly.
		gameStateData.UnitData = new global::GAMESTATEDATA.UNIT_DATA[MAX_UNITS + MAX_UNITS_AIR];		

		gameStateData.Health = HealthCurrent;
		gameStateData.Score = scores;
		gameStateData.currentWave = CurrentWave;
		gameStateData.gameCounter = gameCounter;
		gameStateData.gameSpeedFloat = gameSpeedFloat;
		gameStateData.gameGlobalTime = gameGlobalTime;		
		gameStateData.Money = MoneyCount;
		gameStateData.currentLevel = dataManager.currentlevel;
		gameStateData.levelDifficultyValue = dataManager.levelDifficultyValue;
		gameStateData.isFirstWave = isFirstWave;		
		gameStateData.isStartNextWave = isStartNextWave;
		gameStateData.gameLoopBusy = gameLoopBusy;
		gameStateData.statusButtonWave = statusButtonWave;
		
		gameStateData.sCurrentWave = label_Wave.text;				
		gameStateData.sInfo = label_Info.text;
		
		for (int j = 0; j < MAX_UNITS; j++)
		{						
			if (arrayUnitEnemy[j] != null)
			{		
				if (arrayUnitEnemy[j].isDelete == false)
				{					
					gameStateData.UnitData[j].centerFloat_x = arrayUnitEnemy[j].centerFloat.x;
					gameStateData.UnitData[j].centerFloat_y = arrayUnitEnemy[j].centerFloat.y;
					gameStateData.UnitData[j].position_x = arrayUnitEnemy[j].transform.position.x;
					gameStateData.UnitData[j].position_y = arrayUnitEnemy[j].transform.position.y;
					gameStateData.UnitData[j].position_z = arrayUnitEnemy[j].transform.position.z;
					gameStateData.UnitData[j].UnitType = arrayUnitEnemy[j].UnitType;
					gameStateData.UnitData[j].isAnimated = arrayUnitEnemy[j].isAnimated;
					gameStateData.UnitData[j].imageName = arrayUnitEnemy[j].imageName;
					gameStateData.UnitData[j].flameTimeCounter = arrayUnitEnemy[j].flameTimeCounter;
					gameStateData.UnitData[j].delayCounter = arrayUnitEnemy[j].delayCounter;
					gameStateData.UnitData[j].delayFactorCurrent = arrayUnitEnemy[j].delayFactorCurrent;
					gameStateData.UnitData[j].Velosity = arrayUnitEnemy[j].Velosity;
					gameStateData.UnitData[j].counterAir = arrayUnitEnemy[j].counterAir;
					gameStateData.UnitData[j].TargetCoordinateFloat_x = arrayUnitEnemy[j].TargetCoordinateFloat.x;
					gameStateData.UnitData[j].TargetCoordinateFloat_y = arrayUnitEnemy[j].TargetCoordinateFloat.y;
					gameStateData.UnitData[j].MaxVelosity = arrayUnitEnemy[j].MaxVelosity;
					gameStateData.UnitData[j].selectedPath = arrayUnitEnemy[j].selectedPath;
					gameStateData.UnitData[j].selectedPathRandom = arrayUnitEnemy[j].selectedPathRandom;					
					gameStateData.UnitData[j].isAir = arrayUnitEnemy[j].isAir;					
					gameStateData.UnitData[j].typeSourceUnit = arrayUnitEnemy[j].typeSourceUnit;
					gameStateData.UnitData[j].direction = arrayUnitEnemy[j].direction;
					gameStateData.UnitData[j].flameTime = arrayUnitEnemy[j].flameTime;
					gameStateData.UnitData[j].flameTimeDamage = arrayUnitEnemy[j].flameTimeDamage;
					gameStateData.UnitData[j].HealthCurrent = arrayUnitEnemy[j].HealthCurrent;
					gameStateData.UnitData[j].HealthFull = arrayUnitEnemy[j].HealthFull;					
				}
				else
				{
					gameStateData.UnitData[j].UnitType = 0;
				}
			}
			else
			{				
				gameStateData.UnitData[j].UnitType = 0;
			}
		}
		//Air object
		for (int j = 0; j < MAX_UNITS_AIR; j++)
		{						
			if (arrayUnitEnemyAir[j] != null)
			{		
				if (arrayUnitEnemyAir[j].isDelete == false)
				{					
					// Each air unit goes into the first entry still at UnitType 0. That entry can
					// be a gap among the ground indices as well as a slot above 299.
					for (int w = 0; w < MAX_UNITS + MAX_UNITS_AIR; w++)
					{
						if (gameStateData.UnitData[w].UnitType == 0)
						{						
							gameStateData.UnitData[w].centerFloat_x = arrayUnitEnemyAir[j].centerFloat.x;
							gameStateData.UnitData[w].centerFloat_y = arrayUnitEnemyAir[j].centerFloat.y;
							gameStateData.UnitData[w].position_x = arrayUnitEnemyAir[j].transform.position.x;
							gameStateData.UnitData[w].position_y = arrayUnitEnemyAir[j].transform.position.y;
							gameStateData.UnitData[w].position_z = arrayUnitEnemyAir[j].transform.position.z;
							gameStateData.UnitData[w].UnitType = arrayUnitEnemyAir[j].UnitType;
							gameStateData.UnitData[w].isAnimated = arrayUnitEnemyAir[j].isAnimated;
							gameStateData.UnitData[w].imageName = arrayUnitEnemyAir[j].imageName;
							gameStateData.UnitData[w].flameTimeCounter = arrayUnitEnemyAir[j].flameTimeCounter;
							gameStateData.UnitData[w].delayCounter = arrayUnitEnemyAir[j].delayCounter;
							gameStateData.UnitData[w].delayFactorCurrent = arrayUnitEnemyAir[j].delayFactorCurrent;
							gameStateData.UnitData[w].Velosity = arrayUnitEnemyAir[j].Velosity;
							gameStateData.UnitData[w].counterAir = arrayUnitEnemyAir[j].counterAir;
							gameStateData.UnitData[w].TargetCoordinateFloat_x = arrayUnitEnemyAir[j].TargetCoordinateFloat.x;
							gameStateData.UnitData[w].TargetCoordinateFloat_y = arrayUnitEnemyAir[j].TargetCoordinateFloat.y;
							gameStateData.UnitData[w].MaxVelosity = arrayUnitEnemyAir[j].MaxVelosity;
							gameStateData.UnitData[w].selectedPath = arrayUnitEnemyAir[j].selectedPath;
							gameStateData.UnitData[w].selectedPathRandom = arrayUnitEnemyAir[j].selectedPathRandom;					
							gameStateData.UnitData[w].isAir = arrayUnitEnemyAir[j].isAir;					
							gameStateData.UnitData[w].typeSourceUnit = arrayUnitEnemyAir[j].typeSourceUnit;
							gameStateData.UnitData[w].direction = arrayUnitEnemyAir[j].direction;
							gameStateData.UnitData[w].flameTime = arrayUnitEnemyAir[j].flameTime;
							gameStateData.UnitData[w].flameTimeDamage = arrayUnitEnemyAir[j].flameTimeDamage;
							gameStateData.UnitData[w].HealthCurrent = arrayUnitEnemyAir[j].HealthCurrent;
							gameStateData.UnitData[w].HealthFull = arrayUnitEnemyAir[j].HealthFull;							
							break;
						}
					}
				}				
			}						
		}		
				
		for (int j = 0; j < MAX_TOWERS; j++)
		{						
			if (arrayTower[j] != null)
			{		
				if (arrayTower[j].isEnable && arrayTower[j].isDelete == false)
				{
					gameStateData.TowerData[j].centerFloat_x = arrayTower[j].centerFloat.x;
					gameStateData.TowerData[j].centerFloat_y = arrayTower[j].centerFloat.y;
					gameStateData.TowerData[j].position_x = arrayTower[j].transform.position.x;
					gameStateData.TowerData[j].position_y = arrayTower[j].transform.position.y;
					gameStateData.TowerData[j].position_z = arrayTower[j].transform.position.z;
					gameStateData.TowerData[j].UpgradeStage = arrayTower[j].UpgradeStage;
					gameStateData.TowerData[j].UnitType = arrayTower[j].UnitType;
					gameStateData.TowerData[j].counterUpdateProgress = arrayTower[j].counterUpdateProgress;
					gameStateData.TowerData[j].isUpgrade = arrayTower[j].isUpgrade;
					gameStateData.TowerData[j].maxUpdateProgress = arrayTower[j].maxUpdateProgress;
					gameStateData.TowerData[j].isBusy = arrayTower[j].isBusy;
					gameStateData.TowerData[j].isRotate = arrayTower[j].isRotate;
					gameStateData.TowerData[j].countTimer = arrayTower[j].countTimer;	
					gameStateData.TowerData[j].direction = arrayTower[j].direction;
					gameStateData.TowerData[j].angleTower = arrayTower[j].angleTower;
					gameStateData.TowerData[j].spriteAngleTower = arrayTower[j].spriteAngleTower;
					gameStateData.TowerData[j].FireCounter = arrayTower[j].FireCounter;
					gameStateData.TowerData[j].currentPipe = arrayTower[j].currentPipe;
					gameStateData.TowerData[j].labelUpgradeStatusText = arrayTower[j].labelUpgradeStatus.text;
					gameStateData.TowerData[j].typeSearchTarget = arrayTower[j].typeSearchTarget;
					gameStateData.TowerData[j].MaxCounterAbilityProgress = arrayTower[j].MaxCounterAbilityProgress;
					gameStateData.TowerData[j].counterAbilityProgress = arrayTower[j].counterAbilityProgress;
					gameStateData.TowerData[j].MaxCounterAbility = arrayTower[j].MaxCounterAbility;
					gameStateData.TowerData[j].counterAbility = arrayTower[j].counterAbility;
					gameStateData.TowerData[j].isEnableAbility = arrayTower[j].isEnableAbility;
					gameStateData.TowerData[j].FireInterval_SAVE = arrayTower[j].FireInterval_SAVE;
					gameStateData.TowerData[j].TimeIceFlame_SAVE = arrayTower[j].TimeIceFlame_SAVE;
					gameStateData.TowerData[j].PowerCurrent__SAVE = arrayTower[j].PowerCurrent__SAVE;
				}
				else
				{
					gameStateData.TowerData[j].UnitType = 0;
				}
			}
			else
			{
				gameStateData.TowerData[j].UnitType = 0;
			}
		}	
		
		// Only the first CountPathLevel entries of currentIndex are filled; the array holds
		// MAX_PATH_LEVEL (7).
		for (int w = 0; w < levelData.CountPathLevel; w++)
		{
			int currentIndex = levelData.arrayWaves[w].currentIndex;
			gameStateData.currentIndex[w] = currentIndex;
		}
			
		SaveGameStateData();
	}
	
	/// <summary>
	/// Restores a save only if it matches the current level and difficulty. A mismatching save is
	/// discarded by nulling it and calling SaveGameStateData, which deletes the file. While the map
	/// is rebuilt, isPause and gameLoopBusy are held true so no game step runs.
	/// </summary>
	private bool LoadGameState()
	{		    
		LoadGameStateData();		
		if (gameStateData == null) { return false; }
		if (gameStateData.currentLevel != dataManager.currentlevel) { gameStateData = null; SaveGameStateData(); return false; }
		if (gameStateData.levelDifficultyValue != dataManager.levelDifficultyValue) { gameStateData = null; SaveGameStateData(); return false; }

		
		isPause = true;
		gameLoopBusy = true;
		// The map is cleared before rebuilding. Restored units go through createUnitEnemy and
		// setUnitEnemyArray, and towers through setTowerArray, just like new ones.
		RemoveAllElementsOnMap();
		
		for (int x = 0; x < levelData.CountPathLevel; x++)
		{		
			levelData.arrayWaves[x].currentIndex = gameStateData.currentIndex[x];
		}
		
		// Units are rebuilt from every non-empty entry and registered by their saved isAir.
		// Burning is then restarted, and the ice animation starts when delayCounter is non-zero.
		for (int j = 0; j < MAX_UNITS + MAX_UNITS_AIR; j++)
		{			
			if (gameStateData.UnitData[j].UnitType != 0)
			{
				UnitEnemy unitEnemyNew = createUnitEnemy(gameStateData.UnitData[j].UnitType, gameStateData.UnitData[j].selectedPath, gameStateData.UnitData[j].selectedPathRandom);
				unitEnemyNew.centerFloat = new Vector2(gameStateData.UnitData[j].centerFloat_x, gameStateData.UnitData[j].centerFloat_y);
				unitEnemyNew.transform.position = new Vector3(gameStateData.UnitData[j].position_x, gameStateData.UnitData[j].position_y, gameStateData.UnitData[j].position_z);
				// The saved direction is in radians. Mathf.Rad2Deg is 180/pi, and 180 degrees is
				// added to give the sprite its facing.
				unitEnemyNew.transform.eulerAngles = new Vector3(0, 0, gameStateData.UnitData[j].direction * Mathf.Rad2Deg) + new Vector3(0, 0, 180);
				unitEnemyNew.UnitType = gameStateData.UnitData[j].UnitType;
				unitEnemyNew.isAnimated = gameStateData.UnitData[j].isAnimated;
				unitEnemyNew.imageName = gameStateData.UnitData[j].imageName;
				unitEnemyNew.flameTimeCounter = gameStateData.UnitData[j].flameTimeCounter;
				unitEnemyNew.delayCounter = gameStateData.UnitData[j].delayCounter;
				unitEnemyNew.delayFactorCurrent = gameStateData.UnitData[j].delayFactorCurrent;
				unitEnemyNew.Velosity = gameStateData.UnitData[j].Velosity;
				unitEnemyNew.counterAir = gameStateData.UnitData[j].counterAir;
				unitEnemyNew.TargetCoordinateFloat = new Vector2(gameStateData.UnitData[j].TargetCoordinateFloat_x, gameStateData.UnitData[j].TargetCoordinateFloat_y);
				unitEnemyNew.MaxVelosity = gameStateData.UnitData[j].MaxVelosity;
				unitEnemyNew.selectedPath = gameStateData.UnitData[j].selectedPath;
				unitEnemyNew.selectedPathRandom = gameStateData.UnitData[j].selectedPathRandom;
				unitEnemyNew.isAir = gameStateData.UnitData[j].isAir;
				unitEnemyNew.typeSourceUnit = gameStateData.UnitData[j].typeSourceUnit;
				unitEnemyNew.direction = gameStateData.UnitData[j].direction;
				unitEnemyNew.flameTime = gameStateData.UnitData[j].flameTime;
				unitEnemyNew.flameTimeDamage = gameStateData.UnitData[j].flameTimeDamage;				
				unitEnemyNew.HealthCurrent = gameStateData.UnitData[j].HealthCurrent;				
				unitEnemyNew.HealthFull = gameStateData.UnitData[j].HealthFull;				

				setUnitEnemyArray(unitEnemyNew, unitEnemyNew.isAir);
				unitEnemyNew.flameTowerDamage(); //включаем горение
				if (unitEnemyNew.delayCounter != 0)
				{
					unitEnemyNew.animationICESprite();
				}
			}
		}
		
		for (int j = 0; j < MAX_TOWERS; j++)
		{			
			if (gameStateData.TowerData[j].UnitType != 0)
			{								
				Vector3 towerPos = new Vector3(gameStateData.TowerData[j].position_x, gameStateData.TowerData[j].position_y, gameStateData.TowerData[j].position_z);
				// The prefab is chosen by the saved type minus 101, as in placement.
				GameObject createdTowerObject = (GameObject)Instantiate(TowerPrefab[(gameStateData.TowerData[j].UnitType - TOWER_TYPE_BASE - 1)], towerPos, Quaternion.identity);
				createdTowerObject.transform.parent = transform; 		
				Tower createdTower = createdTowerObject.GetComponent<Tower>();
				createdTower.UnitType = gameStateData.TowerData[j].UnitType;
				createdTower.mountNumberPrefab = levelData.mountNumberPrefab;
				createdTower.centerFloat = new Vector2(gameStateData.TowerData[j].centerFloat_x, gameStateData.TowerData[j].centerFloat_y);
				createdTower.transform.position = towerPos;								
				createdTower.Init();				
				// улучшаем...
				do
				{
					// upgradeTower runs at least once and repeats until UpgradeStage equals the
					// saved value. The saved counters below then overwrite what the upgrades set,
					// including isUpgrade.
					createdTower.upgradeTower();
				} while(gameStateData.TowerData[j].UpgradeStage != createdTower.UpgradeStage);
				createdTower.isEnable = true;	
				createdTower.isShowRadius = false;
				createdTower.isUpgrade = UPGRADE_STATUS_FREE;
				createdTower.setTowerRadiusColor(createdTower.radarSuccess);
				createdTower.setTowerRadius();
				createdTower.setTowerBaseRadius();
				
				createdTower.counterUpdateProgress = gameStateData.TowerData[j].counterUpdateProgress;
				createdTower.isUpgrade = gameStateData.TowerData[j].isUpgrade;
				createdTower.maxUpdateProgress = gameStateData.TowerData[j].maxUpdateProgress;
				createdTower.isBusy = gameStateData.TowerData[j].isBusy;
				createdTower.isRotate = gameStateData.TowerData[j].isRotate;
				createdTower.countTimer = gameStateData.TowerData[j].countTimer;
				createdTower.currentPipe = gameStateData.TowerData[j].currentPipe;
				createdTower.direction = gameStateData.TowerData[j].direction;
				createdTower.angleTower = gameStateData.TowerData[j].angleTower;
				createdTower.spriteAngleTower = gameStateData.TowerData[j].spriteAngleTower;				
				createdTower.FireCounter = gameStateData.TowerData[j].FireCounter;				
				createdTower.typeSearchTarget = gameStateData.TowerData[j].typeSearchTarget;
				createdTower.MaxCounterAbilityProgress = gameStateData.TowerData[j].MaxCounterAbilityProgress;
				createdTower.counterAbilityProgress = gameStateData.TowerData[j].counterAbilityProgress;
				createdTower.MaxCounterAbility = gameStateData.TowerData[j].MaxCounterAbility;
				createdTower.counterAbility = gameStateData.TowerData[j].counterAbility;				
				createdTower.isEnableAbility = gameStateData.TowerData[j].isEnableAbility;
				createdTower.FireInterval_SAVE = gameStateData.TowerData[j].FireInterval_SAVE;
				createdTower.TimeIceFlame_SAVE = gameStateData.TowerData[j].TimeIceFlame_SAVE;				
				createdTower.PowerCurrent__SAVE = gameStateData.TowerData[j].PowerCurrent__SAVE;
				
				// Rotation is restored from spriteAngleTower, in degrees.
				createdTower.myTransform.eulerAngles = new Vector3(0, 0, createdTower.spriteAngleTower);
				
				createdTower.labelUpgradeStatus.text = gameStateData.TowerData[j].labelUpgradeStatusText;
				createdTower.labelUpgradeStatus.Commit();
				
				setTowerArray(createdTower);
			}					
		}								
		// Speed is restored by the same fixedDeltaTime rule as ButtonClick_SPEED: 1.0 means 0.04 s
		// per step, and anything else means 0.02 s.
		gameSpeedFloat = gameStateData.gameSpeedFloat;
		if (gameSpeedFloat == 1.0f)
		{			
			sprite_ButtonSpeed.spriteId = sprite_ButtonSpeed.GetSpriteIdByName("btn_speed");
			Time.fixedDeltaTime = 0.040f;
		}
		else
		{			
			sprite_ButtonSpeed.spriteId = sprite_ButtonSpeed.GetSpriteIdByName("btn_speed_i");
			Time.fixedDeltaTime = 0.020f;
		}
		HealthCurrent = gameStateData.Health;
		label_Health.text = "Health " + HealthCurrent.ToString();
		label_Health.Commit();
		scores = gameStateData.Score;
		CurrentWave = gameStateData.currentWave;
		gameCounter = gameStateData.gameCounter;
		gameGlobalTime = gameStateData.gameGlobalTime;
		MoneyCount = gameStateData.Money;
		isFirstWave = gameStateData.isFirstWave;
		isStartNextWave = gameStateData.isStartNextWave;
		statusButtonWave = gameStateData.statusButtonWave;
		label_Wave.text = gameStateData.sCurrentWave;
		label_Info.text = gameStateData.sInfo;
		label_Wave.Commit();
		label_Info.Commit();
		
		sprite_ButtonWave.Stop();
		// The button is set directly instead of through setButtonNextWave or
		// setButtonNextWaveNone. statusButtonWave already holds the saved value, and those setters
		// act only on a change.
		if (statusButtonWave == STATUS_BUTTON_WAVE_IS_NONE)
		{
			buttonWave.enabled = false;
			sprite_ButtonWave.spriteId = sprite_ButtonWave.GetSpriteIdByName("btn_wave_i");
		}
		if (statusButtonWave == STATUS_BUTTON_WAVE_IS_NEXT_WAVE)
		{
			buttonWave.enabled = true;
			sprite_ButtonWave.spriteId = sprite_ButtonWave.GetSpriteIdByName("btn_wave");
		}
		
		// Play is released, then ButtonClick_PAUSE flips isPause back to true, so a restored game
		// waits for the player to unpause.
		isPause = false;
		gameLoopBusy = false;
		ButtonClick_PAUSE();
		return true;
	}
	
	/// <summary>
	/// XML-serialisable snapshot layout. It has public fields only and one struct per tower and per
	/// unit, with UnitType 0 marking an unused entry.
	/// </summary>
	[System.Serializable]
	public class GAMESTATEDATA
	{		
		public TOWER_DATA[] TowerData;
		public UNIT_DATA[] UnitData;
		public int currentLevel;
		public float levelDifficultyValue;
		public int currentWave;
		public int[] currentIndex;
		public int gameCounter;
		public int Money;
		public int Health;
		public int Score;
		public float gameSpeedFloat;
		public int gameGlobalTime;
		public bool isFirstWave;
		public bool isStartNextWave;
		public bool gameLoopBusy;
		public int statusButtonWave;
		
		public string sCurrentWave;
		public string sInfo;
		
		[System.Serializable]
		public struct TOWER_DATA
		{
			public int UnitType;
			
			public float centerFloat_x;
			public float centerFloat_y;
			public float position_x;
			public float position_y;
			public float position_z;
			
			public int UpgradeStage;
			public int counterUpdateProgress;
			public int isUpgrade;
			public int maxUpdateProgress;
			public int isBusy;
			public int isRotate;
			
			public int typeSearchTarget;
			public int isEnable;
			public int MaxCounterAbilityProgress;
			public int counterAbilityProgress;
			public int MaxCounterAbility;
			public int counterAbility;
			public bool isEnableAbility;
			public int FireInterval_SAVE;
			public int TimeIceFlame_SAVE;
			public int PowerCurrent__SAVE;
			
			public float FireCounter;
			public float angleTower;
			public float spriteAngleTower;
			public float direction;			
			public float currentPipe;
			public int countTimer;		
			
			public string labelUpgradeStatusText;
		}			
		
		[System.Serializable]
		public struct UNIT_DATA
		{
			public int UnitType;
			public float centerFloat_x;
			public float centerFloat_y;
			public float position_x;
			public float position_y;
			public float position_z;
			public int isAnimated;
			public string imageName;
			public int flameTimeCounter;
			public int delayCounter;
			public float delayFactorCurrent;
			public float Velosity;
			public int counterAir;
			public float TargetCoordinateFloat_x;
			public float TargetCoordinateFloat_y;
			public float MaxVelosity;
			public int selectedPath;
			public int selectedPathRandom;
			public bool isAir;
			public int typeSourceUnit;
			public float direction;
			public int flameTime;			
			public int flameTimeDamage;			
			public float HealthCurrent;
			public float HealthFull;

		}
	}
	
	/// <summary>
	/// The file name is PathFileGameStateData plus ".difficulty.level", for example a ".medium.3"
	/// suffix for medium level 3; an unmatched difficulty uses "easy". The old file is deleted
	/// first, so calling this with gameStateData null removes the save and returns false.
	/// </summary>
	public bool SaveGameStateData()
	{
		string dificult = "easy";
		if (dataManager.levelDifficultyValue == DifficultyEasy) {dificult = "easy";}
		if (dataManager.levelDifficultyValue == DifficultyMedium) {dificult = "medium";}
		if (dataManager.levelDifficultyValue == DifficultyHard) {dificult = "hard";}
		string fileName = dataManager.PathFileGameStateData + "." + dificult + "." + dataManager.currentlevel.ToString();
		
		if (System.IO.File.Exists(fileName)) 
		{
			//Если файл существует, удаляем его			
			System.IO.File.Delete(fileName);
		}
		
		if (gameStateData == null)
		{			
			return false;
		}

		//Открываем файл на запись (если такого файла не существует, то он будет создан)
		System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
		
		//Если файл открыт, то записываем данные в него используя XML-сериализацию
		if (fileStream != null) 
		{
			// The stream is closed in finally even if serialisation throws, but the exception
			// still propagates to the caller.
			System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(global::GAMESTATEDATA));
			try
			{				
				serializer.Serialize(fileStream, gameStateData);				
			}
			finally 
			{ 
				fileStream.Close(); 
			}			
		}			
		return true;
	}	
	
	/// <summary>
	/// Reads the save for the current level and difficulty into gameStateData. It returns true
	/// whether or not a file exists; with no file, gameStateData keeps its previous value, which is
	/// why LoadGameState tests it for null. XmlResolver is null, so external references in the XML
	/// are not resolved.
	/// </summary>
	public bool LoadGameStateData()
	{
		string dificult = "easy";
		if (dataManager.levelDifficultyValue == DifficultyEasy) {dificult = "easy";}
		if (dataManager.levelDifficultyValue == DifficultyMedium) {dificult = "medium";}
		if (dataManager.levelDifficultyValue == DifficultyHard) {dificult = "hard";}
		string fileName = dataManager.PathFileGameStateData + "." + dificult + "." + dataManager.currentlevel.ToString();
		
		if (System.IO.File.Exists(fileName)) 
		{						
			System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open);			
			if (fileStream != null) 
			{				
				System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(global::GAMESTATEDATA));
				try
				{										
					System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
					settings.XmlResolver = null;
					System.Xml.XmlReader reader = System.Xml.XmlReader.Create(fileStream, settings);
					gameStateData = (global::GAMESTATEDATA) serializer.Deserialize(reader);					
				}
				finally 
				{ 
					fileStream.Close(); 
				}			
			}			
		}			
		return true;
	}	
	
}
