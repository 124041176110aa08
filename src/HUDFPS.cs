/*
 * Shows an averaged frame rate in a small GUI box at the bottom-left, refreshed every
 * updateInterval seconds.
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
	
	public float updateInterval = 0.5F;
	private float accum   = 0; // FPS accumulated over the interval
	private int   frames  = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	string s = " ";
	
	void  Start ()
	{
		timeleft = updateInterval;  
	}
	
	void  Update ()
	{
		timeleft -= Time.deltaTime;
		// Adds each frame's rate scaled by timeScale. For example, 30 frames at deltaTime 1/60 sum
		// to 1800, which averages to 60 FPS.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		if( timeleft <= 0.0 )
		{

			float fps = accum/frames;
			string myFormat = fps.ToString()+ " FPS";
			s = myFormat;
			timeleft = updateInterval;
			accum   = 0.0F;
			frames  = 0;
		}
	}

	void OnGUI()
	{
		GUI.TextField(new Rect(0, Screen.height-20, 100,20), s);
	}
}
