using UnityEngine;

public class FPS : MonoBehaviour
{
	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnGUI() 
	{
		// Shows the mean of every call's rate since enable. For example, 0.02 s calls give 1/0.02
		// = 50.
		timeleft -= Time.deltaTime;
		accum += Time.timeScale/Time.deltaTime;
		frames += 1;
		float fps = accum/frames;
		GUI.Button(new Rect(10, 10, 100, 30), fps.ToString());
	}
}
