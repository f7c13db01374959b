using UnityEngine;

public class CarsSelect : MonoBehaviour {

	public AxisCarController truckcontroller;
	public AxisCarController forkliftcontroller;
	public SmoothFollow camerafollow;//the SmoothFollow on the main camera

	/// <summary>
	/// Only the selected vehicle's controller stays enabled, and the camera follows it.
	/// </summary>
	public void SelectForklift()
	{
		truckcontroller.enabled = false;
		forkliftcontroller.enabled = true;
		camerafollow.target = forkliftcontroller.transform;
	}

	public void SelectTruck()
	{
		forkliftcontroller.enabled = false;
		truckcontroller.enabled = true;
		camerafollow.target = truckcontroller.transform;
	}
}
