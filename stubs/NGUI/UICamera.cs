// Stand-in for NGUI's UICamera: delivers touch events; Tap sends a press, a release and a click to an object.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tap reaches the object directly, without a raycast, and is dropped while the first UICamera is
/// disabled.
/// </summary>
public class UICamera : MonoBehaviour
{
	public enum ClickNotification
	{
		None,
		Always,
		BasedOnDelta,
	}

	public class MouseOrTouch
	{
		public Vector2 totalDelta;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	static List<UICamera> list = new List<UICamera>();
	public static UICamera current;
	public static MouseOrTouch currentTouch;

	void Awake()
	{
		list.Add(this);
	}

	void OnDestroy()
	{
		list.Remove(this);
	}

	public static void Tap(GameObject go)
	{
		current = list.Count > 0 ? list[0] : null;
		if (current != null && !current.enabled)
		{
			Debug.Log("UICamera: input is off, tap on " + go.name + " ignored");
			return;
		}
		UIButton button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled) return;
		currentTouch = new MouseOrTouch();
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (currentTouch.clickNotification != ClickNotification.None)
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		currentTouch = null;
	}
}
