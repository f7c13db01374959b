using UnityEngine;

public class ButtonControls : MonoBehaviour {

	public GameObject carbuttons;//the pedals and the other driving buttons

	/// <summary>
	/// Shows the driving buttons for the selected vehicle.
	/// </summary>
	public void CarActivate()
	{
		NGUITools.SetActive(carbuttons, true);
	}
}
