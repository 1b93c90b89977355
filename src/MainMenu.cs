/*
 * Main menu. Awake shows a banner and keeps the screen awake. Each enable counts an opening and
 * shows the rate dialog on every third one until the player rates. The rate buttons mark the game
 * as rated and open the store page. Play shows an interstitial and, after four seconds, swaps to
 * the vehicle selection panel. Escape opens the exit dialog.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour {

	Camera maincamera;
	public GameObject exitDialog,Loading,VehicleSelction,MainMenupanel,vehicleselectionscript,mainmenuscript,RateUsDialog;
	public AudioClip click;




	void Awake()
	{

		AdsController.instance.ShowBannerTR ();
		maincamera = Camera.main;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void OnEnable(){

		// The count starts at 1 and rises on every enable, even after rating. The first enable
		// reads 1 and stores 2, and the third reads 3 and shows the dialog.
		var timesOpenedApp = PlayerPrefs.GetInt("ShowRateDialog", 1);
		var alreadyRated = PlayerPrefs.GetInt("AlreadyRated");
		if(alreadyRated == 1)
		{	RateUsDialog.SetActive(false);}
		if(alreadyRated == 0 && timesOpenedApp%3 == 0  )
		ShowRateDialog( );
		timesOpenedApp++;
		PlayerPrefs.SetInt("ShowRateDialog", timesOpenedApp);
	}

	public void ShowRateDialog()
	{
		RateUsDialog.SetActive (true);

		
	}
	
	/// <summary>
	/// Same as RateUsButtonLink, but also closes the dialog.
	/// </summary>
	public void RateUsButton()
	{
		PlayerPrefs.SetInt("AlreadyRated", 1);

		playClickSound();
		
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.obrelix.SuperHero.Cheeky.bike.racing");
		RateUsDialog.SetActive(false);
		
	}

	void playClickSound(){
		
		gameObject.GetComponent<AudioSource>().PlayOneShot(click);
		
	}


	public void RateUsButtonLink()
	{

		PlayerPrefs.SetInt("AlreadyRated", 1);
		
		playClickSound();
		
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.obrelix.SuperHero.Cheeky.bike.racing");
	}
	

	
	public void MoreAppsButton()
	{
		playClickSound();
		
		Application.OpenURL("https://play.google.com/store/search?q=obrelix");
	}




	public void Exit()
	{
		exitDialog.SetActive (true);


	}


	public void ExitDialogYesButton()
	{
		
		playClickSound();
		
		Application.Quit();
		
	}


	public void ExitDialogNoButton()
	{
		playClickSound();
		
		exitDialog.SetActive(false);
		
	}

	void Update()
	{


		// GetKey is true on each frame the key is held, so the dialog is just set active again
		// each frame.
		if (Input.GetKey (KeyCode.Escape)) {


			exitDialog.SetActive(true);
		
		
		}


	}
	public void Play()
	{	AdmobScript.instance.HideBannerView ();
		AdsController.instance.ShowIntertestial ();
		playClickSound();
		Loading.SetActive (true);
		StartCoroutine (Wait());
	}

	/// <summary>
	/// Four scaled seconds, then the menu objects are hidden and the vehicle selection objects
	/// shown.
	/// </summary>
	private IEnumerator Wait()
	{
		yield return new WaitForSeconds(4);
			mainmenuscript.SetActive (false);
			MainMenupanel.SetActive (false);
			VehicleSelction.SetActive (true);
			vehicleselectionscript.SetActive (true);
		Loading.SetActive (false);
			StopCoroutine("wait");



	}
	




}
