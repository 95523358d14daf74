/*
 * Hides its object on Awake and again when a finishing TweenAlpha ends at alpha 0, so a fade out
 * leaves it inactive.
 */
using UnityEngine;

public class TweenAlphaCompletedDeactive : MonoBehaviour {
	GameObject GameObject;
	void Awake(){
		GameObject = this.gameObject;
		this.GameObject.SetActive(false);
	}


	public void OnTweenCompleted () {
		var tweenAlpha = UITweener.current as TweenAlpha;
		if(tweenAlpha.value == 0f){
			this.GameObject.SetActive(false);
		}
	}

}
