/*
 * Drives a level-select screen: a horizontal strip of 20 level icons that the player drags, which
 * then glides and snaps so one icon sits at the centre, plus difficulty, play, continue and
 * leaderboard buttons. Start binds the scene objects by name, gets or creates the shared
 * DataManager, draws each level's lock and award state and places the strip on the saved current
 * level. Update turns pointer input into strip movement and, once the pointer is released, keeps
 * dataManager.currentlevel equal to the centred icon. The button handlers read and write the same
 * DataManager fields (currentlevel, levelState, levelDifficultyValue) before loading another
 * scene.
 */
using UnityEngine;

public class LevelScene : MonoBehaviour 
{
	/// <summary>
	/// Exact values stored in dataManager.levelDifficultyValue; Start and ButtonClick_HighScore
	/// compare against them with ==, so a stored value that matches none of the three selects no
	/// button and no leaderboard.
	/// </summary>
	private	const float DifficultyEasy = 0.4f;
	private	const float DifficultyMedium = 0.7f;
	private	const float DifficultyHard = 0.9f;
	
	public float speedTouche;
	public float speedMouse;
	/// <summary>
	/// Amount taken off the glide speed each frame while it is still above Velosity.
	/// </summary>
	public float Acceleration = 0.0001f;
	/// <summary>
	/// Length of every per-level array here; level n uses index n-1, so currentlevel must stay in
	/// 1..20.
	/// </summary>
	private const int MAX_COUNT_LEVELS = 20;

	public GameObject DataManagerPrefab;
	private DataManager dataManager;

	private Transform myTransform;
	
	/// <summary>
	/// Leaderboard IDs indexed by currentlevel-1, one array per difficulty, each 20 long to match
	/// MAX_COUNT_LEVELS.
	/// </summary>
	private int[] LeaderBoard_EASY = {1003306,1003336,1003386,1003416,1003446,1003476,1003506,1003576,1003606,1003646,
										1162337,1162367,1162397,1162427,1162457,1162487,1162517,1162547,1162577,1162607};
	private int[] LeaderBoard_HARD = {1003326,1003376,1003406,1003436,1003466,1003496,1003566,1003596,1003636,1003666,
										1162357,1162387,1162417,1162447,1162477,1162507,1162537,1162567,1162597,1162627};
	private int[] LeaderBoard_MEDIUM = {1003316,1003356,1003396,1003426,1003456,1003486,1003546,1003586,1003616,1003656,
										1162347,1162377,1162407,1162437,1162467,1162497,1162527,1162557,1162587,1162617};

	public Vector3 newPos;
	/// <summary>
	/// Left limit of the strip's local x; icons sit 18 units apart, so level n is centred at x =
	/// -(n-1)*18, and a drag step is dropped when it would reach -352 or 9.
	/// </summary>
	private float minX_VALUE = 352.0f;
    /// <summary>
    /// Constant glide speed used after release, and also the half-width of the snap window around
    /// an icon.
    /// </summary>
    private float Velosity;
	
	public GameObject[] arrIconObject;
	
	/// <summary>
	/// Filled by GetNumberObjectCenterIcon with each icon's offset from the strip's parent; Update
	/// never reads it.
	/// </summary>
	public	Vector3[] truePosList;
	/// <summary>
	/// Index of the centred icon, or -1 while dragging.
	/// </summary>
	public int iObject = -1;
	/// <summary>
	/// Set on any press and cleared only once the strip snaps onto an icon; while true, the release
	/// branch of Update keeps gliding.
	/// </summary>
	private bool isMoved;

	private tk2dSprite buttonSpriteEasy;
	private tk2dSprite buttonSpriteMedium;
	private tk2dSprite buttonSpriteHard;
	
	public	AudioClip SOUND_BUTTON;
	/// <summary>
	/// Screen point where a single touch began; zero means the next move uses the frame delta.
	/// </summary>
	private Vector2 toucheBegin;
	private tk2dSprite bg;

	tk2dSprite[] levelsIconSprite;
	private tk2dButton[] ContinueButtonList;
	private GameObject[]    levelsAward;
	
		/// <summary>
		/// The main camera's AudioSources; Start treats index 1 as background music.
		/// </summary>
		private AudioSource[] audioSourceArray;
	
	private void Awake()
	{
		myTransform = transform;

		isMoved = false;

		// Caps the frame rate at 60 and keeps the screen from dimming while this scene is open.
		Application.targetFrameRate = 60;
		iPhoneSettings.screenCanDarken = false;

	}
		/// <summary>
		/// Latched true when a press begins on a level icon; the drag only moves while this is set,
		/// and it is cleared on release.
		/// </summary>
		bool isClickIcon = false;
		/// <summary>
		/// Strip position when the current press began; on release its difference from the current
		/// position chooses the glide direction.
		/// </summary>
		Vector3 startLevelList = new Vector3(0, 0, 0);
	void Start()
	{	
		myTransform = transform;
		
		speedTouche	= 0.055f;
		speedMouse = 0.8f;

		// Reuses a DataManager already tagged in the scene and instantiates the prefab only when
		// none exists, so one instance is shared.
		GameObject dataManagerObj = GameObject.FindGameObjectWithTag ("DataManager");
		if (dataManagerObj == null) {
			dataManagerObj = Instantiate (DataManagerPrefab, 
                                      new Vector3 (0, 0, 0),  
                                      Quaternion.identity) as GameObject;
		}
		if (dataManagerObj != null) {
			dataManager = dataManagerObj.GetComponent<DataManager> ();
		} else {
			Debug.Log("ERROR: Dont create DataManager Object!");
			Debug.Break();
		}


		// Index 1 is assumed to exist; with fewer than two AudioSources on the main camera this
		// throws.
		audioSourceArray = Camera.main.GetComponents<AudioSource>();
		if(!dataManager.isMusic){
			audioSourceArray[1].Stop();
		} else {
			audioSourceArray[1].Play();
		}
		
		dataManager.CheckSound();

        Velosity = 0.5f;

        GameObject temp;
		
		temp = GameObject.Find("Easy_Button");
		buttonSpriteEasy = temp.GetComponent<tk2dSprite>();

		temp = GameObject.Find("Medium_Button");
		buttonSpriteMedium = temp.GetComponent<tk2dSprite>();

		temp = GameObject.Find("Hard_Button");
		buttonSpriteHard = temp.GetComponent<tk2dSprite>();
		
		// The four arrays below are filled by numbered object names, so every per-level object
		// must exist in the scene or Find returns null and the following GetComponent call throws.
		levelsAward = new GameObject[MAX_COUNT_LEVELS];
        levelsAward[0] = GameObject.Find("SpriteAward01");
        levelsAward[1] = GameObject.Find("SpriteAward02");
        levelsAward[2] = GameObject.Find("SpriteAward03");
        levelsAward[3] = GameObject.Find("SpriteAward04");
        levelsAward[4] = GameObject.Find("SpriteAward05");
        levelsAward[5] = GameObject.Find("SpriteAward06");
        levelsAward[6] = GameObject.Find("SpriteAward07");
        levelsAward[7] = GameObject.Find("SpriteAward08");
        levelsAward[8] = GameObject.Find("SpriteAward09");
        levelsAward[9] = GameObject.Find("SpriteAward10");
        levelsAward[10] = GameObject.Find("SpriteAward11");
        levelsAward[11] = GameObject.Find("SpriteAward12");
        levelsAward[12] = GameObject.Find("SpriteAward13");
        levelsAward[13] = GameObject.Find("SpriteAward14");
        levelsAward[14] = GameObject.Find("SpriteAward15");
        levelsAward[15] = GameObject.Find("SpriteAward16");
        levelsAward[16] = GameObject.Find("SpriteAward17");
        levelsAward[17] = GameObject.Find("SpriteAward18");
        levelsAward[18] = GameObject.Find("SpriteAward19");
        levelsAward[19] = GameObject.Find("SpriteAward20");

		arrIconObject = new GameObject[MAX_COUNT_LEVELS];
        arrIconObject[0] = GameObject.Find("Level01_Button");
        arrIconObject[1] = GameObject.Find("Level02_Button");
        arrIconObject[2] = GameObject.Find("Level03_Button");
        arrIconObject[3] = GameObject.Find("Level04_Button");
        arrIconObject[4] = GameObject.Find("Level05_Button");
        arrIconObject[5] = GameObject.Find("Level06_Button");
        arrIconObject[6] = GameObject.Find("Level07_Button");
        arrIconObject[7] = GameObject.Find("Level08_Button");
        arrIconObject[8] = GameObject.Find("Level09_Button");
        arrIconObject[9] = GameObject.Find("Level10_Button");
        arrIconObject[10] = GameObject.Find("Level11_Button");
        arrIconObject[11] = GameObject.Find("Level12_Button");
        arrIconObject[12] = GameObject.Find("Level13_Button");
        arrIconObject[13] = GameObject.Find("Level14_Button");
        arrIconObject[14] = GameObject.Find("Level15_Button");
        arrIconObject[15] = GameObject.Find("Level16_Button");
        arrIconObject[16] = GameObject.Find("Level17_Button");
        arrIconObject[17] = GameObject.Find("Level18_Button");
        arrIconObject[18] = GameObject.Find("Level19_Button");
        arrIconObject[19] = GameObject.Find("Level20_Button");
		
		levelsIconSprite = new tk2dSprite[MAX_COUNT_LEVELS];
        levelsIconSprite[0] = GameObject.Find("SpriteIcon01").GetComponent<tk2dSprite>();
        levelsIconSprite[1] = GameObject.Find("SpriteIcon02").GetComponent<tk2dSprite>();
        levelsIconSprite[2] = GameObject.Find("SpriteIcon03").GetComponent<tk2dSprite>();
        levelsIconSprite[3] = GameObject.Find("SpriteIcon04").GetComponent<tk2dSprite>();
        levelsIconSprite[4] = GameObject.Find("SpriteIcon05").GetComponent<tk2dSprite>();
        levelsIconSprite[5] = GameObject.Find("SpriteIcon06").GetComponent<tk2dSprite>();
        levelsIconSprite[6] = GameObject.Find("SpriteIcon07").GetComponent<tk2dSprite>();
        levelsIconSprite[7] = GameObject.Find("SpriteIcon08").GetComponent<tk2dSprite>();
        levelsIconSprite[8] = GameObject.Find("SpriteIcon09").GetComponent<tk2dSprite>();
        levelsIconSprite[9] = GameObject.Find("SpriteIcon10").GetComponent<tk2dSprite>();
        levelsIconSprite[10] = GameObject.Find("SpriteIcon11").GetComponent<tk2dSprite>();
        levelsIconSprite[11] = GameObject.Find("SpriteIcon12").GetComponent<tk2dSprite>();
        levelsIconSprite[12] = GameObject.Find("SpriteIcon13").GetComponent<tk2dSprite>();
        levelsIconSprite[13] = GameObject.Find("SpriteIcon14").GetComponent<tk2dSprite>();
        levelsIconSprite[14] = GameObject.Find("SpriteIcon15").GetComponent<tk2dSprite>();
        levelsIconSprite[15] = GameObject.Find("SpriteIcon16").GetComponent<tk2dSprite>();
        levelsIconSprite[16] = GameObject.Find("SpriteIcon17").GetComponent<tk2dSprite>();
        levelsIconSprite[17] = GameObject.Find("SpriteIcon18").GetComponent<tk2dSprite>();
        levelsIconSprite[18] = GameObject.Find("SpriteIcon19").GetComponent<tk2dSprite>();
        levelsIconSprite[19] = GameObject.Find("SpriteIcon20").GetComponent<tk2dSprite>();

		
		ContinueButtonList = new tk2dButton[MAX_COUNT_LEVELS];
        ContinueButtonList[0] = GameObject.Find("Continue_Button01").GetComponent<tk2dButton>();
        ContinueButtonList[1] = GameObject.Find("Continue_Button02").GetComponent<tk2dButton>();
        ContinueButtonList[2] = GameObject.Find("Continue_Button03").GetComponent<tk2dButton>();
        ContinueButtonList[3] = GameObject.Find("Continue_Button04").GetComponent<tk2dButton>();
        ContinueButtonList[4] = GameObject.Find("Continue_Button05").GetComponent<tk2dButton>();
        ContinueButtonList[5] = GameObject.Find("Continue_Button06").GetComponent<tk2dButton>();
        ContinueButtonList[6] = GameObject.Find("Continue_Button07").GetComponent<tk2dButton>();
        ContinueButtonList[7] = GameObject.Find("Continue_Button08").GetComponent<tk2dButton>();
        ContinueButtonList[8] = GameObject.Find("Continue_Button09").GetComponent<tk2dButton>();
        ContinueButtonList[9] = GameObject.Find("Continue_Button10").GetComponent<tk2dButton>();
        ContinueButtonList[10] = GameObject.Find("Continue_Button11").GetComponent<tk2dButton>();
        ContinueButtonList[11] = GameObject.Find("Continue_Button12").GetComponent<tk2dButton>();
        ContinueButtonList[12] = GameObject.Find("Continue_Button13").GetComponent<tk2dButton>();
        ContinueButtonList[13] = GameObject.Find("Continue_Button14").GetComponent<tk2dButton>();
        ContinueButtonList[14] = GameObject.Find("Continue_Button15").GetComponent<tk2dButton>();
        ContinueButtonList[15] = GameObject.Find("Continue_Button16").GetComponent<tk2dButton>();
        ContinueButtonList[16] = GameObject.Find("Continue_Button17").GetComponent<tk2dButton>();
        ContinueButtonList[17] = GameObject.Find("Continue_Button18").GetComponent<tk2dButton>();
        ContinueButtonList[18] = GameObject.Find("Continue_Button19").GetComponent<tk2dButton>();
        ContinueButtonList[19] = GameObject.Find("Continue_Button20").GetComponent<tk2dButton>();

		// All Continue buttons start hidden; setPlayButton at the end of Start shows only the one
		// for the current level.
		for(int i=0; i<ContinueButtonList.Length; i++){
			ContinueButtonList[i].enabled = false;
			ContinueButtonList[i].gameObject.active = false;
		}
		
		// Level 1 is always unlocked, whatever the stored state.
		dataManager.levelState[0] = 1;
		
		// Locked levels get the lock icon and have their award moved to z = 1. Unlocked levels get
		// the border icon and show levelHealth as award text only when levelScore is non-zero; a
		// zero score also moves the award to z = 1.
		for (int i = 0; i < levelsIconSprite.Length; i++) {
			if (dataManager.levelState[i] == 0) {
				levelsIconSprite[i].spriteId = levelsIconSprite[i].GetSpriteIdByName("lock_icon");
				
				levelsAward[i].transform.localPosition = new Vector3(0,0,1);
			} else {
				levelsIconSprite[i].spriteId = levelsIconSprite[i].GetSpriteIdByName("map_border");
				
				if(dataManager.levelScore[i] != 0){
					tk2dTextMesh textExtr = levelsAward[i].GetComponentInChildren<tk2dTextMesh>();
					if(textExtr != null){
						textExtr.text = dataManager.levelHealth[i].ToString();
						textExtr.Commit();
					}
				}else{
					
					levelsAward[i].transform.localPosition = new Vector3(0,0,1);
				}
				
				
			}
		}

		truePosList = new Vector3[MAX_COUNT_LEVELS];
		bg = GameObject.Find("BG").GetComponent<tk2dSprite>();
		
		// Scales the background to the camera view. Example: orthographicSize 10 and aspect 1.5
		// give y = 15 and a scale of (10, 10, 10).
		float x = Camera.main.orthographicSize;
		float y= x * Camera.main.aspect;	
		
		bg.scale = new Vector3(y/1.5f ,x, Camera.main.orthographicSize);

		bg.gameObject.isStatic = true;
		
		// Replays the saved difficulty through its button handler, which also highlights that
		// button and refreshes the Continue button.
		if(dataManager.levelDifficultyValue==DifficultyEasy){
			ButtonClick_Easy();
		}
		if(dataManager.levelDifficultyValue==DifficultyHard){
			ButtonClick_Hard();
		}
		if(dataManager.levelDifficultyValue==DifficultyMedium){
			ButtonClick_Medium();
		}
		startLevelList = new Vector3(0,0,0);

		// Centres the strip on the saved level, e.g. currentlevel 3 gives x = -36.
		myTransform.localPosition = new Vector3(-((dataManager.currentlevel-1)*18), 0, myTransform.localPosition.z );
		setPlayButton(dataManager.checkSaveStateData());
		
	}
	
	/// <summary>
	/// Shows or hides the Continue button of the current level only, by index currentlevel-1;
	/// buttons for other levels are left as they are.
	/// </summary>
	private void setPlayButton(bool isContinute){
		if(!isContinute){
			ContinueButtonList[dataManager.currentlevel-1].enabled = false;
			ContinueButtonList[dataManager.currentlevel-1].gameObject.active = false;
		} else {
			ContinueButtonList[dataManager.currentlevel-1].gameObject.active = true;
			ContinueButtonList[dataManager.currentlevel-1].enabled = true;
		}
		
	}

	private void Update()
	{
		// With four touches down and at least one just begun, the current level is unlocked and
		// its icon switched from the lock to the border.
		if(Input.touchCount == 4){
			bool isChollenge = false;
			
			if(Input.GetTouch(0).phase == TouchPhase.Began )
				isChollenge = true;
			if(Input.GetTouch(1).phase == TouchPhase.Began )
				isChollenge = true;
			if(Input.GetTouch(2).phase == TouchPhase.Began )
				isChollenge = true;
			if(Input.GetTouch(3).phase == TouchPhase.Began )
				isChollenge = true;
			
			if(isChollenge){
				if(dataManager.levelState[(dataManager.currentlevel-1)] == 0 ){
					dataManager.levelState[(dataManager.currentlevel-1)] = 1;
				
					levelsIconSprite[(dataManager.currentlevel-1)].spriteId = levelsIconSprite[(dataManager.currentlevel-1)].GetSpriteIdByName("map_border");
				}
			}
		}
		
		// While the mouse button is held, or a touch is down, the strip follows the pointer;
		// otherwise the else branch runs the glide and snap.
		if(Input.GetMouseButton(0)) {
			
			newPos = new Vector3(0,0,0);
			isMoved = true;
			iObject = -1;

			// The hit test runs once per press: the first frame casts a ray against each icon's
			// BoxCollider and records the strip's position as the drag start. If no icon is hit,
			// the test repeats on later frames while the press lasts.
			if(!isClickIcon){
				for(int i=0; i<arrIconObject.Length; i++){
					Ray rayToClick = Camera.main.ScreenPointToRay(Input.mousePosition);
					BoxCollider col = arrIconObject[i].GetComponent<BoxCollider>();
					RaycastHit hit;
					isClickIcon = col.Raycast(rayToClick, out hit, 1e8f);
	       		  	if(isClickIcon)break;
				}
				startLevelList = myTransform.localPosition;
			}

			// A press that did not start on an icon does not move the strip, though isMoved is
			// already set, so a glide still follows on release.
			if(!isClickIcon) return;
			
		
			// A single touch moves the strip; no touch means mouse input; two or more touches
			// leave it still.
			if(Input.touchCount==1){
				if(Input.touchCount > 0){
					if(Input.GetTouch(0).phase == TouchPhase.Began){
						toucheBegin = Input.GetTouch(0).position;
					}
				}
				if(Input.touchCount > 0){
					if(Input.GetTouch(0).phase == TouchPhase.Moved){
						Vector2 move = Input.GetTouch(0).deltaPosition;
						// The first move after a touch begins uses the whole distance from the
						// start point, e.g. 100 px × 0.055 = 5.5 units. The start point is then
						// zeroed, so later moves use the per-frame delta.
						if(toucheBegin.x != 0 && toucheBegin.y != 0){
							move = Input.GetTouch(0).position - toucheBegin;
						}
						
						newPos = new Vector3(move.x, move.y, 0)*speedTouche;
						toucheBegin = new Vector2(0,0);
					}
				}
			} else if(Input.touchCount==0){
				// Mouse axes are scaled by speedMouse, e.g. an axis value of 2 moves 1.6 units.
				Vector3 move = new Vector3(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0);
				newPos = (move) * speedMouse;
			}else{
				return;
			}
		
		
			// A step that would carry the strip to the left limit or to x = 9 is dropped, so
			// dragging stops at the ends.
			if(myTransform.localPosition.x+newPos.x <= -minX_VALUE || myTransform.localPosition.x+newPos.x >= 9){
				newPos.x = 0;
			}


		
			// Only x is applied; vertical pointer movement is ignored.
			myTransform.Translate(newPos.x,0,0);

     		
			
		} else {
			isClickIcon = false;
			// On release, or when there is no pending speed, a speed below Velosity is raised to
			// Velosity. Its sign comes from the drag: the strip moves further left if it ended
			// left of where the press began, and right otherwise.
			if(Input.GetMouseButtonUp(0) || newPos.x == 0){
				float distance = myTransform.localPosition.x - startLevelList.x;
				float val = Mathf.Abs(newPos.x);
				if( val < Velosity){
					if(distance < 0 ){
						newPos.x = -Velosity;
					}else{
						newPos.x = Velosity;
					}
				}
			}
				
				if(isMoved){
					// This reads the icon nearest the centre on every frame of the glide, so
					// currentlevel follows the visible icon before the strip stops. The level
					// being left hides its Continue button first.
					iObject = GetNumberObjectCenterIcon();
					if(dataManager.currentlevel != iObject+1)
						setPlayButton(false);
					dataManager.currentlevel = iObject+1;
					// If the next step would pass either end, the speed is set to +Velosity.
					if(myTransform.localPosition.x+newPos.x <=-minX_VALUE){
						newPos.x = Velosity;
					}
	
					if(myTransform.localPosition.x+newPos.x >=9){
						newPos.x = Velosity;
					}
		
					// Above Velosity the strip coasts and slows by Acceleration each frame. Once
					// the speed is at Velosity or below, it moves at constant speed until it
					// reaches the centred icon.
					if(Mathf.Abs(newPos.x) > Velosity){
						if(newPos.x < 0){
							newPos.x = newPos.x +Acceleration;
						} else {
							newPos.x = newPos.x - Acceleration;
						}
				
						myTransform.Translate(newPos.x,0,0);
					} else {	
						// Snap target for the centred icon. Example: iObject 4 gives 72, so |x|
						// between 71.5 and 72.5 snaps x to -72, ends the glide and refreshes the
						// Continue button.
						float limitDifference = iObject * 18;
						float currentPos = Mathf.Abs(myTransform.localPosition.x);
		
						if(currentPos > limitDifference - Velosity && currentPos < limitDifference + Velosity){
							myTransform.localPosition = new Vector3(-limitDifference, 0, myTransform.localPosition.z);
							isMoved = false;
						setPlayButton(dataManager.checkSaveStateData());	
						
							
						} else {

							// Near the left limit, or when a step would push x above 0, the strip
							// is moved the other way so that it turns back inside the range.
							if(myTransform.localPosition.x+newPos.x <=-minX_VALUE){
								myTransform.Translate(-newPos.x,0,0);
							} else if(myTransform.localPosition.x+newPos.x > 0){
								newPos.x = Mathf.Abs(newPos.x);
								myTransform.Translate(-newPos.x,0,0);
							} else {
								myTransform.Translate(newPos.x,0,0);
							}
						}
					}
				}

			

	
		}		
	}
	
	/// <summary>
	/// Returns the index of the icon whose world x is closest to the strip's parent, counting only
	/// icons closer than 352 units. It returns -1 if none is, and currentlevel would then become 0.
	/// </summary>
	private int GetNumberObjectCenterIcon(){
		float value = minX_VALUE;
		int number = -1;
		for(int i=0; i<arrIconObject.Length; i++){
			// Offsets are measured from the parent, which stays still while this strip moves, so
			// they show how far each icon is from the centre of the view.
			Vector3 truePos = arrIconObject[i].transform.position - transform.parent.position;
			truePosList[i] = truePos;
			
			if(Mathf.Abs(value) > Mathf.Abs(truePos.x)){
				number = i;
				value = truePos.x;
			}
		}
		
		return number;
		
	}


	//### ON_ACTION ###
	private void ButtonClick_ExitGame()
	{
		// Leaves for the menu scene without saving.
		Application.LoadLevel("MenuScene");
	}

	/// <summary>
	/// Starts the level fresh: clears any saved state and turns it off before StartGame.
	/// </summary>
	private void ButtonClick_PlayGame(){ 
		dataManager.deleteSaveStateData();
		dataManager.isSaveStateEnable=false;
		StartGame();
	}

	/// <summary>
	/// Keeps the saved state and marks it for use before StartGame.
	/// </summary>
	private void ButtonClick_ContinueGame()
	{
		dataManager.isSaveStateEnable=true;
		StartGame();
	}
	
	/// <summary>
	/// Starts the current level only if it is unlocked, and does nothing for a locked one. Before
	/// loading LoadScene it saves through SendMessage and stops the music, which is stopped only
	/// when the camera has exactly two AudioSources.
	/// </summary>
	private void StartGame(){

		// In the demo build, choosing a level above 3 opens MenuScene.ITUNES_LINK and quits the
		// app instead of playing.
		if(MenuScene.IS_DEMO_APP){
			if(dataManager.currentlevel > 3) {
				Application.OpenURL(MenuScene.ITUNES_LINK);
				Application.Quit();
				return;
			}
			if(dataManager.levelState[dataManager.currentlevel-1]!=0) {
				dataManager.SendMessage("SaveGameData");
				// Mute BG music
				AudioSource[] audioSourceArray = GameObject.FindGameObjectWithTag("MainCamera").GetComponents<AudioSource>();
			    if(audioSourceArray!=null && audioSourceArray.Length==2){
					audioSourceArray[1].Stop();
				}
			    Application.LoadLevel("LoadScene");
				return;
			}
		}
		
		if(dataManager.levelState[dataManager.currentlevel-1]!=0) {
			// With no network, and when a network exists whatever isApplicationGenuine returns,
			// the same save, music stop and scene load take place.
			if(Application.internetReachability == NetworkReachability.NotReachable) {
				dataManager.SendMessage("SaveGameData");
				// Mute BG music
				AudioSource[] audioSourceArray = GameObject.FindGameObjectWithTag("MainCamera").GetComponents<AudioSource>();
			    if(audioSourceArray!=null && audioSourceArray.Length==2){
					audioSourceArray[1].Stop();
				}
			    Application.LoadLevel("LoadScene");
				return;
			} else {
				if(iPhoneUtils.isApplicationGenuine){
				dataManager.SendMessage("SaveGameData");
				// Mute BG music
				AudioSource[] audioSourceArray = GameObject.FindGameObjectWithTag("MainCamera").GetComponents<AudioSource>();
			    if(audioSourceArray!=null && audioSourceArray.Length==2){
					audioSourceArray[1].Stop();
				}
			    Application.LoadLevel("LoadScene");
				} else {
					dataManager.SendMessage("SaveGameData");
					// Mute BG music
					AudioSource[] audioSourceArray = GameObject.FindGameObjectWithTag("MainCamera").GetComponents<AudioSource>();
				    if(audioSourceArray!=null && audioSourceArray.Length==2){
						audioSourceArray[1].Stop();
					}
				    Application.LoadLevel("LoadScene");
				}
			}
		}
	}
	
	/// <summary>
	/// Each difficulty handler stores its value, shows the pressed sprite only on its own button
	/// and asks checkSaveStateData again to show or hide Continue.
	/// </summary>
	private void ButtonClick_Easy()
	{
		dataManager.levelDifficultyValue = DifficultyEasy;
		buttonSpriteEasy.spriteId = buttonSpriteEasy.GetSpriteIdByName("easy_but_press");
		buttonSpriteMedium.spriteId = buttonSpriteMedium.GetSpriteIdByName("medium_but");
		buttonSpriteHard.spriteId = buttonSpriteHard.GetSpriteIdByName("hard_but");
		setPlayButton(dataManager.checkSaveStateData());
		
	}

	private void ButtonClick_Medium()
	{
		dataManager.levelDifficultyValue = DifficultyMedium;
		buttonSpriteEasy.spriteId = buttonSpriteEasy.GetSpriteIdByName("easy_but");
		buttonSpriteMedium.spriteId = buttonSpriteMedium.GetSpriteIdByName("medium_but_press");
		buttonSpriteHard.spriteId = buttonSpriteHard.GetSpriteIdByName("hard_but");
		setPlayButton(dataManager.checkSaveStateData());

		
	}

	private void ButtonClick_Hard()
	{
		dataManager.levelDifficultyValue = DifficultyHard;
		buttonSpriteEasy.spriteId = buttonSpriteEasy.GetSpriteIdByName("easy_but");
		buttonSpriteMedium.spriteId = buttonSpriteMedium.GetSpriteIdByName("medium_but");
		buttonSpriteHard.spriteId = buttonSpriteHard.GetSpriteIdByName("hard_but_press");
		setPlayButton(dataManager.checkSaveStateData());


	}

	/// <summary>
	/// Opens the dashboard leaderboard for the current level in the chosen difficulty; if the
	/// stored difficulty matches none of the constants, nothing opens.
	/// </summary>
	private void ButtonClick_HighScore()
	{
		if(dataManager.levelDifficultyValue==DifficultyEasy){
			OpenFeintController.LaunchDashboardWithLeaderboardID(LeaderBoard_EASY[dataManager.currentlevel-1]);
		}
		if(dataManager.levelDifficultyValue==DifficultyHard){
			OpenFeintController.LaunchDashboardWithLeaderboardID(LeaderBoard_HARD[dataManager.currentlevel-1]);
		}
		if(dataManager.levelDifficultyValue==DifficultyMedium){
			OpenFeintController.LaunchDashboardWithLeaderboardID(LeaderBoard_MEDIUM[dataManager.currentlevel-1]);
		}
	}
}
