// Stand-in for NGUI's UIGrid: lays its children out in fixed-size cells.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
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
		for (int i = 0; i < list.Count; i++)
		{
			float z = list[i].localPosition.z;
			list[i].localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * i, 0f, z) : new Vector3(0f, -cellHeight * i, z);
		}
	}
}
