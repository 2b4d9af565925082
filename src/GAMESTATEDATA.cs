using UnityEngine;
using System.Timers;
using System;

/// <summary>
/// Snapshot of one game session. This class and its nested structs are [Serializable], so the
/// serializer works from field names and types. Renaming or retyping a field affects states that
/// are already stored.
/// </summary>
[Serializable]
public class GAMESTATEDATA	{
	// сама башня
	[Serializable]
	public struct TOWER_DATA {
		/// <summary>
		/// One entry per tower. Vectors are stored as separate float fields. centerFloat is in
		/// logical units and position is in world units, which differ by the factor scalePoints in
		/// Weapon.
		/// </summary>
		public int UpgradeStage;		// уровень оружия
		public float centerFloat_x;		// центральные координаты башни Х координат
		public float centerFloat_y;		// центральные координаты башни Y координат
		public float position_x;			// позиция
		public float position_y;			// позиция
		public float position_z;			// позиция
		/// <summary>
		/// Holds the same codes Weapon compares against tower.UnitType, such as 102 for the rocket
		/// launcher and 106 for the howitzer.
		/// </summary>
		public int UnitType;			// тип башни
		public int counterUpdateProgress; // счетчик обновлений 
		public int isUpgrade;			// проведено ли улучшение
		public int maxUpdateProgress;
		public bool isBusy;				// занятость строительства
		public bool isRotate;			// вращение
		public int countTimer;
		public float direction;			// направение ствола
		public float angleTower;		// угол поворота ствола
		public float spriteAngleTower;	
		public int FireCounter;			// количество выстрелов
		public int currentPipe;
		public string labelUpgradeStatusText;
		public int typeSearchTarget;	// тип поиска цели
		/// <summary>
		/// Each Max field is the limit for the counter that follows it.
		/// </summary>
		public int MaxCounterAbilityProgress;	// максимум 
		public int counterAbilityProgress;	// счетчик возможности отобразить нажатие разаблокированной способности
		public int MaxCounterAbility;		// максимум
		public int counterAbility;		// счетчик продолжительности разаблокированной способности
		public bool isEnableAbility;	// флаг возможности разблокировать способности
		// для ледяной башни
		public int FireInterval_SAVE;
		public int TimeIceFlame_SAVE;
		public float PowerCurrent__SAVE;
	}

	// сохраняемые данные юнитов
	[Serializable]
	public struct UNIT_DATA		{ // данные юнита противника
		public float centerFloat_x;	// позиция центральная
		public float centerFloat_y;	// позиция центральная
		public float position_x;		// координаты
		public float position_y;		// координаты
		public float position_z;		// координаты
		public int UnitType;	// тип юнита
		public bool isAnimated;	//  анимация
		public string imageName;
		public int flameTimeCounter;	// счетчик пламени
		public int flameTime;	// длительность пламени
		public float flameTimeDamage;	// наносимый урон
		public int delayCounter;	// счетчик задержки
		public float delayFactorCurrent;	// предельный фактор 
		public float Velosity;		// скорость
		public int counterAir;		// счетчик полета
		public float TargetCoordinateFloat_x;	// целевые координаты
		public float TargetCoordinateFloat_y;	// целевые координаты
		public float MaxVelosity;		// максимальная скорость
		public int selectedPath;		// выбранных конкретный путь
		public int selectedPathRandom;	// выбранных опорный путь
		public bool isAir;			// воздушный юнит
		/// <summary>
		/// Type of the tower that last hit this unit. Weapon sets it just before each damage
		/// message.
		/// </summary>
		public int typeSourceUnit;	// в какой башни взят
		public float direction;		// направление
		public float HealthCurrent;		// текущей уровень здоровья
		public float HealthFull;		// максимальный уровень здоровья
	}

	// сохраняемые данные оружия
	[Serializable]
	public struct WEAPON_DATA		{ // данные оружия
		/// <summary>
		/// These fields repeat the leading fields of UNIT_DATA, in the same order.
		/// </summary>
		public float centerFloat_x;	// позиция центральная
		public float centerFloat_y;	// позиция центральная
		public float position_x;		// координаты
		public float position_y;		// координаты
		public float position_z;		// координаты
		public int UnitType;	// тип юнита
		public bool isAnimated;	//  анимация
		public string imageName;
		public int flameTimeCounter;	// счетчик пламени
		public int delayCounter;	// счетчик задержки
		public float delayFactorCurrent;	// предельный фактор 
		public float Velosity;		// скорость
		public int counterAir;		// счетчик полета
		public float TargetCoordinateFloat_x;	// целевые координаты
		public float TargetCoordinateFloat_y;	// целевые координаты
		public float MaxVelosity;		// максимальная скорость
		public int selectedPath;		// выбранных конкретный путь
		public int selectedPathRandom;	// выбранных опорный путь
		public bool isAir;			// воздушный юнит
		public int typeSourceUnit;	// в какой башни взят
		public float direction;		// направление
	}

	public TOWER_DATA[] TowerData; // данные башен
	public UNIT_DATA[] UnitData;
	public float gameSpeedFloat;
	public int Health;
	public int Money;
	public int Score;
	public int gameGlobalTime;		// главный счетчик
	public int gameCounter;			// локальный счетчик 
	public int[] currentIndex; 
	public int currentLevel;
	public int currentWave;
	public float levelDifficultyValue;
	public bool isFirstWave;
	public bool isStartNextWave;
	public bool gameLoopBusy;
	public int statusButtonWave;
	public string sCurrentWave;
	public string sInfo;
}
