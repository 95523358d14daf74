/*
 * Base for settings toggles: Awake finds the child UIToggle and hooks its change event, which
 * shows the true or false label to match the toggle's value.
 */
using UnityEngine;

public abstract class AbstractToogleSetting : MonoBehaviour {
	protected UIToggle toggle;
	[SerializeField]
	UILabel trueLabel;
	[SerializeField]
	UILabel falseLabel;

	protected void Awake(){
		toggle = GetComponentInChildren<UIToggle>();
		EventDelegate.Add(toggle.onChange,OnToggleValueChange);
	}

	protected virtual void OnToggleValueChange()
	{
		trueLabel.cachedGameObject.SetActive(toggle.value);
		falseLabel.cachedGameObject.SetActive(!toggle.value);
	}

	protected virtual void OnEnable(){
	}
}
