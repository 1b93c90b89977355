using UnityEngine;

public class Forcescript : MonoBehaviour {

	public Rigidbody targert;
	public bool ispressed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Force is applied every frame while the on-screen button is held.
		if(ispressed)
		{
			Force();
		}
		else
		{
			return;
		}
	
	}


	public void Force()
	{
		// Multiplying by deltaTime keeps the push per second the same across frame rates.
		targert.AddForce(transform.forward*200*Time.deltaTime,ForceMode.Acceleration);
		print ("CALLED");
		
	}

	public void Forcebtn(bool cond)
	{

		// Called by the button's press and release events with true and false.
		ispressed=cond;
		
	}




}
