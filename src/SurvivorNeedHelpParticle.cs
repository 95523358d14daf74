/*
 * Shows at most one pooled help particle at a time. Awake loads the effect prefab named by the
 * localized "prefab-help" entry and keeps the prefab's own position as an offset added at each
 * spawn. ShowHelpAt does nothing while a particle is playing, HideHelp returns it to
 * "ParticlesPool", and disabling the object hides it.
 */
using UnityEngine;
using System.IO;

public class SurvivorNeedHelpParticle : MonoBehaviour {

	Transform helpParticle;
	
	bool isPlaying;
	
	Transform playingParticle;

	Vector3 positionfix = Vector3.zero;

	void Awake () {
		string path = Path.Combine("Effects",Localization.Get("prefab-help"));
		var particlePrefab = GamingResourceManager.Load<GameObject>(path);
		helpParticle = particlePrefab.transform;
        positionfix = helpParticle.position;
	}
	
	
	public void ShowHelpAt( Vector3 position){
		if( helpParticle == null){
			return;
		}
		if( isPlaying){
			return;
		}
        playingParticle = PathologicalGames.PoolManager.Pools["ParticlesPool"].Spawn(helpParticle, position + positionfix, Quaternion.identity);
		isPlaying = true;
	}
	
	public void HideHelp(){
		if( playingParticle == null){
			return;
		}
		if( !isPlaying){
			return;
		}
        PathologicalGames.PoolManager.Pools["ParticlesPool"].Despawn(playingParticle);
		isPlaying = false;
	}

	void OnDisable () {
		HideHelp();	
	}
    




}
