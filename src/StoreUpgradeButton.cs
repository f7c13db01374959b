using UnityEngine;

public class StoreUpgradeButton : MonoBehaviour {

	private UISlider progressBar;

	void Start () {
		//get the progressbar
		progressBar = this.gameObject.GetComponentInChildren<UISlider>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
		
	public void Upgrade(){
		// Each call adds a fifth. The button disables only when the value equals exactly 1.
		progressBar.value += 0.2f;
		
		if(progressBar.value == 1){
				this.gameObject.GetComponent<UIButton>().isEnabled = false;	
		}
	}
}
