/*
 * Holds the fixed setup for one map and hands it to a LevelData. InitLevelData is the single entry
 * point: it first calls InitData to rebuild the coefficient tables, tower values, per-route wave
 * sets and the wave-to-column table. It then copies the constants, allocates PathMap and fills it
 * row by row from the waypoint arrays. Finally it shares the remaining arrays and calls
 * InitPathPoints with the wave sets. Waypoint arrays are flat lists of integer x, y pairs, four
 * alternatives per difficulty row, and the row-3 set has no built-in points.
 */
using UnityEngine;



public class level9 : MonoBehaviour {
	/// <summary>
	/// Length of both per-unit coefficient tables; InitLevelData copies exactly this many money
	/// entries, so the LevelData array must hold at least 24.
	/// </summary>
	private const int MAX_COUNT_UNITS = 24;
	/// <summary>
	/// Size of IsTowers, one value per tower slot.
	/// </summary>
	private const int MAX_COUNT_TOWERS = 6;
	/// <summary>
	/// Second dimension of PathMap, matching the four alternative arrays passed to each fillPath
	/// call.
	/// </summary>
	private const int MAX_ALTERNATIVE_PATH = 4;	///сколько вариантов (слоёв) для прорисовки пути
	
	
	//random path лишь предложения
	//EASY
	public int[] iPoints0Path1 = new int[] {    71,  -50,
		71,    11,
		132,    55,
		292,   113,
		402,   284,
		414,   457,
		454,   560,
		593,   589,
		709,   500,
		807,   451,
		922,   542,
		979,   689,
		988,   758,
		988,  810};
	
	/// <summary>
	/// Easy alternatives all enter at y = -50 and leave at y = 810, and each begins with a vertical
	/// step, e.g. (157, -50) to (157, 10), before bending across the map.
	/// </summary>
	public int[] iPoints0Path2 = new int[] {
		157,  -50,
		157,    10,
		308,    80,
		437,   254,
		477,   421,
		543,   529,
		640,   493,
		764,   402,
		882,   438,
		943,   565,
		966,   723,
		971,   760,
		971,  810};
	
	public int[] iPoints0Path3 = new int[] {
		77,  -50,
		77,    11,
		121,    94,
		194,   152,
		316,   229,
		356,   322,
		389,   468,
		435,   587,
		531,   631,
		642,   612,
		730,   530,
		798,   493,
		898,   522,
		936,   639,
		941,   758,
		941,  810};
	
	public int[] iPoints0Path4 = new int[] {
		203,  -50,
		203,   17,
		255,   128,
		337,   335,
		441,   514,
		533,   568,
		660,   523,
		718,   468,
		807,   422,
		911,   438,
		967,   536,
		967,   628,
		974,   760,
		974, 810};
	
	//MEDIUM
	public int[] iPoints1Path1 = new int[] {-50, 100,
		20, 115,
		55, 129,
		91, 137,
		137, 138,
		187, 135,
		233, 128,
		272, 119,
		317,  96,
		367,  79,
		420,  70,
		468,  72,
		505,  77,
		543,  90,
		577, 109,
		594, 132,
		599, 162,
		598, 198,
		580, 232,
		541, 263,
		496, 282,
		450, 298,
		412, 308,
		367, 321,
		311, 346,
		280, 372,
		260, 418,
		262, 458,
		269, 486,
		283, 519,
		306, 547,
		333, 567,
		361, 582,
		398, 599,
		452, 608,
		501, 608,
		550, 603,
		595, 581,
		627, 541,
		657, 490,
		675, 439,
		696, 387,
		725, 335,
		762, 313,
		810, 309,
		858, 321,
		890, 355,
		907, 400,
		921, 450,
		928, 497,
		935, 571,
		945, 650,
		953, 711,
		959, 761,
		959, 811
	};
	
	/// <summary>
	/// Medium alternatives instead enter from x = -50 on the left and finish near y = 810.
	/// </summary>
	public int[] iPoints1Path2 = new int[] {-50, 85,
		11, 103,
		38, 115,
		71, 121,
		106, 129,
		153, 129,
		198, 125,
		241, 117,
		290, 108,
		342,  92,
		392,  79,
		439,  67,
		479,  68,
		524,  79,
		560,  93,
		579, 124,
		589, 168,
		585, 213,
		553, 244,
		509, 264,
		470, 278,
		432, 290,
		387, 307,
		341, 326,
		299, 348,
		257, 385,
		244, 436,
		247, 477,
		259, 510,
		285, 542,
		311, 567,
		335, 583,
		384, 611,
		431, 620,
		481, 621,
		532, 618,
		580, 602,
		616, 568,
		643, 518,
		663, 465,
		681, 410,
		706, 363,
		742, 333,
		787, 321,
		830, 321,
		868, 339,
		890, 375,
		904, 419,
		920, 469,
		926, 527,
		933, 610,
		939, 687,
		946, 758,
		946, 808
	};
	
	public int[] iPoints1Path3 = new int[] {-50, 96,
		4, 113,
		36, 128,
		72, 138,
		113, 141,
		160, 141,
		209, 137,
		252, 127,
		306, 110,
		363,  93,
		414,  80,
		455,  77,
		516,  86,
		562, 107,
		585, 146,
		590, 190,
		570, 236,
		530, 260,
		454, 287,
		384, 317,
		320, 337,
		268, 370,
		244, 411,
		237, 457,
		245, 505,
		268, 538,
		294, 562,
		323, 582,
		357, 602,
		405, 619,
		457, 624,
		507, 622,
		557, 612,
		600, 587,
		640, 539,
		653, 477,
		665, 429,
		689, 378,
		714, 346,
		761, 331,
		808, 328,
		846, 340,
		872, 360,
		892, 399,
		906, 448,
		915, 503,
		922, 557,
		927, 639,
		931, 709,
		931, 761,
		931, 811
	};
	
	/// <summary>
	/// Holds the same coordinates as iPoints1Path3, so two of the four medium alternatives trace
	/// one line.
	/// </summary>
	public int[] iPoints1Path4 = new int[] {-50, 96,
		4, 113,
		36, 128,
		72, 138,
		113, 141,
		160, 141,
		209, 137,
		252, 127,
		306, 110,
		363,  93,
		414,  80,
		455,  77,
		516,  86,
		562, 107,
		585, 146,
		590, 190,
		570, 236,
		530, 260,
		454, 287,
		384, 317,
		320, 337,
		268, 370,
		244, 411,
		237, 457,
		245, 505,
		268, 538,
		294, 562,
		323, 582,
		357, 602,
		405, 619,
		457, 624,
		507, 622,
		557, 612,
		600, 587,
		640, 539,
		653, 477,
		665, 429,
		689, 378,
		714, 346,
		761, 331,
		808, 328,
		846, 340,
		872, 360,
		892, 399,
		906, 448,
		915, 503,
		922, 557,
		927, 639,
		931, 709,
		931, 761,
		931, 811};
	
	
	//HARD 
	public int[] iPoints2Path1 = new int[] {1074,    35,
		1020,    35,
		984,    37,
		933,    44,
		872,    55,
		814,    71,
		746,    99,
		683,   132,
		633,   169,
		598,   198,
		580,   232,
		541,   263,
		496,   282,
		450,   298,
		412,   308,
		367,   321,
		311,   346,
		280,   372,
		260,   418,
		262,   458,
		269,   486,
		283,   519,
		306,   547,
		333,   567,
		361,   582,
		398,   599,
		452,   608,
		501,   608,
		550,   603,
		595,   581,
		627,   541,
		657,   490,
		675,   439,
		696,   387,
		725,   335,
		762,   313,
		810,   309,
		858,   321,
		890,   355,
		907,   400,
		921,   450,
		928,   497,
		935,   571,
		945,   650,
		953,   711,
		959,   761,
		959,   808
	};
	
	/// <summary>
	/// Hard alternatives enter from x = 1074 on the right, with a horizontal first step such as
	/// (1074, 48) to (1014, 48).
	/// </summary>
	public int[] iPoints2Path2 = new int[] {  1074,    48,
		1014,    48,
		963,    50,
		899,    60,
		847,    71,
		787,    90,
		717,   125,
		665,   155,
		619,   189,
		585,   213,
		553,   244,
		509,   264,
		470,   278,
		432,   290,
		387,   307,
		341,   326,
		299,   348,
		257,   385,
		244,   436,
		247,   477,
		259,   510,
		285,   542,
		311,   567,
		335,   583,
		384,   611,
		431,   620,
		481,   621,
		532,   618,
		580,   602,
		616,   568,
		643,   518,
		663,   465,
		681,   410,
		706,   363,
		742,   333,
		787,   321,
		830,   321,
		868,   339,
		890,   375,
		904,   419,
		920,   469,
		926,   527,
		933,   610,
		939,   687,
		946,   758,
		946,   808
	};
	
	public int[] iPoints2Path3 = new int[] {   1074,    52,
		1020,    52,
		990,    50,
		935,    54,
		871,    68,
		811,    85,
		742,   117,
		690,   151,
		651,   180,
		607,   209,
		570,   236,
		530,   260,
		454,   287,
		384,   317,
		320,   337,
		268,   370,
		244,   411,
		237,   457,
		245,   505,
		268,   538,
		294,   562,
		323,   582,
		357,   602,
		405,   619,
		457,   624,
		507,   622,
		557,   612,
		600,   587,
		640,   539,
		653,   477,
		665,   429,
		689,   378,
		714,   346,
		761,   331,
		808,   328,
		846,   340,
		872,   360,
		892,   399,
		906,   448,
		915,   503,
		922,   557,
		927,   639,
		931,   709,
		931,   761,
		931,   811
	};
	
	/// <summary>
	/// Holds the same coordinates as iPoints2Path3.
	/// </summary>
	public int[] iPoints2Path4 = new int[] {   1074,    52,
		1020,    52,
		990,    50,
		935,    54,
		871,    68,
		811,    85,
		742,   117,
		690,   151,
		651,   180,
		607,   209,
		570,   236,
		530,   260,
		454,   287,
		384,   317,
		320,   337,
		268,   370,
		244,   411,
		237,   457,
		245,   505,
		268,   538,
		294,   562,
		323,   582,
		357,   602,
		405,   619,
		457,   624,
		507,   622,
		557,   612,
		600,   587,
		640,   539,
		653,   477,
		665,   429,
		689,   378,
		714,   346,
		761,   331,
		808,   328,
		846,   340,
		872,   360,
		892,   399,
		906,   448,
		915,   503,
		922,   557,
		927,   639,
		931,   709,
		931,   761,
		931,   811};
	
	
	/// <summary>
	/// No initializer, so these stay null unless assigned in the inspector; the guard in
	/// InitLevelData skips this row while the first array is null or empty.
	/// </summary>
	public int[] iPoints3Path1;	//смещения;
	public int[] iPoints3Path2;	//смещения;
	public int[] iPoints3Path3;	//смещения;
	public int[] iPoints3Path4;	//смещения;
	
	
	
	/// <summary>
	/// Copied to LevelData unchanged, like the other constants below.
	/// </summary>
	public const int gameGlobalTimeMax = 99511;
	
	public const int StartCash = 190;
	/// <summary>
	/// Also reused as the starting interval of the first two wave sets in InitData, so changing it
	/// changes those intervals too.
	/// </summary>
	public const int Health = 20;
	
	public const int Achievement_ID = 1433662;
	public const int Leaderboards_ID_EASY = 1003606;
	public const int Leaderboards_ID_HARD = 1003636;
	public const int Leaderboards_ID_MEDIUM = 1003616;
	
	public const string MapName = "Level 9";
	
	
	/// <summary>
	/// Fixes the first dimension of PathMap, the length of arrayWaves and the column count of
	/// THE_WAVES_PATH.
	/// </summary>
	public const int CountPathLevel = 3;		//КОЛ-ВО НАБОРОВ ПУТЕЙ В ОБРАТНОМ ПОРЯДКЕ EASY MEDIUM HARD
	
	/// <summary>
	/// Built by InitData, then copied element by element into LevelData rather than shared.
	/// </summary>
	public float[] MONEY_UNIT_COEFFICIENT;
	
	/// <summary>
	/// Built by InitData and passed to LevelData by reference, as are IsTowers, THE_WAVES_PATH and
	/// arrayWaves.
	/// </summary>
	public float[] DIFFICULTY_UNIT_HEALTH_COEFFICIENT;
	
	public int[] IsTowers;
	public int[,] THE_WAVES_PATH;
	public LevelData.THE_WAVES[] arrayWaves;
	
	
	/// <summary>
	/// Its raw bytes go to LevelData as they are; it must be assigned, since InitLevelData reads
	/// bytesGrid.bytes without a null check.
	/// </summary>
	public TextAsset bytesGrid;
	
	
	/// <summary>
	/// Order matters: InitData must run first because the copy loop and the later assignments read
	/// the arrays it creates, and PathMap must be allocated before any fillPath call writes into
	/// it. Each call rebuilds the arrays, so LevelData receives fresh instances rather than ones
	/// from an earlier call.
	/// </summary>
	public void InitLevelData( LevelData levelData )
	{
		InitData();
		
		// Writes into the array LevelData already owns, so that array must exist with at least
		// MAX_COUNT_UNITS elements.
		for (int i = 0; i < MAX_COUNT_UNITS; i++) {
			levelData.MONEY_UNIT_COEFFICIENT[i] = MONEY_UNIT_COEFFICIENT[i];
		} 
		
		levelData.gameGlobalTimeMax = gameGlobalTimeMax;
		levelData.StartCash = StartCash;
		levelData.Health = Health;
		levelData.Achievement_ID = Achievement_ID;
		levelData.Leaderboards_ID_EASY = Leaderboards_ID_EASY;
		levelData.Leaderboards_ID_HARD = Leaderboards_ID_HARD;
		levelData.Leaderboards_ID_MEDIUM = Leaderboards_ID_MEDIUM;
		
		levelData.MapName = MapName;
		levelData.CountPathLevel = CountPathLevel;
		// Sized [3, 4] here: one row per difficulty level and one column per alternative path.
		levelData.PathMap = new LevelData.PATH_POINTS[CountPathLevel,MAX_ALTERNATIVE_PATH];
		
		
		//////binare map in 32bit
		levelData.bytesGrid = bytesGrid.bytes;
		
		
		// Each row is filled only when its first array has points; the other three arrays are
		// passed without their own check.
		if(iPoints0Path1 != null && iPoints0Path1.Length != 0)
			levelData.fillPath( 0, iPoints0Path1, iPoints0Path2, iPoints0Path3, iPoints0Path4 );
		
		
		if(iPoints1Path1 != null && iPoints1Path1.Length != 0)
			levelData.fillPath( 1, iPoints1Path1, iPoints1Path2, iPoints1Path3, iPoints1Path4 );
		
		
		if(iPoints2Path1 != null && iPoints2Path1.Length != 0)
			levelData.fillPath( 2, iPoints2Path1, iPoints2Path2, iPoints2Path3, iPoints2Path4 );
		
		
		// Row index 3 is reached only if iPoints3Path1 has been given points.
		if(iPoints3Path1 != null && iPoints3Path1.Length != 0)
			levelData.fillPath( 3, iPoints3Path1, iPoints3Path2, iPoints3Path3, iPoints3Path4 );
		
		
		//кол-во здоровья который у него становится при ЭТОЙ сложности
		levelData.DIFFICULTY_UNIT_HEALTH_COEFFICIENT = DIFFICULTY_UNIT_HEALTH_COEFFICIENT;
		
		levelData.IsTowers = IsTowers;
		levelData.THE_WAVES_PATH = THE_WAVES_PATH;
		levelData.arrayWaves = arrayWaves;
		levelData.countWaves = countWaves;
		
		levelData.mountNumberPrefab = mountNumberPrefab;
		
		// Called last, once paths and waves are both stored on levelData.
		levelData.InitPathPoints( arrayWaves );
	}
	
	
	const int mountNumberPrefab = 1;
	/// <summary>
	/// Must equal the first dimension of the THE_WAVES_PATH initializer.
	/// </summary>
	public const int countWaves = 35;
	/// <summary>
	/// Rebuilds every table from scratch on each call; entries of a new float array start at 0, so
	/// each index from 0 to 23 is set explicitly below.
	/// </summary>
	void InitData()
	{
		MONEY_UNIT_COEFFICIENT = new float[ MAX_COUNT_UNITS ];
		// All 24 money factors are 1 on this map; assignments follow the trailing names, not index
		// order, e.g. index 18 is set between 2 and 3.
		MONEY_UNIT_COEFFICIENT[ 0 ] = 1;//monstr1
		MONEY_UNIT_COEFFICIENT[ 1 ] = 1;//monstr2
		MONEY_UNIT_COEFFICIENT[ 2 ] = 1;//mpnstr3
		MONEY_UNIT_COEFFICIENT[ 18 ] = 1;//gun
		MONEY_UNIT_COEFFICIENT[ 3 ] = 1;//monstr4
		MONEY_UNIT_COEFFICIENT[ 19 ] = 1;//pulemet
		MONEY_UNIT_COEFFICIENT[ 4 ] = 1;//heli
		MONEY_UNIT_COEFFICIENT[ 20 ] = 1;//raketnic
		MONEY_UNIT_COEFFICIENT[ 5 ] = 1;//train
		MONEY_UNIT_COEFFICIENT[ 21 ] = 1;//planenitro
		MONEY_UNIT_COEFFICIENT[ 6 ] = 1;//boss1
		MONEY_UNIT_COEFFICIENT[ 22 ] = 1;//bossPlane
		MONEY_UNIT_COEFFICIENT[ 7 ] = 1;//boss2
		MONEY_UNIT_COEFFICIENT[ 23 ] = 1;//boss3
		
		
		MONEY_UNIT_COEFFICIENT[ 8 ] = 1;//monstr1Bound
		MONEY_UNIT_COEFFICIENT[ 9 ] = 1;//monstr1Eli
		
		
		MONEY_UNIT_COEFFICIENT[ 10 ] = 1;//monstr1CounterBound
		MONEY_UNIT_COEFFICIENT[ 11 ] = 1;//monstr1CounterEli
		
		MONEY_UNIT_COEFFICIENT[ 12 ] = 1;//monstr1KinetikBound
		MONEY_UNIT_COEFFICIENT[ 13 ] = 1;//monstr1KinetikEli
		
		MONEY_UNIT_COEFFICIENT[ 14 ] = 1;//monstr1KineticCounterBound
		MONEY_UNIT_COEFFICIENT[ 15 ] = 1;//monstr1KinetikCounterEli
		
		MONEY_UNIT_COEFFICIENT[ 16 ] = 1;//EolboBoss
		
		MONEY_UNIT_COEFFICIENT[ 17 ] = 1;//TankBound
		
		
		// Factors vary by unit: index 0 gets 1, index 16 gets 4 and index 17 gets 1.6; like the
		// money table, all 24 slots are assigned.
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT = new float[ MAX_COUNT_UNITS ];
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 0 ] = 1;//monstr1
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 1 ] = 1;//monstr2
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 2 ] = 2;//mpnstr3
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 18 ] = 2;//gun
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 3 ] = 2.5f;//monstr4
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 19 ] = 2.5f;//pulemet
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 4 ] = 2.5f;//heli
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 20 ] = 2.5f;//raketnic
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 5 ] = 3;//train
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 21 ] = 3;//planenitro
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 6 ] = 3.2f;//boss1
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 22 ] = 3.2f;//bossPlane
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 7 ] = 3.25f;//boss2
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 23 ] = 3.25f;//boss3
		
		
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 8 ] = 2.45f;//monstr1Bound
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 9 ] = 1.8f;//monstr1Eli
		
		
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 10 ] = 2.1f;//monstr1CounterBound
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 11 ] = 2.1f;//monstr1CounterEli
		
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 12 ] = 2.1f;//monstr1KinetikBound
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 13 ] = 2.1f;//monstr1KinetikEli
		
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 14 ] = 2.1f;//monstr1KinetikCounterBound
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 15 ] = 2.1f;//monstr1KinetikCounterEli
		
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 16 ] = 4f;//EolboBoss
		
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 17 ] = 1.6f;//TankBound
		
		
		
		
		// All six slots get the same value, 4.
		IsTowers = new int[MAX_COUNT_TOWERS];
		IsTowers[0] = 4;
		IsTowers[1] = 4;
		IsTowers[2] = 4;
		IsTowers[3] = 4;
		IsTowers[4] = 4;
		IsTowers[5] = 4;
		
		
		// One entry per route, in the same order as the path rows. The fields are set in place,
		// so THE_WAVES must be a value type.
		arrayWaves = new LevelData.THE_WAVES[ CountPathLevel ];
		
		// First wave set: 9 wave strings, a starting count of 15 and an interval taken from
		// Health, i.e. 20.
		arrayWaves[ 0 ].DIFFICULTY_COUNT_COEFFICIENT = 1.3f;
		arrayWaves[ 0 ].DIFFICULTY_COUNT_COEFFICIENT_POW = 2;
		arrayWaves[ 0 ].DIFFICULTY_INTERVAL_COEFFICIENT_POW = 2;
		
		arrayWaves[ 0 ].START_COUNT = 15;
		arrayWaves[ 0 ].START_INTERVAL = Health;
		// The declared size must equal the number of strings listed or the code does not compile.
		// Entries list unit numbers, some with a fraction in parentheses, and reach LevelData
		// through arrayWaves.
		arrayWaves[ 0 ].WAVES = new string[9] 
		{
			"11",
			"12",
			"11",
			"13",
			"11",
			"13",
			"14",
			"13,14",
			"14,15"	};
		
		
		// Second set: the same count factor 1.5 as the third but power 2.8, a starting count of
		// 20, an interval of 20 from Health, and 20 wave strings.
		arrayWaves[ 1 ].DIFFICULTY_COUNT_COEFFICIENT = 1.5f;
		arrayWaves[ 1 ].DIFFICULTY_COUNT_COEFFICIENT_POW = 2.8f;
		arrayWaves[ 1 ].DIFFICULTY_INTERVAL_COEFFICIENT_POW = 2;
		
		arrayWaves[ 1 ].START_COUNT = 20;
		arrayWaves[ 1 ].START_INTERVAL = Health;
		arrayWaves[ 1 ].WAVES = new string[20] 
		{"1,2,1,2,1,2,1,2", "2,1,2,1,2,1,2,1", "3", "3(0.4), 2(0.2), 4(0.4)", 
			"20(0.2), 2(0.2), 4(0.2), 2(0.2), 20(0.2)", "4(0.4), 2(0.2), 5(0.4)", "21,20,5,4","5(0.2), 2(0.2), 21(0.2), 2(0.2), 5(0.2)",
			"5(0.4), 2(0.2), 6(0.4)", "22,21,6,5", "6(0.2), 2(0.2), 22(0.2), 2(0.2), 6(0.2)", 
			"6(0.4), 2(0.2), 7(0.4)", "7,21,23,6","7(0.2), 2(0.2), 23(0.2), 2(0.2), 7(0.2)", "7(0.4), 2(0.2), 8(0.4)",
			"24,7,8,23","8, 24, 8","8, 9","9,8,9,24","18(0.01)"};
		
		
		// Third set: power 2.9, a starting count of 20 and a fixed interval of 15 instead of
		// Health, with 19 wave strings.
		arrayWaves[ 2 ].DIFFICULTY_COUNT_COEFFICIENT = 1.5f;
		arrayWaves[ 2 ].DIFFICULTY_COUNT_COEFFICIENT_POW = 2.9f;
		arrayWaves[ 2 ].DIFFICULTY_INTERVAL_COEFFICIENT_POW = 2;
		
		arrayWaves[ 2 ].START_COUNT = 20;
		arrayWaves[ 2 ].START_INTERVAL = 15;
		arrayWaves[ 2 ].WAVES = new string[19] 
		{"1","1","2","2","3","19","4(0.3), 2(0.05), 20(0.3), 2(0.05), 4(0.15)",
			"4","5","21(0.3), 2(0.05), 5(0.3), 2(0.05), 21(0.3)",
			"6","22(0.3), 2(0.05), 6(0.3), 2(0.05), 22(0.3)",
			"7","7(0.3), 2(0.05), 23(0.3), 2(0.05), 7(0.3)", "7,8",
			"8(0.3), 2(0.05), 24(0.3), 2(0.05), 8(0.3)",
			"8","24,9","9,10"}; 				
		
		
		
		
		
		// One row per wave, 35 in all to match countWaves, and one 0 or 1 per column, with columns
		// matching CountPathLevel; the initializer must have exactly that shape to compile. E.g.
		// row 0 {0,1,0} flags only column 1, while row 23 {1,0,1} flags columns 0 and 2.
		THE_WAVES_PATH = new int[ countWaves, CountPathLevel ]
			{{0,1,0}, {0,0,1}, 
				{0,1,1}, {0,0,1},
				{1,1,0}, {0,0,1},
				{0,1,1}, {0,0,1},
				{0,1,0}, {0,0,1},
				
				{1,1,0}, {0,1,1}, 
				{0,1,0}, {0,0,1},
				{1,1,0}, {0,0,1},
				{1,1,0}, {0,1,1},
				{0,1,0}, {0,0,1},
				
				{1,1,0}, {0,0,1}, 
				{0,1,0}, {1,0,1},
				{0,1,0}, {1,0,1},
				{0,1,0}, {0,0,1},
				{0,1,0}, {1,0,1},
				
				{0,1,0}, {0,0,1}, 
				{1,1,0}, {0,0,1},
				{0,1,0}
			};
	}
}
