// Stand-in for NGUI's UITable: lays its children out in a row by their widget sizes. UIGrid repositions
// through it, with its own cells.
using UnityEngine;

public class UITable : UIWidgetContainer
{
	public bool sorted;
	public bool hideInactive = true;
	public bool repositionNow;

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (repositionNow) Reposition();
	}

	public void Reposition()
	{
		repositionNow = false;
		Vector3 next = Vector3.zero;
		foreach (Transform t in NGUITools.GetChildren(transform, hideInactive, sorted))
		{
			t.localPosition = new Vector3(next.x, next.y, t.localPosition.z);
			next += Step(t);
		}
	}

	protected virtual Vector3 Step(Transform child)
	{
		UIWidget w = child.GetComponentInChildren<UIWidget>();
		return new Vector3(w != null ? w.width : 0, 0f, 0f);
	}
}
