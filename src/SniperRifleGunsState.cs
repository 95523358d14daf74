/*
 * Gun tab state for sniper rifles; beginning it also turns the sniper tab toggle on.
 */
using UnityEngine;
using Prime31.StateKit;

public class SniperRifleGunsState : AbstractGunsState {
	protected override ItemTypes Type{
		get{
			return ItemTypes.SniperRifle;
		}
	}

	public override void begin ()
	{
		base.begin ();
		_context.sniperRiftToggle.value = true;
	}
}
