// Scene "crane": the OnGUI crane and truck game.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Makes a square size x size texture that carries only a name. For example, Blank("menu",
	/// 2048) gives a 2048x2048 texture named "menu". Crane passes these textures to the dashboard
	/// and to MyGUIScript's texture fields.
	/// </summary>
	static Texture2D Blank(string name, int size)
	{
		Texture2D texture = new Texture2D(size, size);
		texture.name = name;
		return texture;
	}

	/// <summary>
	/// Builds the crane scene in one pass. TouchButton with a null parent looks up the canvas that
	/// TouchGui creates, so every button must come after that call. MyGUIScript is set up last,
	/// because its fields point at objects made earlier in this method.
	/// </summary>
	static void Crane()
	{
		// The touch GUI first, so MyGUIScript finds its buttons by tag on Start.
		TouchGui("caractivate", "craneactivate", "cameraswitch", "gaz", "fren", "direksiyon", "handbrakeON", "handbrakeOFF");
		// The three switch buttons form a column on the right, at x 0.4 and y -0.1, 0.1 and 0.3.
		// Each one is 96 pixels square and is drawn with the sprite of the same name that TouchGui
		// packed.
		ZALREVIA_Collider caractivate = TouchButton("caractivate", null, "caractivate", new Vector2(0.4f, -0.1f), new Vector2(96, 96));
		ZALREVIA_Collider craneactivate = TouchButton("craneactivate", null, "craneactivate", new Vector2(0.4f, 0.1f), new Vector2(96, 96));
		ZALREVIA_Collider cameraswitch = TouchButton("cameraswitch", null, "cameraswitch", new Vector2(0.4f, 0.3f), new Vector2(96, 96));
		// This is a container directly under the canvas whose RelativeSize is one, so it spans the
		// whole canvas. The two pedals are positioned inside it as if on the canvas itself.
		// MyGUIScript receives the group as CarButtonGroup.
		GameObject carButtons = ZALREVIA_Helper.CreateGameObject("carbuttons", ZALREVIA_Helper.Find<ZALREVIA_Canvas>().transform);
		carButtons.AddComponent<ZALREVIA_Container>().RelativeSize = Vector2.one;
		TouchButton("gaz", carButtons.transform, "gaz", new Vector2(0.4f, -0.35f), new Vector2(96, 128)).tag = "gaz";
		TouchButton("fren", carButtons.transform, "fren", new Vector2(0.25f, -0.35f), new Vector2(96, 96)).tag = "fren";
		ZALREVIA_Collider direksiyon = TouchButton("direksiyon", null, "direksiyon", new Vector2(-0.35f, -0.3f), new Vector2(192, 192));
		direksiyon.tag = "direksiyon";
		// Unlike the wheel in the game scene, this knob gets no Limit or Magnet setting, only its
		// collider.
		direksiyon.gameObject.AddComponent<ZALREVIA_Knob>().Collider = direksiyon;
		// The object is named and tagged "handbrake" but is first drawn with "handbrakeON".
		// ChangeSpriteName swaps it to "handbrakeOFF" on click, and the TouchGui call above packs
		// both of those names.
		ZALREVIA_Collider handbrake = TouchButton("handbrake", null, "handbrakeON", new Vector2(-0.1f, -0.35f), new Vector2(96, 96));
		handbrake.tag = "handbrake";
		ZALREVIA_ChangeSpriteName handbrakeSprite = handbrake.gameObject.AddComponent<ZALREVIA_ChangeSpriteName>();
		handbrakeSprite.DefaultSpriteName = "handbrakeON";
		handbrakeSprite.ClickedSpriteName = "handbrakeOFF";

		// The crane, its camera and its levers.
		GameObject crane = Make("crane");
		// The camera is a child of the crane, so it moves with the crane afterwards. The crane is
		// made at the origin, so the camera sits 30 up and 20 back and looks down at (0, 0, 0).
		Camera craneCamera = Make("cranecamera", crane).AddComponent<Camera>();
		craneCamera.transform.position = new Vector3(0, 30, -20);
		craneCamera.transform.LookAt(crane.transform);
		GameObject containerspawn = Make("containerspawn");
		containerspawn.transform.position = new Vector3(-10, 0, 0);

		// CraneLevers fills this object with the lever sounds and six lever children. MyGUIScript
		// receives it as CraneButtonGroup.
		GameObject craneButtons = Make("cranebuttons");
		CraneLevers(craneButtons);

		// The cameras of the truck: behind it (or in its cab), and the map above it.
		GameObject mainCamera = Make("Main Camera", null, "MainCamera");
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<CarCamerasController>().cameraswitch = cameraswitch.gameObject;
		// At a height of 60 with a 90 degree pitch, the map camera looks straight down the -Y axis
		// over the truck area.
		GameObject mapCamera = Make("mapcamera", null, "MapCamera");
		mapCamera.transform.position = new Vector3(0, 60, 0);
		mapCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
		mapCamera.AddComponent<Camera>();
		mapCamera.AddComponent<CarCameras>();

		DashBoard dashboard = Make("dashboard", null, "Dashboard").AddComponent<DashBoard>();
		dashboard.gosterge = Blank("speedometer", 256);
		dashboard.ibre = Blank("needle", 256);

		// The truck: its trailer bed runs 2 to 14 units behind it.
		GameObject truck = Prefab("truck", "Truck");
		truck.AddComponent<Rigidbody>();
		truck.AddComponent<AxisCarController>();
		GameObject bed = Make("trailer", truck, "tirkorsesi");
		// With its centre at z -8 and a length of 12, the bed spans z -14 to -2. It spans y 0 to
		// 2, which is 1 plus or minus 1.
		bed.transform.localPosition = new Vector3(0, 1, -8);
		bed.AddComponent<BoxCollider>().size = new Vector3(3, 2, 12);
		// The waypoint is a child of the truck and sits 4 units above the truck's origin.
		Make("waypoint", truck, "waypoint").transform.localPosition = new Vector3(0, 4, 0);

		GameObject gui = Make("gui");
		gui.AddComponent<AudioSource>();
		MyGUIScript script = gui.AddComponent<MyGUIScript>();
		LevelLogic logic = gui.AddComponent<LevelLogic>();
		script.TruckPrefab = truck;
		script.cranepozisyon = crane.transform;
		script.containerspawn = containerspawn.transform;
		script.vincCamera = craneCamera;
		script.mainCamera = mainCamera;
		script.CraneButtonGroup = craneButtons;
		script.CarButtonGroup = carButtons;
		script.caractivate = caractivate.gameObject;
		script.craneactivate = craneactivate.gameObject;
		script.cameraswitch = cameraswitch.gameObject;
		script.menuTexture = Blank("menu", 2048);
		script.howtoplayTexture = Blank("howtoplay", 2048);
		script.secondaryMenusBackgroundTexture = Blank("secondary", 2048);
		script.guiAtlas1 = Blank("atlas1", 2048);
		script.guiAtlas2 = Blank("atlas2", 2048);
		script.backgroundFillTexture = Blank("fill", 4);
		// The chained assignment gives the main and secondary menu backgrounds the same colour.
		script.mainMenuBackgroundColor = script.secondaryMenuBackgroundColor = new Color(0.2f, 0.4f, 0.6f, 1);
		// Clip lengths are in seconds at 44100 Hz, so "over" has 44100 samples and the 0.2 second
		// clips have 8820.
		script.overSound = Clip("over", 1);
		script.clickSound = Clip("click", 0.2f);
		script.timeRunningLowBeep = Clip("beep", 0.2f);

		// Three levels: 2, 3 and 4 crates to load, each to a finish 40 units further on.
		int count = 3;
		// All six arrays have count entries. Level n is stored at index n - 1.
		logic.levels = new CannonLevel[count];
		logic.kargoSayilari = new int[count];
		logic.startPozisyonlari = new Transform[count];
		logic.finishPozisyonlari = new Transform[count];
		logic.contPrefablari = new GameObject[count];
		logic.finishPrefablari = new GameObject[count];
		for (int level = 1; level <= count; level++)
		{
			CannonLevel cannonLevel = Make("level" + level, gui).AddComponent<CannonLevel>();
			// The round time grows by 30 per level: 90, 120 and 150 seconds.
			cannonLevel.roundTime = 60 + level * 30;
			cannonLevel.scoringRequirements = new[] { 100, 150, 200 };
			// The single probability of 1 matches the sum of 1 given above it.
			cannonLevel.probabilitiesSum = 1;
			cannonLevel.probalilitiesArray = new float[] { 1 };
			logic.levels[level - 1] = cannonLevel;
			// This gives 2, 3 and 4 cargo pieces, the same number of crates that the inner loop
			// puts in each level's container.
			logic.kargoSayilari[level - 1] = level + 1;

			GameObject start = Make("start" + level);
			// The starts sit at x 5, 10 and 15. Each finish shares its level's x value and lies at
			// z 40.
			start.transform.position = new Vector3(level * 5, 0, 0);
			logic.startPozisyonlari[level - 1] = start.transform;
			GameObject finish = Make("finishpoint" + level);
			finish.transform.position = new Vector3(level * 5, 0, 40);
			logic.finishPozisyonlari[level - 1] = finish.transform;

			GameObject container = Prefab("container" + level);
			// The crates sit 2 units apart along z. Level 1 gets crates at z 2 and 4, and level 3
			// gets crates at z 2, 4, 6 and 8.
			for (int i = 1; i <= level + 1; i++)
			{
				GameObject crate = Make("crate" + i, container, "crate");
				crate.transform.localPosition = new Vector3(0, 0, i * 2);
				crate.AddComponent<cratecheck>();
			}
			logic.contPrefablari[level - 1] = container;
			logic.finishPrefablari[level - 1] = Prefab("finish" + level);
		}
	}
}
