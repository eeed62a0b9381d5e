using UnityEngine;

public class HUDFPS : MonoBehaviour
{
	public float updateInterval = 0.5f;
	
	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	
	public SpriteText ThisSpriteText;


	void Start()
	{
		timeleft = updateInterval;
	}
	
	void Update()
	{
		timeleft -= Time.deltaTime;
		// Adds each frame's instantaneous rate, scaled by timeScale. At deltaTime 0.02 this adds
		// 50, and while timeScale is 0 it adds 0.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// This is the mean of the per-frame rates over the interval, not the frame count
			// divided by the elapsed time.
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",fps);
			ThisSpriteText.Text = format;
			
			// Resets to the full interval rather than carrying any overshoot, so intervals drift
			// slightly longer than updateInterval.
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
		
	}	

}
