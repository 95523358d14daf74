/*
 * Spawns a pooled copy of the particle at this object's position and rotation whenever the named
 * Messenger event fires, either at once or after delay seconds.
 */
using UnityEngine;

public class MessengerSpawnParticle : MonoBehaviour {
	public string messengerName;
	public ParticleSystem particle;
	public float delay;
	
	Transform m_Transform;

	// Use this for initialization
	void Start () {
		// Destroy only takes effect at the end of the frame, so the listener below is still added
		// and OnDestroy removes it again.
		if(string.IsNullOrEmpty(messengerName)){
			Destroy (gameObject);
		}
		Messenger.AddListener(messengerName,SpawnParticle);
		m_Transform = transform;
	}
	
	void OnDestroy(){
		Messenger.RemoveListener(messengerName,SpawnParticle);
	}
	
	void SpawnParticle(){
		
		if(delay <= 0){
			PathologicalGames.PoolManager.Pools["ParticlesPool"].Spawn(particle,m_Transform.position,m_Transform.rotation);
		}
		else{
			// The delayed spawn reads the transform when the timer fires, not when the event was
			// sent.
			vp_Timer.In(delay, delegate() {
				PathologicalGames.PoolManager.Pools["ParticlesPool"].Spawn(particle,m_Transform.position,m_Transform.rotation);
			}, null);
		}
	}
}
