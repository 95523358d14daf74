// Stand-in for NGUI's UIRoot: the top of a UI, converting screen pixels to UI units.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 768;

	public float pixelSizeAdjustment
	{
		get { return Screen.height > 0 ? (float)manualHeight / Screen.height : 1f; }
	}

	public static float GetPixelSizeAdjustment(GameObject go)
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(go);
		return root != null ? root.pixelSizeAdjustment : 1f;
	}
}
