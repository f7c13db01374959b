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
	/// While a lever is held, its clip plays on the shared source and starts again once it ends,
	/// so held levers never stack copies of a clip.
	/// </summary>
	void LateUpdate () {
		//make a sound while levers  are active
		if(trollyforward.PressedButton || trollyback.PressedButton){
			
			
			audio.volume = 0.3f;
			if(!audio.isPlaying){ audio.clip = trollyilerigeri; audio.Play(); }
		}
		if(craneleft.PressedButton || craneright.PressedButton){
			
			
			audio.volume = 0.3f;
			if(!audio.isPlaying){ audio.clip = cranesolsag; audio.Play(); }
		}
		if(ropedown.PressedButton || ropeup.PressedButton){
			
			
			audio.volume = 0.3f;
			if(!audio.isPlaying){ audio.clip = ropeasagiyukari; audio.Play(); }
		}
	}
}
