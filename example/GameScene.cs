// Scene "game": the NGUI truck and forklift game.
using UnityEngine;

public static partial class Scenes
{
	static void Game()
	{
		GameObject truck = Make("truck", null, "Truck");
		truck.AddComponent<Rigidbody>();
		GameObject trailer = Make("trailer", null, "Trailer");
		trailer.transform.position = new Vector3(0, 0, -8);
		trailer.AddComponent<Rigidbody>();

		GameObject camera = Make("Main Camera", null, "MainCamera");
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 5, -10);
		camera.AddComponent<SmoothFollow>().target = truck.transform;

		Make("exitgame").AddComponent<exitgame>();

		GameObject karanlikwindow = Make("karanlikwindow", null, null, false);
		GameObject direksiyon = Make("direksiyonwindow");
		GameObject pausewindow = Make("pausewindow", null, null, false);
		GameObject levelwindow = Make("levelwindow", null, null, false);
		GameObject closeButton = Make("closebutton", levelwindow, null, false);
		for (int i = 1; i <= 8; i++)
		{
			GameObject button = Make(i.ToString(), levelwindow);
			button.AddComponent<LockLevel>().lockk = Make("lock" + i, button);
		}

		pause pauseScript = Make("pausemanager").AddComponent<pause>();
		pauseScript.karanlikwindow = karanlikwindow;
		pauseScript.direksiyon = direksiyon;
		pauseScript.pausewindow = pausewindow;
		pauseScript.levelwindow = levelwindow;
		pauseScript.closeButton = closeButton;
	}
}
