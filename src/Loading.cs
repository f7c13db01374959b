/*
 * Starts an asynchronous load of the "game" scene and, each frame, shows its progress as the
 * sprite fill and a whole-number percent label.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;

public class Loading : MonoBehaviour {

	private UISprite loadingUI;
	private UILabel loadingLabel;
	private AsyncOperation async;
	void Start () {

		loadingUI = GetComponent <UISprite> ();
		loadingUI.fillAmount = 0;
		loadingLabel = GetComponentInChildren<UILabel> ();
		StartCoroutine(LoadScene());
	}

	void Update () {

		// async is already set, because LoadScene's first step runs inside StartCoroutine during
		// Start.
		loadingUI.fillAmount = async.progress;
		loadingLabel.text = string.Format ("Loading {0}%",  (int) (async.progress * 100));
	}
	IEnumerator LoadScene(){
		async = Application.LoadLevelAsync ("game");
		yield return async;
	}

    
}
