using UnityEngine;

// класс отвечающий за полет оружия и его попадания в цель
public class Weapon : MonoBehaviour {

	/// <summary>
	/// Positions are kept in logical units in centerFloat and TargetCoordinateFloat and are divided
	/// by scalePoints only when written to the transform.
	/// </summary>
	const float EPSILON = 0.0001f;
	const float M_PI = 3.14159265f;
	const float M_PI_2 = 1.57079632f;
	const int TOWER_TYPE_BASE =  100;
	const int TOWER_MACHINE_GUN = 101;
	const int TOWER_ROCKET_LAUNCHER = 102;
	const int TOWER_NITROGEN = 103;
	const int TOWER_LIGHTNING = 104;
	const int TOWER_FLAMETHROWER = 105;
	const int TOWER_HOWITZER = 106;
	const float Z_LAYER_MAP = 0.0f;
	const float Z_LAYER_BLOOD = 0.0f;
	const float Z_LAYER_UNIT = -1.0f;
	const float Z_LAYER_SPARKS = -2.0f;
	const float Z_LAYER_TOWER_MOUNT = -2.0f;
	const float Z_LAYER_TOWER_FLAMETHROWER = -3.0f;
	const float Z_LAYER_TOWER = -4.0f;
	const float Z_LAYER_MAP_TREES = -5.0f;
	const float Z_LAYER_UNIT_AIR_SHADOW = -6.0f;
	const float Z_LAYER_UNIT_AIR = -7.0f;
	const float Z_LAYER_WEAPON = -7.0f;
	const float Z_LAYER_EXPLOSION = -8.0f;
	const int PARTICLE_FLAME = 0;
	const int PARTICLE_SMOKE = 1;

	public gameEngine gEngine;
	bool 	isHoming;
	public  Vector2 centerFloat;
	public Vector2 TargetCoordinateFloat;  // Float координаты 
	float 	direction;
	public float  Velosity;  // скорость полета
	int UnitType;
	
	private float FireRadius;
	int TargetIndex;		// индекс цели для полета
	public float  Power;     // величина поражаемоего урона
	float PowerRadius;	// радиус поражения

	public tk2dSprite sprite; // спрайт оружия
	public bool isRemove;     //  флаг разрушения(=true) 
	public bool isDestroy;   //  флаг попадания в цель(=true)

	int typeSourceUnit;
	private Transform myTransform;	
	private float scalePoints;	// коэффициент пересчета

	// soucre
	public Tower tower;			// источник оружия "родительская башня"
	public UnitEnemy unitEnemyTarget;	// характеристики цели
	private ParticleEmitter[] particleEffect; // эффекты запуска оружия
	Vector3 flameThrowerPosition;	// произолный множитель позиции пламени
	Vector3 smokeThrowerPosition;	// произолный множитель позиции дыма
	public AudioClip Rocket_launch_01;	// звук запуска ракет
	public AudioClip Rocket_launch_02;
	public AudioClip Rocket_launch_03;
	public AudioClip Rocket_launch_04;
	public AudioClip Rocket_launch_05;
	public AudioClip Howitzer1;		// звук выстрелов гаубицы
	public AudioClip Howitzer2;
	public AudioClip Howitzer3;
	public AudioClip Howitzer4;	
	// For Sound
	private AudioSource sndFX;
	
	public float alphaSprite = 1.0f; // параметризация прозрачности 
	public float durationSprite;	// длительность спрайта
	public float durationFadeSprite; // длительность перехода
	private float timeStampSprite;
	private float deltaSprite;
	float MaxEnergyParticle; // максимальная энергия и скорость частиц взрыва

	void Awake() {
		// по умолчанию трансформ
		myTransform = transform;
	}
	
	/// <summary>
	/// Start expects tower, centerFloat and TargetCoordinateFloat to be set by whoever spawns the
	/// projectile, and a gameEngine on the object's grandparent; if any is missing, this throws.
	/// </summary>
	void Start () {
		// получаем указатель EngineGame
		gEngine = myTransform.parent.transform.parent.GetComponent<gameEngine>();
		scalePoints = gEngine.scalePoints;		// размер метры -> экран
		
		typeSourceUnit = tower.UnitType;	// тип вышки - оружие = свойство вышки
		Velosity = tower.WeaponVelosity;	// скорость пули = свойство вышки
		isRemove = false;				// не убрана
		isDestroy = false;				// не достигла цели
		FireRadius = tower.FireRadiusWeapon; // радиус поражения = свойство вышки
		
		direction = 0.0f;
		Power = tower.PowerCurrent;		// поражающая сила
		PowerRadius = tower.PowerRadius;	// радиус поражения

		// загружаем спрайт 
		sprite = GetComponentInChildren<tk2dSprite>();	
		sprite.spriteId = sprite.GetSpriteIdByName(tower.weaponImageName); // загружаем спрайт вышки
		
		//позиция пули
		myTransform.position = new Vector3(centerFloat.x/scalePoints, centerFloat.y/scalePoints, Z_LAYER_WEAPON);  
		Vector2 v1 = TargetCoordinateFloat - centerFloat;
		direction = GetAngle(v1.x, v1.y);  // рассичтываем направление пули
		// The Z rotation adds 180 degrees to the GetAngle result, so flight along +y gives 0
		// degrees and flight along -x gives 90. Update repeats this formula, so both must change
		// together.
		myTransform.eulerAngles = new Vector3(0, 0, direction * Mathf.Rad2Deg + M_PI*Mathf.Rad2Deg);
		
		// в зависимости от типа башни - оружие 
		flameThrowerPosition = new Vector3(0,0,0);  // ставим начальные позиция эффекту 
		smokeThrowerPosition = new Vector3(0,0,0);  // ставим начальные позиция эффекту 	
		// The switch indexes emitters by PARTICLE_FLAME (0) and PARTICLE_SMOKE (1), so rocket and
		// howitzer prefabs need at least two child emitters in that order.
		particleEffect = GetComponentsInChildren<ParticleEmitter>();	// находим всех эффекты
		sndFX=GetComponent<AudioSource>();
		switch (typeSourceUnit) { // в зависимости от типа башни 
			case TOWER_ROCKET_LAUNCHER: // носитель = батарея ракет
				particleEffect[PARTICLE_SMOKE].emit = true;	// дым
				particleEffect[PARTICLE_FLAME].emit = true;	// огонь
				isHoming = true;	// ракета = оружие самонаведения
				// звук пуска
				if (gEngine.dataManager.isSound) {
					// Integer Random.Range excludes the upper bound, giving 0 to 4, one value per
					// launch clip.
					int random = Random.Range(0, 5);
					switch (random) {
					case 0:
						// play sound 1 time
						sndFX.clip=Rocket_launch_01;
						sndFX.Play();
						break;
					case 1:
						sndFX.clip=Rocket_launch_02;
						sndFX.Play();
						break;
					case 2:
						sndFX.clip=Rocket_launch_03;
						sndFX.Play();
						break;
					case 3:
						// play sound 1 time
						sndFX.clip=Rocket_launch_04;
						sndFX.Play();
						break;
					case 4:
						// play sound 1 time
						sndFX.clip=Rocket_launch_05;
						sndFX.Play();
						break;
					}
				}
				break;
				
			case TOWER_HOWITZER:	// носитель = гаубица
				// удаляем эффекты
				Destroy(particleEffect[PARTICLE_SMOKE].gameObject);
				Destroy(particleEffect[PARTICLE_FLAME].gameObject);
				isHoming = false;	// ядро = без самонаведения
				// звук выстрела
				if (gEngine.dataManager.isSound) {
					// Yields 0 to 3 for the four howitzer clips.
					int random = Random.Range(0, 4);
					switch (random) {
					case 0:
						// play sound 1 time
						sndFX.clip=Howitzer1;
						sndFX.Play();
						break;
					case 1:
						sndFX.clip=Howitzer2;
						sndFX.Play();
						break;
					case 2:
						// play sound 1 time
						sndFX.clip=Howitzer3;
						sndFX.Play();
						break;
					case 3:
						// play sound 1 time
						sndFX.clip=Howitzer4;
						sndFX.Play();
						break;
					}
				}
				break;
				
			default:
				isHoming = false;		// всеостальное = без самонаведения
				break;
		}
	}

	// находим объект цели из номера цели
	public UnitEnemy getUnitEnemyFromNumber(int uNumber) {
		// получаем множество всех юнитов
		GameObject[] UnitEnemyArray = GameObject.FindGameObjectsWithTag("UnitEnemy");
		// Linear scan over all tagged enemies. It returns the first one with a matching
		// unitNumber, or null if there is none. Every tagged object needs a UnitEnemy component.
		for (int i = 0; i < UnitEnemyArray.Length; i++)	{
			// пробигаем по всем юнитам отслекиваем номера юнитов
			UnitEnemy unitEnemy = UnitEnemyArray[i].GetComponent<UnitEnemy>();
			if (uNumber == unitEnemy.unitNumber)		// если номер совпадает с искомым, то выдаем указатель
				return (unitEnemy);		
		}
		return (null);
	}


	// обновляем позицию оружия в зависимости от цели
	private  void updateWeaponCoordinate()	{

		// Moves the projectile Velosity logical units per fixed step toward TargetCoordinateFloat.
		// A homing projectile follows the live target. Once the target is gone, it flies straight
		// on to the last known point.
		if (isRemove)		// если отработано
			return;
		if (!checkTarget()) {	// если цель не найдена, отключаем самонаведение
			isHoming = false;
		} else	if (isHoming) {
			TargetCoordinateFloat = unitEnemyTarget.centerFloat;
		} 		
		Vector2 v1 = TargetCoordinateFloat - centerFloat;
		// Example: from (0,0) toward (30,40) at Velosity 5, v1 becomes (0.6,0.8) and the new
		// centre is (3,4). When the projectile already sits on the target point, v1 is zero and it
		// does not move.
		v1.Normalize(); // нормализуем
		Vector2 v2 = centerFloat + (v1 * Velosity);   // умножаем нормер на логическое  расстояние и прибавляем к трекробу
		Vector2 v3 = v2 - centerFloat;
		direction =  gEngine.GetAngle(v3.x, v3.y);
		setDirectionPosition (centerFloat, v2);
		centerFloat = v2;  // делаем присвоение теперь в центре v2
	}
	
	// функция определения запас хода
	private float getR(Vector2 point1, Vector2 point2)	{
		float r;
		float deltaX = point1.x - point2.x;
		float deltaY = point1.y - point2.y;
		r = Mathf.Sqrt(deltaX*deltaX + deltaY*deltaY);
		return r;
	}

	// функция проверки попадания в цель
	bool checkR(Vector2 point1, Vector2 point2, float r)	{
		// Strictly inside: a distance exactly equal to r is not a hit.
		if (getR(point1, point2) < r)
			return true;
		return false;
	}

	// функция определения попадание в цель и пораженного урона
	void checkWeaponTarget() {

		// Runs after the move in each fixed step. Damage is dealt only while the target is still
		// alive. A projectile whose target died just disappears at the aimed point without harming
		// anyone.
		if (isRemove)		// если отработано
			return;
		if (checkTarget())	{ // если цель найдена
			bool collision = false;
			if (isHoming) {		// если самонаведение включено
				float width = unitEnemyTarget.width;
				float height = unitEnemyTarget.height;
				// The hit radius is a third of the target's diagonal: a 30 by 40 target is hit
				// within 50 / 3, about 16.7 units.
				float testRadius = Mathf.Sqrt((width * width) + (height * height)) / 3.0f;
				// определяем коллизию
				float testDistance = Vector2.Distance(unitEnemyTarget.centerFloat, centerFloat);
				if (testDistance <= testRadius)
					collision = true;
			} else {
				// A non-homing projectile counts as arrived within one step of the aimed point, so
				// it never passes it. EPSILON covers rounding when the distance equals the step.
				if (checkR (centerFloat, TargetCoordinateFloat, Velosity + EPSILON)) // смотрим шаг, если прошли, то также завершаем и убираем 
					collision = true;				
			}
			if (collision) {		// было попадание
				
				// наносим урон
				unitEnemyTarget.typeSourceUnit = typeSourceUnit;  // метка 
				unitEnemyTarget.SendMessage("SubHealthUnitEnemy", Power);
				// Splash reaches ground units within FireRadius, other than the primary target,
				// which already took full Power. Air units are never splashed.
				if (FireRadius != 0) {	// учитывая радиус поражения
					GameObject[] UnitEnemyArray = GameObject.FindGameObjectsWithTag("UnitEnemy");
					for (int i = 0; i < UnitEnemyArray.Length;i++) {
						// пробигаем по всем юнитам отслекиваем номера юнитов
						UnitEnemy unitEnemy = UnitEnemyArray[i].GetComponent<UnitEnemy>();
						if (unitEnemy.isAir)	// если юнит является воздушным
							continue;
						if (unitEnemyTarget.unitNumber == unitEnemy.unitNumber)
							continue;
						if (checkR (centerFloat, unitEnemy.centerFloat, FireRadius)) {
							float range = Vector2.Distance (centerFloat, unitEnemy.centerFloat);
							// Damage falls off linearly over PowerRadius: Power 100, PowerRadius
							// 50 and range 20 give 100 * 30 / 50 = 60.
							float totalPower = Power * (PowerRadius - range) / PowerRadius;
							unitEnemy.typeSourceUnit = typeSourceUnit;  // метка 
							unitEnemy.SendMessage("SubHealthUnitEnemy", totalPower);
						}
					}
				}

				// From here on, FixedUpdate no longer moves the projectile, and the next Update
				// runs removeWeapon.
				isRemove = true;
				unitEnemyTarget = null;
			}
		} else {			// если цель отсутствует
			isHoming = false;	// отключаем самонаведение	
			if (checkR (centerFloat, TargetCoordinateFloat, Velosity + EPSILON)) {
				isRemove = true;
				unitEnemyTarget = null;
			}
		}
	}
		
	/// <summary>
	/// Movement and hit tests run at the fixed step, so Velosity is a distance per physics step.
	/// Pause and the options screen freeze the projectile.
	/// </summary>
	void FixedUpdate () {
        if (gEngine.isPause) { return; }
        if (gEngine.isOptions) { return; } 
		
		if (!isRemove)  {	// если не отработана
			
			updateWeaponCoordinate ();	// обновляем координаты
			checkWeaponTarget ();		// проверяем на попадание
		}
	}

	void Update () {
		if (!isRemove) {	// в движении
            myTransform.eulerAngles = new Vector3(0, 0, direction * Mathf.Rad2Deg + M_PI * Mathf.Rad2Deg);
            myTransform.position = new Vector3(centerFloat.x / scalePoints, centerFloat.y / scalePoints, Z_LAYER_WEAPON);
            // Trails sit behind the projectile along its flight line, by the offsets set in
            // setDirectionPosition.
            if (particleEffect[PARTICLE_SMOKE] != null) {   // если есть сопровождение
                particleEffect[PARTICLE_SMOKE].transform.position = new Vector3(myTransform.position.x - smokeThrowerPosition.x, myTransform.position.y - smokeThrowerPosition.y, myTransform.position.z);
            }

            if (particleEffect[PARTICLE_FLAME] != null) {   // если есть сопровождение
                particleEffect[PARTICLE_FLAME].transform.position = new Vector3(myTransform.position.x - flameThrowerPosition.x, myTransform.position.y - flameThrowerPosition.y, myTransform.position.z);
            }
		} else {	// достигла цели
			if (!isDestroy) {		// если еще не обработали
				removeWeapon();			// убираем 
			} else {	// если обработали, то заканчиваем родительский эффект
				// durationSprite stays zero unless setBlackDestroy ran, so only a scorch mark
				// fades. After durationSprite seconds, alpha drops by 0.01 per rendered frame,
				// about 100 frames to full transparency.
				if (durationSprite != 0) {
					deltaSprite = Time.time - timeStampSprite;
					if (deltaSprite >= durationSprite) {
						if (deltaSprite >= (durationSprite+durationFadeSprite))
							timeStampSprite = 0.0f;
						alphaSprite -= 0.01f;
						sprite.color = new Color(1f, 1f, 1f, alphaSprite);
					}
				}
			}
		}
	}
	
	// создаем след от снаряда
	public void setBlackDestroy(int iScaleMin, int iScaleMax) {
		// Z_LAYER_BLOOD puts the mark on the map layer, beneath units and towers.
		myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, Z_LAYER_BLOOD);
		int random;
		// The integer range excludes 4, picking black1 to black3.
		random = Random.Range(1, 4);
		sprite.spriteId = sprite.GetSpriteIdByName("black"+random); // загружаем случайный спрайт
		// Scales the hold time with the engine FPS: FPS 30 gives 4 seconds, FPS 60 gives 8.
		durationSprite = 8*(gEngine.FPS/60.0f);					// длительность хранения
		durationFadeSprite = 2.0f;		// длительность плавного перехода
		random = Random.Range(iScaleMin, iScaleMax);	// случайный масштаб спрайта
		// With removeWeapon's arguments 180 and 230, the scale lands between 1.80 and 2.29.
		float scale = random/100.0f;
		sprite.transform.localScale = new Vector3(scale, scale, 1);
		myTransform.eulerAngles = new Vector3(0, 0, Random.Range(0, 360));	// случайное направление спрайта
		timeStampSprite = Time.time;
		// Extends the object's lifetime so it outlives the mark.
		if (MaxEnergyParticle < (durationSprite+durationFadeSprite))		// задаем количество итераций на унчтожение
			MaxEnergyParticle = durationSprite+durationFadeSprite;
	}
	
	// задаем позиции эффектов
	void setDirectionPosition (Vector2 centerPosition, Vector2 targetPosition)
    {
		if (particleEffect[PARTICLE_SMOKE] != null) {   // если есть сопровождение
			Vector2 newVector = targetPosition - centerPosition;
			newVector.Normalize ();
			// Flame trails 30 and smoke 50 logical units behind the projectile, converted to world
			// units.
			flameThrowerPosition = newVector * (30f / scalePoints);
			smokeThrowerPosition = newVector * (50f / scalePoints);
		}
	}	
	
	// функция убийства оружия
	void removeWeapon() {
		// isDestroy stops later frames from repeating the explosion, the sound and the Destroy
		// call.
		if (!isDestroy)	{
			isDestroy = true;

			Explosion.EXPLOSION_DATA e;
			e.position = this.centerFloat;
			e.typeOfUnit = typeSourceUnit;
			// Both type fields carry the firing tower's type.
			e.typeOfTower = typeSourceUnit;
			gEngine.explosion.SendMessage ("setExplosionDestroy", e, SendMessageOptions.DontRequireReceiver);

			// The object lives as long as the longest of the existing particles, the launch clip
			// and the scorch mark, plus 0.1 s.
			MaxEnergyParticle = setAutoDestructParticle (); // удаляем все эффекты с выставлением высчитанных по длительности каждого
			if (sndFX.clip != null) {
				if (MaxEnergyParticle < sndFX.clip.length) 
					MaxEnergyParticle = sndFX.clip.length;
			}
			// Requires a SoundExplosion on this object or a child. isWeapon is set even when sound
			// is off.
			SoundExplosion soundExplosion = gameObject.GetComponentInChildren<SoundExplosion>();	// звук взрыва
			soundExplosion.isWeapon = true;
			if (gEngine.dataManager.isSound)
				soundExplosion.SendMessage("playSoundExplosion", typeSourceUnit);
			// Must stay ahead of the Destroy call below, because setBlackDestroy can raise
			// MaxEnergyParticle.
			if (typeSourceUnit == TOWER_HOWITZER)
				setBlackDestroy(180, 230);
			// A rocket's body sprite vanishes at once, while the object stays alive for the trails
			// and sound.
			if (typeSourceUnit == TOWER_ROCKET_LAUNCHER)	// убираем отпечаток, если это ракета
				Destroy(sprite.gameObject);			
			Destroy(gameObject, MaxEnergyParticle + 0.1f);    // независимо от старости и смерти взрриактм он все рвно не живет долго
		}
	}
	
	// функция определения максимальной продолжительности эффекта
	private float setAutoDestructParticle (){
		// Zeroing the energies makes newly emitted particles die at once, while live particles
		// keep theirs. The returned prior maximum is how long those can still last. Returns 0 when
		// there are no emitters.
		float maxEnergy = 0;
		// получаем множество всех эфектов
		ParticleEmitter[] EPE = GetComponentsInChildren<ParticleEmitter>();
		if (EPE != null)  {
			for (int i = 0; i < EPE.Length; i++)  {
				if (maxEnergy < EPE[i].maxEnergy)  // определяем наибольшее
					maxEnergy = EPE[i].maxEnergy;
				EPE[i].minEnergy = 0f;  // ставим маниму
				EPE[i].maxEnergy = 0f;  // ставим максимум
			}
		}
		return maxEnergy;
	}	
	
	// функция проверки цели
	private bool checkTarget() {
		
		// Clearing the reference once the target is flagged removed makes every later check fail
		// at once, turning the projectile into a straight shot to the last point.
		if (unitEnemyTarget == null)       // проверка не удалена ли память 
			return false;
		if (unitEnemyTarget.isRemove) { 	// проверка не осталась ли цель в живых),  мы не должны останавливать пулю на полпути.
			unitEnemyTarget = null;    
			return false;
		}
		return true;
	}

	// функция абсолютного значения
	public float absf (float a)	{
		if (a < 0)
			return (-a);
		return a;
	}
	
	// функция определения угла поворота
	public float GetAngle(float ax, float ay)   {
		// Negating the vector, taking atan of the slope, adding pi for the left half-plane and
		// subtracting pi/2 gives -pi along +y and pi/2 along +x. Near-vertical vectors skip the
		// division by a tiny ax.
		ax = -ax;
		ay = -ay;
		float angle;
		if (absf(ax) > EPSILON)	{
			angle = ay / ax;
			angle = Mathf.Atan (angle);
			if (ax < 0)
				angle += M_PI;
		} else {
			if (ay > 0) 
				angle = M_PI_2;
			else 
				angle = -M_PI_2;
		}
		angle -= M_PI_2;
		return angle;
	}
}
