/*
 * Runs the PlayMaker jump action on a bare object above ground and checks that it finishes, sends
 * its landing event and ends near the target.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class JumpTests : GameTest
{
	[Fact]
	public void JumpToTargetPositionFliesItsOwnerToTheTarget()
	{
		Vector3 target = new Vector3(8f, 0f, 6f);
		GameObject ground = new GameObject("Ground");
		ground.AddComponent<BoxCollider>();
		// The ground is a unit box whose top sits 0.4 below the target, so the landing happens
		// there.
		ground.transform.position = target - new Vector3(0f, 0.9f, 0f);
		PlayMakerFSM fsm = new GameObject("Zombie").AddComponent<PlayMakerFSM>();
		string sent = null;
		fsm.Fsm.EventSent += e => sent = e;
		JumpToTargetPosition jump = new JumpToTargetPosition { TargetPosition = target, OnReachGround = new FsmEvent("Landed") };

		fsm.RunAction(jump);
		// The 500-frame cap ends the wait if the action never finishes.
		for (int frame = 0; frame < 500 && !jump.Finished; frame++) Engine.Step();

		Assert.True(jump.Finished);
		Assert.Equal("Landed", sent);
		Assert.True(Vector3.Distance(fsm.transform.position, target) < 1.5f, "landed at " + fsm.transform.position);
	}
}
