/*
 * Defence building handler whose NavMeshAgent gets avoidance priority 0, the most important level,
 * while speed and turning still come from the move model.
 */
using UnityEngine;

public class CarBehaviorDamageHandler : DefenceBuildingBehaviorDamageHandler {
    public static int CarRemainDistance { get; set; }

    protected override void SetNavMeshAgent() {
        if (move != null) {

            NavMeshAgent agent = GetComponent<NavMeshAgent>();

            if (agent != null) {
                agent.avoidancePriority = 0;

					

                agent.speed = move.MoveSpeed;
                agent.angularSpeed = move.RotationSpeed;

            }
        }
		
    }
}
