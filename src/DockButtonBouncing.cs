using UnityEngine;

public class DockButtonBouncing : MonoBehaviour {

	void Start () {
		//Set the trigger on the bounce
		this.gameObject.GetComponent<Animator>().SetTrigger("Bounce");
	
	}//End of Start	
	
	/// <summary>
	/// Stops the button from bouncing
	/// </summary>
	public void StopBouncing(){
		// Needs an Animator on this object with Bounce and StopBounce triggers.
		this.gameObject.GetComponent<Animator>().SetTrigger("StopBounce");
	}//End of StopBouncing


}//EoF
