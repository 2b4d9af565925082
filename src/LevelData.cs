/*
 * Holds the enemy unit table, per-level settings and enemy paths, and turns compact wave
 * descriptions into spawn lists. InitUnitEnemyData fills the 24-entry unit table and finds the
 * DataManager. It has to run before LoadLevel, which reads that manager, and before
 * InitPathPoints, which reads the table. LoadLevel hands this object to the InitLevelData method
 * of whichever numbered level component sits on the same GameObject. fillPath turns integer
 * control points into Catmull-Rom spline vertices in PathMap. InitPathPoints expands each wave's
 * group strings into parallel type, count and interval arrays, with -1 markers between groups.
 */
using System;
using System.Globalization;
using UnityEngine;

public class LevelData : MonoBehaviour
{
	#region Variables

/// <summary>
/// fillPath always builds this many paths per road, so PathMap's second dimension needs at least
/// four columns.
/// </summary>
private const int MAX_ALTERNATIVE_PATH = 4;
	/// <summary>
	/// Size of the unit table and of the per-type lookup arrays. It is also the most entries one
	/// wave group string may list, since the parse writes them into columns of this width.
	/// </summary>
	private const int MAX_COUNT_UNITS = 24;
	/// <summary>
	/// Upper clamp on each spawn interval computed in InitPathPoints.
	/// </summary>
	private const int MAX_INTERVAL_UNITS_IN_WAVE = 45;
	/// <summary>
	/// Reference speed. InitPathPoints divides each unit's speed by it, so a unit at this speed
	/// gets a ratio of 1; faster units get fewer spawns and longer intervals.
	/// </summary>
	private const float MIN_SPEED = 1.7f;
	private const int MAX_NUMBER_UNITS = 24;
	private const int MAX_COUNT_UNIT_TYPE_IN_WAVE = 24;
	/// <summary>
	/// Health that counts as one unit of strength. InitPathPoints sets COEFF to HEALTH / 100, so
	/// the 400-health Jeep weighs 4.
	/// </summary>
	private const int BASE_HEALTH = 100;

	/// <summary>
	/// One row of the unit table. Wave strings refer to rows by a 1-based type number, so type 3
	/// reads row 2, and type 0 is reserved as the end-of-group marker.
	/// </summary>
	public struct UNIT_ENEMY_DATA
	{
		public float HEALTH;
		public int HEALTH_DAMAGE;
		public int MONEY;
		public string UnitName;
		public float VELOSITY;
		public bool isAir;

		public float width;
		public float height;
		public string imageName;
		public bool isAnimated;
	}
	public gameEngine gEngine;
	public LevelData.UNIT_ENEMY_DATA[] unitEnemyData;
	
	public struct PATH_POINTS
	{
		/// <summary>
		/// Sampled spline vertices. fillPath allocates (control points - 1) * segmentsCount + 1 of
		/// them.
		/// </summary>
		public Vector2[] PointsPath;
	}
	
	/// <summary>
	/// Indexed [road, path]. It is not allocated here, so it must exist with at least
	/// MAX_ALTERNATIVE_PATH columns before fillPath writes to it.
	/// </summary>
	public LevelData.PATH_POINTS[,] PathMap;


	public int gameGlobalTimeMax;
	public int StartCash;
	public int Health;
	public int Achievement_ID;
	public int Leaderboards_ID_EASY;
	public int Leaderboards_ID_HARD;
	public int Leaderboards_ID_MEDIUM;
    public string MapName;
    public int CountPathLevel;
	public byte[] bytesGrid;

    /// <summary>
    /// Per-type speed, health and health multiple, copied from unitEnemyData at the start of
    /// InitPathPoints.
    /// </summary>
    private float[] UNIT_SPEED;
    private float[] UNIT_HEALTH;
    private float[] COEFF;
	public float[] DIFFICULTY_UNIT_HEALTH_COEFFICIENT;
	/// <summary>
	/// Set to 1 for every type by InitUnitEnemyData.
	/// </summary>
	public float[] MONEY_UNIT_COEFFICIENT;
	

	/// <summary>
	/// LoadLevel sets the first six entries to 4 when all levels are open, so the array must
	/// already hold six elements by then.
	/// </summary>
	public int[] IsTowers;
	
	public int[,] THE_WAVES_PATH;
	
	/// <summary>
	/// Wave description and its expanded spawn lists. The START_* values, the coefficients and
	/// WAVES are read. InitPathPoints overwrites UnitType, UnitInterval and UnitCount, and resets
	/// currentIndex and gameTimeCounter to 0.
	/// </summary>
	public struct THE_WAVES
	{
		public float DIFFICULTY_COUNT_COEFFICIENT;
		public float DIFFICULTY_COUNT_COEFFICIENT_POW;
		public float DIFFICULTY_INTERVAL_COEFFICIENT_POW;
		public int START_COUNT;
		public int START_INTERVAL;
		/// <summary>
		/// One string per group: comma-separated type numbers, each optionally followed by an
		/// explicit count multiplier in parentheses, for example "1,3(0.5)".
		/// </summary>
		public string[] WAVES;
		/// <summary>
		/// Outputs hold the entries of all groups in order, each group ended by -1. The three
		/// arrays line up index by index.
		/// </summary>
		public int[] UnitType;
		public int[] UnitInterval;
		public int[] UnitCount;
		public int currentIndex;
		public int gameTimeCounter;
	}
	
	public THE_WAVES[] arrayWaves;

	public int countWaves;

	/// <summary>
	/// Scratch tables for the wave being expanded, reallocated for each wave. Rows are groups and
	/// columns are entries in the group.
	/// </summary>
	private float[] TINTERVAL;
	private float[] TCOUNT;
	private int[,] UnitType;
	private float[,] UnitCount;
	private float[,] UnitInterval;
	private float[,] UnitTypeCoeff;


	/// <summary>
	/// Comma-terminated text accumulators that InitPathPoints builds and then splits back into int
	/// arrays.
	/// </summary>
	private string sUnitType;
	private string sUnitInterval;
	private string sUnitCount;

	/// <summary>
	/// Vertices generated per pair of control points. fillPath sizes each path as (points - 1) *
	/// segmentsCount + 1.
	/// </summary>
	private int segmentsCount = 25; //Less is faster but less accurate
	
	public int mountNumberPrefab;
	
	#endregion Variables

	private DataManager dataManager;
	
    /// <summary>
    /// Finds the DataManager by tag and the gameEngine on this object, then fills the unit table.
    /// Debug.Break only pauses the editor, so the method carries on even when the DataManager is
    /// missing. LoadLevel reads dataManager, so this lookup has to succeed first.
    /// </summary>
    public void InitUnitEnemyData()
    {
		GameObject goDataManager = GameObject.FindGameObjectWithTag("DataManager");
		if(goDataManager != null)
		{
			dataManager = goDataManager.GetComponent<DataManager>();
		}
		else
		{
			Debug.Log ("ERROR: Dont create DataManager Object!");
			Debug.Break();
		}
	
		gEngine = this.GetComponent<gameEngine>();

        // A fresh array starts every field at its default, so rows that never set isAnimated stay
        // false.
        unitEnemyData = new LevelData.UNIT_ENEMY_DATA[MAX_COUNT_UNITS];
		
        //Health Psp Money Speed isAir
        unitEnemyData[0].HEALTH = 100; unitEnemyData[0].HEALTH_DAMAGE = 1; unitEnemyData[0].MONEY = 1; unitEnemyData[0].VELOSITY = MIN_SPEED; unitEnemyData[0].isAir = false;
        unitEnemyData[0].width = 32f;
        unitEnemyData[0].height = 32f;
        unitEnemyData[0].UnitName = "Soldier";
        unitEnemyData[0].imageName = "Soldier01";
        unitEnemyData[0].isAnimated = true;


		
		// Ground rows 0 to 9 double in health from one row to the next, 100 up to 51200, so COEFF
		// later runs 1, 2, 4 up to 512.
		unitEnemyData[1].HEALTH = 200; unitEnemyData[1].HEALTH_DAMAGE = 1; unitEnemyData[1].MONEY = 1; unitEnemyData[1].VELOSITY = MIN_SPEED; unitEnemyData[1].isAir = false;

        unitEnemyData[1].width = 43f;
        unitEnemyData[1].height = 43f;
        unitEnemyData[1].UnitName = "Soldier Armored";
		unitEnemyData[1].imageName = "Soldier_armored01";
        unitEnemyData[1].isAnimated = true;

		
		
		unitEnemyData[2].HEALTH = 400; unitEnemyData[2].HEALTH_DAMAGE = 1; unitEnemyData[2].MONEY = 2; unitEnemyData[2].VELOSITY = 3; unitEnemyData[2].isAir = false;
        unitEnemyData[2].width = 36f;
        unitEnemyData[2].height = 63f;
        unitEnemyData[2].UnitName = "Jeep";
		unitEnemyData[2].imageName = "jeep01";
		
        unitEnemyData[3].HEALTH = 800; unitEnemyData[3].HEALTH_DAMAGE = 1; unitEnemyData[3].MONEY = 2; unitEnemyData[3].VELOSITY = MIN_SPEED; unitEnemyData[3].isAir = false;
        unitEnemyData[3].width = 40f;
        unitEnemyData[3].height = 96f;
        unitEnemyData[3].UnitName = "Truck";
		unitEnemyData[3].imageName = "truck01";
		
		
        unitEnemyData[4].HEALTH = 1600; unitEnemyData[4].HEALTH_DAMAGE = 1; unitEnemyData[4].MONEY = 3; unitEnemyData[4].VELOSITY = MIN_SPEED; unitEnemyData[4].isAir = false;
        unitEnemyData[4].width = 43f;
        unitEnemyData[4].height = 97f;
        unitEnemyData[4].UnitName = "Bron";
		unitEnemyData[4].imageName = "Bron01";
		
		
        unitEnemyData[5].HEALTH = 3200; unitEnemyData[5].HEALTH_DAMAGE = 1; unitEnemyData[5].MONEY = 3; unitEnemyData[5].VELOSITY = MIN_SPEED; unitEnemyData[5].isAir = false;
        unitEnemyData[5].width = 40f;
        unitEnemyData[5].height = 102f;
        unitEnemyData[5].UnitName = "Tank Light";
		unitEnemyData[5].imageName = "tank_light01";
		
        unitEnemyData[6].HEALTH = 6400; unitEnemyData[6].HEALTH_DAMAGE = 1; unitEnemyData[6].MONEY = 4; unitEnemyData[6].VELOSITY = MIN_SPEED; unitEnemyData[6].isAir = false;
        unitEnemyData[6].width = 42f;
        unitEnemyData[6].height = 104f;
        unitEnemyData[6].UnitName = "Tank Medium";
		unitEnemyData[6].imageName = "tank_medium01";
        unitEnemyData[6].isAnimated = true;

		
        unitEnemyData[7].HEALTH = 12800; unitEnemyData[7].HEALTH_DAMAGE = 1; unitEnemyData[7].MONEY = 4; unitEnemyData[7].VELOSITY = MIN_SPEED; unitEnemyData[7].isAir = false;
        unitEnemyData[7].width = 44f;
        unitEnemyData[7].height = 88f;
        unitEnemyData[7].UnitName = "Tank Heavy";
		unitEnemyData[7].imageName = "tank_heavy01";
        unitEnemyData[7].isAnimated = true;

		
        unitEnemyData[8].HEALTH = 25600; unitEnemyData[8].HEALTH_DAMAGE = 1; unitEnemyData[8].MONEY = 5; unitEnemyData[8].VELOSITY = MIN_SPEED; unitEnemyData[8].isAir = false;
        unitEnemyData[8].width = 70f;
		unitEnemyData[8].height = 76f;
		unitEnemyData[8].UnitName = "Mech";
		unitEnemyData[8].imageName = "meccha0000";
        unitEnemyData[8].isAnimated = true;

		
        unitEnemyData[9].HEALTH = 51200; unitEnemyData[9].HEALTH_DAMAGE = 1; unitEnemyData[9].MONEY = 5; unitEnemyData[9].VELOSITY = MIN_SPEED; unitEnemyData[9].isAir = false;
        unitEnemyData[9].width = 90f;
		unitEnemyData[9].height = 82f;
		unitEnemyData[9].UnitName = "Mech Heavy";
		unitEnemyData[9].imageName = "meccha_strong0000";
        unitEnemyData[9].isAnimated = true;

		
		// Rows 10 to 14 are air units (isAir true), with health doubling from 270 to 4320.
		unitEnemyData[10].HEALTH = 270; unitEnemyData[10].HEALTH_DAMAGE = 1; unitEnemyData[10].MONEY = 2; unitEnemyData[10].VELOSITY = 2.5f; unitEnemyData[10].isAir = true;
        unitEnemyData[10].width = 45f;
		unitEnemyData[10].height = 65f;
        unitEnemyData[10].UnitName = "Air1";
		unitEnemyData[10].imageName = "air101";
		unitEnemyData[10].isAnimated = true;

		
		unitEnemyData[11].HEALTH = 540; unitEnemyData[11].HEALTH_DAMAGE = 1; unitEnemyData[11].MONEY = 4; unitEnemyData[11].VELOSITY = 3; unitEnemyData[11].isAir = true;
        unitEnemyData[11].width = 85f;
		unitEnemyData[11].height = 116f;
		unitEnemyData[11].UnitName = "Air2";
		unitEnemyData[11].imageName = "air102";

		
		unitEnemyData[12].HEALTH = 1080; unitEnemyData[12].HEALTH_DAMAGE = 1; unitEnemyData[12].MONEY = 10; unitEnemyData[12].VELOSITY = 3.5f; unitEnemyData[12].isAir = true;
        unitEnemyData[12].width = 110f;
		unitEnemyData[12].height = 150f;
        unitEnemyData[12].UnitName = "Air3";
		unitEnemyData[12].imageName = "air103";

		
		unitEnemyData[13].HEALTH = 2160; unitEnemyData[13].HEALTH_DAMAGE = 1; unitEnemyData[13].MONEY = 14; unitEnemyData[13].VELOSITY = 2.1f; unitEnemyData[13].isAir = true;
        unitEnemyData[13].width = 130f;
		unitEnemyData[13].height = 143f;
        unitEnemyData[13].UnitName = "Air4";
		unitEnemyData[13].imageName = "air104";
		
		unitEnemyData[14].HEALTH = 4320; unitEnemyData[14].HEALTH_DAMAGE = 1; unitEnemyData[14].MONEY = 20; unitEnemyData[14].VELOSITY = 1.8f; unitEnemyData[14].isAir = true;
        unitEnemyData[14].width = 320f;
        unitEnemyData[14].height = 148f;
        unitEnemyData[14].UnitName = "Air5";
		unitEnemyData[14].imageName = "air105";


		
        // Rows 15 to 17 move at 1.2, below MIN_SPEED. Their speed ratio is under 1, so the
        // automatic count split in InitPathPoints raises their share and shortens their interval.
        unitEnemyData[15].HEALTH = 27669; unitEnemyData[15].HEALTH_DAMAGE = 1; unitEnemyData[15].MONEY = 30; unitEnemyData[15].VELOSITY = 1.2f; unitEnemyData[15].isAir = false;
        unitEnemyData[15].width = 60f;
		unitEnemyData[15].height = 109f;
		unitEnemyData[15].UnitName = "Bron Boss";
		unitEnemyData[15].imageName = "Bron_boss01";

		
        unitEnemyData[16].HEALTH = 52249; unitEnemyData[16].HEALTH_DAMAGE = 1; unitEnemyData[16].MONEY = 50; unitEnemyData[16].VELOSITY = 1.2f; unitEnemyData[16].isAir = false;
        unitEnemyData[16].width = 70f;
        unitEnemyData[16].height = 141f;
        unitEnemyData[16].UnitName = "Tank Boss";
		unitEnemyData[16].imageName = "tank_boss01";
        unitEnemyData[16].isAnimated = true;

		
        unitEnemyData[17].HEALTH = 257500; unitEnemyData[17].HEALTH_DAMAGE = 1; unitEnemyData[17].MONEY = 100; unitEnemyData[17].VELOSITY = 1.2f; unitEnemyData[17].isAir = false;
        unitEnemyData[17].width = 141f;
		unitEnemyData[17].height = 129f;
		unitEnemyData[17].UnitName = "Mech Boss";
		unitEnemyData[17].imageName = "meccha_boss0000";
        unitEnemyData[17].isAnimated = true;

		
		// Rows 18 to 23 repeat the Jeep to Tank Heavy line with higher health, 600 doubling to
		// 19200.
		unitEnemyData[18].HEALTH = 600; unitEnemyData[18].HEALTH_DAMAGE = 1; unitEnemyData[18].MONEY = 2; unitEnemyData[18].VELOSITY = 2.8f; unitEnemyData[18].isAir = false;
        unitEnemyData[18].width = 36f;
        unitEnemyData[18].height = 63f;
        unitEnemyData[18].UnitName = "Jeep 2";
		unitEnemyData[18].imageName = "jeep2_01";

		
        unitEnemyData[19].HEALTH = 1200; unitEnemyData[19].HEALTH_DAMAGE = 1; unitEnemyData[19].MONEY = 2; unitEnemyData[19].VELOSITY = MIN_SPEED; unitEnemyData[19].isAir = false;
        unitEnemyData[19].width = 40f;
        unitEnemyData[19].height = 96f;
        unitEnemyData[19].UnitName = "Truck 2";
		unitEnemyData[19].imageName = "truck2_01";

		
        unitEnemyData[20].HEALTH = 2400; unitEnemyData[20].HEALTH_DAMAGE = 1; unitEnemyData[20].MONEY = 3; unitEnemyData[20].VELOSITY = MIN_SPEED; unitEnemyData[20].isAir = false;
        unitEnemyData[20].width = 43f;
        unitEnemyData[20].height = 97f;
        unitEnemyData[20].UnitName = "Bron 2";
		unitEnemyData[20].imageName = "Bron2_01";

		
        unitEnemyData[21].HEALTH = 4800; unitEnemyData[21].HEALTH_DAMAGE = 1; unitEnemyData[21].MONEY = 3; unitEnemyData[21].VELOSITY = MIN_SPEED; unitEnemyData[21].isAir = false;
        unitEnemyData[21].width = 40f;
        unitEnemyData[21].height = 102f;
        unitEnemyData[21].UnitName = "Tank Light 2";
		unitEnemyData[21].imageName = "tank2__light01";

		
        unitEnemyData[22].HEALTH = 9600; unitEnemyData[22].HEALTH_DAMAGE = 1; unitEnemyData[22].MONEY = 4; unitEnemyData[22].VELOSITY = MIN_SPEED; unitEnemyData[22].isAir = false;
        unitEnemyData[22].width = 42f;
        unitEnemyData[22].height = 104f;
        unitEnemyData[22].UnitName = "Tank Medium 2";
		unitEnemyData[22].imageName = "tank2__medium01";
        unitEnemyData[22].isAnimated = true;

		
        unitEnemyData[23].HEALTH = 19200; unitEnemyData[23].HEALTH_DAMAGE = 1; unitEnemyData[23].MONEY = 4; unitEnemyData[23].VELOSITY = MIN_SPEED; unitEnemyData[23].isAir = false;
        unitEnemyData[23].width = 44f;
        unitEnemyData[23].height = 88f;
        unitEnemyData[23].UnitName = "Tank Heavy 2";
		unitEnemyData[23].imageName = "tank2__heavy01";
        unitEnemyData[23].isAnimated = true;

		
			// Every type starts with a money multiplier of 1.
			MONEY_UNIT_COEFFICIENT = new float[MAX_COUNT_UNITS];
			for(int i=0; i<MAX_COUNT_UNITS; i++)
			{
				MONEY_UNIT_COEFFICIENT[i] = 1;
			}
    }

    /// <summary>
    /// Picks the numbered level component on this GameObject, checking level1 up to level20, and
    /// calls its InitLevelData with this object. If several are attached, the highest number wins,
    /// because each match overwrites loadLevelType. If none is attached, the switch matches nothing
    /// and no level data is loaded.
    /// </summary>
    public void LoadLevel()
    {
		int loadLevelType = 0;
		
		level1 lev1 = this.GetComponent<level1>();
        if(lev1 != null)
		{
			loadLevelType = 1;
		}
		
		level2 lev2 = this.GetComponent<level2>();
        if(lev2 != null)
		{
			loadLevelType = 2;
		}
		
		level3 lev3 = this.GetComponent<level3>();
        if(lev3 != null)
		{
			loadLevelType = 3;
		}
		
		level4 lev4 = this.GetComponent<level4>();
        if(lev4 != null)
		{
			loadLevelType = 4;
		}
		
		level5 lev5 = this.GetComponent<level5>();
        if(lev5 != null)
		{
			loadLevelType = 5;
		}
		
		level6 lev6 = this.GetComponent<level6>();
        if(lev6 != null)
		{
			loadLevelType = 6;
		}
		
		level7 lev7 = this.GetComponent<level7>();
        if(lev7 != null)
		{
			loadLevelType = 7;
		}
		
		level8 lev8 = this.GetComponent<level8>();
        if(lev8 != null)
		{
			loadLevelType = 8;
		}
		
		level9 lev9 = this.GetComponent<level9>();
        if(lev9 != null)
		{
			loadLevelType = 9;
		}
		
		level10 lev10 = this.GetComponent<level10>();
        if(lev10 != null)
		{
			loadLevelType = 10;
		}
		
		level11 lev11 = this.GetComponent<level11>();
        if(lev11 != null)
		{
			loadLevelType = 11;
		}
		
		level12 lev12 = this.GetComponent<level12>();
        if(lev12 != null)
		{
			loadLevelType = 12;
		}
		
		level13 lev13 = this.GetComponent<level13>();
        if(lev13 != null)
		{
			loadLevelType = 13;
		}
		
		level14 lev14 = this.GetComponent<level14>();
        if(lev14 != null)
		{
			loadLevelType = 14;
		}
		
		level15 lev15 = this.GetComponent<level15>();
        if(lev15 != null)
		{
			loadLevelType = 15;
		}
		
		level16 lev16 = this.GetComponent<level16>();
        if(lev16 != null)
		{
			loadLevelType = 16;
		}
		
		level17 lev17 = this.GetComponent<level17>();
        if(lev17 != null)
		{
			loadLevelType = 17;
		}
		
		level18 lev18 = this.GetComponent<level18>();
        if(lev18 != null)
		{
			loadLevelType = 18;
		}
		
		level19 lev19 = this.GetComponent<level19>();
        if(lev19 != null)
		{
			loadLevelType = 19;
		}
		
		level20 lev20 = this.GetComponent<level20>();
        if(lev20 != null)
		{
			loadLevelType = 20;
		}
		
		// Fetches the component again by type to call it; the earlier lookups only chose the case.
		switch(loadLevelType)
		{
			case 1:
			{
				level1 going1 = gameObject.GetComponent<level1>();
				going1.InitLevelData(this);
				break;
			}
			case 2:
			{
				level2 going2 = gameObject.GetComponent<level2>();
				going2.InitLevelData(this);
				break;
			}
			case 3:
			{
				level3 going3 = gameObject.GetComponent<level3>();
				going3.InitLevelData(this);
				break;
			}
			case 4:
			{
				level4 going4 = gameObject.GetComponent<level4>();
				going4.InitLevelData(this);
				break;
			}
			case 5:
			{
				level5 going5 = gameObject.GetComponent<level5>();
				going5.InitLevelData(this);
				break;
			}
			case 6:
			{
				level6 going6 = gameObject.GetComponent<level6>();
				going6.InitLevelData(this);
				break;
			}
			case 7:
			{
				level7 going7 = gameObject.GetComponent<level7>();
				going7.InitLevelData(this);
				break;
			}
			case 8:
			{
				level8 going8 = gameObject.GetComponent<level8>();
				going8.InitLevelData(this);
				break;
			}
			case 9:
			{
				level9 going9 = gameObject.GetComponent<level9>();
				going9.InitLevelData(this);
				break;
			}
			case 10:
			{
				level10 going10 = gameObject.GetComponent<level10>();
				going10.InitLevelData(this);
				break;
			}
			case 11:
			{
				level11 going11 = gameObject.GetComponent<level11>();
				going11.InitLevelData(this);
				break;
			}
			case 12:
			{
				level12 going12 = gameObject.GetComponent<level12>();
				going12.InitLevelData(this);
				break;
			}
			case 13:
			{
				level13 going13 = gameObject.GetComponent<level13>();
				going13.InitLevelData(this);
				break;
			}
			case 14:
			{
				level14 going14 = gameObject.GetComponent<level14>();
				going14.InitLevelData(this);
				break;
			}
			case 15:
			{
				level15 going15 = gameObject.GetComponent<level15>();
				going15.InitLevelData(this);
				break;
			}
			case 16:
			{
				level16 going16 = gameObject.GetComponent<level16>();
				going16.InitLevelData(this);
				break;
			}
			case 17:
			{
				level17 going17 = gameObject.GetComponent<level17>();
				going17.InitLevelData(this);
				break;
			}
			case 18:
			{
				level18 going18 = gameObject.GetComponent<level18>();
				going18.InitLevelData(this);
				break;
			}
			case 19:
			{
				level19 going19 = gameObject.GetComponent<level19>();
				going19.InitLevelData(this);
				break;
			}
			case 20:
			{
				level20 going20 = gameObject.GetComponent<level20>();
				going20.InitLevelData(this);
				break;
			}
		}
		
		// Needs dataManager from InitUnitEnemyData. This runs after the level component's
		// InitLevelData, so these six values replace any the component wrote there.
		if(dataManager.isAllOpenLevels)
		{
			IsTowers[0] = 4;
			IsTowers[1] = 4;
			IsTowers[2] = 4;
			IsTowers[3] = 4;
			IsTowers[4] = 4;
			IsTowers[5] = 4;
		}
	}
	
	/// <summary>
	/// Parses every word except the last into arrIntegers. The strings built in InitPathPoints end
	/// with a comma, so Split leaves an empty last word: "3,1,-1," gives four words and three
	/// integers. arrIntegers needs at least words.Length - 1 slots.
	/// </summary>
	private void IntegersFromString(string[] words, int[] arrIntegers)
	{
		int wloop = words.Length-1;
		for(int i=0; i<wloop; i++)
		{
			arrIntegers[i] = int.Parse(words[i]);
		}
    }
	
	/// <summary>
	/// Builds the four alternative paths of one road. Each int array is flat x, y pairs; each pair
	/// is doubled and y is flipped against 1536, so (100, 200) becomes (200, 1136). The points are
	/// then expanded into spline vertices in PathMap[road, path]. Each array needs at least three
	/// pairs, since the spline step reads three points at once.
	/// </summary>
	public void fillPath(int road, int[] intPointsPath1, int[] intPointsPath2, int[] intPointsPath3, int[] intPointsPath4)
	{
		int loopPath = MAX_ALTERNATIVE_PATH;
		
		for(int path = 0; path < loopPath; path++)
		{
			// Every case does the same work; only the source array differs.
			switch(path)
			{
				case 0:
				{
					Vector2[] pointsPath = new Vector2[intPointsPath1.Length / 2];
						
					int countPath = 0;
					for(int i = 0; i < intPointsPath1.Length; i+=2)
					{
						pointsPath[countPath]= new Vector2( intPointsPath1[i]*2, 1536-intPointsPath1[i+1]*2 );
						countPath++;
					}
						
					// One vertex per segment step between consecutive points, plus the final
					// point. Five control points give 4 * 25 + 1 = 101 vertices, exactly the count
					// genCatmullRomSplines writes.
					int numTwist = (pointsPath.Length-1) * segmentsCount+1;
					PathMap[road, path].PointsPath = new Vector2[numTwist];
					genCatmullRomSplines(pointsPath, pointsPath.Length, segmentsCount, PathMap[road, path].PointsPath);
					break;
				}
				case 1:
				{
					Vector2[] pointsPath = new Vector2[intPointsPath2.Length / 2];
						
					int countPath = 0;
					for(int i = 0; i < intPointsPath2.Length; i+=2)
					{
						pointsPath[countPath]= new Vector2( intPointsPath2[i]*2, 1536-intPointsPath2[i+1]*2 );
						countPath++;
					}
						
					int numTwist = (pointsPath.Length-1) * segmentsCount+1;
					PathMap[road, path].PointsPath = new Vector2[numTwist];
					genCatmullRomSplines(pointsPath, pointsPath.Length, segmentsCount, PathMap[road, path].PointsPath);
					break;
				}
				case 2:
				{
					Vector2[] pointsPath = new Vector2[intPointsPath3.Length / 2];
						
					int countPath = 0;
					for(int i = 0; i < intPointsPath3.Length; i+=2)
					{
						pointsPath[countPath]= new Vector2( intPointsPath3[i]*2, 1536-intPointsPath3[i+1]*2 );
						countPath++;
					}
						
					int numTwist = (pointsPath.Length-1) * segmentsCount+1;
					PathMap[road, path].PointsPath = new Vector2[numTwist];
					genCatmullRomSplines(pointsPath, pointsPath.Length, segmentsCount, PathMap[road, path].PointsPath);
					break;
				}
				case 3:
				{
					Vector2[] pointsPath = new Vector2[intPointsPath4.Length / 2];
						
					int countPath = 0;
					for(int i = 0; i < intPointsPath4.Length; i+=2)
					{
						pointsPath[countPath]= new Vector2( intPointsPath4[i]*2, 1536-intPointsPath4[i+1]*2 );
						countPath++;
					}
						
					int numTwist = (pointsPath.Length-1) * segmentsCount+1;
					PathMap[road, path].PointsPath = new Vector2[numTwist];
					genCatmullRomSplines(pointsPath, pointsPath.Length, segmentsCount, PathMap[road, path].PointsPath);
					break;
				}
			}

		}
	}
	
	/// <summary>
	/// Expands each wave's WAVES strings into UnitType, UnitCount and UnitInterval. For each group
	/// j it derives a strength budget TCOUNT and a base interval TINTERVAL, then splits the budget
	/// across the listed types by health, speed and optional multipliers. All groups go into the
	/// output arrays, separated by -1. It needs unitEnemyData from InitUnitEnemyData and changes
	/// the structs in arrayWavesIn in place.
	/// </summary>
	public void InitPathPoints(LevelData.THE_WAVES[] arrayWavesIn)
	{
		UNIT_SPEED = new float[MAX_COUNT_UNITS];
		UNIT_HEALTH = new float[MAX_COUNT_UNITS];
		COEFF = new float[MAX_COUNT_UNITS];
		
		for(int i = 0; i < MAX_COUNT_UNITS; i++)
		{
			UNIT_SPEED[i] = unitEnemyData[i].VELOSITY;
			// HEALTH is a float, so this division keeps fractions: 100 gives 1 and 257500 gives
			// 2575.
			COEFF[i] = unitEnemyData[i].HEALTH / BASE_HEALTH;
			UNIT_HEALTH[i] = unitEnemyData[i].HEALTH;
		}
		
			
		int loopMaxWave = arrayWavesIn.Length;
		for(int i = 0; i < loopMaxWave; i++)
		{
			
			arrayWavesIn[i].currentIndex = 0;
			arrayWavesIn[i].gameTimeCounter = 0;
			
			int loopMaxWavePath = arrayWavesIn[i].WAVES.Length;
			float current_TINTERVAL = arrayWavesIn[i].START_INTERVAL;
			float current_TCOUNT = arrayWavesIn[i].START_COUNT;
			
			TINTERVAL = new float[loopMaxWavePath];
			TCOUNT = new float[loopMaxWavePath];
			UnitType = new int[loopMaxWavePath, MAX_COUNT_UNITS];
			UnitCount = new float[loopMaxWavePath, MAX_COUNT_UNITS];
			UnitInterval = new float[loopMaxWavePath, MAX_COUNT_UNITS];
			UnitTypeCoeff = new float[loopMaxWavePath, MAX_COUNT_UNITS];
			
			// Group 0 takes the start values unchanged; later groups are grown from them below.
			TINTERVAL[0] = current_TINTERVAL;
			TCOUNT[0] = current_TCOUNT;
			
			
			
			// Zeroed types mark the end of each group, and a zero multiplier means none was given.
			for(int p = 0; p < loopMaxWavePath; p++)
			{
				for(int j = 0; j < MAX_COUNT_UNITS; j++)
				{
					UnitType[p,j] = 0;
					UnitTypeCoeff[p,j] = 0;
				}
			}
			
			for(int p = 0; p < loopMaxWavePath; p++)
			{
				for(int j = 0; j < MAX_COUNT_UNITS; j++)
				{
					UnitCount[p,j] = 0;
				}
			}
			
			for(int p = 0; p < loopMaxWavePath; p++)
			{
				for(int j = 0; j < MAX_COUNT_UNITS; j++)
				{
					UnitInterval[p,j] = 1;
				}
			}
			
			// Parses group j. Removing ')' before splitting leaves each multiplier after its '(':
			// "17(1.1),3" becomes "17(1.1,3", giving type 17 with multiplier 1.1 and type 3 with
			// none. A type 0 in a string would end the group early, since later loops stop at 0.
			for(int j = 0; j < loopMaxWavePath; j++)
			{
				int countUnit = 0;
				string str = arrayWavesIn[i].WAVES[j];
				
				str = str.Replace(")", string.Empty);
				string[] words = str.Split(","[0]);
				foreach(string w in words)
				{
					int iPr = w.IndexOf("(");
					if(iPr > 0)
					{
						//((17(1.1),0),0)
						string sType = w.Substring(0, iPr);
						UnitType[j, countUnit] = int.Parse(sType);
						string sTypeCoeff = w.Substring(iPr + 1);
						UnitTypeCoeff[j, countUnit] = float.Parse(sTypeCoeff, CultureInfo.InvariantCulture);
					}
					else
					{
						UnitType[j, countUnit] = int.Parse(w);
					}

					countUnit++;
				}
			}
			
			float DIFFICULTY_COUNT_COEFFICIENT = arrayWavesIn[i].DIFFICULTY_COUNT_COEFFICIENT;
			float DIFFICULTY_COUNT_COEFFICIENT_POW = arrayWavesIn[i].DIFFICULTY_COUNT_COEFFICIENT_POW;
			float DIFFICULTY_INTERVAL_COEFFICIENT_POW = arrayWavesIn[i].DIFFICULTY_INTERVAL_COEFFICIENT_POW;
			
			for(int j = 1; j < loopMaxWavePath; j++)
			{
				// The budget grows with the group index. With count coefficient 2, count POW 1,
				// START_COUNT 10 and j = 3: floor(2 * 3 + 6 + 0.5) + 10 = 22.
				TCOUNT[j] = Mathf.Floor( ( DIFFICULTY_COUNT_COEFFICIENT * Mathf.Pow(j, DIFFICULTY_COUNT_COEFFICIENT_POW) ) + 6 + 0.5f) + current_TCOUNT;
				// The interval shrinks as j grows. With START_INTERVAL 20, interval POW 1 and j =
				// 3: floor(20 / (3 / 2.1 + 1) + 1.5) = floor(9.74) = 9.
				TINTERVAL[j] = Mathf.Floor( current_TINTERVAL / ( Mathf.Pow(j / 2.1f + 1f, DIFFICULTY_INTERVAL_COEFFICIENT_POW) ) + 1 + 0.5f);
			
			}
			
			sUnitType = string.Empty;
			sUnitInterval = string.Empty;
			sUnitCount = string.Empty;
			for(int j = 0; j < loopMaxWavePath; j++)
			{
				// First pass: the raw count is the budget divided by each type's health multiple,
				// for example 22 / 4 = 5.5 Jeeps. The raw counts are summed for the share used
				// below.
				float sumCoefficients = 0;
				for(int t = 0; t < MAX_COUNT_UNITS; t++)
				{
					int unitType = UnitType[j, t];
					if(unitType == 0)
						break;
					
					UnitCount[j,t] = TCOUNT[j] / COEFF[unitType-1];
					
					sumCoefficients += UnitCount[j,t];
				}
				
				for(int t = 0; t < MAX_COUNT_UNITS; t++)
				{
					int unitType = UnitType[j, t];
					if(unitType == 0)
						break;
					
					// With a multiplier, the raw count is scaled and rounded up. Without one, it
					// is weighted by its share of the raw total and divided by its speed ratio.
					// Soldier 22 and Jeep 5.5 sum to 27.5, giving Soldier 22 * 0.8 / 1 = 17.6 ->
					// 18 and Jeep 5.5 * 0.2 / (3 / 1.7) = 0.62 -> 1.
					if(UnitTypeCoeff[j, t] != 0)
					{
						float p_tc = UnitTypeCoeff[j, t];
						UnitCount[j,t] *= p_tc;
						UnitCount[j,t] = Mathf.Ceil(UnitCount[j,t]);
					}
					else
					{
						UnitCount[j,t] *= ( UnitCount[j,t]/sumCoefficients ) / (UNIT_SPEED[unitType - 1]/MIN_SPEED);
						UnitCount[j,t] = Mathf.Floor( UnitCount[j,t] + 0.5f );
					}
						
						
					// Every listed type spawns at least once.
					if(UnitCount[j,t] == 0)
						UnitCount[j,t] = 1;
					
					sUnitCount = sUnitCount +  ((int)(UnitCount[j,t])).ToString() + ",";
				}
					
					
				// Intervals are the base interval times the health multiple, divided by the number
				// of types, times the speed ratio, then rounded. For TINTERVAL 9 with Soldier and
				// Jeep: Soldier 9 * 1 / 2 * 1 = 4.5 -> 5, and Jeep 9 * 4 / 2 * 1.76 = 31.8 -> 32.
				float sumCount = 0;
				for(int t = 0; t < MAX_COUNT_UNITS; t++)
				{
					int unitType = UnitType[j, t];
					if(unitType == 0)
						break;
						
					UnitInterval[j, t] = TINTERVAL[j] * COEFF[unitType - 1];
					
					sumCount++;
				}
				for(int t = 0; t < MAX_COUNT_UNITS; t++)
				{
					int unitType = UnitType[j, t];
					if(unitType == 0)
						break;
						
					UnitInterval[j, t] = (UnitInterval[j, t]/sumCount)  *  (UNIT_SPEED[unitType - 1]/MIN_SPEED);
					UnitInterval[j, t] = Mathf.Floor( UnitInterval[j, t]  + 0.5f);
					
					if(UnitInterval[j, t] == 0)
						UnitInterval[j, t] = 1;
					
					// When a group opens with a single unit, that entry gets interval 1; the
					// result is then capped at 45.
					if(t == 0 && UnitCount[j, t] == 1)
					{
						UnitInterval[j, t] = 1;
					}
					
					if(UnitInterval[j,t] > MAX_INTERVAL_UNITS_IN_WAVE)
						UnitInterval[j,t] = MAX_INTERVAL_UNITS_IN_WAVE;
					
					sUnitInterval = sUnitInterval +  ((int)(UnitInterval[j, t])).ToString() + ",";
						

				}
				
				
					// Types are written with the same stop-at-zero rule as counts and intervals,
					// so the three strings keep the same number of entries per group.
					for(int i1 = 0; i1 < MAX_COUNT_UNITS; i1++)
					{
						int UnitT = UnitType[j, i1];
						if(UnitT == 0)
						{
							break;
						}
						
						sUnitType = sUnitType +  UnitT.ToString() + ",";
						
					}
					
					// Each group ends with -1 in all three lists. The example group yields
					// UnitType 1,3,-1, UnitCount 18,1,-1 and UnitInterval 5,32,-1.
					sUnitType = sUnitType + "-1,";
					sUnitInterval = sUnitInterval + "-1,";
					sUnitCount = sUnitCount + "-1,";
			}
			
			// The trailing comma leaves an empty last word. That is why the arrays get Length - 1
			// slots and IntegersFromString skips that word.
			string[] words1 = sUnitType.Split(","[0]);
			string[] words2 = sUnitInterval.Split(","[0]);
			string[] words3 = sUnitCount.Split(","[0]);
			
			arrayWavesIn[i].UnitType = new int[words1.Length-1];
			arrayWavesIn[i].UnitInterval = new int[words2.Length-1];
			arrayWavesIn[i].UnitCount = new int[words3.Length-1];
			
			IntegersFromString(words1, arrayWavesIn[i].UnitType);
			IntegersFromString(words2, arrayWavesIn[i].UnitInterval);
			IntegersFromString(words3, arrayWavesIn[i].UnitCount);
			
		}
	}
	
	/// <summary>
	/// Samples a uniform Catmull-Rom spline through all points into vertices: segments vertices per
	/// span plus the last point, (num - 1) * segments + 1 in all. num must be at least 3. At u = 0
	/// the weights are 0, 1, 0, 0, so each span starts with its control point copied exactly, and
	/// only steps 1 to segments - 1 are computed.
	/// </summary>
	private void genCatmullRomSplines(Vector2[] points, int num, int segments, Vector2[] vertices)
	{
		int iCount = 0;
		float[][] coeff = new float[segments][];
		for(int i = 0; i < segments; i++)
		{
			coeff[i] = new float[4];
		}
		
		// Basis weights are computed once for u = 0, 1/segments, and so on, and reused for every
		// span.
		float u = 0;
		float du = 1.0f / segments;
		int j = 0;
		
		while (j < segments)
		{
			float u2, u3;
			u2 = u * u;
			u3 = u2 * u;
			coeff[j][0] = 0.5f * (-u3 + 2*u2 - u);
			coeff[j][1] = 0.5f * ( 3*u3 - 5*u2 + 2);
			coeff[j][2] = 0.5f * (-3*u3 + 4*u2 + u);
			coeff[j][3] = 0.5f * ( u3 - u2);
			j++;
			
			u += du;
		}
		
		// First span, points[0] to points[1]. No point precedes points[0], so the leading weight
		// is added to points[0]'s own, as if the first point were doubled.
		int lastP = 0;
		vertices[iCount].x = points[lastP].x;
		vertices[iCount].y = points[lastP].y;
		iCount++;
		for (int i = 1; i < segments; i++)
		{
			float x = (coeff[i][0] + coeff[i][1]) * points[lastP].x
					+ coeff[i][2] * points[lastP+1].x
					+ coeff[i][3] * points[lastP+2].x;
			float y = (coeff[i][0] + coeff[i][1]) * points[lastP].y
					+ coeff[i][2] * points[lastP+1].y
					+ coeff[i][3] * points[lastP+2].y;
			vertices[iCount].x = x;
			vertices[iCount].y = y;
			iCount++;
		}
		// Inner spans, points[i] to points[i+1] for i = 1 to num - 3, use the full four-point
		// window.
		for (int i = 1; i < num-2; i++)
		{
			vertices[iCount].x = points[i].x;
			vertices[iCount].y = points[i].y;
			iCount++;
			
			for (j = 1; j < segments; j++)
			{
				float x = coeff[j][0] * points[i-1].x
						+ coeff[j][1] * points[i].x
						+ coeff[j][2] * points[i+1].x
						+ coeff[j][3] * points[i+2].x;
				float y = coeff[j][0] * points[i-1].y
						+ coeff[j][1] * points[i].y
						+ coeff[j][2] * points[i+1].y
						+ coeff[j][3] * points[i+2].y;
				
				vertices[iCount].x = x;
				vertices[iCount].y = y;
				iCount++;
			}
		}
		
		// Last span, points[num-2] to points[num-1]. The missing point after the end folds its
		// weight onto points[num-1].
		lastP = num-2;
		vertices[iCount].x = points[lastP].x;
		vertices[iCount].y = points[lastP].y;
		iCount++;
		
		for (int i = 1; i < segments; i++)
		{
			float x = coeff[i][0] * points[lastP-1].x
					+ coeff[i][1] * points[lastP].x
					+ (coeff[i][2] + coeff[i][3]) * points[lastP+1].x;
			float y = coeff[i][0] * points[lastP-1].y
					+ coeff[i][1] * points[lastP].y
					+ (coeff[i][2] + coeff[i][3]) * points[lastP+1].y;
			vertices[iCount].x = x;
			vertices[iCount].y = y;
			iCount++;
		}
		
		// Ends the curve on the final control point, which no span writes.
		vertices[iCount].x = points[num-1].x;
		vertices[iCount].y = points[num-1].y;
		iCount++;
	}

}
