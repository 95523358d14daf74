// Stand-in for NGUI's UIGrid: lays its children out in fixed-size cells (UITable's repositioning).
using UnityEngine;

public class UIGrid : UITable
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	protected override Vector3 Step(Transform child)
	{
		return arrangement == Arrangement.Horizontal ? new Vector3(cellWidth, 0f, 0f) : new Vector3(0f, -cellHeight, 0f);
	}
}
