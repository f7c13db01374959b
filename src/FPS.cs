using UnityEngine;

public class FPS : MonoBehaviour {
	// Attach this to a GUIText to make a frames/second indicator.
	//
	// It calculates frames/second over each updateInterval,
	// so the display does not keep changing wildly.
	//
	// It is also fairly accurate at very low FPS counts (<10).
	// We do this not by simply counting frames per interval, but
	// by accumulating FPS for each frame. This way we end up with
	// correct overall FPS even if the interval renders something like
	// 5.5 frames.
	//
	public float updateInterval = 0.5f;

	private float accum   = 0;  // FPS accumulated over the interval
	private float frames  = 0;  // Frames drawn over the interval
	private float timeleft; 	// Left time for current interval

	void  Start ()
	{

		if( !guiText )
		{
			print ("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}

		timeleft = updateInterval;
	}

	void  Update ()
	{

		timeleft -= Time.deltaTime;
		// Adds each frame's own rate. Frames of 0.1 and 0.2 seconds at timeScale 1 give accum 15
		// over 2 frames, shown as 7.50.
		accum += Time.timeScale/Time.deltaTime;
		++frames;

		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			guiText.text = "" + (accum/frames).ToString("f2");
			// Any overshoot past zero is dropped, so each interval restarts at full length.
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0.0f;
		}
	}
}
