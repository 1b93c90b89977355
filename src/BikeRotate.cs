using UnityEngine;

public class BikeRotate : MonoBehaviour {

	public float movingspeed = 0.8f;

	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {
	
		this.transform.Rotate (0,movingspeed, 0);


	}
}
