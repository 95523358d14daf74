// Stand-in for NGUI's UIPanel and UIDrawCall.Clipping: a group of widgets with its own alpha and clipping.
using UnityEngine;

public class UIPanel : UIRect
{
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	float mAlpha = 1f;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public void Refresh()
	{
	}
}

public class UIDrawCall
{
	public enum Clipping
	{
		None,
		SoftClip,
	}
}
