/*
 * Hides itself when GameController disables Everyplay, and opens the Everyplay sharing dialog when
 * clicked.
 */
using UnityEngine;

public class EveryplayShareButton : MonoBehaviour {
	
	private GameObject GameObject;
	
	void Awake () {
		GameObject = this.gameObject;
	}
	
	void OnEnable() {
		GameObject.SetActive(GameController.EnableEveryplay);
	}
	
	void OnClick() {
		EveryplayManager.ShowSharingModal();
	}
}
