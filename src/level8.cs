/*
 * Holds the fixed settings of one level and copies them into a LevelData object. InitLevelData
 * first calls InitData, which rebuilds the coefficient, tower, wave and wave-to-route tables. It
 * then writes the scalar constants, the grid bytes and the route geometry into the target, passes
 * the rebuilt tables over by reference, and ends with levelData.InitPathPoints. Route geometry is
 * held in sixteen flat int arrays, four alternatives for each of four routes, and each array
 * stores x,y pairs in order. InitData allocates new arrays on every call, so any values the
 * inspector held in those table fields are replaced each time.
 */
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// A MonoBehaviour, so the TextAsset and the point arrays can be set on a scene object. No Unity
/// callback is declared here; work happens only when InitLevelData is called.
/// </summary>
public class level8 : MonoBehaviour {
	
	/// <summary>
	/// Sizes both per-unit coefficient arrays and bounds the copy loop in InitLevelData, so only
	/// indices 0 to 23 are valid.
	/// </summary>
	private const int MAX_COUNT_UNITS = 24;
	/// <summary>
	/// Length of IsTowers; InitData fills all six slots.
	/// </summary>
	private const int MAX_COUNT_TOWERS = 6;
	/// <summary>
	/// Second dimension of PathMap, matching the four Path1 to Path4 arrays that fillPath receives
	/// for each route.
	/// </summary>
	private const int MAX_ALTERNATIVE_PATH = 4;
	/// <summary>
	/// Copied unchanged into LevelData.gameGlobalTimeMax; nothing else in this class reads it.
	/// </summary>
	public const int gameGlobalTimeMax = 78592;
	public const int StartCash = 180;		
	public const int Health = 20;
	/// <summary>
	/// The achievement identifier and the three leaderboard identifiers are passed to LevelData as
	/// opaque numbers and are not read here.
	/// </summary>
	public const int Achievement_ID = 1433672;
	public const int Leaderboards_ID_EASY = 1003576;
	public const int Leaderboards_ID_HARD = 1003596;
	public const int Leaderboards_ID_MEDIUM = 1003586;
	
	/// <summary>
	/// Must be assigned on the component. InitLevelData reads bytesGrid.bytes with no null check,
	/// so an empty slot stops initialisation before any route is filled.
	/// </summary>
	public TextAsset		bytesGrid;
	public const string MapName = "Level 8";	
	
	/// <summary>
	/// Public, but InitData allocates it again, so inspector values are overwritten; all 24 entries
	/// end up 1.0.
	/// </summary>
	public float[]			MONEY_UNIT_COEFFICIENT;

	/// <summary>
	/// Also rebuilt by InitData. Unlike the money array, it is handed to LevelData by reference
	/// rather than copied.
	/// </summary>
	public float[]			DIFFICULTY_UNIT_HEALTH_COEFFICIENT;
		
	/// <summary>
	/// Six entries, each set to 4 in InitData, and shared with LevelData by reference.
	/// </summary>
	public int[] 			IsTowers;
	
	/// <summary>
	/// Four routes. This value sizes arrayWaves, the first dimension of PathMap and the second
	/// dimension of THE_WAVES_PATH.
	/// </summary>
	public const int		CountPathLevel = 4;
	
	/// <summary>
	/// Route 0, first alternative: flat x,y pairs, 20 points from (35, 810) to (1074, 535). As a
	/// public serialized field, its inspector value can replace this initializer. InitLevelData
	/// skips route 0 entirely if the array ends up null or empty.
	/// </summary>
	public int[] iPoints0Path1 = new int[] {
	    35,
		810,
		  35,
		759,
		37,
		688,
		86,
		594,
		148,
		508,
		174,
		419,
		219,
		307,
		293,
		200,
		351,
		142,
		427,
		101,
		514,
		91,
		568,
		129,
		613,
		195,
		645,
		297,
		684,
		400,
		737,
		472,
		834,
		504,
		922,
		523,
		1009,
		535,
		1074,
		535};
	
	/// <summary>
	/// Route 0, alternative 2, has 21 points against 20 in alternative 1, so alternatives of one
	/// route need not be the same length.
	/// </summary>
	public int[] iPoints0Path2 = new int[] {
		73,
		810,
		73,
		761,
		68,
		690,
		118,
		608,
		178,
		525,
		206,
		438,
		240,
		343,
		311,
		250,
		371,
		171,
		446,
		149,
		505,
		149,
		562,
		190,
		595,
		268,
		616,
		353,
		651,
		416,
		695,
		479,
		762,
		531,
		847,
		558,
		942,
		583,
		1015,
		592,
		1074,
		592};
	
	/// <summary>
	/// Route 0, alternative 3: 20 points, starting at (14, 810).
	/// </summary>
	public int[] iPoints0Path3 = new int[] {
		14,
		810,
		14,
		760,
		19,
		680,
		56,
		590,
		108,
		503,
		147,
		419,
		190,
		309,
		237,
		227,
		295,
		147,
		385,
		95,
		464,
		72,
		540,
		77,
		597,
		119,
		651,
		200,
		685,
		303,
		710,
		401,
		795,
		459,
		904,
		497,
		1017,
		520,
		1074,
		520};	
	
	/// <summary>
	/// Route 0, alternative 4: 18 points, the shortest of the four. All route-0 alternatives start
	/// at y 810 and end at x 1074.
	/// </summary>
	public int[] iPoints0Path4 = new int[] {
		60,
		810,
		60,
		761,
		68,
		669,
		106,
		569,
		114,
		448,
		170,
		319,
		248,
		231,
		324,
		175,
		436,
		175,
		535,
		186,
		602,
		227,
		670,
		333,
		712,
		438,
		746,
		536,
		790,
		601,
		900,
		623,
		1009,
		622,
		1074,
		622};
	
	/// <summary>
	/// Route 1 starts at x = -50, a negative coordinate, unlike route 0. Routes 1 to 3 all begin at
	/// x -50, and every route ends at x 1074. This alternative has 47 points and ends at (1074,
	/// 579).
	/// </summary>
	public int[] iPoints1Path1 = new int[] {
	    -50,
		629,
		  7,
		646,
		39,
		664,
		62,
		700,
		97,
		729,
		132,
		737,
		190,
		745,
		262,
		750,
		321,
		752,
		368,
		753,
		408,
		741,
		440,
		698,
		435,
		647,
		413,
		592,
		366,
		568,
		310,
		561,
		254,
		544,
		225,
		513,
		232,
		460,
		258,
		423,
		313,
		395,
		383,
		390,
		443,
		395,
		514, 
		385,
		583,
		381,
		645,
		388,
		707,
		398,
		752,
		389,
		801,
		349,
		819,
		302,
		818,
		251,
		827,
		213,
		861,
		175,
		916,
		164,
		969,
		184,
		987,
		242,
		972,
		286,
		934,
		324,
		893,
		354,
		852,
		390,
		818,
		451,
		825,
		515,
		862,
		551,
		909,
		566,
		959,
		576,
		1011,
		579,
		1074,
		579};
	
	/// <summary>
	/// Route 1, alternative 2. It follows the same course as alternative 1 with small offsets,
	/// starting at (-50, 612).
	/// </summary>
	public int[] iPoints1Path2 = new int[] {	    
		-50,
		612,
		47,
		671,
		70,
		689,
		93,
		711,
		135,
		723,
		191,
		729,
		261,
		732,
		321,
		735,
		368,
		734,
		402,
		722,
		418,
		692,
		419,
		652,
		402,
		601,
		366,
		585,
		309,
		579,
		250,
		558,
		206,
		517,
		213,
		455,
		240,
		414,
		298,
		380,
		380,
		373,
		443,
		377,
		514, 
		367,
		581,
		365,
		647,
		373,
		703,
		382,
		743,
		374,
		782,
		339,
		797,
		299,
		802,
		253,
		809,
		203,
		844,
		160,
		915,
		145,
		979,
		160,
		1005,
		201,
		1005,
		253,
		987,
		297,
		945,
		337,
		900,
		366,
		872,
		398,
		837,
		451,
		842,
		505,
		868,
		534,
		911,
		550,
		963,
		560,
		1010,
		563,
		1074,
		563};
	
	public int[] iPoints1Path3 = new int[] {	   
		-50,
		597,
		32,
		648,
		59,
		679,
		94,
		709,
		132,
		723,
		188,
		726,
		231,
		726,
		291,
		731,
		347,
		730,
		392,
		720,
		403,
		691,
		407,
		651,
		396,
		615,
		367,
		596,
		315,
		590,
		255,
		574,
		210,
		549,
		194,
		515,
		196,
		455,
		228,
		408,
		272,
		388,
		321,
		370,
		382,
		368,
		439,
		368,
		510, 
		354,
		581,
		354,
		649,
		363,
		704,
		369,
		735,
		366,
		775,
		334,
		786,
		298,
		790,
		250,
		796,
		197,
		834,
		146,
		891,
		129,
		946,
		140,
		996,
		172,
		1010,
		226,
		1000,
		274,
		976,
		324,
		947,
		358,
		907,
		377,
		863,
		428,
		852,
		477,
		865,
		512,
		906,
		534,
		955,
		544,
		1010,
		551,
		1074,
		551};
	
	public int[] iPoints1Path4 = new int[] {		
		-50,
		650,
		8,
		660,
		35,
		665,
		59,
		676,
		80,
		699,
		105,
		721,
		169,
		745,
		229,
		748,
		294,
		751,
		400,
		733,
		430,
		690,
		427,
		648,
		419,
		603,
		384,
		573,
		328,
		569,
		271,
		569,
		228,
		556,
		199,
		516,
		194,
		456,
		227,
		410,
		303,
		391,
		379,
		393,
		438,
		392,
		519, 
		384,
		597,
		375,
		675,
		372,
		753,
		361,
		786,
		320,
		804,
		273,
		810,
		224,
		812,
		176,
		871,
		140,
		928,
		139,
		971,
		162,
		992,
		199,
		994,
		258,
		985,
		311,
		961,
		344,
		924,
		370,
		881,
		385,
		845,
		424,
		827,
		483,
		847,
		538,
		887,
		562,
		937,
		573,
		980,
		577,
		1017,
		573,
		1074,
		573};
	
	/// <summary>
	/// Route 2, first alternative: 35 points from (-50, 652) to (1074, 545).
	/// </summary>
	public int[] iPoints2Path1 = new int[] {		
		-50,
		652,
		6,
		652,
		42,
		641,
		70,
		597,
		65,
		520,
		53,
		409,
		67,
		342,
		133,
		315,
		183,
		312,
		248,
		331,
		318,
		360,
		388,
		369,
		479,
		360,
		598,
		353,
		669,
		366,
		737, 
		366,
		777,
		319,
		782,
		236,
		799,
		177,
		842,
		142,
		902,
		129,
		958,
		143,
		996,
		179,
		1010,
		218,
		1009,
		266,
		987,
		311,
		939,
		362,
		898,
		389,
		869,
		428,
		855,
		476,
		885,
		524,
		928,
		536,
		970,
		542,
		1012,
		545,
		1074,
		545};
	
	public int[] iPoints2Path2 = new int[] {		
		-50,
		671,
		6,
		671,
		45,
		661,
		84,
		618,
		89,
		553,
		84,
		482,
		73,
		415,
		81,
		358,
		131,
		331,
		179,
		330,
		242,
		346,
		312,
		374,
		383,
		385,
		480,
		378,
		590,
		368,
		662, 
		379,
		737,
		386,
		782,
		354,
		802,
		307,
		801,
		239,
		813,
		186,
		853,
		154,
		904,
		140,
		951,
		157,
		984,
		192,
		997,
		247,
		962,
		310,
		918,
		342,
		868,
		382,
		830,
		424,
		814,
		478,
		836,
		530,
		882,
		555,
		934,
		566,
		972,
		572,
		1013,
		574,
		1074,
		574};
	
	public int[] iPoints2Path3 = new int[] {		
		-50,
		682,
		8,
		682,
		42,
		675,
		76,
		657,
		99,
		615,
		103,
		558,
		95,
		509,
		78,
		452,
		78,
		385,
		107,
		349,
		151,
		338,
		204,
		347,
		255,
		360,
		312,
		386,
		381,
		397,
		482, 
		390,
		562,
		382,
		621,
		383,
		685,
		393,
		755,
		387,
		794,
		344,
		807,
		269,
		814,
		214,
		842,
		174,
		901,
		152,
		954,
		168,
		989,
		204,
		992,
		261,
		965,
		302,
		923,
		342,
		875,
		376,
		836,
		419,
		830,
		476,
		857,
		522,
		896,
		545,
		955,
		558,
		1014,
		560,
		1074,
		560};	
	
	public int[] iPoints2Path4 = new int[] {		
		-50,
		662,
		8,
		662,
		50,
		653,
		84,
		617,
		92,
		554,
		82,
		484,
		74,
		438,
		68,
		385,
		93,
		344,
		151,
		318,
		219,
		327,
		287,
		344,
		339,
		364,
		410,
		386,
		470,
		391,
		538, 
		383,
		609,
		374,
		692,
		375,
		756,
		362,
		781,
		303,
		795,
		228,
		822,
		163,
		863,
		138,
		926,
		136,
		978,
		162,
		1002,
		198,
		1010,
		242,
		995,
		296,
		969,
		338,
		916,
		373,
		871,
		400,
		841,
		449,
		844,
		488,
		871,
		534,
		921,
		552,
		978,
		561,
		1013,
		558,
		1074,
		558};	
	
	/// <summary>
	/// Route 3 starts near the top of the coordinate range, at (-50, 35), where routes 1 and 2
	/// start at y values above 590. This alternative has 38 points.
	/// </summary>
	public int[] iPoints3Path1 = new int[] {	    
		-50,
		35,
		6,
		35,
		45,
		42,
		97,
		46,
		154,
		50,
		231,
		48,
		293,
		42,
		350,
		33,
		407,
		17,
		457,
		11,
		512,
		31,
		533,
		88,
		509,
		145,
		473,
		205,
		450,
		243,
		461,
		300,
		506,
		345,
		586, 
		354,
		663,
		365,
		726,
		367,
		769,
		337,
		785,
		273,
		795,
		201,
		841,
		145,
		907,
		130,
		961,
		145,
		997,
		178,
		1011,
		227,
		1004,
		286,
		968,
		334,
		923,
		368,
		886,
		401,
		857,
		445,
		860,
		489,
		892,
		528,
		954,
		542,
		1014,
		546,
		1074,
		546};
	
	public int[] iPoints3Path2 = new int[] {	    
		-50,
		47,
		7,
		47,
		42,
		54,
		95,
		58,
		152,
		59,
		226,
		58,
		293,
		54,
		354,
		43,
		405,
		29,
		453,
		23,
		503,
		36,
		520,
		84,
		500,
		138,
		465,
		193,
		430,
		238,
		446,
		307,
		488,
		353,
		581, 
		371,
		660,
		378,
		726,
		380,
		781,
		348,
		801,
		274,
		809,
		205,
		849,
		156,
		903,
		141,
		955,
		155,
		986,
		182,
		995,
		229,
		993,
		279,
		961,
		324,
		913,
		358,
		877,
		386,
		841,
		443,
		847,
		497,
		889,
		542,
		947,
		554,
		1012,
		561,
		1074,
		561};	
	
	public int[] iPoints3Path3 = new int[] {	    
		-50,
		59,
		7,
		59,
		40,
		65,
		92,
		69,
		149,
		69,
		225,
		71,
		299,
		65,
		357,
		51,
		404,
		40,
		450,
		35,
		500,
		46,
		510,
		77,
		492,
		130,
		458,
		183,
		424,
		231,
		424,
		291,
		439,
		314,
		476, 
		353,
		524,
		373,
		586,
		379,
		656,
		386,
		729,
		392,
		789,
		359,
		808,
		283,
		819,
		211,
		851,
		164,
		901,
		152,
		954,
		165,
		977,
		187,
		987,
		229,
		982,
		276,
		952,
		314,
		909,
		350,
		867,
		377,
		828,
		441,
		832,
		504,
		885,
		553,
		944,
		568,
		1011,
		574,
		1074,
		574};
	
	public int[] iPoints3Path4 = new int[] {	    
		-50,
		35,
		7,
		35,
		69,
		54,
		116,
		62,
		183,
		69,
		249,
		69,
		323,
		55,
		378,
		41,
		433,
		20,
		494,
		23,
		528,
		53,
		532,
		115,
		500,
		167,
		457,
		218,
		433,
		261,
		451,
		325,
		508,
		365,
		603, 
		375,
		687,
		381,
		754,
		370,
		804,
		315,
		805,
		247,
		825,
		175,
		873,
		135,
		941,
		138,
		986,
		163,
		1008,
		201,
		1008,
		260,
		984,
		312,
		946,
		347,
		899,
		369,
		849,
		400,
		819,
		465,
		849,
		532,
		906,
		557,
		966,
		572,
		1013,
		572,
		1074,
		572};
	
	/// <summary>
	/// InitData fills this table with one row per wave (countWaves = 30) and one column per route.
	/// Every cell is 0 or 1, and the table is shared with LevelData by reference.
	/// </summary>
	public int[,] THE_WAVES_PATH;
	/// <summary>
	/// Sized by CountPathLevel in InitData, one THE_WAVES entry per route.
	/// </summary>
	public LevelData.THE_WAVES[] arrayWaves;
	public const int countWaves = 30;
	
	/// <summary>
	/// Copied to LevelData.mountNumberPrefab; this class does not use it otherwise.
	/// </summary>
	private const int mountNumberPrefab = 4;
	
	/// <summary>
	/// Allocates and fills every table again on each call, so it must run before any of them is
	/// read; InitLevelData calls it first. A second call replaces the arrays, and a LevelData that
	/// received the earlier ones keeps those.
	/// </summary>
	private void InitData(){
		MONEY_UNIT_COEFFICIENT = new float[MAX_COUNT_UNITS];
		
		// All 24 indices are written, with 18 to 23 mixed in among 2 to 7. Each write targets its
		// own slot, so the order has no effect.
		MONEY_UNIT_COEFFICIENT[0] = 1.0f;
		MONEY_UNIT_COEFFICIENT[1] = 1.0f;
		MONEY_UNIT_COEFFICIENT[2] = 1.0f;
		MONEY_UNIT_COEFFICIENT[18] = 1.0f;
		MONEY_UNIT_COEFFICIENT[3] = 1.0f;
		MONEY_UNIT_COEFFICIENT[19] = 1.0f;
		MONEY_UNIT_COEFFICIENT[4] = 1.0f;
		MONEY_UNIT_COEFFICIENT[20] = 1.0f;
		MONEY_UNIT_COEFFICIENT[5] = 1.0f;
		MONEY_UNIT_COEFFICIENT[21] = 1.0f;
		MONEY_UNIT_COEFFICIENT[6] = 1.0f;
		MONEY_UNIT_COEFFICIENT[22] = 1.0f;
		MONEY_UNIT_COEFFICIENT[7] = 1.0f;
		MONEY_UNIT_COEFFICIENT[23] = 1.0f;
		MONEY_UNIT_COEFFICIENT[8] = 1.0f;
		MONEY_UNIT_COEFFICIENT[9] = 1.0f;
		MONEY_UNIT_COEFFICIENT[10] = 1.0f;
		MONEY_UNIT_COEFFICIENT[11] = 1.0f;
		MONEY_UNIT_COEFFICIENT[12] = 1.0f;
		MONEY_UNIT_COEFFICIENT[13] = 1.0f;
		MONEY_UNIT_COEFFICIENT[14] = 1.0f;
		MONEY_UNIT_COEFFICIENT[15] = 1.0f;
		MONEY_UNIT_COEFFICIENT[16] = 1.0f;
		MONEY_UNIT_COEFFICIENT[17] = 1.0f;
		
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT = new float[MAX_COUNT_UNITS];
		
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[0] = 1;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[1] = 1;
		// For n from 2 to 7, index n and index n + 16 get the same value: 2 and 18 both get 2, and
		// 6 and 22 both get 2.65. Index 16 has the highest value, 3.85.
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[2] = 2;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[18] = 2;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[3] = 2.4f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[19] = 2.4f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[4] = 2.4f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[20] = 2.4f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[5] = 2.6f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[21] = 2.6f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[6] = 2.65f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[22] = 2.65f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[7] = 2.2f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[23] = 2.2f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[8] = 2f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[9] = 1.4f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[10] = 1.9f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[11] = 1.9f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[12] = 1.9f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[13] = 1.9f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[14] = 1.9f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[15] = 1.9f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[16] = 3.85f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[17] = 1;
		
		IsTowers = new int[MAX_COUNT_TOWERS];
		
		IsTowers[0] = 4;
		IsTowers[1] = 4;
		IsTowers[2] = 4;
		IsTowers[3] = 4;
		IsTowers[4] = 4;
		IsTowers[5] = 4;
		
		// One wave set per route, four in all, matching CountPathLevel. The elements are written
		// in place without being constructed first.
		arrayWaves = new LevelData.THE_WAVES[CountPathLevel];
		
		// The four wave sets grow in START_COUNT (13, 20, 22, 24) and in
		// DIFFICULTY_COUNT_COEFFICIENT_POW (1.8, 2.8, 2.7, 3.0). START_INTERVAL drops from 20 to
		// 15 for routes 2 and 3. Route 0's eight entries are single numbers rising from 11 to 15.
		arrayWaves[0].DIFFICULTY_COUNT_COEFFICIENT = 1.5f;
		arrayWaves[0].DIFFICULTY_COUNT_COEFFICIENT_POW = 1.8f;
		arrayWaves[0].DIFFICULTY_INTERVAL_COEFFICIENT_POW = 2.0f;
		arrayWaves[0].START_COUNT = 13;
		arrayWaves[0].START_INTERVAL = 20;
		arrayWaves[0].WAVES = new string[8] {			
												"11",
												"11",
												"12",								
												"12",
												"12",					
											    "13",											
												"14",
												"15"};	
		
		arrayWaves[1].DIFFICULTY_COUNT_COEFFICIENT = 2.0f;
		arrayWaves[1].DIFFICULTY_COUNT_COEFFICIENT_POW = 2.8f;
		arrayWaves[1].DIFFICULTY_INTERVAL_COEFFICIENT_POW = 2.0f;
		arrayWaves[1].START_COUNT = 20;
		arrayWaves[1].START_INTERVAL = 20;
		// Entries are comma-separated numbers, some followed by a decimal in parentheses. Routes 1
		// to 3 all end with the same entry, four repeats of 17(0.01).
		arrayWaves[1].WAVES = new string[16] {			
												"3,1(2)",			
												"3,1(2.5)",	
												"19,2(2.5)",	
												"3,2(2.5)",										
											    "4,5",
												"20,21",
												"5,6",	
												"22",								
												"6,23",
												"7",
												"6,7,8",
												"24",
												"9,24",
												"9",
												"9,10",
												"17(0.01),17(0.01),17(0.01),17(0.01)"};
		
		arrayWaves[2].DIFFICULTY_COUNT_COEFFICIENT = 2.0f;
		arrayWaves[2].DIFFICULTY_COUNT_COEFFICIENT_POW = 2.7f;
		arrayWaves[2].DIFFICULTY_INTERVAL_COEFFICIENT_POW = 2.0f;
		arrayWaves[2].START_COUNT = 22;
		arrayWaves[2].START_INTERVAL = 15;
		// Fifteen entries. The five-part entries alternate parenthesized values of 0.3 and 0.05.
		arrayWaves[2].WAVES = new string[15] {			
												"3,2(1.5)",			
												"19(1.5)",																		
											    "20",
												"4(2)",
												"21",	
												"4,5",
												"5(0.3), 2(0.05), 21(0.3), 2(0.05), 5(0.3)",							
												"5,6",
												"6",
												"22(0.3), 2(0.05), 6(0.3), 2(0.05), 22(0.3)",
												"6(1.5),7",
												"23(0.3), 2(0.05), 8(0.3), 2(0.05), 23(0.3)",
												"24,9",
												"9(0.3), 2(0.05), 10(0.3), 2(0.05), 9(0.3)",
												"17(0.01),17(0.01),17(0.01),17(0.01)"};		
		
		arrayWaves[3].DIFFICULTY_COUNT_COEFFICIENT = 2.0f;
		arrayWaves[3].DIFFICULTY_COUNT_COEFFICIENT_POW = 3.0f;
		arrayWaves[3].DIFFICULTY_INTERVAL_COEFFICIENT_POW = 2.0f;
		arrayWaves[3].START_COUNT = 24;
		arrayWaves[3].START_INTERVAL = 15;
		// Fifteen entries, opening with single numbers that carry a parenthesized 2. The blank
		// line inside the initializer has no effect.
		arrayWaves[3].WAVES = new string[15] {			
												"1(2)",	
												"2(2)",	

											    "3",
												"3,4",
												"20",	
												"5",	
												"4(0.3), 2(0.05), 20(0.3), 2(0.05), 4(0.3)",							
												"4",
												"5",
												"6(0.3), 2(0.05), 22(0.3), 6(0.05), 6(0.3)",
												"7",
												"8(0.3), 2(0.05), 24(0.3), 2(0.05), 8(0.3)",
												"9",
												"10",
												"17(0.01),17(0.01),17(0.01),17(0.01)"};				
		
		// Rows are wave indices 0 to 29, and columns are routes 0 to 3.
		THE_WAVES_PATH = new int[countWaves, CountPathLevel];
		
		// Column 0 is 1 only at rows 4, 8, 12, 16, 18, 22, 26 and 28.
		THE_WAVES_PATH[0, 0] = 0;
		THE_WAVES_PATH[1, 0] = 0;
		THE_WAVES_PATH[2, 0] = 0;
		THE_WAVES_PATH[3, 0] = 0;
		THE_WAVES_PATH[4, 0] = 1;
		THE_WAVES_PATH[5, 0] = 0;
		THE_WAVES_PATH[6, 0] = 0;
		THE_WAVES_PATH[7, 0] = 0;
		THE_WAVES_PATH[8, 0] = 1;
		THE_WAVES_PATH[9, 0] = 0;
		THE_WAVES_PATH[10, 0] = 0;
		THE_WAVES_PATH[11, 0] = 0;
		THE_WAVES_PATH[12, 0] = 1;
		THE_WAVES_PATH[13, 0] = 0;
		THE_WAVES_PATH[14, 0] = 0;
		THE_WAVES_PATH[15, 0] = 0;
		THE_WAVES_PATH[16, 0] = 1;
		THE_WAVES_PATH[17, 0] = 0;
		THE_WAVES_PATH[18, 0] = 1;
		THE_WAVES_PATH[19, 0] = 0;
		THE_WAVES_PATH[20, 0] = 0;
		THE_WAVES_PATH[21, 0] = 0;
		THE_WAVES_PATH[22, 0] = 1;
		THE_WAVES_PATH[23, 0] = 0;
		THE_WAVES_PATH[24, 0] = 0;
		THE_WAVES_PATH[25, 0] = 0;
		THE_WAVES_PATH[26, 0] = 1;
		THE_WAVES_PATH[27, 0] = 0;
		THE_WAVES_PATH[28, 0] = 1;
		THE_WAVES_PATH[29, 0] = 0;
		
		// Column 1 is 1 on every even row and also on row 29, so rows 28 and 29 are both 1.
		THE_WAVES_PATH[0, 1] = 1;
		THE_WAVES_PATH[1, 1] = 0;
		THE_WAVES_PATH[2, 1] = 1;
		THE_WAVES_PATH[3, 1] = 0;
		THE_WAVES_PATH[4, 1] = 1;
		THE_WAVES_PATH[5, 1] = 0;
		THE_WAVES_PATH[6, 1] = 1;
		THE_WAVES_PATH[7, 1] = 0;
		THE_WAVES_PATH[8, 1] = 1;
		THE_WAVES_PATH[9, 1] = 0;
		THE_WAVES_PATH[10, 1] = 1;
		THE_WAVES_PATH[11, 1] = 0;
		THE_WAVES_PATH[12, 1] = 1;
		THE_WAVES_PATH[13, 1] = 0;
		THE_WAVES_PATH[14, 1] = 1;
		THE_WAVES_PATH[15, 1] = 0;
		THE_WAVES_PATH[16, 1] = 1;
		THE_WAVES_PATH[17, 1] = 0;
		THE_WAVES_PATH[18, 1] = 1;
		THE_WAVES_PATH[19, 1] = 0;
		THE_WAVES_PATH[20, 1] = 1;
		THE_WAVES_PATH[21, 1] = 0;
		THE_WAVES_PATH[22, 1] = 1;
		THE_WAVES_PATH[23, 1] = 0;
		THE_WAVES_PATH[24, 1] = 1;
		THE_WAVES_PATH[25, 1] = 0;
		THE_WAVES_PATH[26, 1] = 1;
		THE_WAVES_PATH[27, 1] = 0;
		THE_WAVES_PATH[28, 1] = 1;
		THE_WAVES_PATH[29, 1] = 1;
		
		// Columns 2 and 3 are identical: 1 on odd rows and 0 on even rows. That is the complement
		// of column 1, except at row 29, where both columns hold 1.
		THE_WAVES_PATH[0, 2] = 0;
		THE_WAVES_PATH[1, 2] = 1;
		THE_WAVES_PATH[2, 2] = 0;
		THE_WAVES_PATH[3, 2] = 1;
		THE_WAVES_PATH[4, 2] = 0;
		THE_WAVES_PATH[5, 2] = 1;
		THE_WAVES_PATH[6, 2] = 0;
		THE_WAVES_PATH[7, 2] = 1;
		THE_WAVES_PATH[8, 2] = 0;
		THE_WAVES_PATH[9, 2] = 1;
		THE_WAVES_PATH[10, 2] = 0;
		THE_WAVES_PATH[11, 2] = 1;
		THE_WAVES_PATH[12, 2] = 0;
		THE_WAVES_PATH[13, 2] = 1;
		THE_WAVES_PATH[14, 2] = 0;
		THE_WAVES_PATH[15, 2] = 1;
		THE_WAVES_PATH[16, 2] = 0;
		THE_WAVES_PATH[17, 2] = 1;
		THE_WAVES_PATH[18, 2] = 0;
		THE_WAVES_PATH[19, 2] = 1;
		THE_WAVES_PATH[20, 2] = 0;
		THE_WAVES_PATH[21, 2] = 1;
		THE_WAVES_PATH[22, 2] = 0;
		THE_WAVES_PATH[23, 2] = 1;
		THE_WAVES_PATH[24, 2] = 0;
		THE_WAVES_PATH[25, 2] = 1;
		THE_WAVES_PATH[26, 2] = 0;
		THE_WAVES_PATH[27, 2] = 1;
		THE_WAVES_PATH[28, 2] = 0;
		THE_WAVES_PATH[29, 2] = 1;
		
		THE_WAVES_PATH[0, 3] = 0;
		THE_WAVES_PATH[1, 3] = 1;
		THE_WAVES_PATH[2, 3] = 0;
		THE_WAVES_PATH[3, 3] = 1;
		THE_WAVES_PATH[4, 3] = 0;
		THE_WAVES_PATH[5, 3] = 1;
		THE_WAVES_PATH[6, 3] = 0;
		THE_WAVES_PATH[7, 3] = 1;
		THE_WAVES_PATH[8, 3] = 0;
		THE_WAVES_PATH[9, 3] = 1;
		THE_WAVES_PATH[10, 3] = 0;
		THE_WAVES_PATH[11, 3] = 1;
		THE_WAVES_PATH[12, 3] = 0;
		THE_WAVES_PATH[13, 3] = 1;
		THE_WAVES_PATH[14, 3] = 0;
		THE_WAVES_PATH[15, 3] = 1;
		THE_WAVES_PATH[16, 3] = 0;
		THE_WAVES_PATH[17, 3] = 1;
		THE_WAVES_PATH[18, 3] = 0;
		THE_WAVES_PATH[19, 3] = 1;
		THE_WAVES_PATH[20, 3] = 0;
		THE_WAVES_PATH[21, 3] = 1;
		THE_WAVES_PATH[22, 3] = 0;
		THE_WAVES_PATH[23, 3] = 1;
		THE_WAVES_PATH[24, 3] = 0;
		THE_WAVES_PATH[25, 3] = 1;
		THE_WAVES_PATH[26, 3] = 0;
		THE_WAVES_PATH[27, 3] = 1;
		THE_WAVES_PATH[28, 3] = 0;
		THE_WAVES_PATH[29, 3] = 1;
	}
	
	/// <summary>
	/// Configures the given LevelData from this component. levelData must already hold a
	/// MONEY_UNIT_COEFFICIENT array with at least 24 entries, because values are copied into it
	/// rather than assigned.
	/// </summary>
	public void InitLevelData(LevelData levelData){
		
		// Must come before everything below, so the tables read afterwards are the ones InitData
		// has just rebuilt.
		InitData();
	    // An element-wise copy, unlike the reference assignments further down, so later changes to
	    // this component's array do not reach levelData.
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
		// Allocated here, 4 routes by 4 alternatives, before fillPath writes into it. A route
		// whose first array fails its check below leaves its row at default values.
		levelData.PathMap = new LevelData.PATH_POINTS[CountPathLevel, MAX_ALTERNATIVE_PATH];		
		// Copies the raw bytes of the grid asset into levelData.
		levelData.bytesGrid = bytesGrid.bytes;
		
		// Only the first alternative is checked. The route's other three arrays go to fillPath as
		// they are.
		if (iPoints0Path1 != null && iPoints0Path1.Length > 0) {
			levelData.fillPath(0, iPoints0Path1, iPoints0Path2, iPoints0Path3, iPoints0Path4);
		}		
		if (iPoints1Path1 != null && iPoints1Path1.Length > 0) {
			levelData.fillPath(1, iPoints1Path1, iPoints1Path2, iPoints1Path3, iPoints1Path4);
		}		
		if (iPoints2Path1 != null && iPoints2Path1.Length > 0) {
			levelData.fillPath(2, iPoints2Path1, iPoints2Path2, iPoints2Path3, iPoints2Path4);
		}
		if (iPoints3Path1 != null && iPoints3Path1.Length > 0) {
			levelData.fillPath(3, iPoints3Path1, iPoints3Path2, iPoints3Path3, iPoints3Path4);
		}
		// From here on, tables are assigned by reference, so levelData and this component share
		// the same arrays.
		levelData.DIFFICULTY_UNIT_HEALTH_COEFFICIENT = DIFFICULTY_UNIT_HEALTH_COEFFICIENT;
		levelData.IsTowers = IsTowers;
		
		levelData.THE_WAVES_PATH = THE_WAVES_PATH;
		levelData.arrayWaves = arrayWaves;
		levelData.countWaves = countWaves;
		levelData.mountNumberPrefab = mountNumberPrefab;
		
		// Runs last, after paths, wave tables and counts are set. It receives the same arrayWaves
		// array that was just stored on levelData.
		levelData.InitPathPoints(arrayWaves);	
	}
	
}
