using UnityEngine;

/// <summary>
/// Touch input for the player: the HUD's buttons and drags become the player's activities and
/// attempts.
/// </summary>
public class MobileFPSInput : MonoBehaviour
{
	protected vp_FPPlayerEventHandler m_Player;

	protected vp_FPPlayerEventHandler Player
	{
		get
		{
			if (m_Player == null)
			{
				m_Player = GetComponent<vp_FPPlayerEventHandler>();
			}
			return m_Player;
		}
	}

	/// <summary>
	/// A drag turns the view: x turns it right, y raises it; the pitch stays within 90 degrees.
	/// </summary>
	public void CameraMove(Vector2 delta)
	{
		Vector2 rotation = Player.Rotation.Get();
		Player.Rotation.Set(new Vector2(Mathf.Clamp(rotation.x - delta.y, -90f, 90f), rotation.y + delta.x));
	}

	public void Shoot(bool press)
	{
		if (press)
		{
			Player.Attack.TryStart();
		}
		else
		{
			Player.Attack.TryStop();
		}
	}

	public void ChangeToNextWeapon()
	{
		Player.SetNextWeapon.Try();
	}

	public void Reload()
	{
		Player.Reload.TryStart();
	}

	/// <summary>
	/// Each tap toggles the zoom.
	/// </summary>
	public void Zoom()
	{
		if (!Player.Zoom.TryStart())
		{
			Player.Zoom.TryStop();
		}
	}

	public bool NextScopeMagnification()
	{
		return Player.NextScopeMagnification.Try();
	}
}
