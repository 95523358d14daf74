/*
 * PlayMaker action that reads the next position from a CarPath found in the scene into
 * resultStore, firing OnSuccess only when that position differs from the value already stored.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("FPS")]
public class CarGetNextPathPosition : HutongGames.PlayMaker.FsmStateAction
{
	public HutongGames.PlayMaker.FsmVector3 resultStore;

	private CarPath path;
	public HutongGames.PlayMaker.FsmEvent OnSuccess;
	public override void OnEnter ()
	{
		if (path == null)
		{
			path = GameObject.FindObjectOfType<CarPath>();

		}

		if (path != null)
		{
			var nextPosition = path.GetNextPosition();
			if (resultStore.Value != nextPosition)
			{
				resultStore.Value = nextPosition;

				Fsm.Event(OnSuccess);
			}

		}

			
		Finish();
	}
}
