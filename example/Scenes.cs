// The start plays the engine's part: it builds the three scenes' objects in code, wired as the editor
// would wire them, and registers them by the names that src/ loads.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		// Loading a name that was never registered fails at SceneManager's dictionary lookup.
		SceneManager.Register("vehicleselection", VehicleSelectionScene);
		SceneManager.Register("Mainscene", MainScene);
		SceneManager.Register("Gamover", GameOverScene);
	}

	/// <summary>
	/// This runs while a scene is being built, so SetActive prints nothing and wakes nothing; Load
	/// wakes the active objects afterwards. Objects start active, so only active: false changes
	/// anything.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var made = new GameObject(name) { tag = tag };
		made.transform.SetParent(parent?.transform);
		made.SetActive(active);
		return made;
	}

	/// <summary>
	/// The AudioSource is added first, so the script's click sound finds one on the same object.
	/// </summary>
	static T Script<T>(GameObject holder) where T : MonoBehaviour, new()
	{
		holder.AddComponent<AudioSource>();
		return holder.AddComponent<T>();
	}

	/// <summary>
	/// A played sound prints its clip's name.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static GameObject TextObject(string name)
	{
		var holder = Make(name);
		holder.AddComponent<Text>();
		return holder;
	}

	static void VehicleSelectionScene()
	{
		// The MainCamera tag is how Camera.main finds this camera.
		Make("Main Camera", tag: "MainCamera").AddComponent<Camera>();
		var loading = Make("Loading", active: false);
		var mainMenuPanel = Make("MainMenuPanel");
		var vehiclePanel = Make("VehiclePanel", active: false);
		var levelPanel = Make("LevelSelectionPanel", active: false);
		var menuObject = Make("MainMenu");
		var vehicleObject = Make("VehicleSelection", active: false);
		var levelObject = Make("LevelSelection", active: false);

		var menu = Script<MainMenu>(menuObject);
		menu.click = Clip("click");
		menu.exitDialog = Make("ExitDialog", active: false);
		menu.Loading = loading;
		menu.RateUsDialog = Make("RateUsDialog", active: false);
		menu.MainMenupanel = mainMenuPanel;
		menu.VehicleSelction = vehiclePanel;
		menu.vehicleselectionscript = vehicleObject;
		menu.mainmenuscript = menuObject;

		var vehicles = Script<Vehicleselection>(vehicleObject);
		vehicles.click = Clip("click");
		vehicles.vehiclePanel = vehiclePanel;
		vehicles.levelSelectionPanel = levelPanel;
		vehicles.levelSelectionScript = levelObject;

		var levels = Script<Levelselection>(levelObject);
		levels.click = Clip("click");
		// Button i (1 to 24) is stored at index i - 1, named Level i, with a child Lock i. The
		// buttons sit under the level panel, so they are active in the hierarchy only while the
		// panel is shown.
		levels.levelButton = Enumerable.Range(1, 24).Select(i =>
		{
			var button = Make("Level" + i, levelPanel);
			Make("Lock" + i, button);
			return button.AddComponent<Button>();
		}).ToArray();
		levels.loading = loading;
		levels.lockDialog = Make("LockDialog", active: false);
		levels.levelSelectionPanel = levelPanel;
		levels.levelSelectionScript = levelObject;
		levels.vehiclePanel = vehiclePanel;
		levels.vehiclScript = vehicleObject;
		levels.mainMenuPanel = mainMenuPanel;
		levels.mainMenuScript = menuObject;
		// Page1 starts shown and the other three pages start hidden.
		levels.img = Make("Page1", levelPanel);
		levels.img1 = Make("Page2", levelPanel, false);
		levels.image2 = Make("Page3", levelPanel, false);
		levels.image3 = Make("Page4", levelPanel, false);

		Make("ShowroomBike").AddComponent<BikeRotate>();
	}

	static void MainScene()
	{
		Make("Main Camera", tag: "MainCamera").AddComponent<Camera>();
		var hud = Script<HudCameraScript>(Make("HUD"));
		hud.click = Clip("click");
		hud.pauseMenu = Make("PauseMenu", active: false);
		hud.Loading = Make("Loading", active: false);
		hud.controls = Make("Controls", active: false);
		hud.three = Make("Three", active: false);
		hud.two = Make("Two", active: false);
		hud.one = Make("One", active: false);
		hud.zro = Make("Zero", active: false);
		hud.timeRemaning = TextObject("TimeRemaining").GetComponent<Text>();
		hud.loaderspawnobj = Make("SpawnPoints");
		hud.parkingPoint = Make("ParkingPoints");
		hud.levels = new LevelInfo[24];
		for (int i = 1; i <= 24; i++)
		{
			// Level i starts at Start i under Spawn i; for example, level 7 starts at z 700,
			// facing 105 degrees.
			var start = Make("Start" + i, Make("Spawn" + i, hud.loaderspawnobj));
			start.transform.position = new Vector3(0, 0, 100 * i);
			start.transform.rotation = Quaternion.Euler(0, 15 * i, 0);
			// Parking points and level groups start hidden. Each EndPoint carries the EndPoint tag
			// under its group, so FindWithTag finds it only while that group is active.
			Make("Parking" + i, hud.parkingPoint, false);
			var endPoint = Make("EndPoint" + i, Make("LevelGroup" + i, active: false), tag: "EndPoint");
			// Level 1 gives 35 s and each level 5 s more, so from level 6 on the time is a minute or more.
			hud.levels[i - 1] = new LevelInfo { levelno = i.ToString(), EndPoint = endPoint.transform, levelTime = 30 + 5 * i };
		}
		hud.BikeList = new GameObject[3];
		for (int n = 1; n <= 3; n++)
		{
			// Bike n is BikeList[n - 1] and starts hidden. Its scripts are added directly, so
			// unlike scripts made through Script they get no AudioSource.
			var bike = Make("Bike" + n, active: false);
			var body = bike.AddComponent<Rigidbody>();
			bike.AddComponent<GameOver>().glass = Make("Glass" + n, bike);
			// Each bike has eight sparks, named Sparks n.p, each a child of that bike.
			bike.AddComponent<hurdle>().part = Enumerable.Range(1, 8)
				.Select(p => Make("Sparks" + n + "." + p, bike).AddComponent<ParticleSystem>()).ToArray();
			// The boost script pushes this bike's own Rigidbody.
			bike.AddComponent<Forcescript>().targert = body;
			hud.BikeList[n - 1] = bike;
		}
		Make("Fan").AddComponent<Fanrotate>();
	}

	static void GameOverScene()
	{
		Make("Main Camera", tag: "MainCamera").AddComponent<Camera>();
		var results = Script<FinalGameOver>(Make("Results"));
		results.levelCompleteClip = Clip("levelcomplete");
		results.CrashClip = Clip("crash");
		// All result panels start hidden; only NextButton starts shown.
		results.crash = Make("CrashPanel", active: false);
		results.timeUp = Make("TimeUpPanel", active: false);
		results.levelComplete = Make("LevelCompletePanel", active: false);
		results.loading = Make("Loading", active: false);
		results.dialog = Make("RateUsDialog", active: false);
		results.NextButtonSkip = Make("NextButton");
		// These three fields get the objects that hold the Text, not the Text components, unlike
		// the HUD's timer field.
		results.earningTxt = TextObject("EarningText");
		results.totalEarningTxt = TextObject("TotalEarningText");
		results.timeTxt = TextObject("TimeText");
	}
}
