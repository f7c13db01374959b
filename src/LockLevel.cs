/*
 * Hides the lock once the saved level reaches the number in this object's name.
 */
using UnityEngine;

public class LockLevel : MonoBehaviour {

	public GameObject lockk;
	void OnEnable()
	{
		if(PlayerPrefs.GetInt("level")>=int.Parse(name))
		{
			NGUITools.SetActive(lockk,false);
		}
	}
}
