using UnityEngine;

public class CraneSoundControl : MonoBehaviour {
	
	public ButtonPressed craneleft;
	public ButtonPressed craneright;
	public ButtonPressed trollyforward;
	public ButtonPressed trollyback;
	public ButtonPressed ropedown;
	public ButtonPressed ropeup;

	public AudioClip cranesolsag;
	public AudioClip trollyilerigeri;
	public AudioClip ropeasagiyukari;
	
	
	/// <summary>
	/// While a lever is held, a new one-shot starts every frame and overlaps the earlier ones.
	/// Volume on the shared source scales all of them.
	/// </summary>
	void LateUpdate () {
		//make a sound while levers  are active
		if(trollyforward.PressedButton || trollyback.PressedButton){
			
			
			audio.volume = 0.3f;
			audio.PlayOneShot(trollyilerigeri);
		}
		if(craneleft.PressedButton || craneright.PressedButton){
			
			
			audio.volume = 0.3f;
			audio.PlayOneShot (cranesolsag);
		}
		if(ropedown.PressedButton || ropeup.PressedButton){
			
			
			audio.volume = 0.3f;
			audio.PlayOneShot (ropeasagiyukari);
		}
	}
}
