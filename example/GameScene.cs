// Scene "game": the NGUI truck and forklift game, run by LevelManager.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds the game scene. The vehicles, the camera, the windows, CarsSelect and ButtonControls
	/// come first, because LevelManager's fields are filled from them. The level buttons and the
	/// load area's YukAlani come after LevelManager, because both hold a reference to it.
	/// </summary>
	static void Game()
	{
		// Only the truck's controller and the forklift's controller are kept, for CarsSelect to
		// switch between.
		GameObject truck = Make("truck", null, "Truck");
		truck.AddComponent<Rigidbody>();
		AxisCarController truckController = truck.AddComponent<AxisCarController>();
		Make("tir", truck, "Tir");
		// The load area is centred at z -4 with a length of 8, so it covers z -8 to 0 behind the
		// truck's origin. YukAlani is added to it only at the end of this method.
		GameObject loadArea = Make("loadarea", truck);
		loadArea.transform.localPosition = new Vector3(0, 1, -4);
		loadArea.AddComponent<BoxCollider>().size = new Vector3(3, 2, 8);
		// The trailer is a separate root object with its own Rigidbody. It starts at z -8 but is
		// not parented to the truck.
		GameObject trailer = Make("trailer", null, "Trailer");
		trailer.transform.position = new Vector3(0, 0, -8);
		trailer.AddComponent<Rigidbody>();
		GameObject forklift = Make("forklift", null, "forklift");
		forklift.AddComponent<Rigidbody>();
		AxisCarController forkliftController = forklift.AddComponent<AxisCarController>();

		// SmoothFollow starts out on the truck. CarsSelect receives the follow so it can point it
		// elsewhere.
		GameObject camera = Make("Main Camera", null, "MainCamera");
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 5, -10);
		SmoothFollow follow = camera.AddComponent<SmoothFollow>();
		follow.target = truck.transform;

		Make("exitgame").AddComponent<exitgame>();

		// The touch GUI: the pedals and the steering wheel, a knob turning back to the middle.
		TouchGui("gaz", "fren", "direksiyon");
		// The pedals sit side by side at the lower right, at x 0.4 and 0.28. The wheel sits at the
		// lower left.
		TouchButton("gaz", null, "gaz", new Vector2(0.4f, -0.35f), new Vector2(100, 150)).tag = "gaz";
		TouchButton("fren", null, "fren", new Vector2(0.28f, -0.35f), new Vector2(100, 150)).tag = "fren";
		ZALREVIA_Collider wheel = TouchButton("direksiyon", null, "direksiyon", new Vector2(-0.35f, -0.3f), new Vector2(200, 200));
		wheel.tag = "direksiyon";
		ZALREVIA_Knob knob = wheel.gameObject.AddComponent<ZALREVIA_Knob>();
		// The chained assignment sets both Limit and Magnet to true.
		knob.Limit = knob.Magnet = true;
		// The wheel's object is handed to both pause and LevelManager below.
		GameObject direksiyon = wheel.gameObject;

		// These windows start inactive. closeButton is a child of levelwindow, so it can be active
		// in the hierarchy only while levelwindow is.
		GameObject karanlikwindow = Make("karanlikwindow", null, null, false);
		GameObject pausewindow = Make("pausewindow", null, null, false);
		GameObject levelwindow = Make("levelwindow", null, null, false);
		GameObject closeButton = Make("closebutton", levelwindow, null, false);

		pause pauseScript = Make("pausemanager").AddComponent<pause>();
		pauseScript.karanlikwindow = karanlikwindow;
		pauseScript.direksiyon = direksiyon;
		pauseScript.pausewindow = pausewindow;
		pauseScript.levelwindow = levelwindow;
		pauseScript.closeButton = closeButton;

		// The NGUI driving buttons.
		GameObject carbuttons = Make("carbuttons", null, null, false);
		Make("gazpedalnew", carbuttons, "gazpedalnew").AddComponent<ButtonPressed>();
		Make("frenpedalnew", carbuttons, "frenpedalnew").AddComponent<ButtonPressed>();
		ButtonControls buttonControls = Make("buttoncontrols").AddComponent<ButtonControls>();
		buttonControls.carbuttons = carbuttons;

		CarsSelect carsSelect = Make("carsselect").AddComponent<CarsSelect>();
		carsSelect.truckcontroller = truckController;
		carsSelect.forkliftcontroller = forkliftController;
		carsSelect.camerafollow = follow;

		LevelManager manager = Make("levelmanager").AddComponent<LevelManager>();
		manager.soundBonus = Clip("bonus", 1);
		manager.TextWidgetWindow = Make("TextWidgetWindow", null, null, false);
		manager.levelNameText = Label<UILabel>("levelname", manager.TextWidgetWindow, "");
		manager.containerSayisiText = Label<UILabel>("containers", manager.TextWidgetWindow, "");
		manager.loadedcontainerSayisiText = Label<UILabel>("loadedcontainers", manager.TextWidgetWindow, "");
		manager.carselectScript = carsSelect;
		manager.buttoncontrolScript = buttonControls;
		manager.levelfinishwindow = Make("levelfinishwindow", null, null, false);
		manager.gamecompletedwindow = Make("gamecompletedwindow", null, null, false);
		manager.help2window = Make("help2window", null, null, false);
		manager.levelwindow = levelwindow;
		manager.direksiyon = direksiyon;
		manager.karanlikwindow = karanlikwindow;
		manager.curForkliftpos = Make("forkliftstart").transform;
		manager.curForkliftpos.position = new Vector3(10, 0, 0);
		manager.pStartContainerspos = Make("containerstart").transform;
		manager.pStartContainerspos.position = new Vector3(10, 0, 10);
		manager.pFinishspos = Make("finishstart").transform;
		manager.pFinishspos.position = new Vector3(0, 0, 100);
		// The three arrays are sized by TotalLevel, a value that LevelManager itself sets. The
		// loop fills index level - 1 once for each level.
		manager.pStartContainers = new GameObject[manager.TotalLevel];
		manager.pFinish = new GameObject[manager.TotalLevel];
		manager.containerQuaintity = new int[manager.TotalLevel];
		for (int level = 1; level <= manager.TotalLevel; level++)
		{
			// Level n has n / 2 + 1 containers, side by side.
			int count = level / 2 + 1;
			// Integer division gives levels 1 to 4 container counts of 1, 2, 2 and 3.
			GameObject containers = Prefab("containers" + level);
			for (int i = 0; i < count; i++)
			{
				GameObject crate = Make("container" + level + "_" + (i + 1), containers, "crate");
				// Containers are spaced 3 units apart along x, each with its own Rigidbody.
				crate.transform.localPosition = new Vector3(i * 3, 0, 0);
				crate.AddComponent<Rigidbody>();
			}
			manager.pStartContainers[level - 1] = containers;
			// containerQuaintity records the same count as the children just made.
			manager.containerQuaintity[level - 1] = count;
			manager.pFinish[level - 1] = Prefab("finish" + level);

			// Each level button is named by its number and sits under levelwindow. Every level
			// after the first gets a LockLevel whose lock object is a child of the button.
			GameObject button = Make(level.ToString(), levelwindow);
			button.AddComponent<Levels>().levelmanager = manager;
			if (level > 1)
				button.AddComponent<LockLevel>().lockk = Make("lock" + level, button);
		}
		loadArea.AddComponent<YukAlani>().levelmanager = manager;

		// The settings window and its achievements.
		AchievementNotification notification = Make("achievementnotification").AddComponent<AchievementNotification>();
		// The notification window starts inactive, and the achievement name label sits inside it.
		notification.notificationwindow = Make("notificationwindow", null, null, false);
		notification.achievementNameText = Label<UILabel>("achievementname", notification.notificationwindow, "");
		notification.achievementNames = new[] { "First Drive", "Sound Lover", "Level Picker" };
		GameObject settings = Make("settingswindow");
		SettingsWindow settingsWindow = settings.AddComponent<SettingsWindow>();
		settingsWindow.AN = notification;
		// A one-entry array holds the single music bar, a child of the settings window.
		settingsWindow.musicBars = new UIProgressBar[] { Make("musicbar", settings).AddComponent<UIProgressBar>() };
		ButtonSendAchievement achievementButton = Make("achievementbutton", settings).AddComponent<ButtonSendAchievement>();
		achievementButton.AN = notification;
		// The button and the settings window share one AchievementNotification.
		achievementButton.achievementID = 2;

		// The crane: three sounds and six levers.
		CraneLevers(Make("crane"));
	}
}
