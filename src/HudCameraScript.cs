/*
 * Runs a level of play. Start reads the 1-based "Level" and "Vehicle" preferences and uses them as
 * indexes into levels, BikeList, the spawn points and the parking points. A chain of countdown
 * coroutines sets isstart, after which Update counts the level time down each frame and calls
 * TimeOver once it drops below zero. LevelComplete, called from the GameOver trigger, stores the
 * earning and remaining time and loads the result scene. Pausing sets the time scale to 0, and
 * every exit path sets it back to 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityStandardAssets.Vehicles.Car;
using UnityEngine.SceneManagement;


/// <summary>
/// Serializable, so that the levels array can be filled in the inspector. Here, only EndPoint and
/// levelTime, given in seconds, are read.
/// </summary>
[System.Serializable]


public class LevelInfo
{
	public string levelno;
	public Transform startPoint;
	public Transform[] checkPoints;
	public Transform EndPoint;
	public float levelTime;

	
}

public class HudCameraScript : MonoBehaviour {
	
	public GameObject pauseMenu,Vehicle;
	public GameObject OutSideCamera;
	[HideInInspector]
	public GameObject CameraTarget;
	[HideInInspector]
	public bool isPause,gameOver;
	[HideInInspector]
	public int cameraPosition;
	[HideInInspector]
	public bool startPosition,endPosition;

	[HideInInspector]
	public float mytime;
	
	[HideInInspector]
	public float timeBarValue;
	[HideInInspector]
	public float totalTime;
	
	[HideInInspector]
	public int earning;

	
	public Text timeRemaning;
	
	public AudioClip click;
	
	private bool isLevelSeven;
	public GameObject Loading,parkingPoint,loaderspawnobj;
	public GameObject Loader;


	public GameObject[] BikeList;
	public int levelpref;

	public LevelInfo[] levels;
	private List<GameObject> parkingPoints = new List<GameObject>();
	public List<GameObject> Spawnpoints = new List<GameObject>();
	/// <summary>
	/// Set in Awake so that GameOver can call LevelComplete without holding a reference.
	/// </summary>
	public static HudCameraScript instance;

	public static bool iscomplte;


	
	public GameObject controls;
	
	public GameObject three,two,one,zro;
	public bool isstart;
	void Awake()
	{
		instance=this;

	}
	
	// Use this for initialization
	void Start () {

		isstart = false;
		StartCoroutine (third());
		AdsController.instance.ShowBannerTL();

	   // Level must be at least 1 and within every array indexed below, because each index is
	   // levelpref - 1.
	   levelpref=PlayerPrefs.GetInt("Level");
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// Activates the parent object of this level's end point, which holds the finish trigger.
		levels[levelpref-1].EndPoint.transform.parent.gameObject.SetActive(true);
		// Vehicle is 1-based, so Vehicle 2 selects BikeList[1].
		Loader=BikeList[(PlayerPrefs.GetInt("Vehicle")-1)];
		Loader.SetActive(true);

		for(int i = 0; i < loaderspawnobj.transform.childCount;i++)
		{
			Spawnpoints.Add(loaderspawnobj.transform.GetChild(i).gameObject);
		}

		for(int i = 0; i < parkingPoint.transform.childCount;i++)
		{
			parkingPoints.Add (parkingPoint.transform.GetChild(i).gameObject);
		}

		// Each spawn point's first child gives the start position and rotation. The list is in
		// hierarchy order, so level 3 uses the third child of loaderspawnobj.
		Loader.transform.position=  Spawnpoints[levelpref-1].transform.GetChild(0).position; 
		Loader.transform.rotation =  Spawnpoints[levelpref-1].transform.GetChild(0).rotation;

		// Hides every parking point, then shows the current level's one.
		for(int i = 0; i < parkingPoints.Count; i++)
		{
			parkingPoints[i].SetActive(false);
		}

		parkingPoints[levelpref-1].SetActive(true);
	
		
		mytime=levels[levelpref -1].levelTime;
		
		// Shows the full time, such as " 90 Sec", because Update leaves the text alone until the
		// countdown ends.
		timeRemaning.text=" "+((int)mytime) + " Sec";
		

            cameraPosition=1;
		
		switchCameraFunction();
		
		
		iscomplte=false;

	}
	
	
	public void switchCameraFunction() {

		playClickSound();


		CameraTarget = GameObject.FindWithTag("MainCamera");

	}
	/// <summary>
	/// Sets cond to NONE so that FinalGameOver reaches its "LevelSkipped" string branch. It zeroes
	/// the earning and time so nothing is added to the total.
	/// </summary>
	public void skipLevelyesButton()
	{
		
		Time.timeScale=1.0f;
		GameOver.cond = GameOverConditon.NONE;
		PlayerPrefs.SetInt("Earning",0);
		PlayerPrefs.SetInt("Time",0);
		PlayerPrefs.SetString ("Gameover", "LevelSkipped");
		Application.LoadLevel ("Gamover");
		
	}
	
	
	//-------------------------------------UPdate Function---------------------------
	
	void Update () {

		// Until the countdown coroutines set isstart, the timer does not run and the controls stay
		// hidden.
		if (isstart) {
			TimeCalcultion();

			// From 60 seconds up, TimeCalcultion's minutes and seconds stand.
			if(mytime<60)
			timeRemaning.text=" "+((int)mytime) + " Sec";
			
			
			controls.SetActive(true);
		}
	}
	
	//--------------------------------------------------------------------------
	
	
	
	public void PauseButton()
	{
		playClickSound();
		AdsController.instance.ShowChartBoost();
		pauseFunction();
	}
	
	void playClickSound(){
		
		gameObject.GetComponent<AudioSource>().PlayOneShot(click);
		
	}
	
	/// <summary>
	/// Time stores the remaining seconds truncated, so 42.7 becomes 42. At a time scale of 0.3, the
	/// one-second wait in complete takes about 3.3 real seconds.
	/// </summary>
	public void LevelComplete()
	{
		
		GameOver.cond = GameOverConditon.LEVEL_COMPLETED;
		
		PlayerPrefs.SetInt("Earning",300);
		Debug.Log ("Earning");
		PlayerPrefs.SetInt ("Time",(int)mytime);
		Debug.Log ("time");

		StartCoroutine(complete());
		

		Time.timeScale=0.3f;
		
	}
	
	/// <summary>
	/// Loads the result scene at once, with no delay and zero earning.
	/// </summary>
	void TimeOver(){
		
		GameOver.cond = GameOverConditon.TIME_UP;
		
		gameOver=true;
		
		PlayerPrefs.SetInt("Earning",0);
		PlayerPrefs.SetInt("Time",0);
		
		Application.LoadLevel ("Gamover");
		
		
		
	}
	
	
	
	/// <summary>
	/// The time scale goes back to 1 first. Otherwise a restart from the pause menu would leave
	/// Wait's scaled two seconds never ending.
	/// </summary>
	public void restart() {
		
		playClickSound();
		
		
		Time.timeScale=1.0f;
		
		Loading.SetActive (true);
		StartCoroutine (Wait());
	}
	
	
	private IEnumerator Wait()
	{
		yield return new WaitForSeconds(2);
		Application.LoadLevel("Mainscene");
	}
	/// <summary>
	/// A time scale of 0 makes deltaTime 0, so the countdown stops while the game is paused.
	/// </summary>
	public void pauseFunction()
	{

		UnityAdsHelper.instance.ShowAd ();

		GetComponent<AudioSource>().enabled=false;
		
		isPause=true;
		
		pauseMenu.SetActive(true);
		GetComponent<AudioSource>().enabled=false;
		
		Time.timeScale=0.0f;
	}
	/// <summary>
	/// Resets the time scale because this is reachable from the pause menu, where it is 0.
	/// </summary>
	public void Menu()
	{
		playClickSound();
		
		Time.timeScale=1.0f;

		UnityAdsHelper.instance.ShowAd ();
		Application.LoadLevel("vehicleselection");
	}
	
	public void resumeFunction()
	{
		isPause=false;
		
		
		
		pauseMenu.SetActive(false);
		
		GetComponent<AudioSource>().enabled=true;
		
		GetComponent<AudioSource>().enabled=true;
		
		Time.timeScale=1.0f;
	}
	
	//-------------------Time Calcultion funtion-----------
	
	
	
	public void TimeCalcultion()
	{
		
		// The check comes before the subtraction, so the frame that crosses zero still updates the
		// text, and the next frame calls TimeOver.
		if(mytime>=0)
		{
			
			
			mytime-=Time.deltaTime;
			
			
			// Below 60, Update overwrites this text in the same frame with " 42 Sec". From 60 up,
			// 125.4 shows as "2:05".
			if(mytime<60)	
			{
				
				timeRemaning.text=((int)mytime).ToString()+"Sec" ;
				
				
			}
			else{
				
				timeRemaning.text=string.Format("{0}:{1:00}", (int)mytime / 60, (int)mytime % 60);
			}
			
			
		}// time if ends here
		else
		{
			
			TimeOver();
			
		}
		
	}
	IEnumerator complete()
	{
		
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel ("Gamover");


	}




	/// <summary>
	/// Shows "three" for 1 s, then "two", "one" and "zero" for 1 s each, so play starts 4 scaled
	/// seconds after Start.
	/// </summary>
	IEnumerator third()
	{
		three.SetActive (true);
		
		yield return new WaitForSeconds (0.5f);
		
		StartCoroutine(second());
		
	}
	
	
	IEnumerator second()
	{
		
		yield return new WaitForSeconds (0.5f);
		
		three.SetActive (false);
		
		two.SetActive (true);
		
		StartCoroutine (first());
		
	}
	
	IEnumerator first()
	{
		yield return new WaitForSeconds (1.0f);
		
		two.SetActive (false);
		
		one.SetActive (true);
		
		StartCoroutine (zero());
		
	}
	
	IEnumerator zero()
	{
		yield return new WaitForSeconds (1.0f);
		
		one.SetActive (false);
		
		zro.SetActive (true);
		
		StartCoroutine (zero1());
		
		
	}
	
	IEnumerator zero1()
	{
		yield return new WaitForSeconds (1.0f);
		
		zro.SetActive (false);
		
		isstart = true;
		
		
	}
}
