// Stand-in for NGUI's UITable: lays its children out in rows and columns by their widget sizes.
using System.Collections.Generic;
using UnityEngine;

public class UITable : UIWidgetContainer
{
	public int columns;
	public Vector2 padding = Vector2.zero;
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
		List<Transform> list = NGUITools.GetChildren(transform, hideInactive, sorted);
		float x = 0f, y = 0f, rowHeight = 0f;
		for (int i = 0; i < list.Count; i++)
		{
			if (columns > 0 && i > 0 && i % columns == 0)
			{
				x = 0f;
				y -= rowHeight + padding.y;
				rowHeight = 0f;
			}
			UIWidget w = list[i].GetComponentInChildren<UIWidget>();
			list[i].localPosition = new Vector3(x, y, list[i].localPosition.z);
			x += (w != null ? w.width : 0) + padding.x;
			rowHeight = Mathf.Max(rowHeight, w != null ? w.height : 0);
		}
	}
}
