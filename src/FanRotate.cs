using UnityEngine;

public class Fanrotate : MonoBehaviour {

	public float movingspeed = 1.0f;

	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {
	
		this.transform.Rotate (0,0, movingspeed);


	}
}
