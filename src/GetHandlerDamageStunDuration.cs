/*
 * Copies DamageStunDuration from the move part of the target's registered damage handler into
 * resultStore. The handler is looked up on every entry, so it follows the current target; a null
 * or unregistered target leaves resultStore unchanged.
 */
using UnityEngine;

[HutongGames.PlayMaker.ActionCategory("FPS")]
public class GetHandlerDamageStunDuration : HutongGames.PlayMaker.FsmStateAction
{
    [HutongGames.PlayMaker.RequiredField]
    public HutongGames.PlayMaker.FsmOwnerDefault gameObject;

    public HutongGames.PlayMaker.FsmFloat resultStore;

    public override void OnEnter()
    {
        var go = Fsm.GetOwnerDefaultTarget(gameObject);

        BehaviorDamageHandler handler;

		if (go != null && GamingManager.Instance.GameObjectBehaviorHandlers.TryGetValue(go, out handler))
        {
            resultStore.Value = handler.move.DamageStunDuration;
        }

        Finish();
    }
}
