/*
 * Builds the fixed configuration for one level and loads it into a LevelData object. It covers
 * time, cash and health limits, score IDs, per-unit money and health multipliers, tower slot
 * codes, three sets of route point lists, the wave scripts for each route and a 30×3 table of 0/1
 * flags per wave and route. InitLevelData is the entry point: it calls InitData to allocate and
 * fill the arrays, then copies or assigns each value onto the given LevelData. It passes each
 * route's point lists to fillPath and ends with InitPathPoints. Because InitData runs again on
 * every call, any inspector values in the arrays it builds are replaced each time.
 */
using UnityEngine;

/// <summary>
/// Being a MonoBehaviour lets bytesGrid and the point arrays be assigned on a scene object;
/// InitLevelData is its only public method.
/// </summary>
public class level7 : MonoBehaviour
{
    /// <summary>
    /// Sizes both coefficient arrays and bounds the copy loop in InitLevelData, so
    /// levelData.MONEY_UNIT_COEFFICIENT must already hold at least this many entries or that loop
    /// throws.
    /// </summary>
    private const int MAX_COUNT_UNITS = 24; // Максимальное количество юнитов (Если добавлены новые префаб юнита, то это число нужно увеличить)
    private const int MAX_COUNT_TOWERS = 6; // Максимально возможное количество башен на сцене
    /// <summary>
    /// Second dimension of levelData.PathMap; it matches the four point arrays kept for each route
    /// set below.
    /// </summary>
    private const int MAX_ALTERNATIVE_PATH = 4; // максимально возможное количество вариантов маршрутов (альтернативных путей)
	
    public const int gameGlobalTimeMax = 87348; // Дается для завершения уровня (сложность игрока)
    public const int StartCash = 160; // Начальное количество денег (сложность игрока)
    public const int Health = 20; // Жизни игрока (сложность игрока)

    public const int Achievement_ID = 1433682; // ID Achievement
    public const int Leaderboards_ID_EASY = 1003506; // ID списка рекорда в ворлд рейтинге
    public const int Leaderboards_ID_HARD = 1003566; // ID списка рекорда в ворлд рейтинге
    public const int Leaderboards_ID_MEDIUM = 1003546; // ID списка рекорда в ворлд рейтинге

    public const string MapName = "Level 7";

    /// <summary>
    /// Used three ways: the length of arrayWaves, the column count of THE_WAVES_PATH and the first
    /// dimension of PathMap. It must change together with those blocks.
    /// </summary>
    public const int CountPathLevel = 3;//PathMap

    public    TextAsset bytesGrid;

    /// <summary>
    /// Row count of THE_WAVES_PATH. The wave script lists hold only 7, 18 and 19 strings, so this
    /// is not the length of any one of them.
    /// </summary>
    public const int countWaves = 30;
    private const int mountNumberPrefab = 3; // Рендерится 3 префаба: Первый - Начальная точка основного, бинарного и дополнительного пути, Второй - средняя точка бинарного и дополнительного пути, Третий - точка слияния бинарного и дополнительного пути с 		 основным путем (конечная точка)
    /// <summary>
    /// The fourth route set has no initializer and nothing in this class assigns it, so fillPath(3,
    /// ...) runs only if the first of these arrays is given contents from outside.
    /// </summary>
    public int[] iPoints3Path1;
    public int[] iPoints3Path2;
    public int[] iPoints3Path3;
    public int[] iPoints3Path4;
 

 /// <summary>
 /// Reallocated by every InitData call, so only the values written there take effect.
 /// </summary>
 public float[] MONEY_UNIT_COEFFICIENT;
 public float[] DIFFICULTY_UNIT_HEALTH_COEFFICIENT;

 /// <summary>
 /// Route set 0, with one list for each of the four alternatives. Each list starts at a point whose
 /// second number is -50 and ends with 1074, and all four are handed unchanged to fillPath(0, ...).
 /// </summary>
 public    int[]     iPoints0Path1 =	new int[] { 83, -50, 83, 17, 76 , 99, 84 , 232, 115, 431, 174, 561, 231, 626, 336, 659, 495, 708, 608, 724, 715, 687, 775, 614, 831, 480, 848, 371, 849, 248, 885, 145, 959, 99, 1019, 89, 1074, 89  };
 public    int[]     iPoints0Path2 =	new int[] { 140, -50, 140, 18, 132, 103, 134, 226, 172, 414, 218, 545, 275, 601, 362, 627, 492, 676, 603, 685, 671, 665, 718, 572, 749, 485, 784, 377, 797, 246, 823, 130, 924, 64, 1015, 40, 1074, 40 };
 public    int[]     iPoints0Path3 =	new int[] { 58, -50, 58, 21, 48, 143, 58, 328, 91, 479, 136, 593, 226, 666, 324, 699, 448, 712, 557, 721, 669, 729, 762, 695, 841, 632, 891, 507, 901, 402, 918, 280, 944, 177, 976, 136, 1020, 118, 1074, 118 };
 public    int[]     iPoints0Path4 =	new int[] { 107, -50, 107, 20, 125, 140, 135, 271, 161, 412, 193, 520, 247, 594, 317, 657, 426, 696, 526, 702, 638, 685, 734, 613, 786, 553, 848, 464, 873, 355, 877, 241, 925, 143, 973, 82, 1015, 65, 1074, 65 };

 /// <summary>
 /// Route set 1. These lists start with -50 as the first number and end with 1074, and they go to
 /// fillPath(1, ...).
 /// </summary>
 public    int[]     iPoints1Path1 =	new int[] { -50, 517, 8, 517, 50, 537, 106, 548, 183, 539, 237, 517, 284, 502, 325, 498, 383, 516, 438, 547, 495, 572, 558, 568, 605, 536, 643, 520, 687, 517, 774, 535, 842, 560, 906, 582, 951, 562, 989, 519, 995, 456, 998, 399, 1001, 333, 997, 276, 965, 237, 912, 215, 844, 207, 797, 223, 754, 253, 712, 291, 674, 323, 610, 339, 547, 339, 500, 332, 436, 322, 377, 322, 325, 327, 271, 340, 201, 363, 117, 368, 62, 345, 38, 314, 29, 272, 47, 220, 66, 174, 93, 121, 143, 94, 192, 81, 255, 78, 306, 76, 351, 76, 403, 78, 455, 91, 516, 120, 578, 138, 649, 149, 716, 138, 777, 106, 840, 80, 897, 64, 950, 58, 1012, 57, 1074, 57 };
 public    int[]     iPoints1Path2 =	new int[] { -50, 500, 11, 500, 54, 523, 105, 534, 180, 525, 234, 504, 281, 487, 326, 484, 385, 504, 441, 532, 499, 559, 554, 556, 607, 525, 640, 507, 692, 502, 778, 523, 847, 546, 901, 569, 945, 550, 977, 511, 984, 452, 984, 398, 989, 334, 982, 279, 963, 245, 913, 226, 849, 214, 803, 231, 763, 262, 722, 297, 682, 332, 612, 350, 547, 352, 500, 346, 437, 335, 380, 336, 330, 341, 278, 352, 199, 375, 120, 381, 59, 358, 31, 320, 28, 263, 37, 216, 55, 168, 81, 115, 130, 85, 190, 71, 254, 65, 313, 64, 353, 66, 407, 69, 463, 82, 523, 107, 579, 122, 649, 133, 702, 130, 776, 96, 838, 69, 890, 53, 950, 45, 1007, 41, 1074, 41 };
 public    int[]     iPoints1Path3 =	new int[] { -50, 483, 12, 483, 56, 509, 105, 519, 174, 510, 229, 490, 277, 473, 328, 469, 388, 492, 446, 521, 496, 546, 546, 542, 600, 516, 635, 497, 689, 488, 744, 497, 783, 508, 849, 532, 903, 557, 947, 553, 978, 514, 972, 449, 967, 399, 963, 333, 974, 276, 962, 247, 919, 226, 851, 213, 802, 230, 764, 258, 722, 298, 683, 339, 614, 358, 551, 357, 504, 351, 436, 342, 378, 336, 330, 345, 280, 355, 200, 379, 120, 391, 55, 369, 29, 323, 17, 274, 21, 218, 41, 160, 69, 108, 115, 68, 187, 59, 254, 66, 306, 71, 354, 79, 408, 85, 474, 88, 524, 97, 586, 112, 648, 120, 697, 118, 774, 80, 840, 56, 896, 37, 952, 28, 1011, 25, 1074, 25 };
 public    int[]     iPoints1Path4 =	new int[] { -50, 496, 14, 496, 77, 530, 144, 538, 217, 519, 270, 494, 334, 483, 398, 502,454, 538,514, 569, 578, 552,630, 515, 682, 498, 745, 502, 808, 528, 870, 561, 923, 567, 976, 533, 987, 476, 980, 414, 974, 365, 966, 302, 967, 256, 944, 227, 890, 214, 833, 218, 784, 242, 740, 281, 704, 318, 647, 343, 587, 353,526, 345,475, 331, 403, 323, 343,324, 298, 335, 242, 360, 172, 382, 102, 383,49, 353, 24, 303,27, 249,47, 197,67, 145, 110,104, 158,82, 225,76, 279,72, 332,75, 387,84, 437,91, 498,108, 567,123, 624,136, 675,138, 733,121, 801,75, 863,48, 921,32, 979,33,1015, 40, 1074, 40 };

 /// <summary>
 /// Route set 2, passed to fillPath(2, ...). Unlike sets 0 and 1, none of its lists contains -50.
 /// </summary>
 public    int[]     iPoints2Path1 =	new int[] { 300, 809, 350, 759, 389, 720, 438, 648, 494, 594, 544, 555, 613, 508, 678, 486, 740, 494, 797, 520, 865, 552, 920, 557, 970, 525, 985, 462, 988, 389, 986, 312, 966, 247, 917, 219, 834, 215, 782, 235, 727, 281, 681, 327, 624, 352, 539, 355, 455, 343, 376, 337, 285, 353, 194, 380, 118, 386,46, 357,22, 293,25, 204,58, 137, 104,91, 171,68, 228,66, 285,70, 350,82, 425,77, 502,94, 570,108, 639,120, 718,107, 784,74, 845,48, 915,34, 969,28,1021,30,1074, 30 };
 public    int[]     iPoints2Path2 =	new int[] { 322, 813,372, 763, 400, 728, 453, 660, 502, 601, 552, 567,615, 519,680, 499,736, 508, 793, 530,857, 561,922, 570,975, 532,982,461, 982,391, 978,317, 967, 259,922, 230, 845, 220, 792, 241, 742, 289, 682, 334, 619, 340,541, 344,460, 330, 375, 324,285, 339,194, 369, 121, 375,59, 350,30, 291,31, 210,68, 143, 108, 103,169,79,225,79,283,77,350,74,425,85,495,106, 566, 118,637,134,718,119,789,86, 853, 61,919,46,963,45,1015,50,1074, 50 };
 public    int[]     iPoints2Path3 =	new int[] { 347, 812,397, 762,415, 735, 456,675, 507,613, 554, 575,612, 525,683,507,735,518,798, 539, 855,564, 908,577,954, 556, 976,491,971,421, 971,325, 966, 272,939, 238,892, 222,846,223,796,246,737, 285,679,314,621, 331, 542,343,467,328,386,323,294,335,206,365,128,368,60,351,33,292,38,214,71,147, 110, 113,164,92,233,78,297, 74,362, 76,437,87,531, 119,610, 136, 663, 143, 717, 132, 795, 91, 855, 69, 922, 58,974, 61,1019, 66, 1074, 66 };
 public    int[]     iPoints2Path4 =	new int[] { 307, 811,357, 761,399,731,456,673,507,617,550, 568,608,517,675,489,737, 495, 801, 520, 861, 548,921, 564,960, 553,992,512,995,450,979,372, 972,288, 960,241,909,213,855,204,812, 215, 763,250, 712, 292, 672, 336, 616, 358, 553,363,507,353, 428,333, 343,324, 269,338,218,365,139,382,82,380,36,340,18, 276,31,186,77,132, 135,96, 209,74, 288,72, 349,75,434,89, 474,111, 543,131, 610, 138, 671,135, 729, 112,795, 78,851, 52, 903, 37, 954, 33,1018,36, 1074, 36 };

 /// <summary>
 /// One code per tower slot, filled with the codes listed in InitData; it is reallocated on every
 /// InitData call.
 /// </summary>
 public int[]		IsTowers; 
 /// <summary>
 /// Indexed [wave, route] with 0 or 1 in each cell; built in InitData and passed to levelData by
 /// reference.
 /// </summary>
 public int[,] THE_WAVES_PATH;
 public LevelData.THE_WAVES[] arrayWaves;

    /// <summary>
    /// Allocates and fills every array that InitLevelData hands on. It runs again on each call, so
    /// the arrays are always new objects.
    /// </summary>
    private void InitData()
    {
        // The writes come in pairs, such as index 2 with 18 and 3 with 19, but all 24 entries end
        // up as 1.0, so no unit earns a scaled amount.
        MONEY_UNIT_COEFFICIENT = new float[MAX_COUNT_UNITS];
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

        // All 24 entries are written. Indices 2–7 each share their value with the index 16 higher:
        // for example, 3 and 19 are both 2.4 and 7 and 23 are both 2.65.
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT = new float[MAX_COUNT_UNITS];
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[0] = 1.0f;

        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[1] = 1.0f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[2] = 2.0f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[18] = 2.0f;

        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[3] = 2.4f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[19] = 2.4f;

        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[4] = 2.5f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[20] = 2.5f;

        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[5] = 2.8f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[21] = 2.8f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[6] = 2.8f; 
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[22] = 2.8f;  

        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[7] = 2.65f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[23] = 2.65f;

        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[8] = 2.0f;

        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[9] = 1.7f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[10] = 1.9f;

        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[11] = 1.9f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[12] = 1.9f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[13] = 1.9f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[14] = 1.9f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[15] = 1.9f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[16] = 1.8f;
        // Index 17 is the only multiplier below 1.0; index 0 and index 1 stay at 1.0.
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[17] = 0.75f;

        // All six slots get code 4 from the list that follows, so no slot is left blank or free.
        IsTowers = new int[MAX_COUNT_TOWERS];
            //0:Прочерк, 1:Свободный Слот с возможной установкой башен, 2:Базовая авангардная башня (6 типов), 3:Атакующая тонкостволная башня (6 типов), 4:Суперманевренная разрушающая башня(5 + Боевой Комплекс  - Maxijammer), 5: Атакующая белковая башня (6 типов),  6:Псевдоматериальная башня (5 + Боевой комплекс  - Fusion Zer0)
            IsTowers[0] = 4;
            IsTowers[1] = 4;
            IsTowers[2] = 4;
            IsTowers[3] = 4;
            IsTowers[4] = 4;
            IsTowers[5] = 4;

	    	// One wave description per route. Each element's fields are set directly by index
	    	// right after the array is created.
	    	arrayWaves = new LevelData.THE_WAVES[CountPathLevel]; // 3 это количество путей, если путей больше чем 3, тогда и эту цифру стоит увеличить

			// Route 0 uses lower count coefficients (1.5 and 2.2) and a lower START_COUNT (13)
			// than routes 1 and 2, which use 2.0, 2.5 and 20.
			arrayWaves[0].DIFFICULTY_COUNT_COEFFICIENT = 1.5f;
			arrayWaves[0].DIFFICULTY_COUNT_COEFFICIENT_POW = 2.2f;
			arrayWaves[0].DIFFICULTY_INTERVAL_COEFFICIENT_POW = 2.0f;
			arrayWaves[0].START_COUNT = 13;
			arrayWaves[0].START_INTERVAL = 20;
			// Each string is a comma-separated list of numbers. Some numbers carry a bracketed
			// value, such as "2(0.2)" elsewhere, and some strings put spaces after the commas.
			// This list has 7 strings.
			arrayWaves[0].WAVES = new string[] {
			"11",
			"11",
			"12",
			"12",
			"13",
			"13,14",
			"15",
		    };

			// Same coefficients as route 2. Only START_INTERVAL differs: 20 here against 15 for
			// route 2.
			arrayWaves[1].DIFFICULTY_COUNT_COEFFICIENT = 2.0f;
			arrayWaves[1].DIFFICULTY_COUNT_COEFFICIENT_POW = 2.5f;
			arrayWaves[1].DIFFICULTY_INTERVAL_COEFFICIENT_POW = 2.0f;
			arrayWaves[1].START_COUNT = 20;
			arrayWaves[1].START_INTERVAL = 20;
			// 18 strings. Bracketed values such as 0.2 and 0.4 appear alongside plain lists, and
			// the last string is "18(0.01)".
			arrayWaves[1].WAVES = new string[] {
		    "1,2,1,2,1,2,1,2",
		    "2(2),1(2)",
			"3",
            "19(2), 2(0.2), 4(0.4)",
		    "4(0.2), 2(0.2), 20(0.2), 2(0.2), 4(0.2)",
		    "20(0.4), 2(0.2), 5(0.4)",
		    "5,4,21,20",
		    "5(0.2), 2(0.2), 21(0.2), 2(0.2), 5(0.2)",
		    "21(0.4), 2(0.2), 6(0.4)",
		    "6,5,22,21,20",
			"6(0.2), 2(0.2), 6(0.2), 2(0.2), 6(0.2)",
            "6(0.4), 2(0.2), 7(0.4)",
            "7,6,23,22",
            "23(0.2), 2(0.2), 7(0.2), 2(0.2), 23(0.2)",
            "24,7,8,23",
			"9",
            "9,10",
            "18(0.01)",
		    };
            
			// START_INTERVAL is 15 here, the only interval below 20 among the three routes.
			arrayWaves[2].DIFFICULTY_COUNT_COEFFICIENT = 2.0f;
			arrayWaves[2].DIFFICULTY_COUNT_COEFFICIENT_POW = 2.5f;
			arrayWaves[2].DIFFICULTY_INTERVAL_COEFFICIENT_POW = 2.0f;
			arrayWaves[2].START_COUNT = 20;
			arrayWaves[2].START_INTERVAL = 15;
			// 19 strings; the last is "17(0.01)".
			arrayWaves[2].WAVES = new string[] {
		    "3",
		    "1(2)",
			"3",
            "2(2)",
            "19",
            "3",
			"20(0.3), 2(0.05), 4(0.3), 2(0.05), 20(0.3)",
            "4",
            "5",
            "21(0.3), 2(0.05), 5(0.3), 2(0.05), 21(0.3)",
            "6",
            "22(0.3), 2(0.05), 6(0.3), 2(0.05), 22(0.3)",
            "22,7",
            "7(0.3), 2(0.05), 23(0.3), 2(0.05), 7(0.3)",
			"5,21,22,7,23,8",
            "8(0.3), 2(0.05), 24(0.3), 2(0.05), 24(0.3)",
			"9,10",
            "10",
            "17(0.01)",
		    };

            // Every one of the 90 cells is written below. In each column, the number of 1s equals
            // the number of strings in that route's WAVES list.
            THE_WAVES_PATH = new int[countWaves,CountPathLevel];
			//original
            THE_WAVES_PATH[0,0] = 0;
            THE_WAVES_PATH[1,0] = 0;
            THE_WAVES_PATH[2,0] = 0;
            THE_WAVES_PATH[3,0] = 0;
            THE_WAVES_PATH[4,0] = 1;
            THE_WAVES_PATH[5,0] = 0;
            THE_WAVES_PATH[6,0] = 0;
            THE_WAVES_PATH[7,0] = 0;
            THE_WAVES_PATH[8,0] = 1;
            THE_WAVES_PATH[9,0] = 0;

            THE_WAVES_PATH[10,0] = 0;
            THE_WAVES_PATH[11,0] = 0;
            THE_WAVES_PATH[12,0] = 1;
            THE_WAVES_PATH[13,0] = 0;
            THE_WAVES_PATH[14,0] = 0;
            THE_WAVES_PATH[15,0] = 0;
            THE_WAVES_PATH[16,0] = 0;
            THE_WAVES_PATH[17,0] = 1;
            THE_WAVES_PATH[18,0] = 0;
            THE_WAVES_PATH[19,0] = 0;

            THE_WAVES_PATH[20,0] = 0; 
            THE_WAVES_PATH[21,0] = 1; 
            THE_WAVES_PATH[22,0] = 0; 
        
			THE_WAVES_PATH[23,0] = 0; 
			THE_WAVES_PATH[24,0] = 0; 
            THE_WAVES_PATH[25,0] = 1; 
			THE_WAVES_PATH[26,0] = 0; 
			THE_WAVES_PATH[27,0] = 1; 
			THE_WAVES_PATH[28,0] = 0; 
			THE_WAVES_PATH[29,0] = 0; 

		//binary
            THE_WAVES_PATH[0,1] = 1;
            THE_WAVES_PATH[1,1] = 1;
			THE_WAVES_PATH[2,1] = 0;
			THE_WAVES_PATH[3,1] = 1;
			THE_WAVES_PATH[4,1] = 0;
			THE_WAVES_PATH[5,1] = 1;
			THE_WAVES_PATH[6,1] = 1;
            THE_WAVES_PATH[7,1] = 1;
			THE_WAVES_PATH[8,1] = 0;
			THE_WAVES_PATH[9,1] = 1;

			THE_WAVES_PATH[10,1] = 0;
			THE_WAVES_PATH[11,1] = 1;
			THE_WAVES_PATH[12,1] = 0;
			THE_WAVES_PATH[13,1] = 1;
			THE_WAVES_PATH[14,1] = 0;
			THE_WAVES_PATH[15,1] = 1;
			THE_WAVES_PATH[16,1] = 1;
            THE_WAVES_PATH[17,1] = 1;
			THE_WAVES_PATH[18,1] = 0;
			THE_WAVES_PATH[19,1] = 1;

            THE_WAVES_PATH[20,1] = 0; 
            THE_WAVES_PATH[21,1] = 1; 
            THE_WAVES_PATH[22,1] = 0;

			THE_WAVES_PATH[23,1] = 1; 
			THE_WAVES_PATH[24,1] = 0; 
            THE_WAVES_PATH[25,1] = 1; 
			THE_WAVES_PATH[26,1] = 0; 
			THE_WAVES_PATH[27,1] = 1; 
			THE_WAVES_PATH[28,1] = 0; 
			THE_WAVES_PATH[29,1] = 1; 
       
        
		//addition
			THE_WAVES_PATH[0,2] = 1;
            THE_WAVES_PATH[1,2] = 1;
			THE_WAVES_PATH[2,2] = 1;
			THE_WAVES_PATH[3,2] = 1;
			THE_WAVES_PATH[4,2] = 1;
			THE_WAVES_PATH[5,2] = 0;
			THE_WAVES_PATH[6,2] = 1;
            THE_WAVES_PATH[7,2] = 0;
			THE_WAVES_PATH[8,2] = 1;
			THE_WAVES_PATH[9,2] = 0;

			THE_WAVES_PATH[10,2] = 1;
			THE_WAVES_PATH[11,2] = 0;
			THE_WAVES_PATH[12,2] = 1;
			THE_WAVES_PATH[13,2] = 0;
			THE_WAVES_PATH[14,2] = 1;
			THE_WAVES_PATH[15,2] = 0;
			THE_WAVES_PATH[16,2] = 1;
            THE_WAVES_PATH[17,2] = 0;
			THE_WAVES_PATH[18,2] = 1;
			THE_WAVES_PATH[19,2] = 1;

            THE_WAVES_PATH[20,2] = 1; 
            THE_WAVES_PATH[21,2] = 0; 
            THE_WAVES_PATH[22,2] = 1;

			THE_WAVES_PATH[23,2] = 0; 
			THE_WAVES_PATH[24,2] = 1; 
            THE_WAVES_PATH[25,2] = 0; 
			THE_WAVES_PATH[26,2] = 1; 
			THE_WAVES_PATH[27,2] = 0; 
			THE_WAVES_PATH[28,2] = 1; 
			THE_WAVES_PATH[29,2] = 1; 
    }

    /// <summary>
    /// Calls InitData first, then stores each value on levelData, fills the route points and calls
    /// InitPathPoints last. levelData must not be null and must already own a
    /// MONEY_UNIT_COEFFICIENT array of at least 24 entries.
    /// </summary>
    public void InitLevelData(LevelData levelData) 
    {
        this.InitData();
        // Copies each value into levelData's existing array, unlike the later fields, which are
        // handed over by reference.
        for(int i = 0; i < MAX_COUNT_UNITS; i ++ ) {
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
        // A fresh 3×4 PathMap replaces any earlier one before the fillPath calls below write into
        // it.
        levelData.PathMap = new LevelData.PATH_POINTS[CountPathLevel,MAX_ALTERNATIVE_PATH];

        // TextAsset.bytes gives the asset's raw bytes. If no asset is assigned, bytesGrid is null
        // and this line throws.
        levelData.bytesGrid = bytesGrid.bytes;

        // Only the first list of each set is checked. The other three lists are passed on as they
        // are, even if null or empty.
        if(iPoints0Path1 != null && iPoints0Path1.Length > 0) {
                levelData.fillPath(0, iPoints0Path1, iPoints0Path2, iPoints0Path3, iPoints0Path4);
        }

        if(iPoints1Path1 != null && iPoints1Path1.Length > 0) {
                levelData.fillPath(1, iPoints1Path1, iPoints1Path2, iPoints1Path3, iPoints1Path4);
        }

        if(iPoints2Path1 != null && iPoints2Path1.Length > 0) {
                levelData.fillPath(2, iPoints2Path1, iPoints2Path2, iPoints2Path3, iPoints2Path4);
        }

        // The guard here is the same as for sets 0–2, but this set has no values unless they are
        // supplied from outside.
        if(iPoints3Path1 != null && iPoints3Path1.Length > 0) {
                levelData.fillPath(3, iPoints3Path1, iPoints3Path2, iPoints3Path3, iPoints3Path4);
        }

        // The arrays are assigned by reference, so levelData and this component share the same
        // arrays. A later InitData call gives this component new arrays and leaves levelData's
        // unchanged.
        levelData.DIFFICULTY_UNIT_HEALTH_COEFFICIENT = DIFFICULTY_UNIT_HEALTH_COEFFICIENT;
        levelData.IsTowers = IsTowers;

        levelData.THE_WAVES_PATH = THE_WAVES_PATH;
        levelData.arrayWaves = arrayWaves;

        levelData.countWaves = countWaves;

        levelData.mountNumberPrefab = mountNumberPrefab;

        // Runs only after every field above, including PathMap and arrayWaves, has been stored on
        // levelData.
        levelData.InitPathPoints(arrayWaves);
    }
}
