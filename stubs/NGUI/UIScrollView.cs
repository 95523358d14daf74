// Stand-in for NGUI's UIScrollView: the scroll axes of a clipped panel and a return to its start.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
	}

	public Movement movement = Movement.Horizontal;
	Vector3 mStart;

	public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }

	public bool canMoveVertically { get { return movement != Movement.Horizontal; } }

	void Awake()
	{
		mStart = transform.localPosition;
	}

	public void ResetPosition()
	{
		transform.localPosition = mStart;
	}
}
