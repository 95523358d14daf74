/*
 * Calls GamingManager.ReduceLife with an amount of 999 for the damage handler registered to the
 * owner GameObject.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("FPS")]
public class GameLose : HutongGames.PlayMaker.FsmStateAction {
	
	public override void OnEnter()
	{
		GamingManager.ReduceLife(999, GamingManager.Instance.GameObjectBehaviorHandlers[Owner]);

		Finish();
	}
}
