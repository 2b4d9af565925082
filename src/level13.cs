/*
 * Supplies one level's settings to a LevelData object. InitLevelData first runs InitData to build
 * the unit coefficient tables, tower values, both routes' wave settings and the wave-to-route
 * table. It then copies the constants, grid bytes and path points over and calls InitPathPoints
 * last. Every array except the money table is handed over by reference and stays shared.
 */
using UnityEngine;

/** LEVEL 13
* The level data of this scene: two routes (0 for air waves, 1 for the ground) and 8 waves.
*/
public class level13 : MonoBehaviour {
	
	/// <summary>
	/// Sizes both per-unit tables and bounds the copy loop in InitLevelData, giving unit ids 0 to
	/// 23.
	/// </summary>
	const int MAX_COUNT_UNITS = 24; // total Unit
	const int MAX_COUNT_TOWERS = 6; // total Tower
	const int MAX_ALTERNATIVE_PATH = 4;
		
	public const int gameGlobalTimeMax = 122000;
	// properties Hero
	public const int StartCash = 200;
	public const int Health = 20;
	public const int Achievement_ID = 0;
	public const int Leaderboards_ID_EASY = 1162397;
	public const int Leaderboards_ID_HARD = 1162417;
	public const int Leaderboards_ID_MEDIUM = 1162407;
	public const string MapName = "Level 13";
	
	public const int CountPathLevel = 2; // <= MAX_ALTERNATIVE_PATH
	public TextAsset bytesGrid;

	/// <summary>
	/// Four pairs per path, whose first values step -50, 340, 680, 1074. The alternatives differ
	/// only in the second values, 12 apart: 132, 144, 156, 168 at the start.
	/// </summary>
	public int[] iPoints0Path1 =  new int[]{-50,132, 340,140, 680,220, 1074,180};
	public int[] iPoints0Path2 =  new int[]{-50,144, 340,152, 680,232, 1074,192};
	public int[] iPoints0Path3 =  new int[]{-50,156, 340,164, 680,244, 1074,204};
	public int[] iPoints0Path4 =  new int[]{-50,168, 340,176, 680,256, 1074,216};

	/// <summary>
	/// Six pairs per ground path, with the four alternatives 8 apart in each second value, e.g.
	/// 600, 608, 616, 624 first.
	/// </summary>
	public int[] iPoints1Path1 =  new int[]{-50,600, 200,540, 400,360, 600,300, 800,500, 1074,560};
	public int[] iPoints1Path2 =  new int[]{-50,608, 200,548, 400,368, 600,308, 800,508, 1074,568};
	public int[] iPoints1Path3 =  new int[]{-50,616, 200,556, 400,376, 600,316, 800,516, 1074,576};
	public int[] iPoints1Path4 =  new int[]{-50,624, 200,564, 400,384, 600,324, 800,524, 1074,584};

	public float[] MONEY_UNIT_COEFFICIENT;	
	public float[] DIFFICULTY_UNIT_HEALTH_COEFFICIENT;
	
	/** IsTowers - Tower shooting ability
	*/
	public int[] IsTowers;
	public int[,] THE_WAVES_PATH;
	
	public LevelData.THE_WAVES[] arrayWaves;
	public const int countWaves = 8;
	
	private const int mountNumberPrefab = 3;
	
	private void InitData()
	{
		MONEY_UNIT_COEFFICIENT = new float[MAX_COUNT_UNITS];
		DIFFICULTY_UNIT_HEALTH_COEFFICIENT = new float[MAX_COUNT_UNITS];
		// Ids 0-2 and 18 get 0.7, ids 3-9 and 19-23 get 0.9, and ids 10-17 get 1.1, as in level 1.
		for(int i = 0; i < MAX_COUNT_UNITS; i++)
		{
			MONEY_UNIT_COEFFICIENT[i] = 1.0f;
			// Example: i = 2 meets i < 3 and gets 0.7, while i = 12 fails both tests of the first
			// two branches and gets 1.1.
			DIFFICULTY_UNIT_HEALTH_COEFFICIENT[i] = (i < 3 || i == 18) ? 0.7f : (i < 10 || i > 18) ? 0.9f : 1.1f;
		}
		
		// every turret
		IsTowers = new int[MAX_COUNT_TOWERS];
		for(int i = 0; i < MAX_COUNT_TOWERS; i++)
		{
			IsTowers[i] = 4;
		}
		
		arrayWaves = new LevelData.THE_WAVES[CountPathLevel];
		//#0 air, waves 4 and 8
		arrayWaves[0].DIFFICULTY_COUNT_COEFFICIENT = 1.5f;
		arrayWaves[0].DIFFICULTY_COUNT_COEFFICIENT_POW = 2.1f;
		arrayWaves[0].DIFFICULTY_INTERVAL_COEFFICIENT_POW = 2.0f;
		arrayWaves[0].START_COUNT = 6;
		arrayWaves[0].START_INTERVAL = 30;
		arrayWaves[0].WAVES = new string[]{"11", "13"};
		
		//#1 ground, every wave but 4
		arrayWaves[1].DIFFICULTY_COUNT_COEFFICIENT = 1.5f;
		arrayWaves[1].DIFFICULTY_COUNT_COEFFICIENT_POW = 2.1f;
		arrayWaves[1].DIFFICULTY_INTERVAL_COEFFICIENT_POW = 2.0f;
		arrayWaves[1].START_COUNT = 6;
		arrayWaves[1].START_INTERVAL = 30;
		arrayWaves[1].WAVES = new string[]{"4", "5", "5, 19", "6", "6(0.5), 2(0.05)", "7", "16(0.01)"};
		
		// Column 0 ends with two 1s and column 1 with seven, as many as the air and ground WAVES
		// lists hold.
		THE_WAVES_PATH = new int[countWaves,CountPathLevel];
		for(int w = 0; w < countWaves; w++)
		{
			THE_WAVES_PATH[w,0] = (w == 3 || w == 7) ? 1 : 0;
			// When w = 7 both columns are 1, so the last wave is flagged on both routes. When w =
			// 3 only column 0 is.
			THE_WAVES_PATH[w,1] = (w == 3) ? 0 : 1;
		}
	}

	/** Init LevelData work (use data from this script)
	*/
	public void InitLevelData(LevelData levelData)
	{
		InitData();
		
		// Copies element by element into levelData's own array, which therefore needs at least 24
		// entries or indexing throws.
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
		// Sized 2 by 4 ahead of the fillPath calls, one row per route and one column per
		// alternative path.
		levelData.PathMap = new LevelData.PATH_POINTS[CountPathLevel,MAX_ALTERNATIVE_PATH];
		
		// build map - tiles
		levelData.bytesGrid =  bytesGrid.bytes;
		
		// build way
		levelData.fillPath(0, iPoints0Path1,iPoints0Path2,iPoints0Path3,iPoints0Path4);
		levelData.fillPath(1, iPoints1Path1,iPoints1Path2,iPoints1Path3,iPoints1Path4);
		
		// These arrays are assigned by reference, so levelData and this component hold the same
		// instances afterwards.
		levelData.DIFFICULTY_UNIT_HEALTH_COEFFICIENT =  DIFFICULTY_UNIT_HEALTH_COEFFICIENT;
		levelData.IsTowers = IsTowers;
		levelData.THE_WAVES_PATH = THE_WAVES_PATH;
		levelData.arrayWaves = arrayWaves;
		levelData.countWaves = countWaves;
		levelData.mountNumberPrefab = mountNumberPrefab;
		
		levelData.InitPathPoints(arrayWaves);
	}

}
