/*
 * Switches GamingManager's state machine to the victory cut-scene state, but only while its
 * current state is the playing state.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("FPS")]
public class GameVictory : HutongGames.PlayMaker.FsmStateAction
{
	public override void OnEnter ()
	{
        if (GamingManager.Instance.Machine.currentState is GamingStatePlaying)
        {
            GamingManager.Instance.Machine.changeState<GamingStateVictoryCutScene>();
        }
			
		Finish();
	}
}
