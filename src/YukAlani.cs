using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The truck's load area. Each crate is counted once, with LevelManager.LoadContainer, when it
/// has come to rest inside this object's collider.
/// </summary>
public class YukAlani : MonoBehaviour {

	public LevelManager levelmanager;

	private List<GameObject> yuklenenler = new List<GameObject>();

	// FixedUpdate stops while timeScale is 0, so nothing is counted behind the windows.
	void FixedUpdate()
	{
		Bounds alan = collider.bounds;
		foreach (GameObject cr in GameObject.FindGameObjectsWithTag("crate"))
		{
			// As in MyGUIScript.KargoCheck, only the crate's pivot is tested against the collider's
			// world-space box.
			if (!yuklenenler.Contains(cr) && alan.Contains(cr.transform.position) && cr.rigidbody.velocity.magnitude < 0.1f)
			{
				yuklenenler.Add(cr);
				levelmanager.LoadContainer();
			}
		}
	}
}
