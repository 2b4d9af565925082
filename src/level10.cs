/*
 * Supplies one map's fixed configuration and copies it into a LevelData object. InitLevelData is
 * the entry point. It first calls InitData to build the coefficient, tower, wave and wave-path
 * tables. It then writes those tables, the constants, the grid bytes and the path point lists onto
 * the LevelData, and ends by calling its InitPathPoints. The point lists for groups 0 and 1 are
 * set in code, while bytesGrid and the group 2 and 3 lists are public fields that no code here
 * assigns.
 */
using UnityEngine;

public class level10 : MonoBehaviour {

#region Constants

    /// <summary>
    /// MAX_COUNT_UNITS sizes both per-unit coefficient arrays and bounds the copy loop in
    /// InitLevelData. MAX_COUNT_TOWERS sizes IsTowers. MAX_ALTERNATIVE_PATH is the second dimension
    /// of PathMap, matching the four lists handed to each fillPath call.
    /// </summary>
    private const int
        MAX_COUNT_UNITS = 24,
        MAX_COUNT_TOWERS = 6,
        MAX_ALTERNATIVE_PATH = 4;

    // properties
    public const int
        gameGlobalTimeMax = 118419,
        StartCash = 190,
        Health = 20,
        Achievement_ID = 1433652,
        Leaderboards_ID_EASY = 1003646,
        Leaderboards_ID_HARD = 1003666,
        Leaderboards_ID_MEDIUM = 1003656,
        countWaves = 40;

    private const int
        mountNumberPrefab = 2;

    public const string
        MapName = "Level 10";
    
    /// <summary>
    /// Sizes arrayWaves, the second dimension of THE_WAVES_PATH and the first dimension of PathMap,
    /// so all three have two entries along that axis.
    /// </summary>
    public const int
        CountPathLevel = 2;
    
#endregion Constants

#region MapProperties

    public TextAsset bytesGrid;
    /// <summary>
    /// No code here sets these, so Unity serialization alone decides their contents; InitLevelData
    /// passes a group to fillPath only when that group's first list is non-null and non-empty.
    /// </summary>
    public int[] iPoints2Path1, iPoints2Path2, iPoints2Path3, iPoints2Path4,
        iPoints3Path1, iPoints3Path2, iPoints3Path3, iPoints3Path4;


#endregion MapProperties

    /// <summary>
    /// Four lists per group, handed to fillPath in order Path1 to Path4. Every list has an even
    /// number of values, starts with -50 and ends with 810; for example iPoints0Path1 holds 36
    /// values, while the group 1 lists are much longer.
    /// </summary>
    public int[] 
        iPoints0Path1 = new int[]{-50, 589, 16, 589, 100, 559, 154, 490, 176, 389, 196, 239, 263, 114, 397, 44, 531, 29, 681, 59, 770, 113, 815, 202, 854, 314, 869, 480, 892, 615, 899, 683, 905, 748, 905, 810},
        iPoints0Path2 = new int[]{-50, 621, 13, 621, 85, 611, 175, 547, 213, 433, 225, 296, 275, 172, 394, 82, 576, 66, 690, 122, 777, 219, 806, 357, 826, 556, 859, 679, 869, 750, 869, 810},
        iPoints0Path3 = new int[]{-50, 662, 20, 662, 106, 641, 213, 564, 246, 446, 270, 298, 306, 183, 393, 110, 494, 98, 619, 114, 700, 175, 746, 233, 776, 365, 799, 546, 828, 680, 830, 747, 830, 810},
        iPoints0Path4 = new int[]{-50, 694, 21, 694, 119, 670, 226, 588, 273, 454, 298, 311, 332, 202, 406, 144, 483, 112, 569, 113, 680, 185, 738, 272, 802, 391, 871, 534, 922, 668, 939, 749, 939, 810},

        iPoints1Path1 = new int[]{-50, 562, 2, 562, 69, 561, 157, 562, 243, 559, 315, 550, 380, 517, 404, 472, 404, 422, 382, 395, 344, 373, 288, 371, 182, 377, 112, 375, 49, 342, 16, 277, 15, 218, 33, 162, 69, 113, 133, 84, 213, 70, 281, 83, 339, 93, 370, 102, 418, 107, 484, 107, 551, 103, 620, 100, 713, 99, 775, 106, 834, 116, 889, 130, 921, 150, 942, 175, 952, 231, 943, 275, 925, 312, 901, 327, 872, 343, 830, 353, 789, 354, 747, 352, 677, 353, 629, 362, 605, 379, 597, 413, 604, 452, 625, 484, 658, 509, 692, 521, 765, 518, 822, 513, 886, 515, 938, 529, 972, 560, 991, 608, 1002, 666, 1003, 715, 1006, 761, 1006, 810},
        iPoints1Path2 = new int[]{-50, 575, 0, 575, 70, 579, 160, 579, 250, 577, 323, 562, 392, 528, 421, 470, 421, 418, 392, 380, 347, 355, 287, 353, 184, 362, 110, 358, 58, 327, 26, 267, 27, 215, 48, 167, 87, 126, 140, 101, 210, 91, 282, 101, 339, 109, 393, 114, 470, 115, 547, 113, 621, 115, 711, 115, 805, 126, 873, 142, 923, 178, 934, 232, 922, 271, 903, 304, 879, 327, 822, 336, 747, 337, 678, 332, 627, 340, 589, 365, 571, 409, 580, 461, 605, 495, 637, 526, 696, 539, 770, 539, 825, 534, 881, 536, 943, 559, 970, 601, 980, 659, 979, 710, 982, 761, 982, 810},
        iPoints1Path3 = new int[]{-50, 579, 6, 579, 96, 585, 194, 590, 278, 587, 373, 561, 420, 503, 418, 438, 381, 383, 326, 358, 233, 367, 161, 376, 96, 352, 42, 298, 36, 242, 40, 199, 71, 152, 114, 114, 177, 92, 245, 86, 308, 94, 357, 114, 421, 125, 470, 124, 512, 118, 556, 108, 641, 101, 723, 98, 791, 114, 854, 130, 893, 158, 922, 201, 927, 260, 920, 299, 883, 337, 820, 356, 766, 347, 717, 337, 650, 329, 598, 340, 573, 381, 570, 434, 600, 483, 628, 514, 678, 545, 728, 553, 795, 549, 846, 542, 894, 536, 928, 543, 967, 572, 981, 623, 983, 680, 985, 740, 985, 810},
        iPoints1Path4 = new int[]{-50, 594, 2, 594, 71, 601, 162, 596, 250, 595, 329, 582, 403, 542, 431, 485, 432, 430, 416, 388, 382, 357, 339, 337, 285, 335, 184, 346, 116, 340, 70, 314, 41, 265, 46, 218, 62, 175, 95, 140, 144, 116, 212, 107, 281, 117, 338, 124, 394, 123, 441, 121, 491, 121, 526, 117, 572, 119, 621, 130, 712, 132, 806, 139, 863, 155, 905, 184, 920, 233, 905, 265, 888, 293, 861, 311, 820, 319, 747, 318, 683, 313, 624, 319, 577, 340, 565, 369, 560, 411, 570, 447, 587, 489, 612, 524, 654, 548, 698, 554, 773, 552, 826, 549, 878, 550, 925, 570, 950, 603, 959, 665, 961, 707, 962, 762, 962, 810};  
    
    /// <summary>
    /// Null until InitData runs; InitLevelData copies it element by element rather than sharing it.
    /// </summary>
    public float[] MONEY_UNIT_COEFFICIENT;
    // Difficulty
    public float[] DIFFICULTY_UNIT_HEALTH_COEFFICIENT;
    
    public int[] IsTowers;
    /// <summary>
    /// Rows are waves (countWaves, 40) and columns follow CountPathLevel (2); filled by InitData.
    /// </summary>
    public int[,] THE_WAVES_PATH;
    
    public LevelData.THE_WAVES[] arrayWaves;

    /// <summary>
    /// Does nothing; every table is built in InitData, so the array fields stay null until
    /// InitLevelData has been called.
    /// </summary>
    public level10 () {}
    
    private void InitData () {
        // Every index 0 to 23 is written exactly once with 1.0, even though indices 18 to 23 are
        // interleaved between 2 and 8 in the assignment order.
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
        
        // Entries 18 to 23 repeat the values of 2 to 7 pairwise. For example, indices 4 and 20 are
        // both 2.60, and indices 7 and 23 are both 2.50.
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT = new float[MAX_COUNT_UNITS];
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[0] = 1.00f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[1] = 1.00f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[2] = 1.50f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[18] = 1.50f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[3] = 2.40f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[19] = 2.40f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[4] = 2.60f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[20] = 2.60f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[5] = 2.40f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[21] = 2.40f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[6] = 2.40f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[22] = 2.40f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[7] = 2.50f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[23] = 2.50f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[8] = 2.15f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[9] = 1.85f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[10] = 1.80f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[11] = 1.80f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[12] = 1.80f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[13] = 1.80f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[14] = 1.80f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[15] = 1.60f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[16] = 1.60f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[17] = 1.36f;
 
        // All six slots get the value 4.
        IsTowers = new int[MAX_COUNT_TOWERS];
        IsTowers[0] = 4;
        IsTowers[1] = 4;
        IsTowers[2] = 4;
        IsTowers[3] = 4;
        IsTowers[4] = 4;
        IsTowers[5] = 4;

        // Both entries are filled field by field after the array is created. Entry 0 takes
        // START_COUNT from Health, so it starts at 20, and its WAVES array holds 11 strings.
        arrayWaves = new LevelData.THE_WAVES[CountPathLevel];
        arrayWaves[0].DIFFICULTY_COUNT_COEFFICIENT = 1;
        arrayWaves[0].DIFFICULTY_COUNT_COEFFICIENT_POW = 2.0f;
        arrayWaves[0].DIFFICULTY_INTERVAL_COEFFICIENT_POW = 2.0f;
        arrayWaves[0].START_COUNT = Health;
        arrayWaves[0].START_INTERVAL = 23;
        arrayWaves[0].WAVES = new string[] {
            "11", "11", "11,12",
            "12", "12", "12,13",
            "13,14", "14", "14,15",
            "15", "15"
        };

        arrayWaves[1].DIFFICULTY_COUNT_COEFFICIENT = 2;
        arrayWaves[1].DIFFICULTY_COUNT_COEFFICIENT_POW = 2.0f;
        arrayWaves[1].DIFFICULTY_INTERVAL_COEFFICIENT_POW = 2.0f;
        arrayWaves[1].START_COUNT = 30;
        arrayWaves[1].START_INTERVAL = 24;
        // Declaring the size as countWaves makes the compiler demand exactly 40 initializers here.
        // Parenthesized decimals within one wave add up to 1.0. For example, wave 20 gives 0.4 +
        // 0.05 + 0.3 + 0.05 + 0.2. Waves 25 and 30 each give five times 0.18, three times 0.02 and
        // one 0.04. Spacing after commas varies between strings, as in "6, 5" and "8,9,7".
        arrayWaves[1].WAVES = new string[countWaves]{
            "1", "2", "3",
            "19,1", "3,1", "19,4", "3,20", "19", "4",
            "3(0.5),20(0.5)", "3,4,1", "19,5", "3,20", "5",
            "21(0.5),20(0.5)", "6, 5", "22", "6, 21",
            "22, 4, 5", "6", "23(0.4), 2(0.05), 7(0.3), 2(0.05), 23(0.2)",
            "7, 6", "23", "7", "23,8",
            "24(0.18), 2(0.02), 7(0.18), 2(0.02), 23(0.18), 2(0.02), 7(0.18), 2(0.04), 23(0.18)",
            "7", "8, 6", "23", "22,7",
            "24(0.18), 2(0.02), 8(0.18), 2(0.02), 24(0.18), 2(0.02), 8(0.18), 2(0.04), 24(0.18)",
            "8,9,7", "24,23", "8,9,7",
            "9,24", "9,8,10", "9", "10",
            "10", "18"
        };
        
        // Column 1 is 1 for all 40 rows. Column 0 is 1 only at rows 3, 6, 9, 12, 15, 18, 21, 23,
        // 29, 32 and 36, which makes 11 rows, and 0 everywhere else.
        THE_WAVES_PATH = new int[countWaves, CountPathLevel];
        THE_WAVES_PATH[ 0,0] = 0;
        THE_WAVES_PATH[ 1,0] = 0;
        THE_WAVES_PATH[ 2,0] = 0;
        THE_WAVES_PATH[ 3,0] = 1;
        THE_WAVES_PATH[ 4,0] = 0;
        THE_WAVES_PATH[ 5,0] = 0;
        THE_WAVES_PATH[ 6,0] = 1;
        THE_WAVES_PATH[ 7,0] = 0;
        THE_WAVES_PATH[ 8,0] = 0;
        THE_WAVES_PATH[ 9,0] = 1;
        THE_WAVES_PATH[10,0] = 0;
        THE_WAVES_PATH[11,0] = 0;
        THE_WAVES_PATH[12,0] = 1;
        THE_WAVES_PATH[13,0] = 0;
        THE_WAVES_PATH[14,0] = 0;
        THE_WAVES_PATH[15,0] = 1;
        THE_WAVES_PATH[16,0] = 0;
        THE_WAVES_PATH[17,0] = 0;
        THE_WAVES_PATH[18,0] = 1;
        THE_WAVES_PATH[19,0] = 0;
        THE_WAVES_PATH[20,0] = 0;
        THE_WAVES_PATH[21,0] = 1;
        THE_WAVES_PATH[22,0] = 0;
        THE_WAVES_PATH[23,0] = 1;
        THE_WAVES_PATH[24,0] = 0;

        THE_WAVES_PATH[25,0] = 0;
        THE_WAVES_PATH[26,0] = 0;
        THE_WAVES_PATH[27,0] = 0;
        THE_WAVES_PATH[28,0] = 0;
        THE_WAVES_PATH[29,0] = 1;
        THE_WAVES_PATH[30,0] = 0;
        THE_WAVES_PATH[31,0] = 0;
        THE_WAVES_PATH[32,0] = 1;
        THE_WAVES_PATH[33,0] = 0;
        THE_WAVES_PATH[34,0] = 0;
        THE_WAVES_PATH[35,0] = 0;
        THE_WAVES_PATH[36,0] = 1;
        THE_WAVES_PATH[37,0] = 0;
        THE_WAVES_PATH[38,0] = 0;
        THE_WAVES_PATH[39,0] = 0;
        THE_WAVES_PATH[ 0,1] = 1;
        THE_WAVES_PATH[ 1,1] = 1;
        THE_WAVES_PATH[ 2,1] = 1;
        THE_WAVES_PATH[ 3,1] = 1;
        THE_WAVES_PATH[ 4,1] = 1;
        THE_WAVES_PATH[ 5,1] = 1;
        THE_WAVES_PATH[ 6,1] = 1;
        THE_WAVES_PATH[ 7,1] = 1;
        THE_WAVES_PATH[ 8,1] = 1;
        THE_WAVES_PATH[ 9,1] = 1;
        THE_WAVES_PATH[10,1] = 1;
        THE_WAVES_PATH[11,1] = 1;
        THE_WAVES_PATH[12,1] = 1;
        THE_WAVES_PATH[13,1] = 1;
        THE_WAVES_PATH[14,1] = 1;
        THE_WAVES_PATH[15,1] = 1;
        THE_WAVES_PATH[16,1] = 1;
        THE_WAVES_PATH[17,1] = 1;
        THE_WAVES_PATH[18,1] = 1;
        THE_WAVES_PATH[19,1] = 1;
        THE_WAVES_PATH[20,1] = 1;
        THE_WAVES_PATH[21,1] = 1;
        THE_WAVES_PATH[22,1] = 1;
        THE_WAVES_PATH[23,1] = 1;
        THE_WAVES_PATH[24,1] = 1;

        THE_WAVES_PATH[25,1] = 1;
        THE_WAVES_PATH[26,1] = 1;
        THE_WAVES_PATH[27,1] = 1;
        THE_WAVES_PATH[28,1] = 1;
        THE_WAVES_PATH[29,1] = 1;
        THE_WAVES_PATH[30,1] = 1;
        THE_WAVES_PATH[31,1] = 1;
        THE_WAVES_PATH[32,1] = 1;
        THE_WAVES_PATH[33,1] = 1;
        THE_WAVES_PATH[34,1] = 1;
        THE_WAVES_PATH[35,1] = 1;
        THE_WAVES_PATH[36,1] = 1;
        THE_WAVES_PATH[37,1] = 1;
        THE_WAVES_PATH[38,1] = 1;
        THE_WAVES_PATH[39,1] = 1;
    }
    
    public void
        InitLevelData (LevelData levelData) {
        // Must come first because the copies below read the fields it builds; since it allocates
        // new arrays each time, every call hands out fresh tables.
        InitData ();
        // Writes into levelData's own existing array, so that array must already hold at least 24
        // entries, or an IndexOutOfRangeException is thrown before anything else is set.
        for (int i=0; i<MAX_COUNT_UNITS; i++) {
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
        // A new PathMap of size 2 by 4 is created on every call, so points from an earlier
        // initialization do not carry over into the fillPath calls below.
        levelData.PathMap = new LevelData.PATH_POINTS[CountPathLevel, MAX_ALTERNATIVE_PATH];
        
        // bytesGrid must be assigned on the component; if it is null this line throws, and no
        // paths, waves or coefficients reach levelData.
        levelData.bytesGrid = bytesGrid.bytes;
        // Initialize Paths' positions
        if (iPoints0Path1 != null && iPoints0Path1.Length > 0) {
            levelData.fillPath (0,iPoints0Path1,iPoints0Path2,iPoints0Path3,iPoints0Path4);
        }
        // Only the first list of each group is tested; the other three lists are passed to
        // fillPath as they are.
        if (iPoints1Path1 != null && iPoints1Path1.Length > 0) {
            levelData.fillPath (1,iPoints1Path1,iPoints1Path2,iPoints1Path3,iPoints1Path4);
        }
        // Groups 2 and 3 come only from serialized data, so with empty or unassigned lists these
        // calls are skipped.
        if (iPoints2Path1 != null && iPoints2Path1.Length > 0) {
            levelData.fillPath (2,iPoints2Path1,iPoints2Path2,iPoints2Path3,iPoints2Path4);
        }
        if (iPoints3Path1 != null && iPoints3Path1.Length > 0) {
            levelData.fillPath (3,iPoints3Path1,iPoints3Path2,iPoints3Path3,iPoints3Path4);
        }
        
        // Array assignment shares the reference, so from here on LevelData and this component hold
        // the same health coefficient array, unlike the money coefficients copied above.
        levelData.DIFFICULTY_UNIT_HEALTH_COEFFICIENT = DIFFICULTY_UNIT_HEALTH_COEFFICIENT;
        
        levelData.IsTowers = IsTowers;
        
        // Also shared by reference, as are IsTowers above and arrayWaves below; changes made
        // through levelData show up in this component's fields too.
        levelData.THE_WAVES_PATH = THE_WAVES_PATH;
        
        levelData.arrayWaves = arrayWaves;
        levelData.countWaves = countWaves;
        
        levelData.mountNumberPrefab = mountNumberPrefab;
        
        // Runs last, after the paths, waves and counts have all been stored on levelData, and
        // receives the same arrayWaves instance assigned just above.
        levelData.InitPathPoints (arrayWaves);
    }
}
