/*
 * Asks the scene's CarPath to start its next path, firing OnSuccess if that returns true, or
 * OnFailue if it returns false or no CarPath exists.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("FPS")]
public class CarStartNextPath : HutongGames.PlayMaker.FsmStateAction
{
	private CarPath path;
	public HutongGames.PlayMaker.FsmEvent OnSuccess;
	public HutongGames.PlayMaker.FsmEvent OnFailue;
	public override void OnEnter ()
	{
		if (path == null)
		{
			path = GameObject.FindObjectOfType<CarPath>();

		}

		if (path != null && path.StartNextPath())
		{
			Fsm.Event(OnSuccess);
		}
		else 
		{
			Fsm.Event(OnFailue);
		}
			
		Finish();
	}
}
