/*
 * Toggle that is the inverse of GameController.ShowToturial, both when loaded and when changed:
 * checked means the tutorial is hidden.
 */
using UnityEngine;

public class ToturialToggle : AbstractToogleSetting {
	
	protected override void OnEnable ()
    {
        toggle.value = !GameController.ShowToturial;
	}

    protected override void OnToggleValueChange()
    {
        base.OnToggleValueChange();
        GameController.ShowToturial = !toggle.value;
    }
}
