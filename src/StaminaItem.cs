/*
 * Shows the diamond price of stamina and opens the stamina purchase prompt when clicked.
 */
using UnityEngine;

public class StaminaItem : MonoBehaviour {

	public UILabel PriceLabel;
	// Use this for initialization
	void Start () {
		PriceLabel.text = StaminaManager.STAMINE_DIAMOND_PRICE.ToString();
	}
	
	void OnClick () {
		StaminaManager.Instance.ShowPurchaseStamina(null);
	}
}
