/*
 * Finds the scene's CarWaveManager, caches it, and tells it to start the next enemy wave; nothing
 * happens if none exists.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("FPS")]
public class CarStartNextWave : HutongGames.PlayMaker.FsmStateAction
{
	private CarWaveManager waveManager;
	public override void OnEnter ()
	{
		if (waveManager == null)
		{
			waveManager = GameObject.FindObjectOfType<CarWaveManager>();
		}
		
		if (waveManager != null)
		{
			waveManager.StartNextEnemyWave();
		}
			
		Finish();
	}
}
