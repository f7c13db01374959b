using UnityEngine;

/// <summary>
/// The speedometer. speedoMeterDimension follows the truck's speed in km/h, and the needle is
/// drawn over the dial at the bottom centre of the screen while the truck is driven.
/// </summary>
public class DashBoard : MonoBehaviour
{
	public Texture gosterge;
	public Texture ibre;
	// The speed at the end of the dial; the needle sweeps from -135 to 135 degrees.
	public float maxHiz = 120.0f;
	
	[HideInInspector]
	public float speedoMeterDimension = 0f;
	
	MyGUIScript guiScript;
	
	void Start()
	{
		guiScript = (MyGUIScript) FindObjectOfType(typeof(MyGUIScript));
	}
	
	void Update()
	{
		if (guiScript.TruckCar != null)
		{
			speedoMeterDimension = guiScript.TruckCar.rigidbody.velocity.magnitude * 3.6f;
		}
	}
	
	void OnGUI()
	{
		if (!guiScript.CarMode || guiScript.TruckCar == null)
		{
			return;
		}
		
		// Drawn behind MyGUIScript, so its pause and message screens cover the dial.
		GUI.depth = 1;
		float boy = Screen.height * 0.3f;
		Rect rect = new Rect((Screen.width - boy) / 2, Screen.height - boy, boy, boy);
		GUI.DrawTexture(rect, gosterge);
		
		Matrix4x4 matrix = GUI.matrix;
		GUIUtility.RotateAroundPivot(Mathf.Lerp(-135, 135, speedoMeterDimension / maxHiz), rect.center);
		GUI.DrawTexture(rect, ibre);
		GUI.matrix = matrix;
	}
}
