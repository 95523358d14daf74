using UnityEngine;

public class StaminaItem : MonoBehaviour {

	public UILabel PriceLabel;
	// Use this for initialization
	void Start () {
		// The price shown is fixed in code and is not read from the stamina purchase.
		PriceLabel.text = 180.ToString();
	}
	
	void OnClick () {
		StaminaManager.Instance.ShowPurchaseStamina(null);
	}
}
