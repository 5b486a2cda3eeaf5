using UnityEngine;

/// <summary>
/// Timing for the control selection shown while the game is paused: Time.deltaTime is 0 then, so
/// animations there step by the frame's real time.
/// </summary>
public static class ControlSelectionFirstTime
{
	static int lastFrame = -1;
	static float lastRealTime, frameRealTime;

	/// <summary>The real time in seconds since the previous frame, whatever Time.timeScale is.</summary>
	public static float delTaTime
	{
		get
		{
			if (Time.frameCount != lastFrame) {
				frameRealTime = (lastFrame == Time.frameCount - 1) ? Time.realtimeSinceStartup - lastRealTime : 0f;
				lastRealTime = Time.realtimeSinceStartup;
				lastFrame = Time.frameCount;
			}
			return frameRealTime;
		}
	}
}
