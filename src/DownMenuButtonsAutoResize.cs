using UnityEngine;

public class DownMenuButtonsAutoResize : MonoBehaviour {
	private	Transform	myTransform = null;

	// Use this for initialization
	void Start () {
		myTransform = transform;
		
		float Hs = 2.0f * Camera.main.orthographicSize;
		float Ws = Hs * Camera.main.aspect;
		
		// Puts the object 8.5 units left of the right screen edge; with a screen width of 20 that
		// is x 1.5.
		float	X = (Ws / 2.0f) - 8.5f;
		
		myTransform.localPosition = new Vector3( X, myTransform.localPosition.y, 0f);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
