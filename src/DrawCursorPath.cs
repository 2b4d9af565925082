using UnityEngine;

/// <summary>
/// The next-wave cursor: it moves along the first lane of path PathNumber from start to end, and
/// again, until the engine destroys it.
/// </summary>
public class DrawCursorPath : MonoBehaviour {
	
	private const float Z_LAYER_UNIT = -1.0f;
	/// <summary>
	/// Spline points passed per fixed step.
	/// </summary>
	private const int CURSOR_STEP = 4;
	
	public int PathNumber;
	
	private LevelData levelData;
	private float scalePoints;
	private int pointIndex;
	
	void Start () {
		levelData = transform.parent.GetComponent<LevelData>();
		scalePoints = transform.parent.GetComponent<gameEngine>().scalePoints;
		pointIndex = 0;
	}
	
	void FixedUpdate () {
		Vector2[] points = levelData.PathMap[PathNumber, 0].PointsPath;
		if( points.Length == 0 ) return;
		pointIndex += CURSOR_STEP;
		if( pointIndex >= points.Length ){
			pointIndex = 0;
		}
		transform.position = new Vector3(points[pointIndex].x / scalePoints, points[pointIndex].y / scalePoints, Z_LAYER_UNIT);
	}
}
