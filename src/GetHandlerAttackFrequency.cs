/*
 * Looks up the owner's damage handler in GamingManager, caches it for later entries, and copies
 * its zombie AttackFrequency into Result; a failed lookup leaves Result untouched and is retried
 * next entry.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("FPS")]
public class GetHandlerAttackFrequency : HutongGames.PlayMaker.FsmStateAction {
	
	public HutongGames.PlayMaker.FsmFloat Result;
	
	private BehaviorDamageHandler handler;
	
	public override void OnEnter()
	{
		if (handler == null)
		{
			GamingManager.Instance.GameObjectBehaviorHandlers.TryGetValue(Owner, out handler);
		}
		
		if (handler != null)
		{
			Result.Value = handler.zombie.AttackFrequency;
		}
		
		Finish ();
	}
	
}
