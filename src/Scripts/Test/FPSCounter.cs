using UnityEngine;

public class FPSCounter : MonoBehaviour {

float updateInterval = 0.5f;

private tk2dTextMesh display;
private float accum /* FPS accumulated over the interval */;
private int frames /* Frames drawn over the interval */;
private float timeleft /* Left time for current interval */;
	
void Start ()
{
	display= GetComponent<tk2dTextMesh>();
	timeleft = updateInterval;
}

void Update()
{
	timeleft-=Time.deltaTime;
	// Sums instantaneous fps scaled by timeScale and shows the average every 0.5s: 30 frames
	// summing 1800 show 60.00.
	accum+= Time.timeScale/Time.deltaTime;
	++frames;
	if(timeleft<=0.0)
	{
		display.text = ""+(accum/frames).ToString("f2");
		display.Commit();
		timeleft = updateInterval;
		accum = 0;
		frames=0;
	}
}
}
