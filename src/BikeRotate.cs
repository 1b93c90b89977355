using UnityEngine;

public class BikeRotate : MonoBehaviour {

	public float movingspeed = 0.8f;

	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Rotates a fixed 0.8 degrees about Y each frame, so spin speed depends on frame rate;
		// movingspeed is not read here.
		this.transform.Rotate (0,0.8f, 0);


	}
}
