/*
 * Holds the fixed configuration of one map and copies it into a LevelData object. InitLevelData
 * first rebuilds the coefficient, tower, wave and wave-route tables through InitData. It then
 * writes the constants, the grid bytes and the route points into the LevelData, and finally passes
 * the wave list to LevelData.InitPathPoints. Route points come in groups of four alternatives per
 * route, and each group goes to fillPath under its route index. Most tables are handed over by
 * reference, so the LevelData and this component end up holding the same array objects.
 */
using UnityEngine;

public class level6 : MonoBehaviour {
	
	/// <summary>
	/// Sizes both coefficient arrays and bounds the copy loop in InitLevelData. The array
	/// initializers must list exactly this many entries, or the code will not compile.
	/// </summary>
	private const int MAX_COUNT_UNITS			= 24;
	private const int MAX_COUNT_TOWERS			=  6;
	/// <summary>
	/// Serves as the second dimension of PathMap and is also the value stored in every IsTowers
	/// entry.
	/// </summary>
	private const int MAX_ALTERNATIVE_PATH		=  4;
	public const int gameGlobalTimeMax			=  88138;
	public const int StartCash					=  190;
	public const int Health						=  20;
	public const int Achievement_ID				=  1433692;
	public const int Leaderboards_ID_EASY		=  1003476;
	public const int Leaderboards_ID_HARD		=  1003496;
	public const int Leaderboards_ID_MEDIUM		=  1003486;
	public const string MapName					= "Level 6";
	/// <summary>
	/// Sizes arrayWaves, the first dimension of PathMap and the columns of THE_WAVES_PATH.
	/// </summary>
	public const int CountPathLevel				=  2;
	/// <summary>
	/// Used as route 1's wave count, as the row count of THE_WAVES_PATH and as route 1's
	/// START_COUNT.
	/// </summary>
	public const int countWaves					= 30;
	private const int mountNumberPrefab			=  4;
	/// <summary>
	/// Must be assigned before InitLevelData runs, because its bytes are read there without a null
	/// check.
	/// </summary>
	public TextAsset bytesGrid;

	/// <summary>
	/// These are public serialized fields on a MonoBehaviour, so values saved in the Unity
	/// Inspector can replace these inline defaults. The four arrays below are passed together to
	/// fillPath as the alternatives of route 0.
	/// </summary>
	public int[] iPoints0Path1		= new int[] { -50, 240, 12, 200, 83, 179, 192, 122, 331, 81, 473, 75, 614, 75, 718, 133, 766, 217, 743, 332, 659, 390, 566, 409, 373, 398, 250, 402, 153, 478, 133, 571, 210, 668, 363, 709, 493, 734, 674, 711, 776, 665, 908, 608, 1016, 569, 1074, 519};
	public int[] iPoints0Path2		= new int[] { -50, 194, 11, 154, 108, 107, 210, 76, 313, 38, 467, 29, 597, 38, 711, 63, 793, 125, 842, 195, 833, 317, 777, 398, 675, 449, 569, 458, 440, 449, 306, 455, 237, 502, 229, 592, 303, 648, 423, 693, 551, 703, 641, 683, 738, 648, 846, 561, 946, 505, 1015, 467, 1074, 417};
	public int[] iPoints0Path3		= new int[] { -50, 286, 13, 246, 121, 206, 204, 169, 301, 144, 397, 130, 488, 141, 568, 157, 634, 190, 663, 246, 652, 312, 631, 357, 575, 383, 475, 376, 358, 355, 261, 335, 192, 327, 112, 384, 78, 458, 77, 557, 108, 627, 158, 699, 210, 713, 307, 738, 370, 737, 480, 733, 571, 722, 654, 708, 738, 689, 827, 672, 922, 656, 1020, 637, 1074, 587};
	public int[] iPoints0Path4		= new int[] { -50, 221, 20, 181, 117, 151, 230, 122, 350, 108, 486, 109, 576, 123, 642, 157, 724, 219, 756, 292, 755, 364, 699, 412, 572, 432, 415, 426, 295, 407, 186, 415, 141, 505, 173, 570, 246, 619, 379, 681, 446, 712, 562, 738, 660, 718, 726, 697, 821, 662, 893, 617, 1014, 555, 1074, 505};
	
	/// <summary>
	/// The four alternatives of route 1, passed to fillPath with index 1.
	/// </summary>
	public int[] iPoints1Path1		= new int[] { -50,  36,   7,  36,  41,  38,  98,  42, 176,  44, 274,  23, 373,  21, 461,  42, 568,  43, 665,  35, 743,  26, 808,  32, 877,  47, 927,  67, 962, 100, 989, 154, 998, 209, 986, 284, 968, 328, 941, 370, 910, 394, 861, 419, 791, 413, 719, 395, 630, 370, 550, 367, 492, 389, 391, 390, 308, 363, 223, 359, 142, 392,  87, 448,  55, 529,  66, 604, 109, 661, 171, 686, 236, 680, 323, 662, 390, 669, 474, 704, 559, 712, 631, 708, 706, 701, 785, 695, 875, 697, 945, 699, 1017, 702, 1074, 702};
	public int[] iPoints1Path2		= new int[] { -50,  53,   7,  53,  41,  54,  99,  57, 177,  60, 275,  40, 370,  35, 457,  54, 570,  59, 666,  51, 744,  40, 807,  48, 869,  59, 915,  79, 950, 106, 974, 155, 982, 205, 973, 270, 956, 311, 932, 349, 904, 377, 859, 398, 797, 397, 726, 381, 635, 354, 546, 353, 489, 372, 437, 379, 397, 372, 315, 349, 253, 339, 199, 349, 139, 377,  96, 414,  54, 476,  37, 529,  51, 611,  97, 676, 166, 701, 239, 699, 321, 679, 386, 691, 471, 719, 560, 731, 632, 725, 708, 717, 786, 711, 875, 714, 945, 716, 1017, 722, 1074, 722};
	public int[] iPoints1Path3		= new int[] { -50,  71,   8,  71,  40,  70,  99,  76, 182,  77, 278,  56, 367,  50, 453,  68, 569,  76, 664,  69, 743,  56, 806,  63, 859,  74, 905,  91, 940, 114, 961, 154, 973, 205, 964, 263, 950, 305, 932, 340, 904, 367, 859, 386, 798, 385, 728, 370, 641, 341, 547, 342, 488, 362, 439, 366, 384, 357, 322, 335, 259, 322, 194, 336, 133, 362,  88, 405,  36, 468,  20, 532,  35, 618,  91, 685, 164, 714, 242, 715, 320, 698, 381, 705, 473, 736, 558, 747, 633, 745, 714, 737, 789, 730, 881, 730, 943, 732, 1015, 740, 1074, 740};
	public int[] iPoints1Path4		= new int[] { -50,  39,  10,  39, 100,  57, 184,  75, 281,  62, 367,  53, 457,  59, 566,  51, 669,  44, 753,  40, 815,  52, 873,  60, 915,  82, 958, 120, 984, 170, 990, 234, 979, 297, 954, 329, 929, 361, 887, 398, 819, 402, 761, 388, 700, 363, 624, 333, 556, 331, 504, 348, 461, 367, 417, 379, 370, 378, 303, 354, 229, 337, 165, 344, 105, 379,  76, 417,  51, 481,  47, 547,  59, 626,  84, 664, 108, 693, 149, 713, 202, 724, 282, 714, 344, 705, 403, 703, 457, 708, 512, 714, 571, 728, 637, 736, 694, 741, 763, 740, 830, 736, 887, 730, 948, 723, 993, 719, 1017, 714, 1074, 714};


	/// <summary>
	/// These have no defaults, so routes 2 and 3 reach fillPath only if the Inspector gives their
	/// first array at least one element.
	/// </summary>
	public int[] iPoints2Path1;
	public int[] iPoints2Path2;
	public int[] iPoints2Path3;
	public int[] iPoints2Path4;
	public int[] iPoints3Path1;
	public int[] iPoints3Path2;
	public int[] iPoints3Path3;
	public int[] iPoints3Path4;

	public float[]		MONEY_UNIT_COEFFICIENT;
	public float[]		DIFFICULTY_UNIT_HEALTH_COEFFICIENT;
	public int[]		IsTowers;
	public int [,]		THE_WAVES_PATH;
	public LevelData.THE_WAVES[] arrayWaves;

	/// <summary>
	/// Allocates fresh arrays on every call, so calling it again replaces the objects that an
	/// earlier LevelData received by reference.
	/// </summary>
	private void InitData() {
		// All 24 entries are 1.00, so this table changes no value until an entry is edited.
		MONEY_UNIT_COEFFICIENT = new float[MAX_COUNT_UNITS] { 
			1.00f		//0
			, 1.00f
			, 1.00f
			, 1.00f
			, 1.00f
			, 1.00f
			, 1.00f
			, 1.00f
			, 1.00f
			, 1.00f
			, 1.00f
			, 1.00f
			, 1.00f
			, 1.00f
			, 1.00f
			, 1.00f
			, 1.00f
			, 1.00f
			, 1.00f
			, 1.00f
			, 1.00f
			, 1.00f
			, 1.00f
			, 1.00f};
		// One factor per index, 24 in all; unlike the money table, this array is assigned to
		// LevelData rather than copied.
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT = new float[MAX_COUNT_UNITS] { 
			1.0f		//0 
			, 1.0f
			, 1.6f
			, 2.3f
			, 2.3f
			, 1.9f
			, 1.85f
			, 1.85f
			, 1.6f
			, 1.4f
			, 1.8f
			, 1.8f
			, 1.8f
			, 1.8f
			, 1.8f
			, 1.6f
			, 1.6f
			, 0.9f
			, 1.6f
			, 2.3f
			, 2.3f
			, 1.9f
			, 1.85f
			, 1.85f};
		// Six entries, each holding MAX_ALTERNATIVE_PATH, which is 4.
		IsTowers = new int[MAX_COUNT_TOWERS] {
			MAX_ALTERNATIVE_PATH
			, MAX_ALTERNATIVE_PATH
			, MAX_ALTERNATIVE_PATH
			, MAX_ALTERNATIVE_PATH
			, MAX_ALTERNATIVE_PATH
			, MAX_ALTERNATIVE_PATH};
		// One wave list per route; route 1's list has countWaves entries, matching the rows of
		// THE_WAVES_PATH.
		arrayWaves = new LevelData.THE_WAVES[CountPathLevel];
		
		arrayWaves[0].DIFFICULTY_COUNT_COEFFICIENT		=  1.3f;
		arrayWaves[0].DIFFICULTY_COUNT_COEFFICIENT_POW	=  2.0f;
		arrayWaves[0].DIFFICULTY_INTERVAL_COEFFICIENT_POW=  2.0f;
		// START_COUNT takes Health's value, 20, so changing Health also changes this setting.
		arrayWaves[0].START_COUNT = Health;
		arrayWaves[0].START_INTERVAL = 23;
		// Route 0 has 9 wave strings, each a comma-separated list of numbers from 11 to 15 that is
		// parsed outside this class.
		arrayWaves[0].WAVES = new string[9];
		arrayWaves[0].WAVES[0] = "11";
		arrayWaves[0].WAVES[1] = "11";
		arrayWaves[0].WAVES[2] = "11,12";
		arrayWaves[0].WAVES[3] = "12";
		arrayWaves[0].WAVES[4] = "12";
		arrayWaves[0].WAVES[5] = "12,13";
		arrayWaves[0].WAVES[6] = "13,14";
		arrayWaves[0].WAVES[7] = "14";
		arrayWaves[0].WAVES[8] = "14,15";
		
		arrayWaves[1].DIFFICULTY_COUNT_COEFFICIENT		=  1.8f;
		arrayWaves[1].DIFFICULTY_COUNT_COEFFICIENT_POW	=  2.1f;
		arrayWaves[1].DIFFICULTY_INTERVAL_COEFFICIENT_POW=  2.0f;
		// START_COUNT takes countWaves' value, 30, and START_INTERVAL takes MAX_COUNT_UNITS'
		// value, 24, so editing either constant alters these settings too.
		arrayWaves[1].START_COUNT = countWaves;
		arrayWaves[1].START_INTERVAL = MAX_COUNT_UNITS;
		arrayWaves[1].WAVES = new string[countWaves];
		// The numbers in route 1's strings stay within 1 to 24, and some carry a "(1.5)" suffix
		// that is kept verbatim for whatever parses the string.
		arrayWaves[1].WAVES[0] = "3,1(1.5)";
		arrayWaves[1].WAVES[1]  = "19,2(1.5)";
		arrayWaves[1].WAVES[2]  = "3(1.5)";
		arrayWaves[1].WAVES[3]  = "19";
		arrayWaves[1].WAVES[4]  = "4,1(1.5)";
		arrayWaves[1].WAVES[5]  = "20,2(1.5)";
		arrayWaves[1].WAVES[6]  = "3,4";
		arrayWaves[1].WAVES[7]  = "19,20,1,2";
		arrayWaves[1].WAVES[8]  = "4";
		arrayWaves[1].WAVES[9]  = "20,2";
		arrayWaves[1].WAVES[10] = "4,5";
		arrayWaves[1].WAVES[11] = "20,5,6";
		arrayWaves[1].WAVES[12] = "5";
		arrayWaves[1].WAVES[13] = "21,4";
		arrayWaves[1].WAVES[14] = "5,6";
		arrayWaves[1].WAVES[15] = "21,22,7";
		arrayWaves[1].WAVES[16] = "6";
		arrayWaves[1].WAVES[17] = "22,23";
		arrayWaves[1].WAVES[18] = "6,7,8";
		arrayWaves[1].WAVES[19] = "7";
		arrayWaves[1].WAVES[20] = "23,8,22,21";
		arrayWaves[1].WAVES[21] = "7,8,9";
		arrayWaves[1].WAVES[22] = "6,23,24";
		arrayWaves[1].WAVES[23] = "24,9,7,6(1.5)";
		arrayWaves[1].WAVES[24] = "8,7";
		arrayWaves[1].WAVES[25] = "24,9,23";
		arrayWaves[1].WAVES[26] = "9,8,10";
		arrayWaves[1].WAVES[27] = "9";
		arrayWaves[1].WAVES[28] = "10";
		arrayWaves[1].WAVES[29] = "18";
		
		// Holds one row per wave and one column per route. Column 1 is 1 in every row, while
		// column 0 is 1 only in rows 3, 6, 9, 12, 15, 18, 21, 23 and 29. The row and column counts
		// must equal countWaves and CountPathLevel, or the initializer fails to compile.
		THE_WAVES_PATH = new int[countWaves, CountPathLevel] {
			{0,  1}		//0
			, { 0, 1   }		//1
			, { 0, 1   }		//2
			, { 1, 1   }		//3
			, { 0, 1   }		//4
			, { 0, 1   }		//5
			, { 1, 1   }		//6
			, { 0, 1   }		//7
			, { 0, 1   }		//8
			, { 1, 1   }		//9
			, { 0, 1   }		//10
			, { 0, 1   }		//11
			, { 1, 1   }		//12
			, { 0, 1   }		//13
			, { 0, 1   }		//14
			, { 1, 1   }		//15
			, { 0, 1   }		//16
			, { 0, 1   }		//17
			, { 1, 1   }		//18
			, { 0, 1   }		//19
			, { 0, 1   }		//20
			, { 1, 1   }		//21
			, { 0, 1   }		//22
			, { 1, 1   }		//23
			, { 0, 1   }		//24
			, { 0, 1   }		//25
			, { 0, 1   }		//26
			, { 0, 1   }		//27
			, { 0, 1   }		//28
			, { 1, 1   }		//29
		};
	}

	/// <summary>
	/// InitData must run first, because every table read below is created there.
	/// </summary>
	public void InitLevelData(LevelData levelData) {
		InitData();
		
		// Copies element by element into an array that LevelData already owns, so that array must
		// hold at least 24 elements or an IndexOutOfRangeException is thrown.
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
		// Allocated as 2 by 4 before any fillPath call writes into it.
		levelData.PathMap = new LevelData.PATH_POINTS[CountPathLevel,MAX_ALTERNATIVE_PATH];		
		levelData.bytesGrid = bytesGrid.bytes;
		// Each guard checks only the first alternative of its route; the other three arrays are
		// passed on unchecked.
		if (iPoints0Path1 != null && iPoints0Path1.Length > 0) {
			levelData.fillPath(0, iPoints0Path1, 					
			                   iPoints0Path2, 					
			                   iPoints0Path3, 					
			                   iPoints0Path4);
		}
		if (iPoints1Path1 != null && iPoints1Path1.Length > 0) {
			levelData.fillPath(1, iPoints1Path1, 					
							         iPoints1Path2, 					
							         iPoints1Path3, 					
							         iPoints1Path4);
		}
		if (iPoints2Path1 != null && iPoints2Path1.Length > 0) {
			levelData.fillPath(2, this.iPoints2Path1, 					
							         iPoints2Path2, 					
							         iPoints2Path3, 					
							         iPoints2Path4);
		}
		
		if (iPoints3Path1 != null && iPoints3Path1.Length > 0) {
			levelData.fillPath(3, this.iPoints3Path1, 					
							         iPoints3Path2, 					
							         iPoints3Path3, 					
							         iPoints3Path4);
		}
		// These assignments share references rather than copying, so edits made through LevelData
		// to these arrays are visible here as well.
		levelData.DIFFICULTY_UNIT_HEALTH_COEFFICIENT		= DIFFICULTY_UNIT_HEALTH_COEFFICIENT;
		levelData.IsTowers									= IsTowers;
		levelData.THE_WAVES_PATH							= THE_WAVES_PATH;
		levelData.arrayWaves								= arrayWaves;
		levelData.countWaves								= countWaves;
		levelData.mountNumberPrefab							= mountNumberPrefab;
		// Runs last, once PathMap, the wave list and the counts are all set on levelData.
		levelData.InitPathPoints (arrayWaves);
	}

}
