/*
 * Once at start, moves this object horizontally to a fixed fraction of the main orthographic
 * camera's visible width, keeping its local y and zeroing z.
 */
using UnityEngine;

public class TowerButtonsAutoResize : MonoBehaviour
{
	private Transform myTransform;
	
	void Start()
	{
		myTransform = transform;
		
		float height = 2f * Camera.main.orthographicSize;
        float width = height * Camera.main.aspect;
		
		float posX = width / 30 * (-13.5f);
		
		myTransform.localPosition = new Vector3(posX, myTransform.localPosition.y, 0f);
	}
	
	void Update()
	{
	
	}
}
