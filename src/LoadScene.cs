/*
 * On start, finds or creates the object tagged DataManager and scales the background sprite to the
 * orthographic camera view. It then shows a hint chosen by the current level number and asks Unity
 * to load the scene named "GameScene Level " followed by that number. Awake only turns off screen
 * dimming. The hint text is committed to the label before the load request.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour {
	public GameObject DataManagerPrefab;
	DataManager dataManager;
	tk2dSprite bg;
	tk2dTextMesh labelInfo;
	public AudioClip	SOUND_BUTTON;
	// Use this for initialization
	void Awake () {
		// Set in Awake so the screen stays lit from the first frame of this scene; the property is
		// static, so it is not tied to this object.
		iPhoneSettings.screenCanDarken = false;
	}
	
	void Start () {
		labelInfo = GameObject.Find("labelInfo").GetComponent<tk2dTextMesh>();
		
		// Reuses a DataManager that is already present, found by tag, and instantiates the prefab
		// only when none exists, so a second copy is not created.
		GameObject managerObj = GameObject.FindGameObjectWithTag("DataManager");
		if(managerObj==null) {
			managerObj = Instantiate(DataManagerPrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		} 
		if(managerObj!=null) {
			dataManager=managerObj.GetComponent<DataManager>();
		} else {
			Debug.Log("ERROR: Dont create DataManager Object!");
			// Debug.Break pauses the player when running in the editor.
			Debug.Break();
		}
		bg = GameObject.Find("BG").GetComponent<tk2dSprite>();
		float height = Camera.main.orthographicSize;
		float width = height * Camera.main.aspect;
		// With orthographicSize 5 and aspect 1.5, height is 5 and width is 7.5, giving a scale of
		// (5, 5, 5).
		bg.scale = new Vector3( width / 1.5f, height, Camera.main.orthographicSize	);
		bg.gameObject.isStatic = true;
		string sInfo;
		// Levels 1 to 10 each get their own hint; any other value, including 0 or 11, falls
		// through to a single space.
		if  (dataManager.currentlevel == 1) {
			sInfo = "Upgrade your turrets to improve their power and firing radius.\n"
				+ "Every turret has 3 firing modes:\nattack nearest, strongest or weakest targets.";
		} else if (dataManager.currentlevel == 2) {
			sInfo = "Air raids are introduced in this level. Remember that\n"
				+ "only the rocket launcher is effective against the air targets.\n"
				+ "Try the new Liquid Nitrogen turret to slow down the enemies.";
		} else if (dataManager.currentlevel == 3) {
			sInfo = "Try the new Lightning bolt turret to harm several\n"
				+ "enemies at once. This turret has a high shooting rate.";
		} else if (dataManager.currentlevel == 4) {
			sInfo = "Use the new Flamethrower to damage all enemies in\n"
				+ "the stream of fire. The enemies will continue to\n"
				+ "lose health as long as they are burning.";
		} else if (dataManager.currentlevel == 5) {
			sInfo = "The shell of the Mortar has a large blast radius on impact,\n"
				+ "which compensates for its low rate of fire.";
		} else if (dataManager.currentlevel == 6) {
			sInfo = "If you slow down the enemy within the fire range\n"
				+ "of the Mortar, its effectiveness will improve greatly.";
		} else if (dataManager.currentlevel == 7) {
			sInfo = "Avoid putting the Flamethrower near the Liquid Nitrogen.\n"
				+ "The Nitrogen will put out fires and\n"
				+ "the Flamethrower will unfreeze the enemy.";
		} else if (dataManager.currentlevel == 8) {
			sInfo = "Try changing your tactics against stronger opponents.";
		} else if (dataManager.currentlevel == 9) {
			sInfo = "Remember to upgrade your Flamethrower.";
		} else if (dataManager.currentlevel == 10) {
			sInfo = "All levels with all turrent types\nwill be unlocked after this mission.";
		} else {
			sInfo = " ";
		}
		
		labelInfo.text = sInfo;
		// Commit pushes the new text to the tk2d mesh; setting text alone does not rebuild it.
		labelInfo.Commit();
		
		
		// Requested last, after the label is committed; for level 9 this loads "GameScene Level
		// 9".
		Application.LoadLevel("GameScene Level " + dataManager.currentlevel.ToString());
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
