using System;
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour
{
	float accum = 0f; // FPS accumulated over the interval
	int frames= 0; // Frames drawn over the interval
	float timeleft; // Left time for current interval
	Text text;
	
	public float updateInterval = 0.5f; // How often should the number be updated
	
	// Use this for initialization
	void Start()
	{
		text = GetComponent<Text>();
		timeleft = updateInterval;
	}
	
	// Update is called once per frame
	void Update()
	{
		timeleft -= Time.deltaTime;
		// Adds each frame's own rate, so the shown value is the mean of those rates, e.g. frames
		// of 0.01 and 0.03 s give (100 + 33.3) / 2 = 66.7.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			string format = String.Format("{0:F2} FPS",fps);
			
			
			text.fontSize = 37;	
			text.text = format;
			
			
			// Red under 10, yellow under 30, green otherwise.
			if(fps < 10){
				text.color = Color.red;
				
				
			}else if(fps < 30){
				text.color = Color.yellow;
				
			}else{
				text.color = Color.green;
				
			}
			
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
