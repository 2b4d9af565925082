/*
 * Holds the fixed settings of one map level and hands them to a LevelData object. InitLevelData
 * first calls InitData, which builds the per-unit coefficient arrays, the tower flags, the wave
 * sets and the wave-to-route table. It then copies scalars, the grid bytes and up to four routes
 * of path points into levelData. The money coefficients are copied element by element, while the
 * difficulty, tower, wave and route-table arrays are handed over by reference, so levelData shares
 * them with this component. InitPathPoints on levelData runs last, after all other fields have
 * been set.
 */
using UnityEngine;

/** LEVEL 1
*/
public class level1 : MonoBehaviour {
	
	/// <summary>
	/// Sizes both per-unit coefficient arrays and the copy loop in InitLevelData; InitData fills
	/// every index from 0 to 23.
	/// </summary>
	const int MAX_COUNT_UNITS = 24; // total Unit
	/// <summary>
	/// Sizes IsTowers; InitData gives each of the six slots a value.
	/// </summary>
	const int MAX_COUNT_TOWERS = 6; // total Tower
	/// <summary>
	/// Second dimension of levelData.PathMap, giving each route room for four alternative point
	/// lists, one per iPointsNPathM array of that route.
	/// </summary>
	const int MAX_ALTERNATIVE_PATH = 4;
		
	public const int gameGlobalTimeMax = 33506;
	// properties Hero
	public const int StartCash = 90;
	public const int Health = 20;
	public const int Achievement_ID = 1433742;
	public const int Leaderboards_ID_EASY = 1003306;
	public const int Leaderboards_ID_HARD = 1003326;
	public const int Leaderboards_ID_MEDIUM = 1003316;
	public const string MapName = "Level 1";
	
	/// <summary>
	/// Also sizes arrayWaves, the columns of THE_WAVES_PATH and the first dimension of PathMap, so
	/// changing it means adding or removing a wave set and a table column as well.
	/// </summary>
	public const int CountPathLevel = 2; // <= MAX_ALTERNATIVE_PATH
	public TextAsset bytesGrid;
	/// <summary>
	/// Flat x,y pairs, so element 2k is the x and 2k+1 the y of point k; this list has 42 pairs
	/// running from y -50 to y 810, and the lists of one route need not match in length (the next
	/// has 41).
	/// </summary>
	public int[] iPoints0Path1 =  new int[]{231,-50, 231,8, 232,44, 240,109, 257,174, 299,228, 346,250, 406,258, 461,237, 506,189, 544,130, 602,72, 672,40, 742,32, 810,47, 870,78, 901,135, 914,187, 915,221, 916,257, 914,306, 916,363, 913,494, 910,583, 898,639, 876,694, 840,723, 783,731, 727,710, 687,665, 663,586, 639,502, 578,446, 501,411, 403,405, 313,420, 246,459, 199,524, 174,608, 161,672, 164,754, 164,810};
	public int[] iPoints0Path2 =  new int[]{237,-50, 237,9, 243,64, 255,126, 288,196, 334,230, 400,249, 461,233, 501,188, 531,129, 565,80, 625,40, 716,19, 795,28, 857,58, 906,98, 924,153, 924,208, 923,272, 917,381, 917,472, 918,554, 917,618, 905,686, 861,735, 813,750, 746,737, 702,703, 655,623, 632,553, 594,489, 538,439, 465,417, 385,415, 298,431, 225,488, 198,556, 187,622, 182,690, 170,761, 170,810};
	public int[] iPoints0Path3 =  new int[]{246,-50, 246,7, 248,45, 251,105, 268,165, 306,216, 347,240, 405,247, 455,227, 498,180, 536,121, 595,62, 669,29, 741,21, 812,38, 878,73, 912,133, 921,217, 927,277, 926,361, 926,496, 921,585, 909,645, 884,704, 843,735, 783,744, 722,720, 677,669, 652,589, 630,509, 573,455, 498,423, 403,417, 317,433, 252,470, 208,532, 184,613, 171,674, 165,757, 165,810};
	public int[] iPoints0Path4 =  new int[]{258,-50, 258,9, 259,42, 262,102, 278,158, 314,210, 349,229, 403,235, 449,215, 489,170, 528,110, 587,51, 665,18, 740,10, 813,28, 886,67, 924,134, 927,186, 928,249, 937,313, 938,365, 937,495, 931,587, 922,653, 892,712, 849,744, 785,754, 719,731, 667,675, 643,595, 618,516, 568,470, 497,438, 406,433, 322,447, 261,481, 219,539, 196,615, 184,678, 168,758, 168,810};

	/// <summary>
	/// Route 1's four lists repeat route 0's values number for number; since these are public
	/// fields, values saved on the component in the Unity inspector replace these initializers.
	/// </summary>
	public int[] iPoints1Path1 =  new int[]{231,-50, 231,8, 232,44, 240,109, 257,174, 299,228, 346,250, 406,258, 461,237, 506,189, 544,130, 602,72, 672,40, 742,32, 810,47, 870,78, 901,135, 914,187, 915,221, 916,257, 914,306, 916,363, 913,494, 910,583, 898,639, 876,694, 840,723, 783,731, 727,710, 687,665, 663,586, 639,502, 578,446, 501,411, 403,405, 313,420, 246,459, 199,524, 174,608, 161,672, 164,754, 164,810};
	public int[] iPoints1Path2 =  new int[]{237,-50, 237,9, 243,64, 255,126, 288,196, 334,230, 400,249, 461,233, 501,188, 531,129, 565,80, 625,40, 716,19, 795,28, 857,58, 906,98, 924,153, 924,208, 923,272, 917,381, 917,472, 918,554, 917,618, 905,686, 861,735, 813,750, 746,737, 702,703, 655,623, 632,553, 594,489, 538,439, 465,417, 385,415, 298,431, 225,488, 198,556, 187,622, 182,690, 170,761, 170,810};
	public int[] iPoints1Path3 =  new int[]{246,-50, 246,7, 248,45, 251,105, 268,165, 306,216, 347,240, 405,247, 455,227, 498,180, 536,121, 595,62, 669,29, 741,21, 812,38, 878,73, 912,133, 921,217, 927,277, 926,361, 926,496, 921,585, 909,645, 884,704, 843,735, 783,744, 722,720, 677,669, 652,589, 630,509, 573,455, 498,423, 403,417, 317,433, 252,470, 208,532, 184,613, 171,674, 165,757, 165,810};
	public int[] iPoints1Path4 =  new int[]{258,-50, 258,9, 259,42, 262,102, 278,158, 314,210, 349,229, 403,235, 449,215, 489,170, 528,110, 587,51, 665,18, 740,10, 813,28, 886,67, 924,134, 927,186, 928,249, 937,313, 938,365, 937,495, 931,587, 922,653, 892,712, 849,744, 785,754, 719,731, 667,675, 643,595, 618,516, 568,470, 497,438, 406,433, 322,447, 261,481, 219,539, 196,615, 184,678, 168,758, 168,810};

	/// <summary>
	/// Routes 2 and 3 have no initializer, so they stay null unless set on the component, and
	/// InitLevelData then skips them.
	/// </summary>
	public int[] iPoints2Path1;
	public int[] iPoints2Path2;
	public int[] iPoints2Path3;
	public int[] iPoints2Path4;

	public int[] iPoints3Path1;
	public int[] iPoints3Path2;
	public int[] iPoints3Path3;
	public int[] iPoints3Path4;

	/// <summary>
	/// Both are filled by InitData with MAX_COUNT_UNITS entries, one per unit index.
	/// </summary>
	public float[] MONEY_UNIT_COEFFICIENT;	
	public float[] DIFFICULTY_UNIT_HEALTH_COEFFICIENT;
	
	/** IsTowers - Tower shooting ability
	*/
	public int[] IsTowers;
	public int[,] THE_WAVES_PATH;
	
	/** 
	* START_COUNT - count Units in first wave
	* START_INTERVAL - time/interval between Units in first wave
	* WAVES - all waves
	*/
	public LevelData.THE_WAVES[] arrayWaves;
	/// <summary>
	/// Gives the length of route 1's wave list and the row count of THE_WAVES_PATH; route 0's wave
	/// list is sized separately at four.
	/// </summary>
	public const int countWaves = 15;
	
	private const int mountNumberPrefab = 2;
	
	/// <summary>
	/// Allocates every array anew on each call, so arrays already handed to a LevelData by an
	/// earlier call are replaced rather than changed.
	/// </summary>
	private void InitData()
	{
		// All 24 indices are set to 1.0: first 0 to 2, then low and high indices interleaved (18
		// after 2, 19 after 3, up to 23 after 7), then 8 to 17; any index left out would stay 0.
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
	
		// difficulty for units
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT = new float[MAX_COUNT_UNITS];
		// Same interleaved order: 0, 1, 2 and 18 get 0.7; 3 to 9 and 19 to 23 get 0.9; 10 to 17
		// get 1.1.
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[0] = 0.7f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[1] = 0.7f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[2] = 0.7f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[18] = 0.7f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[3] = 0.9f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[19] = 0.9f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[4] = 0.9f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[20] = 0.9f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[5] = 0.9f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[21] = 0.9f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[6] = 0.9f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[22] = 0.9f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[7] = 0.9f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[23] = 0.9f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[8] = 0.9f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[9] = 0.9f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[10] = 1.1f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[11] = 1.1f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[12] = 1.1f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[13] = 1.1f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[14] = 1.1f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[15] = 1.1f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[16] = 1.1f;
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT[17] = 1.1f;
		
		// + levelData.IsTowers = IsTowers;
		IsTowers = new int[MAX_COUNT_TOWERS];
		IsTowers[0] =  4;// 4 - 1<<2
		IsTowers[1] =  4;
		IsTowers[2] = -1;// not turret
		IsTowers[3] = -1;// not turret
		IsTowers[4] = -1;// not turret
		IsTowers[5] = -1;// not turret
		
		// One wave set per route, CountPathLevel in all; index 1 holds the full fifteen waves and
		// index 0 a short four-wave set.
		arrayWaves = new LevelData.THE_WAVES[CountPathLevel];
		//#0
		arrayWaves[0].DIFFICULTY_COUNT_COEFFICIENT = 1.5f;
		// Both wave sets use the same coefficients, start count and interval; only their WAVES
		// lists differ.
		arrayWaves[0].DIFFICULTY_COUNT_COEFFICIENT_POW = 2.1f;
		arrayWaves[0].DIFFICULTY_INTERVAL_COEFFICIENT_POW = 2.0f;
		arrayWaves[0].START_COUNT = 6;
		arrayWaves[0].START_INTERVAL = 30;
		// Sized 4 rather than countWaves, so this set holds four wave strings.
		arrayWaves[0].WAVES = new string[4];
		arrayWaves[0].WAVES[0] = "11,11";
		arrayWaves[0].WAVES[1] = "11,12";
		arrayWaves[0].WAVES[2] = "12,13";
		arrayWaves[0].WAVES[3] = "14";
		
		//#1
		arrayWaves[1].DIFFICULTY_COUNT_COEFFICIENT = 1.5f;
		arrayWaves[1].DIFFICULTY_COUNT_COEFFICIENT_POW = 2.1f;
		arrayWaves[1].DIFFICULTY_INTERVAL_COEFFICIENT_POW = 2.0f;
		arrayWaves[1].START_COUNT = 6;
		arrayWaves[1].START_INTERVAL = 30;
		arrayWaves[1].WAVES = new string[countWaves];
		arrayWaves[1].WAVES[0] = "1";
		arrayWaves[1].WAVES[1] = "1";
		arrayWaves[1].WAVES[2] = "1";
		arrayWaves[1].WAVES[3] = "2";
		arrayWaves[1].WAVES[4] = "2";
		arrayWaves[1].WAVES[5] = "3";
		arrayWaves[1].WAVES[6] = "19";
		arrayWaves[1].WAVES[7] = "3, 4";
		arrayWaves[1].WAVES[8] = "19, 20, 2";
		arrayWaves[1].WAVES[9] = "5";
		arrayWaves[1].WAVES[10] = "3,19";
		// Entries with a number in brackets pair a number with a fraction; in waves 11 to 13 the
		// fractions add up to 1.0 (0.5+0.05+0.4+0.05, 0.30+0.40+0.30, 0.6+0.05+0.3+0.05), while
		// wave 14 has a single entry at 0.01.
		arrayWaves[1].WAVES[11] = "5(0.5),  2(0.05), 4(0.4), 2(0.05)";
		arrayWaves[1].WAVES[12] = "21(0.30), 6(0.40), 5(0.30)";
		arrayWaves[1].WAVES[13] = "22(0.6),  2(0.05), 6(0.3), 2(0.05)";
		arrayWaves[1].WAVES[14] = "16(0.01)";
		// One row per wave and one column per route.
		THE_WAVES_PATH = new int[countWaves,CountPathLevel];// + levelData.THE_WAVES_PATH = THE_WAVES_PATH;
		// Every cell in column c holds c, so for each of the fifteen waves route 0 maps to 0 and
		// route 1 to 1.
		THE_WAVES_PATH[0,0] = 0;
		THE_WAVES_PATH[1,0] = 0;
		THE_WAVES_PATH[2,0] = 0;
		THE_WAVES_PATH[3,0] = 0;
		THE_WAVES_PATH[4,0] = 0;
		THE_WAVES_PATH[5,0] = 0;
		THE_WAVES_PATH[6,0] = 0;
		THE_WAVES_PATH[7,0] = 0;
		THE_WAVES_PATH[8,0] = 0;
		THE_WAVES_PATH[9,0] = 0;
		THE_WAVES_PATH[10,0] = 0;
		THE_WAVES_PATH[11,0] = 0;
		THE_WAVES_PATH[12,0] = 0;
		THE_WAVES_PATH[13,0] = 0;
		THE_WAVES_PATH[14,0] = 0;
		THE_WAVES_PATH[0,1] = 1;
		THE_WAVES_PATH[1,1] = 1;
		THE_WAVES_PATH[2,1] = 1;
		THE_WAVES_PATH[3,1] = 1;
		THE_WAVES_PATH[4,1] = 1;
		THE_WAVES_PATH[5,1] = 1;
		THE_WAVES_PATH[6,1] = 1;
		THE_WAVES_PATH[7,1] = 1;
		THE_WAVES_PATH[8,1] = 1;
		THE_WAVES_PATH[9,1] = 1;
		THE_WAVES_PATH[10,1] = 1;
		THE_WAVES_PATH[11,1] = 1;
		THE_WAVES_PATH[12,1] = 1;
		THE_WAVES_PATH[13,1] = 1;
		THE_WAVES_PATH[14,1] = 1;
	}

	/** Init LevelData work (use data from this script)
	*/
	public void InitLevelData(LevelData levelData)
	{
		// Must come first: the copies below read the arrays it allocates, which are null until
		// then.
		InitData();
		
		// Writes into levelData's existing array, which must already hold at least MAX_COUNT_UNITS
		// elements; this array alone is copied rather than shared.
		for(int i=0;i< MAX_COUNT_UNITS ;i++){
			levelData.MONEY_UNIT_COEFFICIENT[i] = MONEY_UNIT_COEFFICIENT[i];
		}
		
		levelData.gameGlobalTimeMax = gameGlobalTimeMax;
		
		levelData.StartCash = StartCash;
		levelData.Health =  Health;
		levelData.Achievement_ID =  Achievement_ID;
		levelData.Leaderboards_ID_EASY =  Leaderboards_ID_EASY;
		levelData.Leaderboards_ID_HARD =  Leaderboards_ID_HARD;
		levelData.Leaderboards_ID_MEDIUM = Leaderboards_ID_MEDIUM;
		levelData.MapName = MapName;
		levelData.CountPathLevel = CountPathLevel;
		
		// Allocated fresh as CountPathLevel by MAX_ALTERNATIVE_PATH, 2 by 4 here, before any
		// fillPath call.
		levelData.PathMap = new LevelData.PATH_POINTS[CountPathLevel,MAX_ALTERNATIVE_PATH];
		
		// build map - tiles
		levelData.bytesGrid =  bytesGrid.bytes;
		
		// build way
		if (iPoints0Path1!=null && iPoints0Path1.Length > 0) levelData.fillPath(0, iPoints0Path1,iPoints0Path2,iPoints0Path3,iPoints0Path4);
		// Only a route's first list is tested; a route whose first list is null or empty is
		// skipped as a whole, which with the present fields leaves routes 2 and 3 out unless they
		// are set on the component.
		if (iPoints1Path1!=null && iPoints1Path1.Length > 0) levelData.fillPath(1, iPoints1Path1,iPoints1Path2,iPoints1Path3,iPoints1Path4);
		if (iPoints2Path1!=null && iPoints2Path1.Length > 0) levelData.fillPath(2, iPoints2Path1,iPoints2Path2,iPoints2Path3,iPoints2Path4);
		if (iPoints3Path1!=null && iPoints3Path1.Length > 0) levelData.fillPath(3, iPoints3Path1,iPoints3Path2,iPoints3Path3,iPoints3Path4);
		
		// Assigned by reference, as are IsTowers, THE_WAVES_PATH and arrayWaves below, so
		// levelData and this component share the same arrays.
		levelData.DIFFICULTY_UNIT_HEALTH_COEFFICIENT =  DIFFICULTY_UNIT_HEALTH_COEFFICIENT;
		
		// Towers
		levelData.IsTowers = IsTowers;// [0]=4,[1]=4,[2]=-1,[3]=-1,[4]=-1,[5]=-1,
		
		// Waves
		levelData.THE_WAVES_PATH = THE_WAVES_PATH; // [0,0]=0,[0,1]=1, ... [14,0]=0,[14,1]=1
		levelData.arrayWaves = arrayWaves; // all waves for game
		levelData.countWaves = countWaves;
		levelData.mountNumberPrefab = mountNumberPrefab;
		
		LevelData.THE_WAVES[] waves = arrayWaves;
		// Runs last, once paths, wave sets and the wave-to-route table are all on levelData, and
		// receives the same wave array that was just assigned.
		levelData.InitPathPoints(waves);
	}

}
