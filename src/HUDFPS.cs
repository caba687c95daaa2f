using UnityEngine;
using UnityEngine.UI;

public class HUDFPS :  MonoBehaviour
{

	// Attach this to a UI Text to make a frames/second indicator.
	//
	// It calculates frames/second over each updateInterval,
	// so the display does not keep changing wildly.
	//
	// It is also fairly accurate at very low FPS counts (<10).
	// We do this not by simply counting frames per interval, but
	// by accumulating FPS for each frame. This way we end up with
	// correct overall FPS even if the interval renders something like
	// 5.5 frames.

	public  float updateInterval = 0.5f;

	private float accum = 0.0f; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	private Text text;

	void Start()
	{
		timeleft = updateInterval;  
		// A Text component is required on the same GameObject.
		text = GetComponent<Text> ();
	}

	void Update()
	{
		timeleft -= Time.deltaTime;
		// Each frame adds its instantaneous FPS. At timeScale 1 and a 0.02 s frame, that adds 50.
		// A timeScale of 0 makes the readout 0.
		accum += Time.timeScale/Time.deltaTime;
		++frames;

		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",fps);
			text.text = format;

			if(fps < 10)
				text.color = Color.red;
			else if(fps < 30)
				text.color = Color.yellow;
			else
				text.color = Color.green;
			// Resetting instead of adding discards the overshoot past zero, so every window starts
			// at a full updateInterval.
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
