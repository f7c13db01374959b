using UnityEngine;

public class SlicedSprites : MonoBehaviour {
	
	private Vector3 windowPosition;//position of the window
	private int dimensionsX;//default width dimention of the window
	private int dimensionsY;//default height dimention of the window

	void Start () {
	
		// Captured once in Start. ResetWindow restores these values, which are still zero if it
		// runs before Start.
		windowPosition = this.transform.localPosition;
		dimensionsX = this.gameObject.GetComponent<UISprite>().width;
		dimensionsY = this.gameObject.GetComponent<UISprite>().height;
	}
	
	public void ResetWindow(){
		//Reset the position
		transform.localPosition = windowPosition;
		//Restore the original width and height
		this.gameObject.GetComponent<UISprite>().width = dimensionsX;
		this.gameObject.GetComponent<UISprite>().height = dimensionsY;
	}
}
