using UnityEngine;

public class Fanrotate : MonoBehaviour {

	public float movingspeed = 1.0f;

	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Rotates a fixed 1 degree about Z each frame, so spin speed depends on frame rate;
		// movingspeed is not read here.
		this.transform.Rotate (0,0, 1.0f);


	}
}
