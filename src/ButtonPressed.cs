using UnityEngine;

public class ButtonPressed : MonoBehaviour {

	public bool PressedButton;//true while this button is held

	/// <summary>
	/// NGUI sends OnPress(true) when the button is pressed and OnPress(false) when it is released.
	/// </summary>
	void OnPress(bool isPressed)
	{
		PressedButton = isPressed;
	}
}
