/*
 * Shows the stamina count and regeneration progress while enabled. It reads StaminaManager on
 * enable and on resume, reacts to stamina change events with an animated progress tween, and
 * animates progress again every 12 seconds through a coroutine. The event subscription and the
 * coroutine last only from OnEnable to OnDisable.
 */
using UnityEngine;
using System.Collections;

public class StaminaSlider : MonoBehaviour
{
	[SerializeField]
	TweenLong stamineCountTween;
	[SerializeField]
	TweenProgress stamineProgressTween;
	float sliderUpdateSpan = 12f;

	void Awake(){
		// The other methods use both tweens without null checks, so the component removes and
		// disables itself when either one is unassigned.
		if(stamineCountTween == null || stamineProgressTween == null){
			Destroy(this);
			enabled = false;
		}
	}
	// Use this for initialization
	void OnEnable () {
		stamineCountTween.value = StaminaManager.Instance.Stamina;

		stamineProgressTween.value = StaminaManager.Instance.Progress;

		// Started by name so that StopCoroutine with the same name in OnDisable can stop it.
		StartCoroutine("DoUpdate");
		StaminaManager.OnStaminaChangeEvent += OnStaminaChange;
	}
	void OnApplicationPause(bool pause)
	{
		if(!pause){
			stamineCountTween.value = StaminaManager.Instance.Stamina;
			
			stamineProgressTween.value = StaminaManager.Instance.Progress;
		}
	}

	void OnStaminaChange(int before,int after){
		if(enabled){
			// The count jumps straight to the new value, while progress animates from its current
			// value to the manager's progress.
			stamineCountTween.value = after;
			
			stamineProgressTween.SetStartToCurrentValue();
			stamineProgressTween.to = StaminaManager.Instance.Progress;
			stamineProgressTween.ResetToBeginning();
			stamineProgressTween.Play(true);
		}
	}

	void OnDisable () {
		StopCoroutine("DoUpdate");
		StaminaManager.OnStaminaChangeEvent -= OnStaminaChange;
	}

	System.Collections.IEnumerator DoUpdate()
	{
		while (enabled) {
			stamineProgressTween.SetStartToCurrentValue();
			stamineProgressTween.to = StaminaManager.Instance.Progress;
			stamineProgressTween.ResetToBeginning();
			stamineProgressTween.Play(true);
			yield return new WaitForSeconds(sliderUpdateSpan);
		}
	}
}
