/*
 * Tells the owner's damage handler, looked up once and cached, to attack the GameObject held in
 * target; skipped if no handler is registered.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("FPS")]
public class HandlerAttackTarget : HutongGames.PlayMaker.FsmStateAction
{
	public HutongGames.PlayMaker.FsmGameObject target;
	
	private BehaviorDamageHandler handler;
	
	public override void OnEnter()
	{
		if (handler == null)
		{
			GamingManager.Instance.GameObjectBehaviorHandlers.TryGetValue(Owner, out handler);
		}
		
		if (target != null && handler != null)
		{
			handler.Attack(target.Value);
		}
		
		Finish();
	}
}
