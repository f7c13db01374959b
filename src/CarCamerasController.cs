using UnityEngine;

/// <summary>
/// On the main camera. View 0 follows behind the truck and looks at it; view 1 sits in its cab
/// and looks ahead. The camera-switch button steps to the next view.
/// </summary>
public class CarCamerasController : MonoBehaviour
{
	public GameObject cameraswitch;
	// The camera's place in the target's own space, for each view.
	public Vector3 arkaKonum = new Vector3(0, 6, -16);
	public Vector3 kabinKonum = new Vector3(-0.6f, 2.6f, 1.8f);
	public float takip = 5.0f;
	
	[HideInInspector]
	public int hangikamera = 0;
	
	Transform target;
	
	public void SetCamera(int kamera, Transform target, bool hemen)
	{
		hangikamera = kamera;
		this.target = target;
		if (hemen)
		{
			Yerlestir(1);
		}
	}
	
	void Update()
	{
		if (cameraswitch.GetComponent<ZALREVIA_Collider>().Pressed)
		{
			SetCamera((hangikamera + 1) % 2, target, true);
		}
	}
	
	void LateUpdate()
	{
		if (target != null)
		{
			// Only the view behind trails the truck; the cab view stays fixed in it.
			Yerlestir(hangikamera == 0 ? takip * Time.deltaTime : 1);
		}
	}
	
	void Yerlestir(float t)
	{
		if (hangikamera == 0)
		{
			transform.position = Vector3.Lerp(transform.position, target.TransformPoint(arkaKonum), t);
			transform.LookAt(target);
		}
		else
		{
			transform.position = target.TransformPoint(kabinKonum);
			transform.rotation = target.rotation;
		}
	}
}
