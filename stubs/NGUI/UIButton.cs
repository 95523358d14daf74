// Stand-in for NGUI's UIButton: runs its onClick list when clicked while enabled.
using System.Collections.Generic;

public class UIButton : UIWidgetContainer
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	bool mIsEnabled = true;

	public bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set { mIsEnabled = value; }
	}

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}
