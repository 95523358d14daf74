using UnityEngine;

/// <summary>
/// Tween a progress value shown on a progress bar or slider.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween Progress")]
public class TweenProgress : UITweener
{
	public float from;
	public float to = 1f;

	UIProgressBar mBar;
	float mValue;

	/// <summary>
	/// Target bar, looked up on this object, then in children.
	/// </summary>
	public UIProgressBar ProgressBar
	{
		get
		{
			if (mBar == null)
			{
				mBar = GetComponent<UIProgressBar>();

				if (mBar == null)
				{
					mBar = GetComponentInChildren<UIProgressBar>();
				}
			}
			return mBar;
		}
	}

	/// <summary>
	/// Tween's current value; without a bar it is only kept here.
	/// </summary>
	public float value
	{
		get
		{
			return ProgressBar != null ? ProgressBar.value : mValue;
		}
		set
		{
			mValue = value;
			if (ProgressBar != null)
			{
				ProgressBar.value = value;
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Mathf.Lerp(from, to, factor);
	}

	public override void SetStartToCurrentValue()
	{
		from = value;
	}

	/// <summary>
	/// Start the tweening operation from the value now shown.
	/// </summary>
	public static TweenProgress Begin(GameObject go, float duration, float targetValue)
	{
		TweenProgress comp = Begin<TweenProgress>(go, duration);
		comp.from = comp.value;
		comp.to = targetValue;

		// If the duration is 0 or less, tweening will be skipped.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
