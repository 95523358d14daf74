// Stand-in for the FPS kit's vp_TimeUtility: time scale, pausing and fading of Time.timeScale.
using UnityEngine;

/// <summary>
/// Pausing saves the current time scale and restores it on resume.
/// </summary>
public static class vp_TimeUtility
{
	static bool paused;
	static float timeScaleBeforePause = 1;

	public static float TimeScale
	{
		get { return Time.timeScale; }
		set { Time.timeScale = Mathf.Clamp(value, 0, 100); }
	}

	public static bool Paused
	{
		get { return paused && Time.timeScale == 0; }
		set
		{
			if (value == Paused)
				return;
			paused = value;
			if (value)
			{
				timeScaleBeforePause = Time.timeScale;
				Time.timeScale = 0;
			}
			else
				Time.timeScale = timeScaleBeforePause;
		}
	}

	public static void FadeTimeScale(float targetTimeScale, float fadeSpeed)
	{
		if (TimeScale == targetTimeScale)
			return;
		TimeScale = Mathf.Lerp(TimeScale, targetTimeScale, Time.deltaTime * 60 * fadeSpeed);
		if (Mathf.Abs(TimeScale - targetTimeScale) < 0.01f)
			TimeScale = targetTimeScale;
	}
}
