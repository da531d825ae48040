using UnityEngine;

public class RefreshTime : MonoBehaviour {
	public int prevFrame = 0; // Number of last frame.
	public float prevTime = 0; // Time of last frame (real seconds since startup).
	public float calculatedDeltaTime = 0f; // Just like Time.deltaTime.
	public float calculatedRefreshRate = 0f; // 1 / Time.deltaTime.
	
	public float rtime; // unity deltaTime
	public float err; // Error on calculatedDeltaTime

	public float timeSinceLoad;
	
	// Use this for initialization
	private void Start ()
	{
		timeSinceLoad = 0f;
		// Starts timing here, so the first interval excludes loading.
		prevTime = Time.realtimeSinceStartup;
		prevFrame = Time.frameCount;
		
	}
	
	// Update is called once per frame
	private void Update ()
	{
		// Calculate AvgFrameTime:
		int currFrame = Time.frameCount;
		// Skips a second call within one frame, which would divide by zero frames.
		if(currFrame != prevFrame)
		{
			float currTime = Time.realtimeSinceStartup;
			// Calculate frame time:
			calculatedDeltaTime = (currTime - prevTime) / (currFrame - prevFrame);
			calculatedRefreshRate = (currFrame - prevFrame) / (currTime - prevTime);
			prevTime = currTime;
			prevFrame = currFrame;
		}
		rtime = Time.deltaTime;
		err = rtime - calculatedDeltaTime;

		// Runs even when the frame did not advance, so a repeat call adds the last frame time
		// again.
		timeSinceLoad += calculatedDeltaTime;
	}

	public float deltaTime
	{
		get
		{
			return calculatedDeltaTime;
		}
	}

	public float refreshRate
	{
		get
		{
			return calculatedRefreshRate;
		}
	}
}
