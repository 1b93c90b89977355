using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the start's own scenes, types what a player types and reads what the player sees.
public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this writer holds only the current test's
	/// lines; Said returns all of them so far.
	/// </summary>
	readonly StringWriter screen = new StringWriter();

	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		GameOver.cond = GameOverConditon.NONE;
		Application.quitRequested = false;
		Console.SetOut(screen);
		Scenes.Register();
	}

	/// <summary>
	/// After this one frame the scene is built and awake, but its Start methods run only on the
	/// next frame.
	/// </summary>
	static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		SceneManager.Frame(Program.Step);
	}

	static void Type(params string[] lines)
	{
		foreach (var line in lines)
			Program.Command(line);
	}

	/// <summary>
	/// Reads activeSelf, so a child of a hidden parent can still count as shown. A name that is not
	/// in the scene throws.
	/// </summary>
	static bool Shown(string name) { return Program.Find(name).activeSelf; }

	static string Text(string name) { return Program.Find(name).GetComponent<Text>().text; }

	string Said() { return screen.ToString(); }

	static void OpenLevelSelection()
	{
		Load("vehicleselection");
		// Play's own frame plus 200 more make 4.02 s, enough for the vehicle panel to open.
		Type("MainMenu.Play", "wait 4", "Vehicleselection.SelectVehicle 2");
	}

	static void Race(int level, int vehicle = 1)
	{
		PlayerPrefs.SetInt("Level", level);
		PlayerPrefs.SetInt("Vehicle", vehicle);
		Load("Mainscene");
		Type("wait 4.1");
	}

	static void Results(GameOverConditon cond, int level, int unlocked)
	{
		GameOver.cond = cond;
		PlayerPrefs.SetInt("Level", level);
		PlayerPrefs.SetInt("UnlockedLevel", unlocked);
		Load("Gamover");
		// One more frame, in which the loaded scripts' Start methods run.
		Type("wait 0.02");
	}

	[Fact]
	public void MainMenuPlayOpensTheVehiclePanelAfterFourSeconds()
	{
		Load("vehicleselection");
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		// Play's frame plus 195 more make 3.92 s, just short of the switch; 5 more frames bring it
		// to 4.02 s.
		Type("MainMenu.Play", "wait 3.9");
		Assert.Contains("ad: banner top right\n", Said());
		Assert.Contains("ad: banner hidden\nad: interstitial\nsound: click\nshow: Loading\n", Said());
		Assert.False(Shown("VehiclePanel"));
		Type("wait 0.1");
		Assert.True(Shown("VehiclePanel") && Shown("VehicleSelection"));
		Assert.False(Shown("MainMenu") || Shown("MainMenuPanel") || Shown("Loading"));
	}

	[Fact]
	public void MainMenuDialogsAndLinks()
	{
		Load("vehicleselection");
		// Escape is held for this one frame only, because Command clears the held keys afterwards.
		Type("key Escape");
		Assert.True(Shown("ExitDialog"));
		Type("MainMenu.ExitDialogNoButton", "MainMenu.MoreAppsButton", "MainMenu.RateUsButtonLink");
		Assert.False(Shown("ExitDialog"));
		// Splitting on the text and subtracting one counts its occurrences: one from more apps and
		// one from the rating link.
		Assert.Equal(2, Said().Split("open url: ").Length - 1);
		Assert.Equal(1, PlayerPrefs.GetInt("AlreadyRated"));
		Type("MainMenu.Exit", "MainMenu.ExitDialogYesButton");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void RateDialogOnEveryThirdMenuOpeningUntilRated()
	{
		Load("vehicleselection");
		Load("vehicleselection");
		Assert.False(Shown("RateUsDialog"));
		Load("vehicleselection");
		// The third opening shows the dialog. After rating, the sixth opening, also a third one,
		// does not.
		Assert.True(Shown("RateUsDialog"));
		Type("MainMenu.RateUsButton");
		Assert.False(Shown("RateUsDialog"));
		Load("vehicleselection");
		Load("vehicleselection");
		Load("vehicleselection");
		Assert.False(Shown("RateUsDialog"));
	}

	[Fact]
	public void VehicleChoiceSavesTheVehicleAndOpensLevelSelection()
	{
		OpenLevelSelection();
		// The typed "2" reached SelectVehicle as an int through Convert.ChangeType.
		Assert.Equal(2, PlayerPrefs.GetInt("Vehicle"));
		Assert.False(Shown("VehiclePanel") || Shown("VehicleSelection"));
		Assert.True(Shown("LevelSelectionPanel") && Shown("LevelSelection"));
		Assert.Contains("ad: chartboost", Said());
		// With no prefs set, only level 1 is unlocked, so its lock is hidden and level 2's lock is
		// shown.
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.False(Shown("Lock1"));
		Assert.True(Shown("Lock2"));
	}

	[Fact]
	public void UnlockedLevelLoadsTheRace()
	{
		OpenLevelSelection();
		// LoadLevel's frame plus 45 more make 0.92 s, still in the menu; 5 more frames pass one
		// second.
		Type("Levelselection.LoadLevel 1", "wait 0.9");
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.True(Shown("Loading"));
		Assert.Equal("vehicleselection", SceneManager.loadedScene);
		Type("wait 0.1");
		Assert.Equal("Mainscene", SceneManager.loadedScene);
	}

	[Fact]
	public void LockedLevelShowsTheLockDialogUntilUnlocked()
	{
		OpenLevelSelection();
		Type("Levelselection.LoadLevel 2", "wait 2");
		Assert.True(Shown("LockDialog"));
		Assert.Equal("vehicleselection", SceneManager.loadedScene);
		Type("Levelselection.OkButtonClick", "Levelselection.unlocklevelbutton");
		Assert.False(Shown("LockDialog") || Shown("Lock2"));
		Type("Levelselection.selectlevel", "wait 1");
		Assert.Equal("Mainscene", SceneManager.loadedScene);
	}

	[Fact]
	public void LevelSelectionOpensWithMoreUnlockedLevelsThanButtons()
	{
		// 25 unlocked levels against 24 buttons; the check is that no command fails.
		PlayerPrefs.SetInt("UnlockedLevel", 25);
		OpenLevelSelection();
		Type("Levelselection.unlocklevelbutton");
		Assert.DoesNotContain("cannot follow", Said());
		Assert.False(Shown("Lock24"));
	}

	[Fact]
	public void LevelSelectionBackAndPages()
	{
		OpenLevelSelection();
		Type("Levelselection.Rightbtn", "Levelselection.newrightbtn", "Levelselection.newrightbtn2", "Levelselection.newleftbtn2");
		Assert.True(Shown("Page3"));
		Assert.False(Shown("Page1") || Shown("Page2") || Shown("Page4"));
		Type("Levelselection.newleftbtn", "Levelselection.Leftbtn");
		Assert.True(Shown("Page1"));
		Type("Levelselection.BackButton", "wait 2");
		// The end of the transcript fixes the order: video ad, level selection hidden, vehicle
		// panel shown, Loading hidden.
		Assert.EndsWith("ad: video\nhide: LevelSelection\nhide: LevelSelectionPanel\nshow: VehiclePanel\nshow: VehicleSelection\nhide: Loading\n", Said());
	}

	[Fact]
	public void ShowroomBikeAndFanSpinByTheirSpeed()
	{
		Load("vehicleselection");
		Program.Find("ShowroomBike").GetComponent<BikeRotate>().movingspeed = 2;
		Type("wait 0.2");
		// Ten frames at speed 2 must turn the bike 20 degrees, and ten at speed 3 must turn the
		// fan 30.
		Assert.Equal(20, Program.Find("ShowroomBike").transform.rotation.y, 3);
		Race(1);
		Program.Find("Fan").GetComponent<Fanrotate>().movingspeed = 3;
		float before = Program.Find("Fan").transform.rotation.z;
		Type("wait 0.2");
		Assert.Equal(before + 30, Program.Find("Fan").transform.rotation.z, 3);
	}

	[Fact]
	public void RaceStartsAfterTheCountdownWithTheChosenBikeAtTheLevelsStart()
	{
		PlayerPrefs.SetInt("Level", 7);
		PlayerPrefs.SetInt("Vehicle", 3);
		Load("Mainscene");
		Type("wait 0.02");
		// Level 7 gives 30 + 5 * 7 = 65 s, and bike 3 stands at its start: z 700, yaw 15 * 7 =
		// 105.
		Assert.Equal(" 65 Sec", Text("TimeRemaining"));
		Assert.True(Shown("Three") && Shown("LevelGroup7") && Shown("Bike3") && Shown("Parking7"));
		Assert.False(Shown("Bike1") || Shown("LevelGroup1") || Shown("Parking1"));
		Assert.Equal(Program.Find("Start7").transform.position.z, Program.Find("Bike3").transform.position.z);
		Assert.Equal(105, Program.Find("Bike3").transform.rotation.y);
		Type("wait 3.9");
		Assert.Equal(" 65 Sec", Text("TimeRemaining"));
		Assert.False(Shown("Controls"));
		Type("wait 2.2");
		Assert.True(Shown("Controls"));
		// By now three seconds have come off the 65.
		Assert.Equal("1:02", Text("TimeRemaining"));
		Assert.Contains("ad: banner top left", Said());
	}

	[Fact]
	public void EndPointCompletesTheLevelInSlowMotion()
	{
		Race(2);
		Type("wait 5", "trigger EndPoint");
		Assert.Equal(300, PlayerPrefs.GetInt("Earning"));
		Assert.Equal((int)HudCameraScript.instance.mytime, PlayerPrefs.GetInt("Time"));
		// Slow motion is a time scale of 0.3, so each frame adds 0.006 s of game time.
		Assert.Equal(0.3f, Time.timeScale);
		Assert.Equal(GameOverConditon.LEVEL_COMPLETED, GameOver.cond);
		Type("wait 3.3");
		// Counting the trigger's frame, 166 frames make 0.996 s of game time and 171 make 1.026 s,
		// so the scene changes at about one game second.
		Assert.Equal("Mainscene", SceneManager.loadedScene);
		Type("wait 0.1");
		Assert.Equal("Gamover", SceneManager.loadedScene);
	}

	[Fact]
	public void CrashAndTimeUpZeroEarningAndTime()
	{
		Race(1);
		PlayerPrefs.SetInt("Earning", 300);
		Type("trigger GameOver", "wait 0.9");
		Assert.Equal(0, PlayerPrefs.GetInt("Earning"));
		Assert.True(Shown("Glass1"));
		Type("wait 0.1");
		// The glass is hidden just before the results scene loads.
		Assert.Contains("hide: Glass1\nscene: Gamover", Said());
		Race(1);
		PlayerPrefs.SetInt("Earning", 300);
		PlayerPrefs.SetInt("Time", 5);
		// Level 1 allows 30 + 5 = 35 s, and the results scene comes between 34.5 and 35.5 s of
		// waiting after Race.
		Type("wait 34.5");
		Assert.Equal("Mainscene", SceneManager.loadedScene);
		Type("wait 1");
		Assert.Equal("Gamover", SceneManager.loadedScene);
		Assert.Equal(GameOverConditon.TIME_UP, GameOver.cond);
		Assert.Equal((0, 0), (PlayerPrefs.GetInt("Earning"), PlayerPrefs.GetInt("Time")));
	}

	[Fact]
	public void PauseFreezesTheTimerAndTheWaits()
	{
		PlayerPrefs.SetInt("Level", 1);
		PlayerPrefs.SetInt("Vehicle", 1);
		Load("Mainscene");
		Type("HudCameraScript.PauseButton", "wait 10");
		Assert.True(Shown("PauseMenu") && Shown("Three"));
		Assert.Contains("ad: chartboost\nad: video\n", Said());
		int heard = Said().Length;
		Type("HudCameraScript.switchCameraFunction");
		// Only the text printed since the pause is searched for a sound.
		Assert.DoesNotContain("sound", Said().Substring(heard));
		Type("HudCameraScript.resumeFunction", "wait 6");
		Assert.False(Shown("PauseMenu"));
		// Six seconds after resuming, only 3 s have come off level 1's 35, and the paused waits
		// before and after take nothing off.
		Assert.Equal(" 32 Sec", Text("TimeRemaining"));
		Type("HudCameraScript.PauseButton", "wait 10");
		Assert.Equal(" 32 Sec", Text("TimeRemaining"));
	}

	[Fact]
	public void HudRestartMenuAndCamera()
	{
		Race(1);
		Type("HudCameraScript.switchCameraFunction");
		Assert.Same(Program.Find("Main Camera"), HudCameraScript.instance.CameraTarget);
		Type("HudCameraScript.PauseButton", "HudCameraScript.restart", "wait 1.9");
		Assert.True(Shown("Loading"));
		Type("wait 0.1");
		// Two race loads appear in the transcript: Race's and the restart's.
		Assert.Equal(2, Said().Split("scene: Mainscene").Length - 1);
		Type("HudCameraScript.Menu");
		Assert.Equal("vehicleselection", SceneManager.loadedScene);
		// Leaving a paused race for the menu sets the time scale back to 1.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SkipAfterACompletedRaceTakesTheSkipBranch()
	{
		PlayerPrefs.SetInt("UnlockedLevel", 1);
		Race(1);
		// At 0.006 s a frame, 3.4 s of waiting passes one game second, so the results scene is
		// loaded before Next.
		Type("trigger EndPoint", "wait 3.4", "FinalGameOver.Next", "wait 6.1");
		Type("HudCameraScript.skipLevelyesButton", "wait 0.02");
		Assert.Equal("Gamover", SceneManager.loadedScene);
		Assert.False(Shown("LevelCompletePanel"));
		Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.Equal(300, PlayerPrefs.GetInt("TotalEarning"));
		Assert.Equal(" $ 0", Text("EarningText"));
		PlayerPrefs.SetInt("Level", 24);
		PlayerPrefs.SetInt("UnlockedLevel", 24);
		Load("Gamover");
		Type("wait 0.02");
		// Results for the last level, with it already unlocked, leave the count at 24.
		Assert.Equal(24, PlayerPrefs.GetInt("UnlockedLevel"));
	}

	[Fact]
	public void BoostPushesTheBikeWhileHeld()
	{
		Race(1, 2);
		// The typed "true" and "false" reach Forcebtn as bools.
		Type("Forcescript.Forcebtn true", "wait 0.1");
		var body = Program.Find("Bike2").GetComponent<Rigidbody>();
		float speed = body.velocity.z;
		Assert.True(speed > 0);
		Type("Forcescript.Forcebtn false", "wait 0.1");
		Assert.Equal(speed, body.velocity.z);
	}

	[Fact]
	public void HurdlesFallAndCheckpointsSparkle()
	{
		Race(1);
		Type("trigger phata", "trigger football", "trigger check");
		Assert.False(Program.Find("phata").GetComponent<Rigidbody>().isKinematic);
		Assert.False(Program.Find("football").GetComponent<Rigidbody>().isKinematic);
		// Find gives null, so the checkpoint object has left the scene list, which Destroy does.
		Assert.Null(Program.Find("check"));
		Assert.True(Program.Find("Sparks1.8").GetComponent<ParticleSystem>().isPlaying);
		Type("wait 0.5");
		Assert.False(Program.Find("Sparks1.1").GetComponent<ParticleSystem>().isPlaying);
	}

	[Fact]
	public void CompletedResultsAddTheEarningUnlockAndAskForARating()
	{
		PlayerPrefs.SetInt("Earning", 300);
		PlayerPrefs.SetInt("Time", 20);
		PlayerPrefs.SetInt("TotalEarning", 100);
		Time.timeScale = 0.3f;
		Results(GameOverConditon.LEVEL_COMPLETED, 3, 3);
		Assert.Equal(1, Time.timeScale);
		// The total is the earlier 100 plus this race's 300, and the time scale is back at 1 after
		// the race's slow motion.
		Assert.Equal((" 20 Sec", " $ 300", " $ 400"), (Text("TimeText"), Text("EarningText"), Text("TotalEarningText")));
		Assert.Contains("sound: levelcomplete", Said());
		Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.True(Shown("LevelCompletePanel") && Shown("RateUsDialog"));
		Type("FinalGameOver.rateuslater");
		Assert.False(Shown("RateUsDialog"));
		Results(GameOverConditon.LEVEL_COMPLETED, 6, 9);
		// Completing level 6 with 9 unlocked keeps 9 rather than lowering it.
		Assert.Equal(9, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.False(Shown("RateUsDialog"));
	}

	[Fact]
	public void CrashAndTimeUpResults()
	{
		Results(GameOverConditon.LEVEL_FAILED, 2, 2);
		Assert.True(Shown("CrashPanel"));
		Assert.Contains("sound: crash", Said());
		Assert.DoesNotContain("ad: interstitial", Said());
		Results(GameOverConditon.TIME_UP, 2, 2);
		Assert.True(Shown("TimeUpPanel"));
		// The interstitial ad comes only for time up, just before the crash sound.
		Assert.Contains("ad: interstitial\nsound: crash", Said());
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
	}

	[Fact]
	public void ResultsButtons()
	{
		Results(GameOverConditon.LEVEL_FAILED, 4, 4);
		Type("FinalGameOver.Restart", "wait 2");
		Assert.Equal("Mainscene", SceneManager.loadedScene);
		Results(GameOverConditon.LEVEL_FAILED, 4, 4);
		Type("FinalGameOver.mainMenu", "wait 2");
		Assert.Contains("ad: video\nscene: vehicleselection", Said());
		Results(GameOverConditon.LEVEL_COMPLETED, 4, 4);
		Type("FinalGameOver.Next", "wait 2");
		// Next from level 4 sets the Level pref to 5 before loading the race.
		Assert.Equal(5, PlayerPrefs.GetInt("Level"));
		Assert.Equal("Mainscene", SceneManager.loadedScene);
	}

	[Fact]
	public void LastLevelHidesNextAndNextDoesNothing()
	{
		Results(GameOverConditon.LEVEL_COMPLETED, 24, 24);
		Assert.False(Shown("NextButton"));
		Type("FinalGameOver.Next", "wait 3");
		// At level 24 the Level pref stays the same and no scene loads.
		Assert.Equal(24, PlayerPrefs.GetInt("Level"));
		Assert.Equal("Gamover", SceneManager.loadedScene);
	}
}
