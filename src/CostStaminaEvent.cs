/*
 * Pops up a stamina-cost label when stamina drops: it listens to StaminaManager from Awake until
 * OnDestroy, shows the size of the drop and replays every child tweener, inactive ones included.
 */
using UnityEngine;

public class CostStaminaEvent : MonoBehaviour {
	public UILabel StaminaCostLabel;
	UITweener[] tweeners;
	GameObject GameObject;
	void Awake()
	{
		GameObject = this.gameObject;
		tweeners = GetComponentsInChildren<UITweener> (true);
		DeActive ();
		StaminaManager.OnStaminaChangeEvent += OnStaminaChange;
	}

	void OnDestroy()
	{
		StaminaManager.OnStaminaChangeEvent -= OnStaminaChange;
	}

	void OnStaminaChange(int before,int after)
	{
		// Only decreases are shown; a change from 10 to 7 shows "-3", and gains are ignored.
		if(before>after)
		{
			StaminaCostLabel.text = string.Format("-{0}",before-after);
			GameObject.SetActive(true);
			for(int i=tweeners.Length-1;i>=0;i--)
			{
				tweeners[i].ResetToBeginning();
				tweeners[i].PlayForward();
			}
		}
	}

    public void DeActive()
    {
        GameObject.SetActive(false);
    }
}
