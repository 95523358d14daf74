using UnityEngine;

/// <summary>
/// Touch input for the player. (Build skeleton; filled in by its own issue.)
/// </summary>
public class MobileFPSInput : MonoBehaviour
{
	public void CameraMove(Vector2 delta)
	{
	}

	public void Shoot(bool press)
	{
	}

	public void ChangeToNextWeapon()
	{
	}

	public void Reload()
	{
	}

	public void Zoom()
	{
	}

	public bool NextScopeMagnification()
	{
		return false;
	}
}
