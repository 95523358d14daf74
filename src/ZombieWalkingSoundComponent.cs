/*
 * Plays random walking sounds in a loop while enabled, using the moving sound names of the
 * object's registered handler. The names are loaded from "Audios/" without localization. Unlike
 * the damage sound loop, this loop waits before its first sound.
 */
using UnityEngine;
using System.Collections;

public class ZombieWalkingSoundComponent : MonoBehaviour {

	[SerializeField] float minSoundDelay;

	[SerializeField]float maxSoundDelay;

	private AudioClip[] walingAudios;
	private BehaviorDamageHandler handler;
	private AudioSource audioSource;

	// Use this for initialization
	void  Awake () {

		handler = GamingManager.Instance.GameObjectBehaviorHandlers[gameObject];
		int length = handler.move.MovingSoundArray.Length;
		walingAudios = new AudioClip[length];
		for (int i = 0 ; i < length ; i++){
			walingAudios[i] = GamingResourceManager.Load<AudioClip>("Audios/" + handler.move.MovingSoundArray[i]); 
		}
		audioSource = audio;
	
	}
	
	void OnEnable(){

		StartCoroutine ("PlaySound");

	}
	
	IEnumerator PlaySound(){

		float delay = 0;
		
		while (true){
			
			// The first wait is only the random gap. Each later wait is the current clip's length
			// plus a new gap, because DoPlaySound overwrites delay after every wait.
			delay += Random.Range(minSoundDelay, maxSoundDelay);
			yield return new WaitForSeconds(delay);
			delay = DoPlaySound();

			
		}
		
		
	}

	float DoPlaySound(){
		
		if (!audioSource.isPlaying) {

			audioSource.clip = walingAudios[Random.Range(0,walingAudios.Length)];
			audioSource.Play();

		}
		return audioSource.clip.length;
		
	}

	void OnDisable(){
		
		StopCoroutine("PlaySound");
		
	}
	

}
