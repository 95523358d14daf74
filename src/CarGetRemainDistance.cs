/*
 * Measures the straight-line distance from the owner to the CarPath finish position, rounds it to
 * an int, stores it in resultStore and also copies it into the static
 * CarBehaviorDamageHandler.CarRemainDistance.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("FPS")]
public class CarGetRemainDistance : HutongGames.PlayMaker.FsmStateAction
{
	public HutongGames.PlayMaker.FsmInt resultStore;

	private CarPath path;
	private Transform transform;

	public override void OnEnter ()
	{
		if (transform == null)
		{
			transform = Owner.transform;
		}

		if (path == null)
		{
			path = GameObject.FindObjectOfType<CarPath>();
		}

		if (path != null)
		{
			resultStore.Value = Mathf.RoundToInt(Vector3.Distance(transform.position, path.FinishPosition));
			
			CarBehaviorDamageHandler.CarRemainDistance = resultStore.Value;
		}
		
		Finish();
	}
}
