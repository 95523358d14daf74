/*
 * A toggle whose on state means Everyplay is disabled; changes and label swaps apply only while
 * EveryplayManager.CanEnableEveryPlay holds.
 */
using UnityEngine;

public class EveryplayToogle : AbstractToogleSetting {


	protected override void OnEnable ()
	{
		this.toggle.value = !GameController.EnableEveryplay;
	}

	protected override void OnToggleValueChange ()
	{
		if(EveryplayManager.CanEnableEveryPlay){
			base.OnToggleValueChange ();
			GameController.EnableEveryplay = !toggle.value;
		}
	}
}
