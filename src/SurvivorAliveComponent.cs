/*
 * Keeps a pooled particle effect attached above the object while it is enabled. The prefab is
 * loaded once in Awake under its localized name, spawned from "ParticlesPool" and parented on
 * enable, then returned on disable.
 */
using UnityEngine;
using PathologicalGames;

public class SurvivorAliveComponent : MonoBehaviour {

	[SerializeField]string effectNameWithOutLocalized;
	[SerializeField]Vector3 effectPositionOffSet = new Vector3(0f, 4.0f, 0f);

	private Transform effectPrefab;
	
	private Transform runningEffect;
	
	private Transform m_Transform;

	// Use this for initialization
	void  Awake () {
		m_Transform = transform ;
		effectPrefab = GamingResourceManager.Load<Transform>(Localization.Get(effectNameWithOutLocalized));
	
	}

	void OnEnable(){
	
		runningEffect = PoolManager.Pools["ParticlesPool"].Spawn (effectPrefab,m_Transform.position + effectPositionOffSet,effectPrefab.rotation);

		runningEffect.parent = m_Transform;

	}

	void OnDisable(){

		// The effect is despawned only while the pool is still registered.
		if (PoolManager.Pools.ContainsKey("ParticlesPool")){
			PoolManager.Pools["ParticlesPool"].Despawn(runningEffect);
			runningEffect = null;
		}



	}

	
}
