/*
 * Moves a shot in the engine's point space from centerFloat toward TargetCoordinateFloat each
 * frame and mirrors it into world space by dividing by gameEngine.scalePoints. It destroys itself
 * when the distance left before a frame's step is below Velosity.
 */
using UnityEngine;

public class TraceShot : MonoBehaviour
{

	public gameEngine gEngine;
	public Vector2 TargetCoordinateFloat;
	public Vector2 centerFloat;
	public float Velosity;
	public float direction;
	
	private Transform myTransform;
	private float scalePoints;
	
	public float R = 0f;
  
    void Start()
    {
		// Expects the gameEngine component two parents up; a different hierarchy throws here.
		gEngine = transform.parent.transform.parent.GetComponent<gameEngine>();
		scalePoints = gEngine.scalePoints;
		
		myTransform = transform;
		
		Velosity = 30.0f;
		
		Vector2 TargetV = (TargetCoordinateFloat - centerFloat);
		direction = gEngine.GetAngle(TargetV.x, TargetV.y);
		
		myTransform.eulerAngles = new Vector3(0.0f, 0.0f, direction * Mathf.Rad2Deg + 180);
    }
 
    void Update()
    {
		
		Vector2 TargetV = (TargetCoordinateFloat - centerFloat);
		
		R = Vector2.Distance(TargetCoordinateFloat, centerFloat);
		
		float newX;
		float newY;
		
		if(R != 0)
		{
			// Dividing TargetV by R makes it a unit vector, so each frame moves Velosity *
			// deltaTime * 60 points, which is 30 points at 60 fps.
			newX = (TargetV.x * Velosity * (Time.deltaTime * 60)) / R;
			newY = (TargetV.y * Velosity * (Time.deltaTime * 60)) / R;
		}
		else
		{
			newX = 0;
			newY = 0;
		}
		
		centerFloat = new Vector2(centerFloat.x + newX, centerFloat.y + newY);
		
		myTransform.position = new Vector3(centerFloat.x / scalePoints, centerFloat.y / scalePoints, myTransform.position.z);
		
		// R was measured before this frame's step, so the shot disappears once it started the
		// frame within 30 points of the target.
		if(Velosity > R)
			Destroy(gameObject);
    }
}
