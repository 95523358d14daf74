// Stand-in for NGUI's UIInput: an editable text shown on its label, reported through onChange.
using System.Collections.Generic;

public class UIInput : UIWidgetContainer
{
	public static UIInput current;

	public UILabel label;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			if (value == null) value = "";
			if (mValue == value) return;
			mValue = value;
			if (label != null) label.text = value;
			UIInput before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}

	protected virtual void OnSelect(bool isSelected)
	{
	}
}
