using UnityEngine;

/// <summary>
/// Sends the enemy waves along the car path. (Build skeleton; filled in by its own issue.)
/// </summary>
public class CarWaveManager : MonoBehaviour
{
	public void StartNextEnemyWave()
	{
	}
}
