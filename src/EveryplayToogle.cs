using UnityEngine;

public class EveryplayToogle : AbstractToogleSetting {


	protected override void OnEnable ()
	{
		// The toggle is the inverse of the setting: on means Everyplay is disabled.
		this.toggle.value = !GameController.EnableEveryplay;
	}

	protected override void OnTotorialToggleValueChange ()
	{
		// When Everyplay cannot be enabled, neither the labels nor the setting follow the toggle.
		if(EveryplayManager.CanEnableEveryPlay){
			base.OnTotorialToggleValueChange ();
			GameController.EnableEveryplay = !toggle.value;
		}
	}
}
