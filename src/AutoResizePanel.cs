/*
 * Lays out the on-screen UI for the current camera: a tower panel on the right, a centred settings
 * panel, a bottom bar of control and tower buttons and a top bar of labels. Start looks up every
 * sprite, text mesh and collider by scene object name, records the view's half-width as WSave and
 * runs a first layout. UpdatePanel may be called again later; it reads the camera into H and W,
 * which the private helpers use to set each element's position, uniform scale and, for sprites
 * with a BoxCollider, collider size. The two public Z fields choose the depth of the right and
 * settings panels.
 */
using UnityEngine;

public class AutoResizePanel : MonoBehaviour {
	
	/// <summary>
	/// Heights of the bottom and top bars as fractions of the orthographic size: UpdatePanel
	/// multiplies them by H, so at size 5 the bottom bar sits at y -4.55 and the top bar at 4.45.
	/// </summary>
	private const float Y_DOWN_PANEL = -0.91f;
	private const float Y_UP_PANEL = 0.89f;
	
	private tk2dSprite						Button_Options;
	private tk2dSprite						Button_Pause;
	private tk2dSprite						Button_Speed;
	private tk2dSprite						Button_Wave;
	private tk2dSprite                      downBorder;
	
	private	tk2dSprite						Button_Flamethrower;
	private	tk2dSprite						Button_Howitzer;
	private	tk2dSprite						Button_Lightning;
	private	tk2dSprite						Button_MachineGun;
	private	tk2dSprite						Button_Nitrogen;
	private	tk2dSprite						Button_RocketLauncher;
	
	private	tk2dTextMesh					label_Flamethrower;
	private	tk2dTextMesh					label_Howitzer;
	private	tk2dTextMesh					label_Lightning;
	private	tk2dTextMesh					label_MachineGun;
	private	tk2dTextMesh					label_Nitrogen;
	private	tk2dTextMesh					label_RocketLauncher;
	
	
	
	
	private tk2dTextMesh					Label_Health;
	private tk2dTextMesh					Label_Info;
	private tk2dTextMesh					Label_Money;
	private tk2dTextMesh					Label_Wave;
	
	
	private	tk2dSprite						ButtonExitGame;
	private	tk2dSprite						ButtonExitGameSave;
	private	tk2dSprite						ButtonRestartLevel;
    private tk2dSprite						ButtonResumeGame;
    private tk2dSprite						Music_Button;
    private tk2dSprite						Sound_Button;
    private tk2dSprite                      SettingPanel;
	
	private	tk2dTextMesh					labelExitGame;
	private	tk2dTextMesh					labelExitGameSave;
	private	tk2dTextMesh					labelRestartLevel;
	private	tk2dTextMesh					labelResumeGame;
	private	tk2dTextMesh					labelMusic;
	private	tk2dTextMesh					labelSound;
	
	private tk2dSprite						UpPanel;
	
	private tk2dSprite						RightBackground;
	private	tk2dSprite						Button_Nearest;
	private	tk2dSprite						Button_Sale;
	private	tk2dSprite						Button_Strong;
	private	tk2dSprite						Button_Upgrade;
	private	tk2dSprite						Button_Weak;
	private	tk2dSprite						Button_Activate;
	private	tk2dSprite						Plate;
	private	tk2dSprite						progressUpgrade;
	private	tk2dSprite						progressUpgradeBorder;
	
	private	tk2dTextMesh					labelTowerInfo;
	private	tk2dTextMesh					labelTowerName;
	private	tk2dTextMesh					labelNearest;
	private	tk2dTextMesh					labelSale;
	private	tk2dTextMesh					labelStrong;
	private	tk2dTextMesh					labelUpgrade;
	private	tk2dTextMesh					labelWeak;
	private	tk2dTextMesh					labelActivate;
	
	
	private BoxCollider						ColliderDownPanel;
	private BoxCollider						ColliderUpPanel;
	private BoxCollider						ColliderRightPanel;

	/// <summary>
	/// View half-width in world units when Start ran. The static helpers scale x by W / WSave, so x
	/// values written for that starting width stretch or shrink with any later aspect change; while
	/// the view is unchanged the factor is 1.
	/// </summary>
	private float							WSave;
	/// <summary>
	/// Orthographic size (half the view height), refreshed by each UpdatePanel; every y position
	/// and every scale is multiplied by it.
	/// </summary>
	private	float							H;
	private	float							W;
	
	/// <summary>
	/// Depth of the settings panel; its buttons are placed 0.1 and its labels 0.2 below this value.
	/// UpdatePanel reads it on every call, so changing it and calling UpdatePanel again moves the
	/// whole group in z.
	/// </summary>
	public  float							Z_SETTING_PANEL;
	/// <summary>
	/// Same role for the right tower panel: background at this depth, plate, buttons and progress
	/// bar 0.1 below, progress border and labels 0.2 below.
	/// </summary>
	public  float							Z_RIGHT_PANEL;
	
	// Use this for initialization
	void Start () {
		// Each object named here must exist and be active when Start runs: GameObject.Find returns
		// null otherwise and the chained GetComponent throws, so Start stops before WSave is
		// recorded and before the first layout.
		RightBackground = GameObject.Find("RightBackground").GetComponent<tk2dSprite>();
		Button_Nearest = GameObject.Find("Button_Nearest").GetComponent<tk2dSprite>();
		Button_Sale = GameObject.Find("Button_Sale").GetComponent<tk2dSprite>();
		Button_Strong = GameObject.Find("Button_Strong").GetComponent<tk2dSprite>();
		Button_Upgrade = GameObject.Find("Button_Upgrade").GetComponent<tk2dSprite>();
		Button_Weak = GameObject.Find("Button_Weak").GetComponent<tk2dSprite>();
		Button_Activate = GameObject.Find("Button_Activate").GetComponent<tk2dSprite>();
		Plate = GameObject.Find("Plate").GetComponent<tk2dSprite>();
		progressUpgrade = GameObject.Find("progressUpgrade").GetComponent<tk2dSprite>();
		
		progressUpgradeBorder = GameObject.Find("progressUpgradeBorder").GetComponent<tk2dSprite>();
		labelTowerInfo = GameObject.Find("labelTowerInfo").GetComponent<tk2dTextMesh>();
		labelTowerName = GameObject.Find("labelTowerName").GetComponent<tk2dTextMesh>();
		labelNearest = GameObject.Find("labelNearest").GetComponent<tk2dTextMesh>();
		labelSale = GameObject.Find("labelSale").GetComponent<tk2dTextMesh>();
		labelStrong = GameObject.Find("labelStrong").GetComponent<tk2dTextMesh>();
		labelUpgrade = GameObject.Find("labelUpgrade").GetComponent<tk2dTextMesh>();
		labelWeak = GameObject.Find("labelWeak").GetComponent<tk2dTextMesh>();
		labelActivate = GameObject.Find("labelActivate").GetComponent<tk2dTextMesh>();
		
		SettingPanel = GameObject.Find("SettingPanel").GetComponent<tk2dSprite>();
		ButtonExitGame = GameObject.Find("ButtonExitGame").GetComponent<tk2dSprite>();
		ButtonExitGameSave = GameObject.Find("ButtonExitGameSave").GetComponent<tk2dSprite>();
		ButtonRestartLevel = GameObject.Find("ButtonRestartLevel").GetComponent<tk2dSprite>();
		ButtonResumeGame = GameObject.Find("ButtonResumeGame").GetComponent<tk2dSprite>();
        Music_Button = GameObject.Find("Music_Button").GetComponent<tk2dSprite>();
        Sound_Button = GameObject.Find("Sound_Button").GetComponent<tk2dSprite>();
		
		labelExitGame = GameObject.Find("labelExitGame").GetComponent<tk2dTextMesh>();
		labelExitGameSave = GameObject.Find("labelExitGameSave").GetComponent<tk2dTextMesh>();
		labelRestartLevel = GameObject.Find("labelRestartLevel").GetComponent<tk2dTextMesh>();
		labelResumeGame = GameObject.Find("labelResumeGame").GetComponent<tk2dTextMesh>();
		labelMusic = GameObject.Find("labelMusic").GetComponent<tk2dTextMesh>();
		labelSound = GameObject.Find("labelSound").GetComponent<tk2dTextMesh>();
		
		downBorder = GameObject.Find("downBorder").GetComponent<tk2dSprite>();
		
		Button_Options = GameObject.Find("Button_Options").GetComponent<tk2dSprite>();
		Button_Pause = GameObject.Find("Button_Pause").GetComponent<tk2dSprite>();
		Button_Speed = GameObject.Find("Button_Speed").GetComponent<tk2dSprite>();
		Button_Wave = GameObject.Find("Button_Wave").GetComponent<tk2dSprite>();
		
		Button_Flamethrower = GameObject.Find("Button_Flamethrower").GetComponent<tk2dSprite>();
		Button_Howitzer = GameObject.Find("Button_Howitzer").GetComponent<tk2dSprite>();
		Button_Lightning = GameObject.Find("Button_Lightning").GetComponent<tk2dSprite>();
		Button_MachineGun = GameObject.Find("Button_MachineGun").GetComponent<tk2dSprite>();
		Button_Nitrogen = GameObject.Find("Button_Nitrogen").GetComponent<tk2dSprite>();
		Button_RocketLauncher = GameObject.Find("Button_RocketLauncher").GetComponent<tk2dSprite>();
		
		UpPanel = GameObject.Find("UpPanel").GetComponent<tk2dSprite>();
		
		label_Flamethrower = GameObject.Find("label_Flamethrower").GetComponent<tk2dTextMesh>();
		label_Howitzer = GameObject.Find("label_Howitzer").GetComponent<tk2dTextMesh>();
		label_Lightning = GameObject.Find("label_Lightning").GetComponent<tk2dTextMesh>();
		label_MachineGun = GameObject.Find("label_MachineGun").GetComponent<tk2dTextMesh>();
		label_Nitrogen = GameObject.Find("label_Nitrogen").GetComponent<tk2dTextMesh>();
		label_RocketLauncher = GameObject.Find("label_RocketLauncher").GetComponent<tk2dTextMesh>();
		
		Label_Health = GameObject.Find("Label_Health").GetComponent<tk2dTextMesh>();
		Label_Info = GameObject.Find("Label_Info").GetComponent<tk2dTextMesh>();
		Label_Money = GameObject.Find("Label_Money").GetComponent<tk2dTextMesh>();
		Label_Wave = GameObject.Find("Label_Wave").GetComponent<tk2dTextMesh>();
		
		ColliderDownPanel = GameObject.Find("ColliderDownPanel").GetComponent<BoxCollider>();
		ColliderUpPanel = GameObject.Find("ColliderUpPanel").GetComponent<BoxCollider>();
		ColliderRightPanel = GameObject.Find("ColliderRightPanel").GetComponent<BoxCollider>();
		
		// Recorded once, before the first UpdatePanel; the static helpers divide by it, so
		// UpdatePanel must not run before Start. Example: orthographic size 5 and aspect 16/9 give
		// 8.889.
		WSave = Camera.main.orthographicSize * Camera.main.aspect;
		
		// Overwrites whatever the inspector holds, so these public values only take effect when
		// changed after Start. Both panels start hidden (0), as gameEngine.InitEngine wants them.
		Z_SETTING_PANEL = 0;
		Z_RIGHT_PANEL = 0;
		
		UpdatePanel();
	}
	
	/// <summary>
	/// Re-lays out every element for the camera as it is now, so it can follow a zoom or aspect
	/// change or a change to the Z fields. H and W are written first because every helper call
	/// below reads them.
	/// </summary>
	public void UpdatePanel() {
		// With no camera tagged MainCamera nothing moves and H and W keep the values of the last
		// layout.
		if(Camera.main == null) {
			return;
		}
			
		H = Camera.main.orthographicSize;
		W = H * Camera.main.aspect;
		
		// Column of the right panel in start-time units, 3.2 inside the right edge. With WSave
		// 8.889 this is 5.689, so RightBackground sits at x 5.189 while the width is unchanged and
		// at 3.892 if the half-width later falls to three quarters.
		float offsetRightPanel = WSave - 3.2f;
		
		// RightBackground
		setPosPanelStatic( RightBackground, offsetRightPanel - 0.5f, 0.0f, Z_RIGHT_PANEL);
		// Plate
		setPosPanelStatic( Plate, offsetRightPanel, 0.5648528f, Z_RIGHT_PANEL - 0.1f);
		// Button_Sale
		setPosPanelStatic( Button_Sale, offsetRightPanel, 0.25f, Z_RIGHT_PANEL - 0.1f);
		// The progress bar and its border share x and y and differ only in depth, the border 0.1
		// lower, level with the labels.
		setPosPanelStatic( progressUpgrade, offsetRightPanel - 0.08f, 0.12f,  Z_RIGHT_PANEL - 0.1f);
		setPosPanelStatic( progressUpgradeBorder, offsetRightPanel - 0.08f, 0.12f,  Z_RIGHT_PANEL - 0.2f);
		// Button_Upgrade
		setPosPanelStatic( Button_Upgrade, offsetRightPanel, -0.02f, Z_RIGHT_PANEL - 0.1f);
		// Button_Activate
		setPosPanelStatic( Button_Activate, offsetRightPanel, -0.19f,  Z_RIGHT_PANEL - 0.1f);
		// Button_Nearest
		setPosPanelStatic( Button_Nearest, offsetRightPanel, -0.37f, Z_RIGHT_PANEL - 0.1f);
		// Button_Strong
		setPosPanelStatic( Button_Strong, offsetRightPanel, -0.53f, Z_RIGHT_PANEL - 0.1f);
		// Button_Weak
		setPosPanelStatic( Button_Weak, offsetRightPanel, -0.69f, Z_RIGHT_PANEL - 0.1f);
		
		// labelTowerInfo
		setPosPanelStatic( labelTowerInfo, offsetRightPanel - 3.0f, 0.5f, Z_RIGHT_PANEL - 0.2f);
		// labelTowerName
		setPosPanelStatic( labelTowerName, offsetRightPanel - 3.0f, 0.65f, Z_RIGHT_PANEL - 0.2f);
		// labelSale
		setPosPanelStatic( labelSale, offsetRightPanel, 0.25f, Z_RIGHT_PANEL - 0.2f);
		// labelUpgrade
		setPosPanelStatic( labelUpgrade, offsetRightPanel, -0.02f, Z_RIGHT_PANEL - 0.2f);
		// labelActivate
		setPosPanelStatic( labelActivate, offsetRightPanel, -0.19f,  Z_RIGHT_PANEL - 0.2f);
		// labelNearest
		setPosPanelStatic( labelNearest, offsetRightPanel, -0.37f,  Z_RIGHT_PANEL - 0.2f);
		// labelStrong
		setPosPanelStatic( labelStrong, offsetRightPanel, -0.53f,  Z_RIGHT_PANEL - 0.2f);
		// labelWeak
		setPosPanelStatic( labelWeak, offsetRightPanel, -0.69f,  Z_RIGHT_PANEL - 0.2f);
		
		// SettingPanel
		setPosPanelStatic( SettingPanel, 0.0f, 0.0f, Z_SETTING_PANEL);
		// ButtonResumeGame
		setPosPanelStatic( ButtonResumeGame, 0.0f, 0.65f, Z_SETTING_PANEL - 0.1f);
		// ButtonRestartLevel
		setPosPanelStatic( ButtonRestartLevel, 0.0f, 0.39f, Z_SETTING_PANEL - 0.1f);
		// Music_Button
		setPosPanelStatic( Music_Button, 0.0f, 0.13f,  Z_SETTING_PANEL - 0.1f);
		// Sound_Button
		setPosPanelStatic( Sound_Button, 0.0f, -0.13f, Z_SETTING_PANEL - 0.1f);
		// ButtonExitGame
		setPosPanelStatic( ButtonExitGame, 0.0f, -0.39f, Z_SETTING_PANEL - 0.1f);
		// ButtonExitGameSave
		setPosPanelStatic( ButtonExitGameSave, 0.0f, -0.65f, Z_SETTING_PANEL - 0.1f);		
	
		// labelResumeGame
		setPosPanelStatic( labelResumeGame, 0.0f, 0.65f, Z_SETTING_PANEL - 0.2f);
		// labelRestartLevel
		setPosPanelStatic( labelRestartLevel, 0.0f, 0.39f, Z_SETTING_PANEL - 0.2f);
		// labelMusic
		setPosPanelStatic( labelMusic, 0.0f, 0.13f,  Z_SETTING_PANEL - 0.2f);
		// labelSound
		setPosPanelStatic( labelSound, 0.0f, -0.13f,  Z_SETTING_PANEL - 0.2f);
		// labelExitGame
		setPosPanelStatic( labelExitGame, 0.0f, -0.39f,  Z_SETTING_PANEL - 0.2f);
		// labelExitGameSave
		setPosPanelStatic( labelExitGameSave, 0.0f, -0.65f,  Z_SETTING_PANEL - 0.2f);
			
        
		
		// Placed with setPosPanel rather than the static variant: x is a fraction of the current
		// half-width, so 0 keeps the bar centred at any aspect, and y is -0.91 of H.
		setPosPanel( downBorder, 0.0f,	 Y_DOWN_PANEL, 1.1f);
		
		// Right group of the bottom bar, measured from the start-time right edge: Options 1 unit
		// inside it, then Speed, Pause and Wave 2.5, 5 and 8.5 units further left.
		float offsetDownPanel = WSave - 1.0f;
		
		setPosPanelStatic( Button_Options, 	offsetDownPanel, 		Y_DOWN_PANEL, 1.0f);
		setPosPanelStatic( Button_Speed, 	offsetDownPanel - 2.5f, Y_DOWN_PANEL, 1.0f);
		setPosPanelStatic( Button_Pause, 	offsetDownPanel - 5.0f, Y_DOWN_PANEL, 1.0f);
		setPosPanelStatic( Button_Wave, 	offsetDownPanel - 8.5f, Y_DOWN_PANEL, 1.0f);
		
		// Left group starts 1.5 units inside the start-time left edge and steps 2.5 units right
		// per tower button; with WSave 8.889, MachineGun lands at -7.389 and Howitzer at 5.111.
		float offsetDownPanelLeft = - WSave + 1.5f;
		
		setPosPanelStatic( Button_MachineGun, 		   offsetDownPanelLeft, 		Y_DOWN_PANEL, 1.0f);
		setPosPanelStatic( Button_RocketLauncher, 	   offsetDownPanelLeft + 2.5f,  Y_DOWN_PANEL, 1.0f);
		setPosPanelStatic( Button_Nitrogen, 		   offsetDownPanelLeft + 5.0f,  Y_DOWN_PANEL, 1.0f);
		setPosPanelStatic( Button_Lightning, 		   offsetDownPanelLeft + 7.5f,  Y_DOWN_PANEL, 1.0f);
		setPosPanelStatic( Button_Flamethrower, 	   offsetDownPanelLeft + 10.0f, Y_DOWN_PANEL, 1.0f);
		setPosPanelStatic( Button_Howitzer, 		   offsetDownPanelLeft + 12.5f, Y_DOWN_PANEL, 1.0f);
		
		// Each tower label uses its button's x but sits a little lower, at -0.95 of H instead of
		// -0.91, and at depth 0.5 rather than the buttons' 1.0.
		setPosPanelStatic( label_MachineGun, 		   offsetDownPanelLeft, 		-0.95000005f, 0.5f);
		setPosPanelStatic( label_RocketLauncher, 	   offsetDownPanelLeft + 2.5f,  -0.95000005f, 0.5f);
		setPosPanelStatic( label_Nitrogen, 		   offsetDownPanelLeft + 5.0f,  	-0.95000005f, 0.5f);
		setPosPanelStatic( label_Lightning, 		   offsetDownPanelLeft + 7.5f,  	-0.95000005f, 0.5f);
		setPosPanelStatic( label_Flamethrower, 	   offsetDownPanelLeft + 10.0f, 	-0.95000005f, 0.5f);
		setPosPanelStatic( label_Howitzer, 		   offsetDownPanelLeft + 12.5f, 	-0.95000005f, 0.5f);
		
		
		setPosPanel( UpPanel, 0, Y_UP_PANEL, 1.1f);
		
		// These labels use fixed start-time x values rather than offsets from WSave, so they
		// follow the width only through the W / WSave factor.
		setPosPanelStatic( Label_Health, -7.033315f, 0.93f, 0.5f);
		setPosPanelStatic( Label_Info, 7.44704f, 0.93f, 0.5f);
		setPosPanelStatic( Label_Money, -11.37742f, 0.93f, 0.5f);
		setPosPanelStatic( Label_Wave, -1.034311f, 0.93f, 0.5f);
		
		// Touch areas come from the camera, not from the sprites: both bars span the full width 2W
		// and are 0.18 H tall, and the right panel is 0.68 H wide and 2 H tall. With H 5 and W
		// 8.889 that is 17.78 by 0.9 and 3.4 by 10.
		ColliderDownPanel.size = new Vector3( W*2, (H / 10.0f)*1.8f, 0);
		ColliderUpPanel.size = new Vector3( W*2, (H / 10.0f)*1.8f, 0);
		ColliderRightPanel.size = new Vector3( (H / 10.0f)*6.8f, (H / 10.0f) * 20.0f, 0);
	}
	
	/// <summary>
	/// Places a sprite with x as a fraction of the current half-width and y as a fraction of the
	/// half-height, so (0, -0.91) stays centred near the bottom at any aspect; z is used as given.
	/// </summary>
	private	void setPosPanel( tk2dSprite panelSprite, float x, float y, float z) {
		panelSprite.transform.localPosition = new Vector3(x * W, y * H, z );
		// Uniform scale equal to the orthographic size, so the sprite keeps the same size relative
		// to the screen height when the camera zooms.
		panelSprite.scale = new Vector3( H, H, H);
		
        BoxCollider panelBoxCollider = panelSprite.GetComponent<BoxCollider>();
		
		if( panelBoxCollider != null) {
			// sizeBoxCollider holds the collider's authored size; both components zero means
			// nothing is stored yet, so the first call copies it in and later calls rescale from
			// that value instead of from an already scaled size.
			if( panelSprite.sizeBoxCollider.x == 0 && panelSprite.sizeBoxCollider.y == 0) {
				panelSprite.sizeBoxCollider = panelBoxCollider.size;
			}
			
			// Authored sizes are treated as belonging to an orthographic size of 10: a (4, 2)
			// collider becomes (2, 1) at size 5 and stays (4, 2) at size 10; depth is set to 0.
			panelBoxCollider.size = new Vector3( (H / 10.0f)*panelSprite.sizeBoxCollider.x, (H / 10.0f)*panelSprite.sizeBoxCollider.y, 0);
		}
	}
	
	private	void setPosPanel( tk2dTextMesh panelSpriteText, float x, float y, float z) {
		panelSpriteText.transform.localPosition = new Vector3(x * W, y * H, z);
		panelSpriteText.scale = new Vector3( H, H, H);
		
		panelSpriteText.Commit();
	}
	
	// for Left and Right panel ------
	private	void setPosPanelStatic( tk2dSprite panelSprite, float x, float y, float z) {
		// x is in start-time world units scaled by W / WSave, which keeps each element at the same
		// share of the half-width as at Start; y, scale and collider sizing follow setPosPanel.
		panelSprite.transform.localPosition = new Vector3(x * (W / WSave), y * H, z );
		panelSprite.scale = new Vector3( H, H, H);
		
        BoxCollider panelBoxCollider = panelSprite.GetComponent<BoxCollider>();
		
		if( panelBoxCollider != null) {
			if( panelSprite.sizeBoxCollider.x == 0 && panelSprite.sizeBoxCollider.y == 0) {
				panelSprite.sizeBoxCollider = panelBoxCollider.size;
			}
			
			panelBoxCollider.size = new Vector3( (H / 10.0f)*panelSprite.sizeBoxCollider.x, (H / 10.0f)*panelSprite.sizeBoxCollider.y, 0);
		}
	}
	
	private	void setPosPanelStatic( tk2dTextMesh panelSpriteText, float x, float y, float z) {
		// Same placement for a text mesh, which has no collider to resize; Commit is called so the
		// mesh is rebuilt with the new scale.
		panelSpriteText.transform.localPosition = new Vector3(x * (W / WSave), y * H, z);
		panelSpriteText.scale = new Vector3( H, H, H);
		
		panelSpriteText.Commit();
	}
}
