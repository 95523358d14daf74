// Stand-in for NGUI's UICenterOnChild: springs the panel so that a child (the nearest one when enabled) sits at its centre.
using UnityEngine;

/// <summary>
/// Centring uses the panel's transform position. With no panel, onFinished is called at once
/// instead of after a spring.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public OnCenterCallback onCenter;
	public SpringPanel.OnFinished onFinished;
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void OnEnable()
	{
		Recenter();
	}

	public void Recenter()
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		Vector3 center = panel != null ? panel.cachedTransform.position : transform.position;
		Transform closest = null;
		float min = float.MaxValue;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float d = (t.position - center).sqrMagnitude;
			if (d < min)
			{
				min = d;
				closest = t;
			}
		}
		if (closest != null) CenterOn(closest);
	}

	public void CenterOn(Transform target)
	{
		mCenteredObject = target.gameObject;
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (panel != null)
		{
			Transform pt = panel.cachedTransform;
			Vector3 offset = pt.InverseTransformPoint(target.position);
			UIScrollView sv = panel.GetComponent<UIScrollView>();
			if (sv != null && !sv.canMoveHorizontally) offset.x = 0f;
			if (sv != null && !sv.canMoveVertically) offset.y = 0f;
			offset.z = 0f;
			SpringPanel.Begin(panel.cachedGameObject, pt.localPosition - offset, springStrength).onFinished = onFinished;
		}
		if (onCenter != null) onCenter(mCenteredObject);
		if (panel == null && onFinished != null) onFinished();
	}
}
