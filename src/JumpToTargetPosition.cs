/*
 * Moves its owner along a ballistic arc from its position on entry to TargetPosition. It sends
 * OnReachGround and finishes when the flight time runs out or a sphere cast finds a solid collider
 * in the path. The start velocity and duration come from the Throw helpers on entry, and OnUpdate
 * then places the object by elapsed time.
 */
using UnityEngine;

[HutongGames.PlayMaker.ActionCategory("FPS")]
public class JumpToTargetPosition : HutongGames.PlayMaker.FsmStateAction
{

	public HutongGames.PlayMaker.FsmOwnerDefault owner;
	public HutongGames.PlayMaker.FsmVector3 TargetPosition;
	public HutongGames.PlayMaker.FsmEvent OnReachGround;

	private Vector3 Velocity = Vector3.zero;
	private Vector3 StartPos = Vector3.zero;
	private float Duration;
	private float FlightTime;
	private float HitTime;

	private Transform transform;

	public override void OnEnter ()
	{
		this.transform = this.Fsm.GetOwnerDefaultTarget (owner).transform;
		StartPos = transform.position;
		FlightTime = 0;
		HitTime = 0;

		ThrowTo (TargetPosition.Value);
	}

	protected virtual void ThrowTo (Vector3 Destination)
	{
		float MinSpeed = Throw.ComputeMinSpeed (StartPos, Destination);
		if (Throw.ComputeVelocity (StartPos, Destination, MinSpeed, ref Velocity))
			Duration = Throw.ComputeDuration (StartPos, Destination, Velocity);
		else {
			Velocity = (Destination - StartPos).normalized * MinSpeed;
			Vector3 Diff = Destination - StartPos;
			float Distance = Diff.magnitude;
			// When no velocity is found, the object flies straight at MinSpeed and the duration is
			// stretched; 10 units at speed 5 gives 2 × 1.4142 ≈ 2.83 s, plus the 0.5 added below.
			Duration = Distance / MinSpeed * 1.4142f;
		}

		Duration += 0.5f;

		FlightTime = -0.3f;　///延迟0.3秒后再开始移动
	}

	

	public override void OnUpdate ()
	{

		if (FlightTime < 0)
			FlightTime += Time.deltaTime;
		else if ((HitTime > 0 && FlightTime >= HitTime)||FlightTime>=Duration) {
            Fsm.Event(OnReachGround);
			Finish ();
		}
		else{
			RaycastHit Hit;
			Vector3 OldPos = transform.position;
			transform.position = Throw.ComputePosition(StartPos,Velocity,FlightTime);
			Vector3 Diff = transform.position - OldPos;
			// Mask 1 tests only layer 0, and trigger colliders are passed through.
			int Mask = 1;
			if (Physics.SphereCast(OldPos,0.2f,Diff.normalized,out Hit,Diff.magnitude,Mask))
				if (!Hit.collider.isTrigger)　///被地面的inTrigger区域 穿过
					HitTime = FlightTime - Time.deltaTime + (Hit.distance / Velocity.magnitude);
			FlightTime += Time.deltaTime;
		}
	}
}
