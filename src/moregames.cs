/*
 * On click, opens the store search for the publisher's other games.
 */
using UnityEngine;

public class moregames : MonoBehaviour {

	void OnClick()
	{
		Application.OpenURL("market://search?q=pub:evvario");
	}
}
