using UnityEngine;

/// <summary>
/// The turret's aim. (Build skeleton; filled in by its own issue.)
/// </summary>
public class AITurret : MonoBehaviour
{
	public float ViewRange;
}
