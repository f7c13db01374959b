using UnityEngine;

public class test : MonoBehaviour {
	
	public ZALREVIA_Joystick joystic;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// X is tested before y, so diagonals show only the sideways text. A zero vector clears it.
		if (joystic.Vector.x<0){
			guiText.text="sola";	
		}
		else if (joystic.Vector.x>0){
			guiText.text="saga";	
		}
		else if (joystic.Vector.y>0){
			guiText.text="ileri";
		}
		else if (joystic.Vector.y<0){
			guiText.text="geri";
		}
		else{
			guiText.text=string.Empty;
		}
	}
}
