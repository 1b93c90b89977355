/*
 * Level selection panel. On enable, it reads the highest unlocked level, setting it to 1 on first
 * run, and hides the lock overlays of the unlocked buttons. Picking a level stores "Level", then
 * loads Mainscene after one second if the level is unlocked, or else shows the lock dialog. Back
 * returns to the vehicle panel, and the arrow buttons step through four page images.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class Levelselection : MonoBehaviour {


	public AudioClip click;
	
	public int levelNum=1,pageNo;

	public Button[] levelButton;
	
	public GameObject loading,backButton;
	private RaycastHit hit;
	private Ray myRay;
	
	private int unlockLevelNum;
	
	public ScrollRect scroll;
	
	
	public GameObject  lockDialog, lockDialogOkButton;
	
	public GameObject levelSelectionPanel,mainMenuScript,mainMenuPanel;
	public GameObject vehiclePanel,vehiclScript,levelSelectionScript,img,img1,image2,image3;
	public GameObject rightbtn,leftbtn;
	

	void Awake()
	{


		AdsController.instance.ShowChartBoost ();
	}
	

	void OnEnable()
	{

		// GetInt returns 0 for a missing key, so 0 here means no level has been unlocked yet.
		if(PlayerPrefs.GetInt("UnlockedLevel")==0)
		{
			PlayerPrefs.SetInt("UnlockedLevel",1);
			
			PlayerPrefs.SetString("1","1 0");
			
			unlockLevelNum=PlayerPrefs.GetInt("UnlockedLevel");
		}
		else{
			unlockLevelNum=PlayerPrefs.GetInt("UnlockedLevel");
		}
		
		// The page and selected level go back to 1 every time the panel is enabled.
		pageNo=1;
		levelNum=1;

			unlockLevels (unlockLevelNum);

	}
	
	
	
	// Use this for initialization
	void Start () {
		
		
		
		
	}
	
	void playClickSound(){
		
		gameObject.GetComponent<AudioSource>().PlayOneShot(click);
		
	}
	
	/// <summary>
	/// Gate for starting play. With 4 unlocked, level 4 loads, while level 5 opens the lock dialog.
	/// </summary>
	public void  nextButtonFunction()
	{
		
		playClickSound();
		

			if(unlockLevelNum>=levelNum)
			{
				loading.SetActive (true);
				StartCoroutine (Wait());
				
			}
			else{


				lockDialog.SetActive(true);
			
			}
	
	}
	
	private IEnumerator Wait()
	{
		yield return new WaitForSeconds(1);
		
		Application.LoadLevel("Mainscene");
	}
	
	void unlockLevels(int num)
	{
		
		// Hides the lock overlay, the first child of each button, for levels 1 to num, as far as
		// there are buttons.
		for(int i=0;i<num && i<levelButton.Length;i++)
		{
			levelButton[i].transform.GetChild(0).gameObject.SetActive(false);
			
			
		}
		




	}
	
	/// <summary>
	/// Uses the levelNum field as it stands, which is 1 after OnEnable.
	/// </summary>
	public void selectlevel()
	{
		
			PlayerPrefs.SetInt("Level",levelNum);
			
			
			
			if(unlockLevelNum>=levelNum)
		{
			
			lockDialog.SetActive(false);
			
		}
		else
		{
			
			print (levelNum);
		lockDialog.SetActive(true);
			
		}

		nextButtonFunction();
		
		
	}
	
	
	
	/// <summary>
	/// levelName must be a decimal integer, or int.Parse throws. Level is stored before the lock
	/// check, so a locked choice still overwrites it.
	/// </summary>
	public void LoadLevel(string levelName)
	{
		
		
		
		playClickSound();
		
		levelNum=int.Parse(levelName);
		
		Debug.Log (levelNum);
		
		PlayerPrefs.SetInt("Level",levelNum);
		if(unlockLevelNum>=levelNum)
		{
			
			lockDialog.SetActive(false);
			
		}
		else
		{
				
				lockDialog.SetActive(true);
				
		}
		nextButtonFunction();
		
	}
	
	
	
	public void OkButtonClick()
	{
		playClickSound();
		lockDialog.SetActive(false);
	}

	
	
	public void BackButton()
	{
		
		playClickSound();
		
		loading.SetActive(true);
		StartCoroutine (WaitforBack());
		
		
	}
	
	
	

	
	
	/// <summary>
	/// After two seconds, it plays an ad, then swaps the level panel for the vehicle panel and
	/// hides the loading screen.
	/// </summary>
	private IEnumerator WaitforBack()
	{
		yield return new WaitForSeconds(2);


		UnityAdsHelper.instance.ShowAd ();
		levelSelectionScript.SetActive (false);
		levelSelectionPanel.SetActive (false);
		vehiclePanel.SetActive (true);
		vehiclScript.SetActive (true);
		loading.SetActive (false);
	}
	
	
	
	
	/// <summary>
	/// Adds one unlocked level with no upper bound. unlockLevels stops at the button count, so
	/// extra unlocks show no change.
	/// </summary>
	public void unlocklevelbutton()
	{
		playClickSound();
		PlayerPrefs.SetInt ("UnlockedLevel", PlayerPrefs.GetInt ("UnlockedLevel") + 1);
		PlayerPrefs.SetInt ("unlockleveladd", 1);
		unlockLevelNum = PlayerPrefs.GetInt ("UnlockedLevel");
		unlockLevels(unlockLevelNum);
	}


	public void Rightbtn()
	{
		img.SetActive (false);
		img1.SetActive (true);
	}

	public void newrightbtn()
	{
		img1.SetActive (false);
		image2.SetActive (true);
	}
	public void newrightbtn2()
	{
		image2.SetActive (false);
		image3.SetActive (true);
	}

	public void Leftbtn()
	{
		img1.SetActive (false);
		img.SetActive (true);
	}
	public void newleftbtn()
	{
		image2.SetActive (false);
		img1.SetActive(true);
	}
	public void newleftbtn2()
	{
		image3.SetActive (false);
		image2.SetActive (true);
	}
}
