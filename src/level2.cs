/*
 * Holds the fixed setup for one map and pushes it into a LevelData object. InitLevelData first
 * rebuilds the unit coefficient, tower, wave and wave-route tables through InitData. It then
 * copies the constants, the grid bytes and the route point arrays into the target, and finishes
 * with InitPathPoints. Each route has four point arrays, and a route is handed to fillPath only
 * when its first array is non-empty. InitData is private and reruns on every InitLevelData call,
 * so its tables are new arrays each time.
 */
using UnityEngine;

public class level2 : MonoBehaviour
{
    /// <summary>
    /// Sizes both per-unit coefficient arrays and bounds the copy loop in InitLevelData, so unit
    /// indexes run from 0 to 23.
    /// </summary>
    private const int MAX_COUNT_UNITS = 24;
    /// <summary>
    /// Sizes IsTowers; InitData writes all six slots.
    /// </summary>
    private const int MAX_COUNT_TOWERS = 6;
    /// <summary>
    /// Second dimension of PathMap, matching the four point arrays given per route.
    /// </summary>
    private const int MAX_ALTERNATIVE_PATH = 4;

    public const int gameGlobalTimeMax = 42819;

    public const int StartCash = 130;

    public const int Health = 20;

    public const int Achievement_ID = 1433732;

    public const int Leaderboards_ID_EASY = 1003336;

    public const int Leaderboards_ID_HARD = 1003376;

    public const int Leaderboards_ID_MEDIUM = 1003356;

    public const string MapName = "Level 2";

    /// <summary>
    /// Read with no null check in InitLevelData, so it must be assigned in the inspector or that
    /// call throws.
    /// </summary>
    public TextAsset bytesGrid;

    /// <summary>
    /// Sizes arrayWaves, the column count of THE_WAVES_PATH and the first dimension of PathMap, all
    /// to 3.
    /// </summary>
    public const int CountPathLevel = 3;

    /// <summary>
    /// Route 0's four arrays, passed to fillPath together under index 0. Each holds an even count
    /// of integers (36 in this first one). As public MonoBehaviour fields they are serialized by
    /// Unity, so values saved in a scene or prefab replace these initializers.
    /// </summary>
    public int[] iPoints0Path1 = new int[] { 36, 810, 36, 759, 69, 667, 128, 561, 270, 479, 385, 413, 451, 347, 483, 196, 549, 81, 680, 59, 816, 96, 887, 165, 905, 265, 836, 374, 789, 547, 784, 673, 791, 758, 791, 810 };
    public int[] iPoints0Path2 = new int[] { 80, 810, 80, 765, 124, 679, 172, 596, 280, 517, 408, 452, 493, 376, 529, 231, 629, 133, 759, 135, 820, 232, 872, 334, 898, 475, 888, 622, 884, 756, 884, 810 };
    public int[] iPoints0Path3 = new int[] { -50, 640, 7, 640, 64, 546, 167, 474, 285, 430, 355, 369, 421, 285, 451, 156, 511, 67, 648, 35, 762, 37, 864, 106, 925, 209, 928, 335, 930, 495, 926, 694, 924, 758, 924, 810 };
    public int[] iPoints0Path4 = new int[] { -50, 707, 7, 707, 69, 634, 180, 529, 272, 435, 324, 367, 400, 267, 432, 200, 535, 131, 668, 119, 769, 171, 819, 304, 868, 527, 873, 660, 859, 756, 859, 810 };
    /// <summary>
    /// Route 1's four arrays, passed to fillPath under index 1.
    /// </summary>
    public int[] iPoints1Path1 = new int[] { -50, 269, 8, 269, 51, 293, 109, 330, 170, 390, 224, 455, 283, 510, 343, 532, 427, 538, 493, 521, 534, 477, 561, 404, 537, 341, 490, 298, 440, 263, 366, 223, 289, 171, 276, 126, 297, 78, 336, 47, 394, 39, 453, 42, 573, 57, 664, 79, 758, 128, 823, 175, 862, 213, 906, 273, 914, 356, 890, 454, 871, 517, 853, 592, 846, 658, 843, 718, 845, 760, 845, 810 };
    public int[] iPoints1Path2 = new int[] { -50, 286, 8, 286, 47, 308, 103, 344, 160, 402, 218, 468, 281, 524, 346, 545, 432, 549, 499, 532, 545, 484, 572, 407, 548, 337, 498, 289, 447, 252, 372, 214, 301, 164, 290, 129, 312, 85, 342, 56, 393, 53, 452, 53, 575, 71, 665, 94, 756, 136, 813, 184, 854, 223, 897, 276, 903, 353, 878, 446, 857, 514, 840, 593, 833, 659, 830, 720, 828, 758, 828, 810 };
    public int[] iPoints1Path3 = new int[] { -50, 302, 7, 302, 39, 322, 93, 359, 152, 415, 210, 478, 246, 515, 283, 539, 348, 560, 435, 565, 505, 543, 556, 491, 590, 412, 561, 331, 512, 278, 457, 243, 379, 203, 313, 159, 303, 128, 324, 89, 348, 69, 393, 66, 452, 65, 574, 83, 664, 106, 751, 150, 805, 193, 844, 230, 883, 281, 890, 352, 866, 442, 845, 509, 829, 593, 821, 661, 817, 721, 815, 759, 815, 810 };
    public int[] iPoints1Path4 = new int[] { -50, 277, 11, 277, 51, 311, 99, 358, 158, 421, 211, 480, 287, 539, 346, 547, 432, 547, 500, 528, 541, 478, 566, 405, 545, 339, 476, 255, 394, 210, 334, 178, 303, 121, 325, 67, 391, 46, 455, 53, 536, 70, 623, 98, 706, 132, 790, 178, 854, 221, 904, 278, 915, 358, 888, 438, 863, 498, 842, 573, 818, 636, 815, 705, 803, 758, 803, 810 };
    /// <summary>
    /// Route 2's four arrays, passed to fillPath under index 2.
    /// </summary>
    public int[] iPoints2Path1 = new int[] { 130, 810, 130, 762, 148, 734, 172, 687, 197, 636, 218, 582, 252, 543, 309, 520, 363, 526, 435, 531, 502, 505, 546, 457, 559, 401, 543, 355, 510, 313, 467, 282, 410, 245, 356, 216, 297, 173, 283, 129, 301, 79, 356, 47, 427, 45, 501, 52, 578, 62, 651, 82, 729, 119, 805, 168, 867, 217, 908, 286, 902, 392, 877, 457, 861, 536, 851, 611, 841, 675, 838, 733, 836, 761, 836, 810 };
    public int[] iPoints2Path2 = new int[] { 144, 810, 144, 761, 155, 739, 179, 694, 206, 645, 227, 595, 258, 552, 298, 537, 360, 541, 437, 545, 510, 519, 557, 465, 573, 404, 559, 353, 520, 301, 475, 269, 419, 232, 360, 203, 314, 170, 300, 133, 316, 87, 361, 60, 427, 58, 501, 66, 577, 77, 648, 95, 726, 132, 802, 178, 857, 226, 895, 290, 890, 387, 867, 456, 846, 536, 835, 611, 826, 674, 825, 733, 820, 759, 820, 810 };
    public int[] iPoints2Path3 = new int[] { 137, 810, 137, 761, 159, 728, 173, 697, 196, 659, 217, 633, 237, 597, 264, 560, 306, 548, 360, 555, 435, 558, 519, 530, 568, 473, 589, 407, 573, 350, 528, 292, 483, 257, 426, 222, 369, 195, 329, 164, 311, 137, 327, 93, 366, 73, 428, 69, 504, 73, 575, 86, 644, 108, 721, 141, 791, 187, 845, 236, 879, 294, 871, 383, 852, 453, 829, 532, 820, 607, 807, 669, 803, 727, 802, 762, 802, 810 };
    public int[] iPoints2Path4 = new int[] { 142, 810, 142, 760, 164, 720, 189, 676, 219, 618, 270, 548, 319, 534, 397, 535, 479, 535, 540, 505, 573, 444, 586, 391, 572, 339, 532, 292, 497, 269, 455, 246, 392, 221, 326, 182, 289, 137, 305, 88, 342, 54, 396, 43, 466, 50, 554, 65, 668, 102, 763, 152, 840, 214, 873, 275, 878, 363, 862, 426, 846, 494, 838, 574, 834, 646, 831, 710, 836, 761, 836, 810 };
    /// <summary>
    /// Route 3 has no initializer and InitData never sets it, so unless values are serialized in,
    /// these stay null and InitLevelData skips route 3.
    /// </summary>
    public int[] iPoints3Path1;

    public int[] iPoints3Path2;

    public int[] iPoints3Path3;

    public int[] iPoints3Path4;

    /// <summary>
    /// This array, DIFFICULTY_UNIT_HEALTH_COEFFICIENT and IsTowers stay null until InitData builds
    /// them.
    /// </summary>
    public float[] MONEY_UNIT_COEFFICIENT;

    public float[] DIFFICULTY_UNIT_HEALTH_COEFFICIENT;

    public int[] IsTowers;

    public const int countWaves = 20;

    /// <summary>
    /// Not read in this class; InitLevelData only hands it on to levelData.
    /// </summary>
    private const int mountNumberPrefab = 4;

    /// <summary>
    /// Rows are waves (countWaves of them) and columns are routes; the table is built in InitData.
    /// </summary>
    public int[,] THE_WAVES_PATH;

    public LevelData.THE_WAVES[] arrayWaves;

    /// <summary>
    /// Rebuilds every runtime table with new arrays, discarding any earlier contents. InitLevelData
    /// calls it before anything is copied, since the fields are null until this runs.
    /// </summary>
    private void InitData()
    {
        this.MONEY_UNIT_COEFFICIENT = new float[MAX_COUNT_UNITS];
        // All 24 entries end up at 1. The write order pairs index n with n + 16 for n from 2 to 7
        // (2 with 18, 7 with 23), and each pair gets the same value.
        this.MONEY_UNIT_COEFFICIENT[0] = 1;
        this.MONEY_UNIT_COEFFICIENT[1] = 1;
        this.MONEY_UNIT_COEFFICIENT[2] = 1;
        this.MONEY_UNIT_COEFFICIENT[18] = 1;
        this.MONEY_UNIT_COEFFICIENT[3] = 1;
        this.MONEY_UNIT_COEFFICIENT[19] = 1;
        this.MONEY_UNIT_COEFFICIENT[4] = 1;
        this.MONEY_UNIT_COEFFICIENT[20] = 1;
        this.MONEY_UNIT_COEFFICIENT[5] = 1;
        this.MONEY_UNIT_COEFFICIENT[21] = 1;
        this.MONEY_UNIT_COEFFICIENT[6] = 1;
        this.MONEY_UNIT_COEFFICIENT[22] = 1;
        this.MONEY_UNIT_COEFFICIENT[7] = 1;
        this.MONEY_UNIT_COEFFICIENT[23] = 1;
        this.MONEY_UNIT_COEFFICIENT[8] = 1;
        this.MONEY_UNIT_COEFFICIENT[9] = 1;
        this.MONEY_UNIT_COEFFICIENT[10] = 1;
        this.MONEY_UNIT_COEFFICIENT[11] = 1;
        this.MONEY_UNIT_COEFFICIENT[12] = 1;
        this.MONEY_UNIT_COEFFICIENT[13] = 1;
        this.MONEY_UNIT_COEFFICIENT[14] = 1;
        this.MONEY_UNIT_COEFFICIENT[15] = 1;
        this.MONEY_UNIT_COEFFICIENT[16] = 1;
        this.MONEY_UNIT_COEFFICIENT[17] = 1;
        // Same pairing as above: 0 to 2 and 18 take 1.2; 3, 4, 19 and 20 take 1.4; 5 to 9 and 21
        // to 23 take 1.5; 10 takes 1.6; 11 to 14 take 2.0; 15 to 17 take 1.
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT = new float[MAX_COUNT_UNITS];
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[0] = 1.2f;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[1] = 1.2f;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[2] = 1.2f;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[18] = 1.2f;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[3] = 1.4f;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[19] = 1.4f;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[4] = 1.4f;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[20] = 1.4f;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[5] = 1.5f;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[21] = 1.5f;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[6] = 1.5f;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[22] = 1.5f;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[7] = 1.5f;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[23] = 1.5f;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[8] = 1.5f;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[9] = 1.5f;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[10] = 1.6f;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[11] = 2.0f;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[12] = 2.0f;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[13] = 2.0f;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[14] = 2.0f;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[15] = 1;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[16] = 1;
        this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT[17] = 1;
        // The first three slots get 4 and the last three get -1.
        this.IsTowers = new int[MAX_COUNT_TOWERS];
        this.IsTowers[0] = 4;
        this.IsTowers[1] = 4;
        this.IsTowers[2] = 4;
        this.IsTowers[3] = -1;
        this.IsTowers[4] = -1;
        this.IsTowers[5] = -1;
        // One entry per route. Fields are set straight on each array slot with no instance
        // created, which relies on THE_WAVES being a struct; a class there would leave the slots
        // null.
        this.arrayWaves = new LevelData.THE_WAVES[CountPathLevel];
        this.arrayWaves[0].DIFFICULTY_COUNT_COEFFICIENT = 1.3f;
        this.arrayWaves[0].DIFFICULTY_COUNT_COEFFICIENT_POW = 2f;
        this.arrayWaves[0].DIFFICULTY_INTERVAL_COEFFICIENT_POW = 2f;
        this.arrayWaves[0].START_COUNT = 7;
        this.arrayWaves[0].START_INTERVAL = 25;
        // Route 0 gets six WAVES strings, while routes 1 and 2 get twelve each.
        this.arrayWaves[0].WAVES = new string[6];
        this.arrayWaves[0].WAVES[0] = "11";
        this.arrayWaves[0].WAVES[1] = "11";
        this.arrayWaves[0].WAVES[2] = "11";
        this.arrayWaves[0].WAVES[3] = "12";
        this.arrayWaves[0].WAVES[4] = "12";
        this.arrayWaves[0].WAVES[5] = "12";
        this.arrayWaves[1].DIFFICULTY_COUNT_COEFFICIENT = 1.5f;
        this.arrayWaves[1].DIFFICULTY_COUNT_COEFFICIENT_POW = 2.3f;
        this.arrayWaves[1].DIFFICULTY_INTERVAL_COEFFICIENT_POW = 2f;
        this.arrayWaves[1].START_COUNT = 10;
        this.arrayWaves[1].START_INTERVAL = 24;
        this.arrayWaves[1].WAVES = new string[12];
        this.arrayWaves[1].WAVES[0] = "1";
        this.arrayWaves[1].WAVES[1] = "2";
        this.arrayWaves[1].WAVES[2] = "3";
        this.arrayWaves[1].WAVES[3] = "19,4";
        this.arrayWaves[1].WAVES[4] = "3,20";
        this.arrayWaves[1].WAVES[5] = "4";
        this.arrayWaves[1].WAVES[6] = "4,5";
        this.arrayWaves[1].WAVES[7] = "5";
        // Where values in parentheses appear, each string's values add up to 1.0 (0.4 + 0.1 + 0.5,
        // and 0.7 + 0.3 on the next line).
        this.arrayWaves[1].WAVES[8] = "21(0.4) ,2(0.1), 5(0.5)";
        this.arrayWaves[1].WAVES[9] = "5(0.7) ,6(0.3)";
        this.arrayWaves[1].WAVES[10] = "6";
        this.arrayWaves[1].WAVES[11] = "17";
        this.arrayWaves[2].DIFFICULTY_COUNT_COEFFICIENT = 1.5f;
        this.arrayWaves[2].DIFFICULTY_COUNT_COEFFICIENT_POW = 2.3f;
        this.arrayWaves[2].DIFFICULTY_INTERVAL_COEFFICIENT_POW = 2f;
        this.arrayWaves[2].START_COUNT = 9;
        this.arrayWaves[2].START_INTERVAL = 24;
        this.arrayWaves[2].WAVES = new string[12];
        this.arrayWaves[2].WAVES[0] = "1";
        this.arrayWaves[2].WAVES[1] = "1";
        this.arrayWaves[2].WAVES[2] = "2";
        this.arrayWaves[2].WAVES[3] = "1";
        this.arrayWaves[2].WAVES[4] = "4";
        this.arrayWaves[2].WAVES[5] = "20,5";
        this.arrayWaves[2].WAVES[6] = "3";
        this.arrayWaves[2].WAVES[7] = "4";
        // Spacing inside these strings varies ("19,4" against "20, 5, 4"), and nothing here
        // normalizes it before the strings are handed on.
        this.arrayWaves[2].WAVES[8] = "20, 5, 4";
        this.arrayWaves[2].WAVES[9] = "5";
        this.arrayWaves[2].WAVES[10] = "21, 6, 4";
        this.arrayWaves[2].WAVES[11] = "7";
        // There are countWaves rows, one per wave, and CountPathLevel columns, one per route.
        // Every entry is 0 or 1.
        this.THE_WAVES_PATH = new int[countWaves, CountPathLevel];

        // A new int array starts at zero, so the 0 writes only spell the table out. Each row has
        // at least one 1: wave 0 reads 0,1,1, wave 4 reads 0,0,1 and wave 5 reads 1,1,0.
        this.THE_WAVES_PATH[0, 0] = 0;
        this.THE_WAVES_PATH[1, 0] = 0;
        this.THE_WAVES_PATH[2, 0] = 0;
        this.THE_WAVES_PATH[3, 0] = 0;
        this.THE_WAVES_PATH[4, 0] = 0;
        this.THE_WAVES_PATH[5, 0] = 1;
        this.THE_WAVES_PATH[6, 0] = 0;
        this.THE_WAVES_PATH[7, 0] = 0;
        this.THE_WAVES_PATH[8, 0] = 0;
        this.THE_WAVES_PATH[9, 0] = 0;
        this.THE_WAVES_PATH[10, 0] = 1;
        this.THE_WAVES_PATH[11, 0] = 0;
        this.THE_WAVES_PATH[12, 0] = 0;
        this.THE_WAVES_PATH[13, 0] = 0;
        this.THE_WAVES_PATH[14, 0] = 1;
        this.THE_WAVES_PATH[15, 0] = 0;
        this.THE_WAVES_PATH[16, 0] = 1;
        this.THE_WAVES_PATH[17, 0] = 0;
        this.THE_WAVES_PATH[18, 0] = 1;
        this.THE_WAVES_PATH[19, 0] = 0;
        this.THE_WAVES_PATH[0, 1] = 1;
        this.THE_WAVES_PATH[1, 1] = 1;
        this.THE_WAVES_PATH[2, 1] = 1;
        this.THE_WAVES_PATH[3, 1] = 1;
        this.THE_WAVES_PATH[4, 1] = 0;
        this.THE_WAVES_PATH[5, 1] = 1;
        this.THE_WAVES_PATH[6, 1] = 0;
        this.THE_WAVES_PATH[7, 1] = 1;
        this.THE_WAVES_PATH[8, 1] = 0;
        this.THE_WAVES_PATH[9, 1] = 1;
        this.THE_WAVES_PATH[10, 1] = 0;
        this.THE_WAVES_PATH[11, 1] = 1;
        this.THE_WAVES_PATH[12, 1] = 0;
        this.THE_WAVES_PATH[13, 1] = 1;
        this.THE_WAVES_PATH[14, 1] = 0;
        this.THE_WAVES_PATH[15, 1] = 1;
        this.THE_WAVES_PATH[16, 1] = 0;
        this.THE_WAVES_PATH[17, 1] = 1;
        this.THE_WAVES_PATH[18, 1] = 0;
        this.THE_WAVES_PATH[19, 1] = 1;
        this.THE_WAVES_PATH[0, 2] = 1;
        this.THE_WAVES_PATH[1, 2] = 1;
        this.THE_WAVES_PATH[2, 2] = 1;
        this.THE_WAVES_PATH[3, 2] = 1;
        this.THE_WAVES_PATH[4, 2] = 1;
        this.THE_WAVES_PATH[5, 2] = 0;
        this.THE_WAVES_PATH[6, 2] = 1;
        this.THE_WAVES_PATH[7, 2] = 0;
        this.THE_WAVES_PATH[8, 2] = 1;
        this.THE_WAVES_PATH[9, 2] = 0;
        this.THE_WAVES_PATH[10, 2] = 1;
        this.THE_WAVES_PATH[11, 2] = 0;
        this.THE_WAVES_PATH[12, 2] = 1;
        this.THE_WAVES_PATH[13, 2] = 0;
        this.THE_WAVES_PATH[14, 2] = 1;
        this.THE_WAVES_PATH[15, 2] = 0;
        this.THE_WAVES_PATH[16, 2] = 1;
        this.THE_WAVES_PATH[17, 2] = 0;
        this.THE_WAVES_PATH[18, 2] = 1;
        this.THE_WAVES_PATH[19, 2] = 0;
    }

    /// <summary>
    /// Fills levelData with this map's setup. The tables are built first, then the constants, grid
    /// bytes and routes are written, and InitPathPoints runs last.
    /// </summary>
    public void InitLevelData(LevelData levelData)
    {
        this.InitData();
        // Writes into the array levelData already owns instead of replacing it, so that array must
        // exist with at least MAX_COUNT_UNITS entries or this loop throws.
        for (int element = 0; element < MAX_COUNT_UNITS; element++)
        {
            levelData.MONEY_UNIT_COEFFICIENT[element] = this.MONEY_UNIT_COEFFICIENT[element];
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
        // A fresh 3 by 4 table on every call, so routes filled by an earlier call do not carry
        // over.
        levelData.PathMap = new LevelData.PATH_POINTS[CountPathLevel, MAX_ALTERNATIVE_PATH];
        

        // Throws when bytesGrid is unassigned; the rest of InitLevelData then does not run.
        levelData.bytesGrid = this.bytesGrid.bytes;

        // Only the first array of each route is checked. If it is non-empty, the other three are
        // passed as they are, even when null or empty.
        if (iPoints0Path1 != null && iPoints0Path1.Length != 0)
        {
            levelData.fillPath(0, iPoints0Path1, iPoints0Path2, iPoints0Path3, iPoints0Path4);
        }
        if (iPoints1Path1 != null && iPoints1Path1.Length != 0)
        {
            levelData.fillPath(1, iPoints1Path1, iPoints1Path2, iPoints1Path3, iPoints1Path4);
        }
        if (iPoints2Path1 != null && iPoints2Path1.Length != 0)
        {
            levelData.fillPath(2, iPoints2Path1, iPoints2Path2, iPoints2Path3, iPoints2Path4);
        }
        if (iPoints3Path1 != null && iPoints3Path1.Length != 0)
        {
            levelData.fillPath(3, iPoints3Path1, iPoints3Path2, iPoints3Path3, iPoints3Path4);
        }
        // These four assignments hand over the arrays InitData just built, unlike the element-wise
        // money copy above.
        levelData.DIFFICULTY_UNIT_HEALTH_COEFFICIENT = this.DIFFICULTY_UNIT_HEALTH_COEFFICIENT;
        levelData.IsTowers = this.IsTowers;
        levelData.THE_WAVES_PATH = this.THE_WAVES_PATH;
        levelData.arrayWaves = this.arrayWaves;
        levelData.countWaves = countWaves;
        levelData.mountNumberPrefab = mountNumberPrefab;
        // Called only after every field above has been written into levelData, with the same wave
        // table just assigned to it.
        levelData.InitPathPoints(this.arrayWaves);
    }
}
