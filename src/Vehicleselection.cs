/*
 * Stores the chosen vehicle number in the "Vehicle" pref, then hides the vehicle panel and this
 * object and shows level selection.
 */
using UnityEngine;
using System.Collections;

public class Vehicleselection : MonoBehaviour {

	public AudioClip click;

	public GameObject vehiclePanel,levelSelectionPanel,levelSelectionScript;

	void playClickSound(){
		
		// Needs an AudioSource on this same object.
		gameObject.GetComponent<AudioSource>().PlayOneShot(click);
		
	}

	// Called by each vehicle's button with that vehicle's number, starting at 1.
	public void SelectVehicle(int vehicleNum)
	{
		playClickSound();
		PlayerPrefs.SetInt("Vehicle",vehicleNum);
		vehiclePanel.SetActive (false);
		gameObject.SetActive (false);
		levelSelectionPanel.SetActive (true);
		levelSelectionScript.SetActive (true);
	}
}
