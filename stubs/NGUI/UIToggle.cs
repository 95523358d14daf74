// Stand-in for NGUI's UIToggle: an on/off state, optionally one of a group, flipped by clicks, shown by its active sprite's alpha,
// reported through onChange.
using System.Collections.Generic;

public class UIToggle : UIWidgetContainer
{
	public static List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;

	public int group;
	public bool startsActive;
	public bool optionCanBeNone;
	public UIWidget activeSprite;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mIsActive = true;
	bool mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value || optionCanBeNone) Set(value);
		}
	}

	void OnEnable()
	{
		list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}

	void Start()
	{
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	void OnClick()
	{
		if (enabled) value = !value;
	}

	void Set(bool state)
	{
		if (!mStarted)
		{
			mIsActive = startsActive = state;
			return;
		}
		if (mIsActive == state) return;
		if (state && group != 0)
		{
			foreach (UIToggle t in list.ToArray())
				if (t != this && t.group == group) t.Set(false);
		}
		mIsActive = state;
		// The sprite's alpha changes at once here, while NGUI fades it with a TweenAlpha unless
		// instantTween is set.
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
		UIToggle before = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = before;
	}
}
