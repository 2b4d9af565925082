/*
 * Builds the fixed setup of one level and loads it into a LevelData instance whenever
 * InitLevelData is called. InitData first rebuilds the unit coefficient tables, the tower table,
 * the wave scripts for each entry path and the wave-to-path matrix. InitLevelData then copies the
 * money table slot by slot and hands the other arrays over by reference, so LevelData and this
 * component share them until the next call. Path geometry comes from flat x,y point arrays, four
 * alternatives per entry path, passed to LevelData.fillPath, and InitPathPoints runs last with the
 * wave scripts.
 */
using UnityEngine;

/// <summary>
///      3 пути,  ресурсы ( (1433712, level4_ach_done), (1003416), (1003436), (1003426) )
/// </summary>
public class level4 : MonoBehaviour
{
    /// <summary>
    /// Sets the size of both unit tables and how many money slots InitLevelData copies, so any cast
    /// Unit.UnitType value of 24 or more would throw IndexOutOfRangeException in InitData.
    /// </summary>
    const int MAX_COUNT_UNITS = 24;               // total units    
    const int MAX_COUNT_TOWERS = 6;                // total towers    
    /// <summary>
    /// Matches the four point arrays per entry path (Path1 to Path4) and the second dimension of
    /// the PathMap table built in InitLevelData.
    /// </summary>
    const int MAX_ALTERNATIVE_PATH = 4;                // how many paths
	                                                            
	public  const int    gameGlobalTimeMax = 66036;    // даные об общем времени игры на уровне надо заполнить каждый раз после расчетов 0 до 23 больше не надо !!!
	
	public const int	StartCash = 250;
	public const int	Health = 20;
	public const int	Achievement_ID = 1433712;
	public const int	Leaderboards_ID_EASY = 1003416;
	public const int	Leaderboards_ID_HARD = 1003436;
	public const int	Leaderboards_ID_MEDIUM = 1003426;
	public const string	MapName = "Level 4";
	

    /*************************************************************/
    /*******************  МЕНЯТЬ ДАННЫЕ ТУТ **********************/
    /***********************************************************/


    public const int CountPathLevel = 3;         //сколько путей на уровне

    /// <summary>
    /// Rows of THE_WAVES_PATH; the matrix is allocated as countWaves by CountPathLevel, 30 by 3,
    /// and every row is filled below.
    /// </summary>
    public const int countWaves = 30;
    const int mountNumberPrefab = 3;


    /// <summary>
    /// Must be assigned on the component; InitLevelData reads bytesGrid.bytes with no null check,
    /// so an empty slot throws NullReferenceException there.
    /// </summary>
    public TextAsset bytesGrid; //байтовое отображение уровня



    /// <summary>
    /// The fourth entry path has no initializer here, so fillPath for index 3 runs only when
    /// iPoints3Path1 has been given a non-empty value from outside this code.
    /// </summary>
    public int[] iPoints3Path1;
    public int[] iPoints3Path2;
    public int[] iPoints3Path3;
    public int[] iPoints3Path4;

    //////////////////////////////////////////////
    /// точки пути уровня, x y для врага, все одинарное так [ точка 1 x, точка 1 y, точка 2 x, ...  точка n x, точка n y ]
    public int [] iPoints0Path1 = {-71,-13 , 71,13 , 119,42 , 189,64 , 271,75 , 373,78 , 463,95 , 529,125 , 555,178 , 557,264 
    , 514,370 , 480,444 , 447,504 , 435,569 , 453,647 , 533,707 , 670,739 , 815,726 , 881,627 , 910,517 , 860,452 , 741,424 
    , 609,415 , 539,388 , 507,300 , 520,191 , 567,140 , 630,75 , 729,38 , 806,11 , 806,-50};
    /// <summary>
    /// Each point array is read in pairs, even index x and odd index y; the first alternative of
    /// path 0 starts at (-71,-13), then (71,13), and ends at (806,-50), 31 points in all.
    /// </summary>
    public int [] iPoints0Path2 = {-25 ,-15 , 25 ,15 , 98 ,72 , 179 ,107 , 263 ,127 , 363 ,122 , 445 ,155 , 487 ,244 , 456 ,358 
    , 424 ,460 , 394 ,543 , 394 ,630 , 438 ,687 , 525 ,722 , 633 ,736 , 751 ,734 , 874 ,724 , 923 ,667 , 950 ,574 , 950 ,463 
    , 882 ,413 , 787 ,394 , 695 ,402 , 607 ,406 , 528 ,395 , 476 ,314 , 466 ,214 , 498 ,159 , 570 ,87 , 650 ,46 , 743 ,12 
    , 743 ,-50};
    public int [] iPoints0Path3 = {-27 ,-44 , 27 ,44 , 125 ,83 , 221 ,109 , 297 ,134 , 395 ,159 , 472 ,203 , 510 ,306 , 507 ,424 
    , 487 ,501 , 444 ,589 , 452 ,668 , 528 ,706 , 603 ,732 , 725 ,743 , 850 ,724 , 897 ,641 , 910 ,517 , 882 ,435 , 824 ,401 
    , 716 ,398 , 609 ,419 , 531 ,417 , 496 ,385 , 476 ,314 , 479 ,228 , 550 ,143 , 626 ,108 , 720 ,85 , 793 ,66 , 848 ,39 
    , 895 ,15 , 895 ,-50};
    public int [] iPoints0Path4 = {-28 ,-25 , 28 ,25 , 109 ,74 , 215 ,128 , 331 ,129 , 418 ,122 , 467 ,152 , 511 ,237 , 511 ,372 
    , 487 ,479 , 452 ,542 , 422 ,603 , 433 ,683 , 488 ,716 , 623 ,739 , 754 ,730 , 859 ,711 , 925 ,617 , 930 ,469 , 887 ,413 
    , 783 ,392 , 667 ,397 , 588 ,427 , 512 ,416 , 475 ,333 , 514 ,228 , 578 ,149 , 649 ,108 , 739 ,67 , 792 ,40 , 846 ,14 
    , 846 ,-50}; 



    /// <summary>
    /// Entry path 1 starts at (543,-50) and its four alternatives all end at x = 1070, each with
    /// its own y.
    /// </summary>
    public int[] iPoints1Path1 = {543 ,-50 , 543 ,8 , 531 ,34 , 503 ,71 , 462 ,112 , 421 ,141 , 363 ,142 , 299 ,138 , 246 ,136 
    , 180 ,138 , 118 ,162 , 77 ,202 , 60 ,277 , 63 ,345 , 75 ,400 , 94 ,447 , 136 ,495 , 180 ,533 , 230 ,557 , 290 ,567 
    , 351 ,558 , 400 ,534 , 443 ,486 , 474 ,431 , 485 ,378 , 506 ,312 , 533 ,265 , 572 ,225 , 620 ,198 , 700 ,177 , 762 ,148 
    , 819 ,93 , 873 ,51 , 929 ,22 , 974 ,7 , 1070 ,7}; 
    public int [] iPoints1Path2 = {520 ,-50 , 520 ,8 , 503 ,37 , 472 ,81 , 434 ,113 , 397 ,122 , 333 ,120 , 276 ,118 , 211 ,119 
    , 148 ,132 , 93 ,153 , 57 ,186 , 41 ,226 , 40 ,290 , 50 ,361 , 70 ,429 , 108 ,483 , 146 ,526 , 201 ,559 , 257 ,571 
    , 323 ,575 , 381 ,560 , 436 ,518 , 476 ,470 , 495 ,406 , 508 ,349 , 535 ,294 , 558 ,250 , 601 ,222 , 664 ,194 , 738 ,176 
    , 804 ,132 , 872 ,72 , 914 ,46 , 961 ,28 , 1011 ,13 , 1070 ,13}; 
    public int [] iPoints1Path3 = {497 ,-50 , 497 ,9 , 486 ,34 , 467 ,66 , 444 ,90 , 410 ,106 , 338 ,109 , 275 ,104 , 213 ,106 
    , 168 ,114 , 124 ,131 , 77 ,161 , 44 ,199 , 28 ,259 , 28 ,324 , 32 ,377 , 51 ,437 , 76 ,482 , 103 ,517 , 146 ,547 
    , 194 ,573 , 239 ,584 , 291 ,590 , 362 ,582 , 419 ,551 , 461 ,504 , 497 ,455 , 512 ,405 , 529 ,339 , 558 ,286 , 586 ,245 
    , 630 ,220 , 695 ,203 , 748 ,193 , 790 ,171 , 841 ,114 , 899 ,69 , 949 ,46 , 983 ,38 , 1018 ,31 , 1070 ,31}; 
    public int [] iPoints1Path4 = {519 ,-50 , 519 ,8 , 488 ,64 , 435 ,129 , 383 ,141 , 305 ,130 , 221 ,124 , 174 ,120 , 107 ,143 
    , 64 ,178 , 46 ,228 , 41 ,291 , 50 ,368 , 64 ,422 , 86 ,472 , 124 ,512 , 176 ,544 , 234 ,557 , 316 ,571 , 406 ,568 
    , 454 ,536 , 483 ,489 , 503 ,433 , 508 ,372 , 519 ,316 , 532 ,259 , 565 ,227 , 622 ,200 , 661 ,183 , 730 ,170 , 788 ,147 
    , 851 ,104 , 904 ,63 , 938 ,42 , 992 ,17 , 1018 ,10 , 1070 ,10}; 


    /// <summary>
    /// Entry path 2 starts near y = 810 and, like path 1, its alternatives end at x = 1070.
    /// </summary>
    public int [] iPoints2Path1 = {294 ,810 , 294 ,763 , 331 ,731 , 378 ,703 , 430 ,679 , 499 ,656 , 578 ,648 , 646 ,652 
    , 712 ,672 , 779 ,702 , 849 ,718 , 916 ,709 , 951 ,658 , 973 ,568 , 957 ,491 , 920 ,431 , 858 ,397 , 796 ,400 , 743 ,423 
    , 702 ,458 , 653 ,495 , 596 ,519 , 543 ,507 , 494 ,448 , 484 ,372 , 509 ,304 , 541 ,252 , 598 ,212 , 658 ,189 , 719 ,170 
    , 774 ,135 , 826 ,84 , 879 ,47 , 928 ,15 , 979 ,8 , 1019 ,10 , 1070 ,10}; 
    public int [] iPoints2Path2 = {326 ,810 , 326 ,761 , 358 ,732 , 407 ,704 , 464 ,677 , 542 ,664 , 605 ,664 , 686 ,675 
    , 740 ,701 , 816 ,725 , 885 ,730 , 948 ,700 , 975 ,627 , 982 ,531 , 957 ,451 , 898 ,400 , 826 ,379 , 762 ,396 , 710 ,424 
    , 673 ,461 , 618 ,492 , 569 ,497 , 528 ,459 , 505 ,385 , 525 ,313 , 563 ,264 , 607 ,227 , 662 ,209 , 721 ,191 , 788 ,157 
    , 840 ,101 , 889 ,63 , 939 ,36 , 976 ,29 , 1017 ,28 , 1070 ,28}; 
    public int [] iPoints2Path3 = {280 ,810 , 280 ,761 , 308 ,739 , 354 ,712 , 404 ,686 , 464 ,659 , 533 ,646 , 610 ,641 
    , 679 ,655 , 743 ,686 , 807 ,706 , 874 ,712 , 933 ,684 , 966 ,612 , 969 ,542 , 949 ,469 , 900 ,419 , 839 ,396 , 772 ,410 
    , 728 ,439 , 681 ,476 , 626 ,509 , 573 ,519 , 519 ,484 , 491 ,420 , 497 ,333 , 525 ,278 , 570 ,236 , 636 ,212 , 686 ,198 
    , 759 ,180 , 814 ,121 , 858 ,71 , 907 ,38 , 959 ,19 , 995 ,8 , 1070 ,8}; 
    public int [] iPoints2Path4 = {307 ,810 , 307 ,762 , 380 ,722 , 440 ,700 , 507 ,675 , 582 ,670 , 654 ,682 , 711 ,704 
    , 771 ,726 , 827 ,743 , 894 ,745 , 954 ,716 , 987 ,663 , 1004 ,610 , 1001 ,561 , 995 ,497 , 982 ,450 , 938 ,412 , 882 ,380 
    , 802 ,367 , 751 ,382 , 690 ,431 , 651 ,463 , 600 ,485 , 552 ,476 , 528 ,429 , 525 ,363 , 554 ,299 , 594 ,253 , 637 ,228 
    , 693 ,216 , 730 ,205 , 776 ,183 , 818 ,148 , 857 ,106 , 914 ,60 , 956 ,42 , 999 ,36 , 1021 ,33 , 1070 ,33}; 
    
    /// <summary>
    /// Rebuilt by InitData on each InitLevelData call and then copied into LevelData's own array,
    /// unlike the other tables, which are passed as references.
    /// </summary>
    public float[] MONEY_UNIT_COEFFICIENT;    // коэффициент отбора денег при убийстве вражеского юнита, индекс = Unit.UnitType     

    
    /// <summary>
    /// The multipliers range from 0.65 for Jhorai and Gundella to 2 for SillThe, MarauderRider,
    /// SmallGolem and GoldGolem.
    /// </summary>
    public float[] DIFFICULTY_UNIT_HEALTH_COEFFICIENT;          // коэффициент увеличения здоровья юнита, индекс = Unit.UnitType 
    public int[] IsTowers;                     //возможные типы башен для установки, -1 - запрещено

    /// <summary>
    /// Indexed [wave, path] with 0 or 1 in each cell; row 0 is (0,1,0), so wave 0 uses path 1 only,
    /// and rows 15 and 18 use all three paths.
    /// </summary>
    public int[,] THE_WAVES_PATH;
    /// <summary>
    /// One THE_WAVES entry per entry path, indexed by the same path number as the point arrays and
    /// the THE_WAVES_PATH columns.
    /// </summary>
    public LevelData.THE_WAVES[] arrayWaves;

    /// <summary>
    /// Allocates fresh arrays on every call, so arrays given to LevelData by an earlier call are
    /// not changed by a later one.
    /// </summary>
    private void InitData()
    {

        // Every one of the 24 listed types gets a multiplier of 1, so kill rewards on this level
        // are left unscaled.
        MONEY_UNIT_COEFFICIENT = new float[MAX_COUNT_UNITS];
		MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.UT_FOOT_SOLDIER_FIRE    ] = 1;
		MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.UT_FOOT_SOLDIER_ICE     ] = 1;
		MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.UT_FOOT_SOLDIER_POISON  ] = 1;
		MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.UT_FOOT_SOLDIER_SHADOW  ] = 1;
		MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.UT_WARLOCK_FIRE         ] = 1;
		MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.UT_WARLOCK_ICE          ] = 1;
		MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.UT_WARLOCK_POISON       ] = 1;
		MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.UT_WARLOCK_SHADOW       ] = 1;
		MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.UT_DEMONOLOG_FIRE       ] = 1;
		MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.UT_DEMONOLOG_ICE        ] = 1;
		MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.UT_DEMONOLOG_POISON     ] = 1;
		MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.UT_DEMONOLOG_SHADOW     ] = 1;
		MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.UT_STROMSTEIN           ] = 1;
		MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.UT_OGER                 ] = 1;
        MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.Jhorai ] = 1;
        MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.Gundella ] = 1;
        MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.Nuada] = 1;
        MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.SillThe ] = 1;
        MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.MarauderRider ] = 1;
        MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.SmallGolem] = 1;
        MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.GoldGolem ] = 1; 
         MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.BigGolem ] = 1; 
        MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.Blackwing] = 1;
        MONEY_UNIT_COEFFICIENT[(int)Unit.UnitType.Sorcerer ] = 1;


        // A fresh array per call; InitLevelData passes this exact array to LevelData rather than a
        // copy.
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT = new float[MAX_COUNT_UNITS];
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.UT_FOOT_SOLDIER_FIRE ] = 1;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.UT_FOOT_SOLDIER_ICE ] = 1;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.UT_FOOT_SOLDIER_POISON ] = 1.4f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.UT_FOOT_SOLDIER_SHADOW ] = 1.4f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.UT_WARLOCK_FIRE ] = 1.6f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.UT_WARLOCK_ICE ] = 1.6f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.UT_WARLOCK_POISON ] = 1.4f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.UT_WARLOCK_SHADOW ] = 1.4f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.UT_DEMONOLOG_FIRE ] = 1.3f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.UT_DEMONOLOG_ICE ] = 1.15f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.UT_DEMONOLOG_POISON ] = 0.95f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.UT_DEMONOLOG_SHADOW ] = 0.95f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.UT_STROMSTEIN ] = 0.75f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.UT_OGER ] = 0.75f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.Jhorai ] = 0.65f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.Gundella ] = 0.65f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.Nuada ] = 1.6f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.SillThe ] = 2f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.MarauderRider ] = 2f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.SmallGolem ] = 2f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.GoldGolem ] = 2f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.BigGolem ] = 1.25f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.Blackwing] = 1.25f;
        DIFFICULTY_UNIT_HEALTH_COEFFICIENT[(int)Unit.UnitType.Sorcerer ] = 1.25f; 




        // Indexed by the cast UpgradeItems.Items value; Fire, Ice, Poison, Shadow and Blink get 4
        // while Sniper gets -1.
        IsTowers = new int [MAX_COUNT_TOWERS];
		IsTowers[(int)UpgradeItems.Items.Fire  ] = 4;
		IsTowers[(int)UpgradeItems.Items.Ice   ] = 4;
		IsTowers[(int)UpgradeItems.Items.Poison] = 4;
		IsTowers[(int)UpgradeItems.Items.Shadow] = 4;
		IsTowers[(int)UpgradeItems.Items.Blink ] = 4;
		IsTowers[(int)UpgradeItems.Items.Sniper] = -1;

								
        // The elements are assigned field by field without being constructed, which only works
        // because THE_WAVES is a value type; if it were a class, each element would be null and
        // the first assignment would throw NullReferenceException.
        arrayWaves = new LevelData.THE_WAVES[CountPathLevel];
    /******************************* путь 0 ********************************/
        {
        // The braces around each path's block only form a scope and do not change what is
        // assigned.
        arrayWaves[0].DIFFICULTY_COUNT_COEFFICIENT = 1.3f;
        arrayWaves[0].DIFFICULTY_COUNT_COEFFICIENT_POW = 2f;
        arrayWaves[0].DIFFICULTY_INTERVAL_COEFFICIENT_POW = 2f;
        arrayWaves[0].START_COUNT = 13;
        arrayWaves[0].START_INTERVAL = 25;
        // Path 0 lists 10 wave entries, which matches the 10 rows that hold a 1 in column 0 of
        // THE_WAVES_PATH.
        arrayWaves[0].WAVES = new string[]  {
        "11",
 "12",
 "11",
 "13",
 "11",
 "13",
 "14",
 "13,14",
 "14",
 "14" };
    }
    /******************************* путь 1 ********************************/
        {
        arrayWaves[1].DIFFICULTY_COUNT_COEFFICIENT = 1.5f;
        arrayWaves[1].DIFFICULTY_COUNT_COEFFICIENT_POW = 2.7f;
        arrayWaves[1].DIFFICULTY_INTERVAL_COEFFICIENT_POW = 2f;
        arrayWaves[1].START_COUNT = 20;
        arrayWaves[1].START_INTERVAL = 20;
        // Path 1 lists 18 entries, matching the 18 ones in column 1; in the weighted entries the
        // bracketed fractions add to 1.0, for example 0.7+0.1+0.1+0.1.
        arrayWaves[1].WAVES = new string[]  {
        "1",
 "1,2",
 "3",
 "1,2,3,4",
 "3",
 "19,4",
 "19, 20, 5",
 "21",
 "6",
 "22",
 "6,7",
 "7",
 "23(0.7), 6(0.1), 5(0.1), 4(0.1)",
 "8",
 "24",
 "8(0.4), 2(0.05), 24(0.4), 2(0.05), 8(0.1)",
 "9",
 "16(0.01)" };

    }
    /******************************* путь 2 ********************************/
        {
        arrayWaves[2].DIFFICULTY_COUNT_COEFFICIENT = 1.5f;
        arrayWaves[2].DIFFICULTY_COUNT_COEFFICIENT_POW = 2.7f;
        arrayWaves[2].DIFFICULTY_INTERVAL_COEFFICIENT_POW = 2f;
        arrayWaves[2].START_COUNT = 25;
        arrayWaves[2].START_INTERVAL = 20;
        // Path 2 lists 17 entries, matching the 17 ones in column 2; the weighted second entry
        // splits into ten 0.1 parts that add to 1.0.
        arrayWaves[2].WAVES = new string[]  {
        "1",
 "1(0.1), 2(0.1), 1(0.1), 2(0.1), 1(0.1), 2(0.1), 1(0.1), 2(0.1), 1(0.1), 2(0.1)",
 "2",
 "3",
 "19,1",
 "3,4",
 "19(0.5), 4(0.2), 2(0.05), 20(0.2), 2(0.05)",
 "4,5",
 "5, 2, 22",
 "6",
 "6",
 "7",
 "23(0.4), 2(0.05), 7(0.4), 2(0.05), 23(0.1)",
 "8(0.2), 2(0.01), 8(0.2), 2(0.01), 24(0.2), 2(0.01), 24(0.2), 2(0.01), 24(0.15), 2(0.01)",
 "9",
 "9",
 "17(0.01)" };

    }

       //порядок путей как в уровне, для самой сложной сложности нужно 30 ***************
	   /** countWaves длинна 30, mountNumberPrefab***/


        THE_WAVES_PATH = new int[countWaves, CountPathLevel];
        // Column 0 holds ones at waves 7, 9, 11, 13, 15, 17, 18, 19, 23 and 25, ten in all,
        // matching path 0's ten WAVES entries; adding a wave on one side without the other breaks
        // this match.
        THE_WAVES_PATH[0, 0] = 0;
        THE_WAVES_PATH[1, 0] = 0;
        THE_WAVES_PATH[2, 0] = 0;
        THE_WAVES_PATH[3, 0] = 0;
        THE_WAVES_PATH[4, 0] = 0;
        THE_WAVES_PATH[5, 0] = 0;
        THE_WAVES_PATH[6, 0] = 0;
        THE_WAVES_PATH[7, 0] = 1;
        THE_WAVES_PATH[8, 0] = 0;
        THE_WAVES_PATH[9, 0] = 1;
        THE_WAVES_PATH[10, 0] = 0;
        THE_WAVES_PATH[11, 0] = 1;
        THE_WAVES_PATH[12, 0] = 0;
        THE_WAVES_PATH[13, 0] = 1;
        THE_WAVES_PATH[14, 0] = 0;
        THE_WAVES_PATH[15, 0] = 1;
        THE_WAVES_PATH[16, 0] = 0;
        THE_WAVES_PATH[17, 0] = 1;
        THE_WAVES_PATH[18, 0] = 1;
        THE_WAVES_PATH[19, 0] = 1;
        THE_WAVES_PATH[20, 0] = 0;
        THE_WAVES_PATH[21, 0] = 0;
        THE_WAVES_PATH[22, 0] = 0;
        THE_WAVES_PATH[23, 0] = 1;
        THE_WAVES_PATH[24, 0] = 0;
        THE_WAVES_PATH[25, 0] = 1;
        THE_WAVES_PATH[26, 0] = 0;
        THE_WAVES_PATH[27, 0] = 0;
        THE_WAVES_PATH[28, 0] = 0;
        THE_WAVES_PATH[29, 0] = 0;
        // Column 1 holds 18 ones, matching path 1's WAVES length; waves 1, 5, 7, 9, 11, 13, 17,
        // 19, 21, 23, 25 and 27 are the rows left at 0.
        THE_WAVES_PATH[0, 1] = 1;
        THE_WAVES_PATH[1, 1] = 0;
        THE_WAVES_PATH[2, 1] = 1;
        THE_WAVES_PATH[3, 1] = 1;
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
        THE_WAVES_PATH[15, 1] = 1;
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
        // Column 2 holds 17 ones, matching path 2's WAVES length; every row of the matrix has at
        // least one 1 across the three columns.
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
        THE_WAVES_PATH[10, 2] = 1;
        THE_WAVES_PATH[11, 2] = 1;
        THE_WAVES_PATH[12, 2] = 0;
        THE_WAVES_PATH[13, 2] = 1;
        THE_WAVES_PATH[14, 2] = 0;
        THE_WAVES_PATH[15, 2] = 1;
        THE_WAVES_PATH[16, 2] = 0;
        THE_WAVES_PATH[17, 2] = 1;
        THE_WAVES_PATH[18, 2] = 1;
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




    }

    /// <summary>
    /// The caller's levelData.MONEY_UNIT_COEFFICIENT must already exist with at least 24 slots,
    /// because it is written into rather than replaced.
    /// </summary>
    public void InitLevelData(LevelData levelData)
    {


        // Runs before any copying, because every table read below is created in InitData and would
        // otherwise be null on the first call.
        InitData();

        // An element-wise copy, so later changes to LevelData's money table do not reach this
        // component's array.
        for (int i = 0; i < MAX_COUNT_UNITS; i++)
        {
            levelData.MONEY_UNIT_COEFFICIENT[i] = MONEY_UNIT_COEFFICIENT[i];
        }


		// The constants are copied as they are, with no scaling for difficulty at this point.
		levelData.gameGlobalTimeMax = gameGlobalTimeMax;
		
		levelData.StartCash = StartCash ;
		levelData.Health = Health ;
		
		levelData.Achievement_ID = Achievement_ID;
		levelData.Leaderboards_ID_EASY = Leaderboards_ID_EASY;
		levelData.Leaderboards_ID_HARD = Leaderboards_ID_HARD;
		levelData.Leaderboards_ID_MEDIUM = Leaderboards_ID_MEDIUM;
		
		levelData.MapName = MapName;
		
        // PathMap is created fresh on every call, sized CountPathLevel by MAX_ALTERNATIVE_PATH (3
        // by 4), before any fillPath call.
        levelData.CountPathLevel = CountPathLevel;

        //заполняем массивы путей
        levelData.PathMap = new LevelData.PATH_POINTS[CountPathLevel, MAX_ALTERNATIVE_PATH];



        // TextAsset.bytes returns the raw bytes of the asset, and LevelData keeps that byte array.
        levelData.bytesGrid = bytesGrid.bytes;



        // Each entry path is filled only when its first alternative is non-null and non-empty; the
        // other three alternatives are passed without any check.
        if (iPoints0Path1 != null && iPoints0Path1.Length != 0) levelData.fillPath(0, iPoints0Path1, iPoints0Path2, iPoints0Path3, iPoints0Path4);
        if (iPoints1Path1 != null && iPoints1Path1.Length != 0) levelData.fillPath(1, iPoints1Path1, iPoints1Path2, iPoints1Path3, iPoints1Path4);
        if (iPoints2Path1 != null && iPoints2Path1.Length != 0) levelData.fillPath(2, iPoints2Path1, iPoints2Path2, iPoints2Path3, iPoints2Path4);
        // The index passed here is 3, while PathMap has CountPathLevel rows, three in all,
        // numbered 0 to 2.
        if (iPoints3Path1 != null && iPoints3Path1.Length != 0) levelData.fillPath(3, iPoints3Path1, iPoints3Path2, iPoints3Path3, iPoints3Path4);



        // The arrays from here on are handed over by reference, so LevelData and this component
        // share the same instances until InitData runs again.
        levelData.DIFFICULTY_UNIT_HEALTH_COEFFICIENT = DIFFICULTY_UNIT_HEALTH_COEFFICIENT;

        levelData.IsTowers = IsTowers;          //возможные типы башен для установки, -1 - запрещено


        // The matrix is shared as is, so the path counts per column stay tied to the arrayWaves
        // lengths that are set just below.
        levelData.THE_WAVES_PATH = THE_WAVES_PATH;

        levelData.arrayWaves = arrayWaves;

		levelData.countWaves = countWaves;
		
        levelData.mountNumberPrefab = mountNumberPrefab;

        // Called last, after the paths have been filled and arrayWaves has been assigned, and it
        // receives the same arrayWaves instance.
        levelData.InitPathPoints(arrayWaves);



    }

}
