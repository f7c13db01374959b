using UnityEngine;

public class exitgame : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Android's back button reads as Escape. GetKey stays true while the key is held, so the
        // load can be requested on several frames.
        if (Input.GetKey("escape"))
        {
            Time.timeScale = 1;
            Application.LoadLevel("menu");
        }

	}
}
