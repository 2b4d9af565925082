/*
 * Builds the fixed data for one tower-defence map and loads it into a LevelData object. A caller
 * passes a LevelData to InitLevelData. That method first runs InitData to allocate fresh tables:
 * per-unit coefficients, tower slots, per-route wave settings and a wave-by-route matrix of 0/1
 * flags. It then copies the constants, grid bytes and tables onto the LevelData. It also hands
 * each group of four integer point lists to fillPath, and finally calls InitPathPoints. None of
 * the tables exist until InitData has run, so InitLevelData is the entry point.
 */
using UnityEngine;

public class level3 : MonoBehaviour {
	/// <summary>
	/// Sets the length of both per-unit coefficient tables (indices 0 to 23) and the bound of the
	/// copy loop in InitLevelData, so the target LevelData array must hold at least this many
	/// entries.
	/// </summary>
	const int MAX_COUNT_UNITS = 24;
	const int MAX_COUNT_TOWERS = 6;
	/// <summary>
	/// Equals the number of point lists in each group (Path1 to Path4) and the second dimension of
	/// the PathMap allocated in InitLevelData.
	/// </summary>
	const int MAX_ALTERNATIVE_PATH = 4;

	/// <summary>
	/// These public constants are copied unchanged onto the LevelData in InitLevelData; their
	/// values are data for the level and are not computed here.
	/// </summary>
	public  const int   gameGlobalTimeMax        = 63934;
	public  const int   StartCash                = 150;
	public  const int   Health                   = 20;
	public  const int 	Achievement_ID           = 1433722;
	public  const int 	Leaderboards_ID_EASY     = 1003386;
	public  const int 	Leaderboards_ID_HARD     = 1003406;
	public  const int 	Leaderboards_ID_MEDIUM   = 1003396;
	public	const string  MapName                = "Level 3";
	/// <summary>
	/// Sizes arrayWaves and the column count of THE_WAVES_PATH, so each route has one settings
	/// entry and one flag column; it is also copied to levelData.
	/// </summary>
	public  const int   CountPathLevel           = 3;

	/// <summary>
	/// Row count of THE_WAVES_PATH; InitData fills rows 0 to 24, one per wave.
	/// </summary>
	public  const int 	countWaves               = 25;
	const int mountNumberPrefab = 0;

	/// <summary>
	/// Must be assigned on the component, since InitLevelData reads bytesGrid.bytes without a null
	/// check and would throw on a missing asset.
	/// </summary>
	public TextAsset bytesGrid;
    /// <summary>
    /// Point lists are named iPoints{N}Path{K}: N is the first argument given to fillPath and K is
    /// its position among the four lists. Group 0 has lengths 28, 30, 26 and 22. As public fields
    /// of a MonoBehaviour they are serialized, so values saved on the component in a scene or
    /// prefab take the place of these initializers.
    /// </summary>
    public int[] iPoints0Path1 = new int[28]{390, -31, 440, 19, 520, 106, 615, 232, 670, 347, 663, 538, 560, 617, 448, 629, 322, 556, 228, 512, 135, 512, 59, 587, 39, 744, 39, 810};
    /// <summary>
    /// Group 3 lists have no initializer here; fillPath is called for index 3 only when
    /// iPoints3Path1 has been given at least one value through serialization.
    /// </summary>
    public int[] iPoints3Path1;
    public int[] iPoints0Path2 = new int[]{416, -47, 466, 17, 525, 68, 630, 170, 704, 290, 733, 402, 715, 509, 675, 586, 555, 619, 414, 585, 288, 556, 171, 562, 79, 645, 46, 750, 46, 810};
    public int[] iPoints0Path3 = new int[26]{424, -47, 474, 17, 582, 96, 689, 237, 731, 404, 710, 540, 622, 617, 443, 618, 310, 557, 197, 531, 84, 605, 59, 748, 59, 810};
    public int[] iPoints3Path2;
    public int[] iPoints3Path3;
    public int[] iPoints0Path4 = new int[22]{470, -41, 520, 11, 653, 143, 733, 284, 746, 554, 583, 658, 402, 605, 264, 531, 113, 553, 51, 717, 51, 810};
    public int[] iPoints3Path4;
    /// <summary>
    /// Groups 1 and 2 use unsized initializers, so each length comes from the literal list itself.
    /// </summary>
    public int[] iPoints1Path1 = new int[]{-50, -50, 1, 33, 48, 64, 97, 101, 141, 143, 180, 173, 215, 183, 285, 190, 340, 184, 391, 169, 441, 172, 472, 195, 479, 245, 476, 285, 476, 332, 498, 381, 528, 413, 569, 440, 628, 455, 669, 461, 746, 466, 812, 472, 864, 486, 902, 511, 932, 539, 944, 574, 940, 622, 922, 658, 895, 689, 844, 710, 778, 713, 718, 702, 655, 691, 587, 678, 513, 654, 458, 613, 400, 546, 365, 490, 326, 428, 286, 398, 234, 389, 172, 401, 124, 429, 94, 465, 70, 514, 62, 563, 61, 599, 66, 651, 81, 723, 90, 760, 90, 810};
    public int[] iPoints2Path1 = new int[]{600, -50, 649, 16, 707, 38, 775, 57, 821, 68, 882, 81, 918, 106, 937, 144, 937, 181, 918, 211, 880, 234, 821, 239, 743, 216, 700, 195, 630, 196, 595, 216, 547, 243, 512, 278, 495, 320, 497, 365, 518, 397, 568, 441, 641, 460, 713, 469, 781, 471, 843, 478, 886, 496, 924, 524, 942, 563, 943, 602, 930, 644, 902, 682, 854, 707, 759, 705, 662, 691, 578, 678, 501, 652, 443, 605, 401, 542, 358, 482, 308, 418, 253, 392, 203, 395, 148, 415, 102, 452, 71, 523, 60, 588, 59, 646, 66, 701, 77, 764, 77, 810};
    public int[] iPoints1Path2 = new int[]{-50, -50, 18, 6, 47, 29, 91, 60, 141, 106, 184, 141, 228, 163, 275, 162, 326, 151, 399, 143, 453, 153, 487, 178, 501, 214, 505, 267, 510, 325, 509, 364, 539, 396, 578, 417, 625, 435, 669, 445, 724, 445, 787, 447, 832, 452, 877, 463, 916, 483, 943, 506, 966, 551, 976, 601, 974, 646, 950, 674, 927, 694, 894, 721, 819, 740, 724, 736, 581, 720, 497, 692, 437, 632, 384, 562, 344, 497, 309, 443, 276, 412, 240, 409, 180, 421, 137, 449, 115, 490, 93, 530, 82, 568, 77, 615, 79, 664, 106, 762, 106, 810};
    public int[] iPoints1Path3 = new int[]{-50, -50, 6, 13, 55, 50, 112, 91, 152, 131, 193, 163, 292, 175, 383, 155, 445, 155, 486, 190, 491, 261, 491, 322, 505, 375, 550, 416, 625, 446, 716, 458, 794, 460, 866, 473, 916, 501, 946, 546, 959, 599, 931, 666, 889, 705, 821, 725, 727, 718, 584, 698, 502, 668, 437, 613, 387, 546, 352, 484, 305, 426, 237, 391, 168, 410, 121, 448, 88, 502, 64, 568, 67, 633, 73, 694, 89, 764, 89, 810};
    public int[] iPoints2Path2 = new int[]{602, -50, 642, 6, 703, 30, 771, 47, 818, 57, 874, 69, 920, 95, 954, 130, 960, 174, 928, 223, 869, 252, 793, 250, 734, 225, 688, 204, 610, 212, 560, 241, 526, 267, 507, 318, 504, 363, 541, 407, 613, 443, 678, 453, 750, 458, 804, 460, 854, 473, 911, 498, 942, 547, 953, 605, 939, 652, 907, 687, 849, 714, 761, 721, 671, 708, 578, 690, 490, 663, 434, 606, 392, 543, 352, 480, 302, 419, 250, 391, 201, 397, 152, 424, 109, 464, 79, 523, 66, 589, 67, 645, 75, 693, 88, 758, 88, 810};
    public int[] iPoints1Path4 = new int[]{-50, -50, 8, 15, 56, 50, 111, 96, 170, 155, 211, 182, 292, 193, 364, 168, 416, 152, 469, 166, 503, 224, 503, 290, 506, 363, 517, 403, 551, 433, 600, 451, 660, 465, 718, 465, 755, 458, 821, 463, 871, 477, 909, 492, 938, 512, 970, 559, 972, 608, 951, 663, 906, 704, 862, 726, 781, 737, 697, 724, 610, 700, 542, 676, 474, 637, 422, 575, 380, 526, 334, 454, 298, 411, 255, 390, 198, 391, 150, 410, 110, 438, 83, 487, 70, 536, 71, 584, 76, 631, 81, 683, 96, 722, 109, 756, 109, 810};
    public int[] iPoints2Path3 = new int[]{602, -50, 662, 5, 703, 19, 767, 38, 837, 50, 898, 70, 942, 106, 975, 151, 964, 198, 920, 240, 875, 264, 811, 270, 744, 245, 692, 216, 634, 220, 579, 239, 535, 282, 512, 322, 519, 372, 583, 418, 642, 442, 728, 447, 790, 445, 858, 460, 887, 468, 928, 494, 961, 544, 974, 592, 963, 648, 935, 685, 900, 708, 816, 735, 684, 737, 571, 716, 481, 669, 418, 607, 366, 542, 332, 479, 293, 425, 245, 399, 178, 407, 121, 458, 87, 532, 75, 596, 83, 685, 107, 759, 107, 810};
    public int[] iPoints2Path4 = new int[]{621, -50, 661, 3, 712, 21, 777, 39, 825, 49, 879, 64, 922, 87, 963, 128, 974, 175, 945, 221, 900, 249, 849, 264, 790, 262, 734, 240, 687, 222, 621, 224, 570, 245, 537, 269, 512, 303, 505, 350, 512, 380, 555, 406, 614, 437, 680, 447, 750, 447, 815, 452, 871, 466, 918, 492, 959, 543, 972, 608, 954, 657, 925, 690, 859, 727, 766, 740, 672, 726, 575, 714, 486, 682, 432, 625, 384, 559, 344, 490, 302, 431, 259, 400, 200, 406, 147, 430, 115, 472, 89, 532, 73, 589, 77, 645, 87, 701, 116, 759, 116, 810};

    /// <summary>
    /// These four tables stay null until InitData allocates them; InitLevelData calls InitData
    /// before reading any of them.
    /// </summary>
    public float[] MONEY_UNIT_COEFFICIENT;
	public float[] DIFFICULTY_UNIT_HEALTH_COEFFICIENT;
    public int[] IsTowers;
    public int[,] THE_WAVES_PATH;
    public LevelData.THE_WAVES[] arrayWaves;

	/// <summary>
	/// Allocates new arrays for every table on each call rather than editing existing ones, so
	/// arrays already handed to a LevelData by an earlier call keep their old contents.
	/// </summary>
	void  InitData () {

		// Every one of the 24 entries is set to 1.0. Indices 2 to 7 are written beside their
		// partner i + 16 (2 with 18, up to 7 with 23), the same pairing the health table uses.
		MONEY_UNIT_COEFFICIENT                                    = new float[MAX_COUNT_UNITS];
		MONEY_UNIT_COEFFICIENT[ 0 ]                               = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 1 ]                               = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 2 ]                               = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 18 ]                              = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 3 ]                               = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 19 ]                              = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 4 ]                               = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 20 ]                              = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 5 ]                               = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 21 ]                              = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 6 ]                               = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 22 ]                              = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 7 ]                               = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 23 ]                              = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 8 ]                               = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 9 ]                               = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 10 ]                              = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 11 ]                              = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 12 ]                              = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 13 ]                              = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 14 ]                              = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 15 ]                              = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 16 ]                              = 1.0f;
		MONEY_UNIT_COEFFICIENT[ 17 ]                              = 1.0f;

		// All 24 entries are set, and each pair i, i + 16 for i = 2..7 gets the same value; for
		// example, 3 and 19 are both 1.7 and 7 and 23 are both 1.0. Entries 11 to 14 hold the
		// largest value, 2.0.
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT                        = new float[MAX_COUNT_UNITS];
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 0  ]                  = 1.1f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 1  ]                  = 1.1f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 2  ]                  = 1.5f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 18 ]                  = 1.5f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 3  ]                  = 1.7f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 19 ]                  = 1.7f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 4  ]                  = 1.5f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 20 ]                  = 1.5f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 5  ]                  = 1.4f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 21 ]                  = 1.4f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 6  ]                  = 1.3f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 22 ]                  = 1.3f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 7  ]                  = 1.0f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 23 ]                  = 1.0f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[  8 ]                  = 1.0f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[  9 ]                  = 1.0f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 10 ]                  = 1.6f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 11 ]                  = 2.0f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 12 ]                  = 2.0f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 13 ]                  = 2.0f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 14 ]                  = 2.0f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 15 ]                  = 1.2f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 16 ]                  = 1.1f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[ 17 ]                  = 1.1f;

		// Six slots: four hold 4 and two hold -1. The array is later handed to levelData by
		// reference.
		IsTowers                                                  = new int[MAX_COUNT_TOWERS];
		IsTowers[ 0 ]                               				  = 4;
		IsTowers[ 1 ]                               				  = 4;
		IsTowers[ 2 ]                               				  = 4;
		IsTowers[ 3 ]                               				  = 4;
		IsTowers[ 4 ]                               				  = -1;
		IsTowers[ 5 ]                               				  = -1;

		// One entry per route; THE_WAVES_PATH has one column for each of these three.
		arrayWaves                                                = new LevelData.THE_WAVES[CountPathLevel];
		// Fields are written straight into the array elements, with no element created first; this
		// only works because THE_WAVES is a value type, since a class array would hold nulls here.
		// START_COUNT and START_INTERVAL are 20/23, 30/15 and 28/8 for routes 0, 1 and 2.
		arrayWaves[ 0 ].DIFFICULTY_COUNT_COEFFICIENT              = 1.3f;
		arrayWaves[ 0 ].DIFFICULTY_COUNT_COEFFICIENT_POW          = 2.0f;
		arrayWaves[ 0 ].DIFFICULTY_INTERVAL_COEFFICIENT_POW       = 2.0f;
		arrayWaves[ 0 ].START_COUNT                               = 20;
		arrayWaves[ 0 ].START_INTERVAL                            =  23;
		// WAVES has 7 entries for route 0 and 13 each for routes 1 and 2; the strings are stored
		// exactly as written and are read by the code that receives arrayWaves.
		arrayWaves[ 0 ].WAVES                                     = new string[7];
		arrayWaves[ 0 ].WAVES[0]                                  = "11";
		arrayWaves[ 0 ].WAVES[1]                                  = "11";
		arrayWaves[ 0 ].WAVES[2]                                  = "11";
		arrayWaves[ 0 ].WAVES[3]                                  = "11";
		arrayWaves[ 0 ].WAVES[4]                                  = "12";
		arrayWaves[ 0 ].WAVES[5]                                  = "12,13";
		arrayWaves[ 0 ].WAVES[6]                                  = "13";
		arrayWaves[ 1 ].DIFFICULTY_COUNT_COEFFICIENT              = 1.5f;
		arrayWaves[ 1 ].DIFFICULTY_COUNT_COEFFICIENT_POW          = 2.7f;
		arrayWaves[ 1 ].DIFFICULTY_INTERVAL_COEFFICIENT_POW       = 2.0f;
		arrayWaves[ 1 ].START_COUNT                               = 30;
		arrayWaves[ 1 ].START_INTERVAL                            =  15;
		arrayWaves[ 1 ].WAVES                                     = new string[13]; 
		arrayWaves[ 1 ].WAVES[0]                                  = "1";
		arrayWaves[ 1 ].WAVES[1]                                  = "1";
		arrayWaves[ 1 ].WAVES[2]                                  = "2";
		arrayWaves[ 1 ].WAVES[3]                                  = "3";
		arrayWaves[ 1 ].WAVES[4]                                  = "19";
		arrayWaves[ 1 ].WAVES[5]                                  = "3,4";
		arrayWaves[ 1 ].WAVES[6]                                  = "4";
		// The parenthesised numbers in this entry add up to 0.3 + 0.4 + 0.3 = 1.0, as do those in
		// route 2 entry 5 (0.3 + 0.3 + 0.3 + 0.1).
		arrayWaves[ 1 ].WAVES[7]                                  = "5(0.3), 2(0.4), 21(0.3)";
		arrayWaves[ 1 ].WAVES[8]                                  = "5,6";
		arrayWaves[ 1 ].WAVES[9]                                  = "6";
		arrayWaves[ 1 ].WAVES[10]                                 = "7";
		arrayWaves[ 1 ].WAVES[11]                                 = "23";
		// Closing entry of route 1, a single id with a parenthesised 0.01; route 2 ends the same
		// way with 17.
		arrayWaves[ 1 ].WAVES[12]                                 = "16(0.01)";
		arrayWaves[ 2 ].DIFFICULTY_COUNT_COEFFICIENT              = 1.5f;
		arrayWaves[ 2 ].DIFFICULTY_COUNT_COEFFICIENT_POW          = 2.7f;
		arrayWaves[ 2 ].DIFFICULTY_INTERVAL_COEFFICIENT_POW       = 2.0f;
		arrayWaves[ 2 ].START_COUNT                               = 28;
		arrayWaves[ 2 ].START_INTERVAL                            =  8;
		arrayWaves[ 2 ].WAVES                                     = new string[13];
		arrayWaves[ 2 ].WAVES[0]                                  = "2";
		arrayWaves[ 2 ].WAVES[1]                                  = "3,2";
		arrayWaves[ 2 ].WAVES[2]                                  = "3";
		arrayWaves[ 2 ].WAVES[3]                                  = "19,4";
		arrayWaves[ 2 ].WAVES[4]                                  = "20";
		arrayWaves[ 2 ].WAVES[5]                                  = "3(0.3), 2(0.3), 5(0.3), 1(0.1)";
		arrayWaves[ 2 ].WAVES[6]                                  = "5,21";
		arrayWaves[ 2 ].WAVES[7]                                  = "6";
		arrayWaves[ 2 ].WAVES[8]                                  = "22,7";
		arrayWaves[ 2 ].WAVES[9]                                  = "7";
		arrayWaves[ 2 ].WAVES[10]                                 = "7(0.3), 2(0.3), 23(0.3), 1(0.1)";
		arrayWaves[ 2 ].WAVES[11]                                 = "8";
		arrayWaves[ 2 ].WAVES[12]                                 = "17(0.01)";

        		
        // Rows are wave indices 0 to 24 and columns are routes 0 to 2; every cell is set to 0 or 1
        // and each row has at least one 1, so no wave is left with all three routes off.
        THE_WAVES_PATH  = new int[countWaves, CountPathLevel];
        THE_WAVES_PATH[ 0,  0 ] = 0;
        THE_WAVES_PATH[ 1,  0 ] = 0;
        THE_WAVES_PATH[ 2,  0 ] = 0;
        THE_WAVES_PATH[ 3,  0 ] = 0;
        THE_WAVES_PATH[ 4,  0 ] = 0;
        THE_WAVES_PATH[ 5,  0 ] = 0;
        THE_WAVES_PATH[ 6,  0 ] = 0;
        THE_WAVES_PATH[ 7,  0 ] = 0;
        THE_WAVES_PATH[ 8,  0 ] = 0;
        // Column 0 is 1 on seven waves only: 9, 13, 16, 18, 19, 21 and 23.
        THE_WAVES_PATH[ 9,  0 ] = 1;
        THE_WAVES_PATH[ 10, 0 ] = 0;
        THE_WAVES_PATH[ 11, 0 ] = 0;
        THE_WAVES_PATH[ 12, 0 ] = 0;
        THE_WAVES_PATH[ 13, 0 ] = 1;
        THE_WAVES_PATH[ 14, 0 ] = 0;
        THE_WAVES_PATH[ 15, 0 ] = 0;
        THE_WAVES_PATH[ 16, 0 ] = 1;
        THE_WAVES_PATH[ 17, 0 ] = 0;
        THE_WAVES_PATH[ 18, 0 ] = 1;
        THE_WAVES_PATH[ 19, 0 ] = 1;
        THE_WAVES_PATH[ 20, 0 ] = 0;
        THE_WAVES_PATH[ 21, 0 ] = 1;
        THE_WAVES_PATH[ 22, 0 ] = 0;
        THE_WAVES_PATH[ 23, 0 ] = 1;
        THE_WAVES_PATH[ 24, 0 ] = 0;

        // Column 1 alternates, starting with 1 on wave 0, so it is 1 on every even wave from 0 to
        // 24.
        THE_WAVES_PATH[ 0,  1 ] = 1;
        THE_WAVES_PATH[ 1,  1 ] = 0;
        THE_WAVES_PATH[ 2,  1 ] = 1;
        THE_WAVES_PATH[ 3,  1 ] = 0;
        THE_WAVES_PATH[ 4,  1 ] = 1;
        THE_WAVES_PATH[ 5,  1 ] = 0;
        THE_WAVES_PATH[ 6,  1 ] = 1;
        THE_WAVES_PATH[ 7,  1 ] = 0;
        THE_WAVES_PATH[ 8,  1 ] = 1;
        THE_WAVES_PATH[ 9,  1 ] = 0;
        THE_WAVES_PATH[ 10, 1 ] = 1;
        THE_WAVES_PATH[ 11, 1 ] = 0;
        THE_WAVES_PATH[ 12, 1 ] = 1;
        THE_WAVES_PATH[ 13, 1 ] = 0;
        THE_WAVES_PATH[ 14, 1 ] = 1;
        THE_WAVES_PATH[ 15, 1 ] = 0;
        THE_WAVES_PATH[ 16, 1 ] = 1;
        THE_WAVES_PATH[ 17, 1 ] = 0;
        THE_WAVES_PATH[ 18, 1 ] = 1;
        THE_WAVES_PATH[ 19, 1 ] = 0;
        THE_WAVES_PATH[ 20, 1 ] = 1;
        THE_WAVES_PATH[ 21, 1 ] = 0;
        THE_WAVES_PATH[ 22, 1 ] = 1;
        THE_WAVES_PATH[ 23, 1 ] = 0;
        THE_WAVES_PATH[ 24, 1 ] = 1;

        // Column 2 is the opposite of column 1 for waves 0 to 23, so exactly one of these two
        // routes is flagged on each of those waves. For example, wave 9 reads 1, 0, 1 across the
        // three columns.
        THE_WAVES_PATH[ 0,  2 ] = 0;
        THE_WAVES_PATH[ 1,  2 ] = 1;
        THE_WAVES_PATH[ 2,  2 ] = 0;
        THE_WAVES_PATH[ 3,  2 ] = 1;
        THE_WAVES_PATH[ 4,  2 ] = 0;
        THE_WAVES_PATH[ 5,  2 ] = 1;
        THE_WAVES_PATH[ 6,  2 ] = 0;
        THE_WAVES_PATH[ 7,  2 ] = 1;
        THE_WAVES_PATH[ 8,  2 ] = 0;
        THE_WAVES_PATH[ 9,  2 ] = 1;
        THE_WAVES_PATH[ 10, 2 ] = 0;
        THE_WAVES_PATH[ 11, 2 ] = 1;
        THE_WAVES_PATH[ 12, 2 ] = 0;
        THE_WAVES_PATH[ 13, 2 ] = 1;
        THE_WAVES_PATH[ 14, 2 ] = 0;
        THE_WAVES_PATH[ 15, 2 ] = 1;
        THE_WAVES_PATH[ 16, 2 ] = 0;
        THE_WAVES_PATH[ 17, 2 ] = 1;
        THE_WAVES_PATH[ 18, 2 ] = 0;
        THE_WAVES_PATH[ 19, 2 ] = 1;
        THE_WAVES_PATH[ 20, 2 ] = 0;
        THE_WAVES_PATH[ 21, 2 ] = 1;
        THE_WAVES_PATH[ 22, 2 ] = 0;
        THE_WAVES_PATH[ 23, 2 ] = 1;
        // Wave 24 is the only row with both column 1 and column 2 set; its full row is 0, 1, 1.
        THE_WAVES_PATH[ 24, 2 ] = 1;
	}

	/// <summary>
	/// Calls InitData first, since every table read below is null until then, and calls
	/// InitPathPoints last, after all other fields, paths and waves are in place on levelData.
	/// </summary>
	public void  InitLevelData ( LevelData levelData ) {
		InitData();
        // This copies values into an array that levelData must already own with at least 24
        // entries. Later changes to this component's MONEY_UNIT_COEFFICIENT therefore do not reach
        // levelData, unlike the tables assigned by reference further down.
        for(int i = 0; i < MAX_COUNT_UNITS; i++)
        {
		    levelData.MONEY_UNIT_COEFFICIENT[ i ]                     = MONEY_UNIT_COEFFICIENT[ i ];
        }

		levelData.gameGlobalTimeMax                               = gameGlobalTimeMax;
		levelData.StartCash                                       = StartCash;
		levelData.Health                                          = Health;
		levelData.Achievement_ID                                  = Achievement_ID;
		levelData.Leaderboards_ID_EASY                            = Leaderboards_ID_EASY;
		levelData.Leaderboards_ID_HARD                            = Leaderboards_ID_HARD;
		levelData.Leaderboards_ID_MEDIUM                          = Leaderboards_ID_MEDIUM;
		levelData.MapName                                         = MapName;
		levelData.CountPathLevel                                  = CountPathLevel;
		// A new 3 by 4 PathMap replaces any earlier one before fillPath writes into it, so paths
		// from a previous call are not kept.
		levelData.PathMap                                         = new LevelData.PATH_POINTS[3, 4];
		levelData.bytesGrid                                       = bytesGrid.bytes;

		// Only the first list of each group is checked; the other three are passed as they are.
		// Groups 0 to 2 have initializers, so those calls run unless serialized data has emptied
		// the Path1 list.
		if ( iPoints0Path1 != null && iPoints0Path1.Length > 0 ) { levelData.fillPath( 0, iPoints0Path1, iPoints0Path2, iPoints0Path3, iPoints0Path4 ); }
		if ( iPoints1Path1 != null && iPoints1Path1.Length > 0 ) { levelData.fillPath( 1, iPoints1Path1, iPoints1Path2, iPoints1Path3, iPoints1Path4 ); }
		if ( iPoints2Path1 != null && iPoints2Path1.Length > 0 ) { levelData.fillPath( 2, iPoints2Path1, iPoints2Path2, iPoints2Path3, iPoints2Path4 ); }
		if ( iPoints3Path1 != null && iPoints3Path1.Length > 0 ) { levelData.fillPath( 3, iPoints3Path1, iPoints3Path2, iPoints3Path3, iPoints3Path4 ); }

		// These four tables are assigned by reference, so levelData and this component share the
		// same arrays until the next InitLevelData call allocates new ones.
		levelData.DIFFICULTY_UNIT_HEALTH_COEFFICIENT              = DIFFICULTY_UNIT_HEALTH_COEFFICIENT;
		levelData.IsTowers                                        = IsTowers;
		levelData.THE_WAVES_PATH                                  = THE_WAVES_PATH;
		levelData.arrayWaves                                      = arrayWaves;

		levelData.countWaves                                      = countWaves;

		// Copies the private constant 0, the only place mountNumberPrefab is used here.
		levelData.mountNumberPrefab                               = mountNumberPrefab;
		// Receives the same arrayWaves reference already stored on levelData just above.
		levelData.InitPathPoints( arrayWaves );
	}
}
