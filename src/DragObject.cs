/*
 * Drags the object it is attached to over a 64 by 48 world area by mouse or single-finger touch,
 * moving it opposite to the pointer's motion. While the left button is held with no target, a
 * raycast picks what is under the pointer: a CollisionPanel hit blocks dragging until release, any
 * other hit clears the tower selection through gameEngine and starts the drag. Nothing runs until
 * an initialised gameEngine tagged Engine is found, nor while it shows options or has ended the
 * level.
 */
using UnityEngine;

public class DragObject : MonoBehaviour {

  private const int UPGRADE_STATUS_FREE = 0;
  private const int UPGRADE_STATUS_BEGIN = 1;
  private const int UPGRADE_STATUS_PROCESS = 2;
  
  private Transform 	target;
	public Color 		selectedColor;
	
	public float 		vel = 0f; // velocity for accumulation of acceleration
	
	private	Transform	myTransform = null;
  private	gameEngine	gEngine = null;
	
  private bool		isCollisionPanel = false;
  /// <summary>
  /// Both speeds are overwritten in Start, replacing inspector values: 0.8 world units per unit of
  /// mouse axis input and 0.07 per pixel of touch movement.
  /// </summary>
  public float speedMouse = 0;
  public float speedTouche = 0;

  private Vector3 	screenPos; // the object's position in screenspace
  private Vector3 	offset; // offset of the click
  private Vector3 	currentScreenPos; // the position in screenspace of the latest movement
  private Vector3 	currentPos; // the position in worldspace of the latest movement
  
  /// <summary>
  /// Screen point where the current touch began; set back to zero after the first move, and zero
  /// makes later moves use per-frame deltas.
  /// </summary>
  private Vector2 	toucheBegin;

  private const float MAX_SPEED_SCROLL = 0.5f;

  /// <summary>
  /// True from a left press until either button is released; a right press clears it, so a drag
  /// only starts from the left button.
  /// </summary>
  private bool isTap = false;
	
    void Start () {
      speedTouche = 0.07f;
      speedMouse = 0.8f;
      
			myTransform = transform;
      
      isCollisionPanel = false;
     
      GameObject found = GameObject.FindGameObjectWithTag ("Engine");
			if( found != null) {
        gEngine = found.GetComponent<gameEngine>();
			}
      
      isTap = false;
    }
	
	public void Update () {
    if (gEngine == null)
      return;
      
    if (gEngine.isOptions)
      return;
      
    if (gEngine.isEndLevel)
      return;

    if (gEngine.isInitEngine == false)
      return;
    
    if (Input.GetMouseButtonDown(0))
    {
      isTap = true;
    }
    
    if (Input.GetMouseButtonDown(1))
    {
      isTap = false;
    }
    
    if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
    {
      isCollisionPanel = false;
      isTap = false;
    }

		if (  Input.GetMouseButton(0) && target == null && isTap == true)
			{
            Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0); 
            Ray ray = Camera.main.ScreenPointToRay(pos);
            RaycastHit hit;
            if (Physics.Raycast(ray,out hit))
            { 
                // A press that hits nothing starts no drag and leaves the selection unchanged.
                if (hit.transform.tag != "CollisionPanel")
                {
                  gEngine.rightPanelHide();
                  gEngine.selectedTower = null;
                  
                  GameObject[] towers = GameObject.FindGameObjectsWithTag ("Tower");
                  if(towers != null) {
                    for(int i = 0; i < towers.Length; i++) {
                      // Every Tower-tagged object needs a Tower component; the radius is hidden
                      // only on enabled towers whose upgrade status is free.
                      Tower _ts = towers[i].GetComponent<Tower>();
                      if (_ts.isEnable)
                        if(_ts.isUpgrade == UPGRADE_STATUS_FREE)
                          _ts.isShowRadius = false;
                    }
                  }
                  
                  target = hit.transform;
                }else {
                  isCollisionPanel = true;
                }
            }
			}
			else if (Input.GetMouseButtonUp(0) && target != null) {
				target = null;
       }

			//Update Target
			if(target != null) {
       
       if (isCollisionPanel == false)
       {
        Vector3 position = new Vector3(0,0,0);
        bool updPosition = false;
        
        if (Input.touchCount == 1) { // one finger - drag
          if(Input.touchCount > 0) {
            if( Input.GetTouch(0).phase == TouchPhase.Began) {
              toucheBegin = Input.GetTouch(0).position;
            }
          }
          
          if(Input.touchCount > 0) {
            if( Input.GetTouch(0).phase == TouchPhase.Moved) {
              Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
              
              // The first move after Began uses the whole offset from the start point, so movement
              // during the Began frame is not lost; a start exactly on x 0 or y 0 falls back to
              // deltaPosition.
              if (toucheBegin.x != 0 && toucheBegin.y != 0)
                deltaPos = Input.GetTouch(0).position - toucheBegin;
              
              position = myTransform.position - new Vector3(deltaPos.x, deltaPos.y, 0) * speedTouche;
              updPosition = true;
              toucheBegin = new Vector2(0,0);
             }
          }
        } else if (Input.touchCount == 0) { // mouse
            Vector3 deltaPos = new Vector3(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0);
            
            position = myTransform.position - deltaPos * speedMouse;
            updPosition = true;
        }
        
            if (updPosition)
            {
               // Y offset from panel
              float	offsetPanelY = (1.35f * Camera.main.orthographicSize) / 10.0f;
              float offsetPanelY2 = (1.8f * Camera.main.orthographicSize) / 10.0f;

              float	H = 2.0f * Camera.main.orthographicSize; // height is double the orthographicSize
              float	W = H * Camera.main.aspect; // pole width

              float minX = (W / 2.0f);
              float maxX = 64.0f - (W / 2.0f);

              float maxY = 48.0f - (H / 2.0f) + offsetPanelY;
              float minY = (H / 2.0f) - offsetPanelY2;
            
            Vector3 normPos = position;
            
            if (normPos.x < minX)
              normPos.x = minX;
              
            if (normPos.x > maxX)
              normPos.x = maxX;
              
            if (normPos.y < minY)
              normPos.y = minY;
              
            if (normPos.y > maxY)
              normPos.y = maxY;
            
            // Turns the clamped position back into a step from the current position, which
            // Translate applies.
            normPos = normPos - myTransform.position;
            
           myTransform.Translate(normPos.x, normPos.y, 0f);  // moving camera
            
            }
      }
      
      }
		}
}
