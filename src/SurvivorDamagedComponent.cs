/*
 * Plays random damage sounds in a loop while the object is enabled. Awake needs the object
 * registered in GameObjectBehaviorHandlers, because the dictionary indexer throws for a missing
 * key. It loads each localized sound name from "Audios/".
 */
using UnityEngine;
using System.Collections;

public class SurvivorDamagedComponent : MonoBehaviour {

	[SerializeField] float minSoundDelay;
	
	[SerializeField]float maxSoundDelay;


	private BehaviorDamageHandler handler;
	private AudioClip[] damagedSounds;
	private AudioSource audioSource;

	// Use this for initialization
	void  Awake () {

		handler = GamingManager.Instance.GameObjectBehaviorHandlers[gameObject];
		int length = handler.health.DamageSoundArray.Length;
		damagedSounds = new AudioClip[length];
		for (int i = 0 ; i < length ; i++){
			damagedSounds[i] = GamingResourceManager.Load<AudioClip>("Audios/" + Localization.Get(handler.health.DamageSoundArray[i])); 
		}
		audioSource = audio;
	
	}

	void OnEnable(){
		
		StartCoroutine ("PlayDamagedSound");
		
	}

	float DoPlaySound(){
		
		
		if (!audioSource.isPlaying) {
			
			audioSource.clip = damagedSounds[Random.Range(0,damagedSounds.Length)];
			audioSource.Play();
			
		}
		// Returns the current clip's length even when no new clip was started, so a playing sound
		// is never cut off.
		return audioSource.clip.length;
		
	}

	IEnumerator PlayDamagedSound(){
		
		float delay = 0;
		
		while (true){
			delay = DoPlaySound();
			// The wait is the clip length plus a random gap; a 1.2 s clip with a 0.5 s gap waits
			// 1.7 s.
			delay += Random.Range(minSoundDelay, maxSoundDelay);
			yield return new WaitForSeconds(delay);
		}
	}
	
	void OnDisable(){
		
		StopCoroutine("PlayDamagedSound");
		
	}
}
