using UnityEngine;

/// <summary>
/// On a car map the enemy waves follow the car: each point it reaches (CarStartNextWave) starts
/// the next wave, and GamingManager starts none by time.
/// </summary>
public class CarWaveManager : MonoBehaviour
{
	public void StartNextEnemyWave()
	{
		GamingManager.Instance.StartNextEnemyWave();
	}
}
