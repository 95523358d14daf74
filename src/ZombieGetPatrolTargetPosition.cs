using UnityEngine;

[HutongGames.PlayMaker.ActionCategory("FPS")]
public class ZombieGetPatrolTargetPosition : HutongGames.PlayMaker.FsmStateAction
{
	[HutongGames.PlayMaker.UIHintAttribute(HutongGames.PlayMaker.UIHint.Variable)]
	public HutongGames.PlayMaker.FsmVector3 storeResult;

	/// <summary>
	/// Redraws until the target differs from the stored position, so a patrol never picks its
	/// current point again. A single patrol target is taken again.
	/// </summary>
	public override void OnEnter()
	{
		Transform patrolTarget;
		do
		{
			patrolTarget = GamingManager.GetRandomPatrolEmemyTarget();
		}
		while(storeResult.Value == patrolTarget.position && GamingManager.Instance.PatrolEnemyTargets.Length > 1);
		storeResult.Value = patrolTarget.position;
		Finish ();
	}
}
