using UnityEngine;

[HutongGames.PlayMaker.ActionCategory("FPS")]
public class ZombieGetPatrolTargetPosition : HutongGames.PlayMaker.FsmStateAction
{
	[HutongGames.PlayMaker.UIHintAttribute(HutongGames.PlayMaker.UIHint.Variable)]
	public HutongGames.PlayMaker.FsmVector3 storeResult;

	/// <summary>
	/// Redraws until the target differs from the stored position, so a patrol never picks its
	/// current point again. With only one patrol target in total this loops forever.
	/// </summary>
	public override void OnEnter()
	{
		Transform patrolTarget;
		do
		{
			patrolTarget = GamingManager.GetRandomPatrolEmemyTarget();
		}
		while(storeResult.Value == patrolTarget.position);
		storeResult.Value = patrolTarget.position;
		Finish ();
	}
}
