/*
 * Requests its assigned clip as background music each time the object is enabled.
 */
using UnityEngine;

public class PlayBGMOnEnable : MonoBehaviour {
	public AudioClip BGM;
	private void OnEnable() {
		AudioController.PlayBGM(BGM);
	}
}
