// Stand-in for NGUI's SpringPanel: springs a panel's local position to a target, then calls onFinished.
using UnityEngine;

/// <summary>
/// Only localPosition moves; onFinished runs once, when within 0.1 of the target.
/// </summary>
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update()
	{
		Vector3 pos = transform.localPosition;
		pos = Vector3.Lerp(pos, target, Mathf.Clamp01(strength * Time.unscaledDeltaTime));
		if ((pos - target).sqrMagnitude < 0.01f)
		{
			pos = target;
			enabled = false;
		}
		transform.localPosition = pos;
		if (!enabled && onFinished != null) onFinished();
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
