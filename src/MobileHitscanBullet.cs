using UnityEngine;

/// <summary>
/// The game's bullet. (Build skeleton; filled in by its own issue.)
/// </summary>
public class MobileHitscanBullet : MonoBehaviour
{
	public float Damage;
	public float Range;
}
