/*
 * Builds a resource path for a random death sound of the target's registered damage handler and
 * stores it in resultStore; an unregistered target leaves it unchanged.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("FPS")]
public class HandlerDeadSoundPath : HutongGames.PlayMaker.FsmStateAction {
	[HutongGames.PlayMaker.RequiredField]
	public HutongGames.PlayMaker.FsmOwnerDefault gameObject;
	
	public HutongGames.PlayMaker.FsmString resultStore;
	
	public override void OnEnter()
	{
		var go = Fsm.GetOwnerDefaultTarget(gameObject);
		
		BehaviorDamageHandler handler;

		if (go != null && GamingManager.Instance.GameObjectBehaviorHandlers.TryGetValue(go, out handler))
		{
			// The int Random.Range excludes its max, so any index of DeathSoundArray can be
			// picked; a sound name "x" becomes "Audios/x".
			resultStore.Value = "Audios/" + handler.health.DeathSoundArray[Random.Range(0, handler.health.DeathSoundArray.Length)];
		}
		
		Finish();
	}
}
