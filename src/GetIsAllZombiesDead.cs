using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("FPS")]
public class GetIsAllZombiesDead : HutongGames.PlayMaker.FsmStateAction
{
	public HutongGames.PlayMaker.FsmEvent NotAllDeadEvent;
	public override void OnEnter ()
	{
		// Only handlers with a zombie count; the event is sent once for the first living zombie,
		// and not when all are dead or none exist.
		foreach (var item in GamingManager.Instance.GameObjectBehaviorHandlers.Values)
		{
			if (item.zombie != null)
			{
				if (item.CurrentHealth > 0)
				{
					Fsm.Event(NotAllDeadEvent);
					break;
				}
			}
		}
			
		Finish();
	}
}
