// Stand-in for NGUI's UIProgressBar and UISlider: a 0..1 value, optionally in steps, reported through onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	public static UIProgressBar current;

	public UIWidget foregroundWidget;
	public UIWidget backgroundWidget;
	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1f;

	public float value
	{
		get
		{
			if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return mValue;
		}
		set
		{
			float before = this.value;
			mValue = Mathf.Clamp01(value);
			if (before != this.value && current == null)
			{
				current = this;
				EventDelegate.Execute(onChange);
				current = null;
			}
		}
	}

	public float alpha
	{
		get { return foregroundWidget != null ? foregroundWidget.alpha : backgroundWidget != null ? backgroundWidget.alpha : 1f; }
		set
		{
			if (foregroundWidget != null) foregroundWidget.alpha = value;
			if (backgroundWidget != null) backgroundWidget.alpha = value;
		}
	}

	/// <summary>
	/// The body is empty here, so the foreground is never redrawn; NGUI's ForceUpdate redraws the
	/// bar to match its value.
	/// </summary>
	public void ForceUpdate()
	{
	}
}

public class UISlider : UIProgressBar
{
}
