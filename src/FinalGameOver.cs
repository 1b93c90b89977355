/*
 * Runs once when the result scene loads. It adds the last run's earning to the stored total and
 * shows the time and both amounts. It then picks one result panel, checking the static
 * GameOver.cond first and, only when that matches none of its three outcomes, the "Gameover"
 * preference string. Completing or skipping the highest unlocked level raises "UnlockedLevel" by
 * one. The button handlers show the loading panel and load the next scene after a two-second wait.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Vehicles.Car;
using UnityEngine.UI;

public class FinalGameOver : MonoBehaviour {
	public GameObject crash,timeUp,levelComplete,loading;
	public GameObject earningTxt,totalEarningTxt,timeTxt,dialog;
	public AudioClip levelCompleteClip,CrashClip;
	public int totalEarning;
	public GameObject NextButtonSkip;
	// Use this for initialization


	void Start () {
		// The gameplay scene can leave the time scale at 0.3 or 0. WaitForSeconds runs on scaled
		// time, so the delayed scene loads below need a scale of 1 to finish at the stated times.
		Time.timeScale=1.0f;

		Debug.Log (PlayerPrefs.GetString ("Gameover1"));


		// Adds the earning on every load of this scene. The gameplay scene writes 300 for a
		// completion and 0 for a failure, a timeout or a skip, so a total of 600 plus a completion
		// becomes 900.
		totalEarning=PlayerPrefs.GetInt ("TotalEarning")+PlayerPrefs.GetInt ("Earning");
		PlayerPrefs.SetInt ("TotalEarning", totalEarning);
		timeTxt.transform.GetComponent<Text> ().text= " "+PlayerPrefs.GetInt ("Time")+" Sec";
		earningTxt.transform.GetComponent<Text> ().text=" $ "+PlayerPrefs.GetInt ("Earning");
		totalEarningTxt.transform.GetComponent<Text> ().text=" $ "+totalEarning;

		// A skip sets cond to NONE, so a skip falls past the first three branches and reaches the
		// "LevelSkipped" string test.
		if(GameOver.cond==GameOverConditon.LEVEL_FAILED){

			playCrashSound();
			crash.SetActive(true);
			
		}else if(GameOver.cond==GameOverConditon.LEVEL_COMPLETED){
			
			playCompleteSound();
		// The next level unlocks only when the finished level is the highest one unlocked.
		// Replaying level 2 with 5 unlocked leaves 5, while finishing level 5 makes it 6.
		if(PlayerPrefs.GetInt ("UnlockedLevel")==PlayerPrefs.GetInt ("Level")){
				
				PlayerPrefs.SetInt ("UnlockedLevel",PlayerPrefs.GetInt ("UnlockedLevel")+1);
			}
			// The rate dialog can appear on levels 3, 6, 9 and so on. It appears at most once,
			// because RateUs stays at 1 after the first time.
			if(PlayerPrefs.GetInt ("Level")%3==0)
			{
				if(PlayerPrefs.GetInt ("RateUs")==0){
				dialog.SetActive(true);
					PlayerPrefs.SetInt ("RateUs",1);
					}
			}
			levelComplete.SetActive(true);
			
		}else if(GameOver.cond==GameOverConditon.TIME_UP){
			// On the time-up and string-based failure branches, an interstitial plays before the
			// crash sound.
			AdsController.instance.ShowIntertestial();	
			playCrashSound();
			timeUp.SetActive(true);
		}else if(PlayerPrefs.GetString("Gameover")=="TimeUp")
		{
			AdsController.instance.ShowIntertestial();	
			playCrashSound();
			timeUp.SetActive(true);
		}else if(PlayerPrefs.GetString("Gameover")=="Crash") {
			AdsController.instance.ShowIntertestial();	
			playCrashSound();
			crash.SetActive(true);
		} else if(PlayerPrefs.GetString("Gameover")=="LevelComplete")
		{
			playCompleteSound();
			if(PlayerPrefs.GetInt ("UnlockedLevel")==PlayerPrefs.GetInt ("Level")){
				
				PlayerPrefs.SetInt ("UnlockedLevel",PlayerPrefs.GetInt ("UnlockedLevel")+1);
			}

			if(PlayerPrefs.GetInt ("Level")%3==0)
			{
				if(PlayerPrefs.GetInt ("RateUs")==0){
				dialog.SetActive(true);
					PlayerPrefs.SetInt ("RateUs",1);
					}
			}
			levelComplete.SetActive(true);

		}else if(PlayerPrefs.GetString("Gameover")=="LevelSkipped")
		{
			// Level 24 is the last, so skipping it does not raise UnlockedLevel; as on completion,
			// only skipping the highest unlocked level unlocks the next.
			if(PlayerPrefs.GetInt ("Level")<24 && PlayerPrefs.GetInt ("UnlockedLevel")==PlayerPrefs.GetInt ("Level")){
			PlayerPrefs.SetInt ("UnlockedLevel",PlayerPrefs.GetInt ("UnlockedLevel")+1);
			}
		}

		// Level 24 is the last, so the next button is hidden there. Next also refuses to advance
		// past 24.
		if (PlayerPrefs.GetInt ("Level") == 24) {
			NextButtonSkip.SetActive(false);
		}
		
	}

	/// <summary>
	/// The GameObject needs its own AudioSource, or GetComponent returns nothing here.
	/// </summary>
	void playCompleteSound(){

		gameObject.GetComponent<AudioSource>().PlayOneShot(levelCompleteClip);
		
	}

	void playCrashSound(){

		gameObject.GetComponent<AudioSource>().PlayOneShot(CrashClip);
		
	}


	/// <summary>
	/// Level is unchanged here, so reloading Mainscene replays the same level.
	/// </summary>
	public void Restart(){

		loading.SetActive (true);
		StartCoroutine (Wait());
	}


	private IEnumerator Wait()
	{
		yield return new WaitForSeconds(2);
		Application.LoadLevel("Mainscene");
	}

	public void mainMenu()
	{
		loading.SetActive (true);
		StartCoroutine (WaitforMainMenu());
	}

	
	private IEnumerator WaitforMainMenu()
	{
		yield return new WaitForSeconds(2);

		UnityAdsHelper.instance.ShowAd();

		Application.LoadLevel("vehicleselection");
	}

	/// <summary>
	/// Level is raised before the scene loads, so HudCameraScript in Mainscene reads the new number
	/// in its Start.
	/// </summary>
	public void Next(){

				if(PlayerPrefs.GetInt ("Level")<24){
			AdsController.instance.ShowIntertestial ();
						loading.SetActive (true);
						PlayerPrefs.SetInt ("Level",PlayerPrefs.GetInt ("Level")+1);
						StartCoroutine (WaitforNext());
				}
		}
	
	private IEnumerator WaitforNext()
	{
		yield return new WaitForSeconds(2);
		Application.LoadLevel("Mainscene");
	}

	/// <summary>
	/// Only hides the dialog. RateUs was already set to 1 when the dialog was shown.
	/// </summary>
	public void rateuslater()
	{
			dialog.SetActive (false);

	}
	
	

}
