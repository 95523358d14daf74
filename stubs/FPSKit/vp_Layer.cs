// Stand-in for the FPS kit's vp_Layer: sets an object's layer, optionally on all its children.
using UnityEngine;

public static class vp_Layer
{
	public static void Set(GameObject obj, int layer, bool recursive = false)
	{
		obj.layer = layer;
		if (recursive)
			foreach (Transform t in obj.transform)
				Set(t.gameObject, layer, true);
	}
}
