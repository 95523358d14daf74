// Stand-in for the scene transition kit (SM*): a transition object survives the level load, plays
// its out phase, loads screenName, then plays its in phase and removes itself. It sends
// SMOnTransitionOut at the start and SMOnTransitionIn at the end to its own object.
using System.Collections;
using UnityEngine;

public enum SMTransitionState { Starting, Hold, Ending }

public static class SMTransitionUtils
{
	public static float SmoothProgress(float start, float duration, float time)
	{
		float t = Mathf.Clamp01((time - start) / duration);
		return t * t * (3 - 2 * t);
	}
}

public abstract class SMTransition : MonoBehaviour
{
	public string screenName;
	protected SMTransitionState state = SMTransitionState.Starting;

	protected virtual void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		StartCoroutine(Run());
	}

	IEnumerator Run()
	{
		SendMessage("SMOnTransitionOut", SendMessageOptions.DontRequireReceiver);
		yield return StartCoroutine(Phase());
		state = SMTransitionState.Hold;
		yield return StartCoroutine(DoLoadLevel());
		state = SMTransitionState.Ending;
		yield return StartCoroutine(Phase());
		SendMessage("SMOnTransitionIn", SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}

	IEnumerator Phase()
	{
		float elapsed = 0;
		while (Process(elapsed))
		{
			yield return null;
			elapsed += Time.deltaTime;
		}
	}

	// Called each frame of a phase with the time spent in it; false ends the phase.
	protected abstract bool Process(float elapsedTime);

	protected virtual IEnumerator DoLoadLevel()
	{
		yield return LoadLevel();
	}

	protected virtual object LoadLevel()
	{
		return Application.LoadLevelAsync(screenName);
	}
}

public class SMFadeTransition : SMTransition
{
	public Texture overlayTexture;
	public float duration = 0.5f;
	protected float progress;

	protected override bool Process(float elapsedTime)
	{
		float t = state == SMTransitionState.Ending ? duration - elapsedTime : elapsedTime;
		progress = SMTransitionUtils.SmoothProgress(0, duration, t);
		return elapsedTime < duration;
	}

	public virtual void OnGUI()
	{
		GUI.depth = 0;
		Color oldColor = GUI.color;
		GUI.color = new Color(1f, 1f, 1f, progress);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), overlayTexture);
		GUI.color = oldColor;
	}
}

public class SMBlindsTransition : SMFadeTransition
{
	public int blinds = 8;

	public override void OnGUI()
	{
		GUI.depth = 0;
		float height = (float)Screen.height / blinds;
		for (int i = 0; i < blinds; i++)
			GUI.DrawTexture(new Rect(0, i * height, Screen.width, height * progress), overlayTexture);
	}
}
