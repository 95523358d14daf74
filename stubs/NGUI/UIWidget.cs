// Stand-in for NGUI's UIWidget: colour, alpha and size of a drawn element.
using UnityEngine;

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	UIPanel mPanel;

	public override float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
			return mPanel;
		}
	}
}
