/*
 * Fires isAliveEvent when the target's registered damage handler has health above zero and
 * isDeadEvent at zero or below; an unregistered target sends neither event.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("FPS")]
public class HandlerIsAlive : FsmStateAction
{
    public FsmOwnerDefault owner;
    public FsmEvent isAliveEvent, isDeadEvent;

    public override void OnEnter()
    {
        BehaviorDamageHandler handler;
        if (GamingManager.Instance.GameObjectBehaviorHandlers.TryGetValue(Fsm.GetOwnerDefaultTarget(owner), out handler))
        {
            if (handler.CurrentHealth > 0)
            {
                Fsm.Event(isAliveEvent);
            }
            else
            {
                Fsm.Event(isDeadEvent);
            }
        }

        Finish();
    }
}
