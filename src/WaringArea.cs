using UnityEngine;

/// <summary>
/// An area that warns the player on one side of the screen. (Build skeleton; filled in by its own
/// issue.)
/// </summary>
public class WaringArea : MonoBehaviour
{
	public WarningType CurrentType;
}
