using UnityEngine;

/// <summary>
/// On each crate of a container prefab. While check is on, the crate has fallen once its pivot
/// leaves the trailer bed's box, the same test MyGUIScript.KargoCheck counts crates with.
/// </summary>
public class cratecheck : MonoBehaviour
{
	[HideInInspector]
	public bool check = false;
	
	LevelLogic levelLogic;
	
	void Start()
	{
		levelLogic = (LevelLogic) FindObjectOfType(typeof(LevelLogic));
	}
	
	void Update()
	{
		if (check && !GameObject.FindWithTag("tirkorsesi").collider.bounds.Contains(transform.position))
		{
			levelLogic.KargoDustu();
		}
	}
}
