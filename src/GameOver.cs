/*
 * Trigger handler for the player. An "EndPoint" tag hands completion to HudCameraScript. A
 * "GameOver" tag records a failure with zero earning and time, then loads the result scene one
 * second later. The static cond carries the outcome to FinalGameOver.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Vehicles.Car;

public class GameOver : MonoBehaviour {

	public GameObject glass;

	public static GameOverConditon cond;
		
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "EndPoint") {
			Debug.Log ("Enter ho Gya");
			cond=GameOverConditon.LEVEL_COMPLETED;
			HudCameraScript.instance.LevelComplete();
		} 
		if (other.gameObject.tag == "GameOver") {
			cond=GameOverConditon.LEVEL_FAILED;
			PlayerPrefs.SetInt("Earning",0);
			PlayerPrefs.SetInt("Time",0);
			Debug.Log ("Enter ho Gya");
			StartCoroutine(fail());
		}
	}


	IEnumerator fail()
	{
		yield return new WaitForSeconds (1.0f);
		glass.SetActive (false);
		Application.LoadLevel ("Gamover");




	}


}
