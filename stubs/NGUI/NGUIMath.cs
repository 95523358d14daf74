// Stand-in for NGUI's NGUIMath and RealTime: spring damping of a velocity, and frame time that ignores the time scale.
using UnityEngine;

public static class NGUIMath
{
	public static Vector2 SpringDampen(ref Vector2 velocity, float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		velocity *= Mathf.Pow(1f - strength * 0.001f, deltaTime * 1000f);
		return velocity;
	}
}

public static class RealTime
{
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
