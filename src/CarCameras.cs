using UnityEngine;

/// <summary>
/// The map camera. It stays at the height it was placed at in the scene, right above its target.
/// </summary>
public class CarCameras : MonoBehaviour
{
	public Transform target;
	
	void LateUpdate()
	{
		if (target != null)
		{
			transform.position = new Vector3(target.position.x, transform.position.y, target.position.z);
		}
	}
}
