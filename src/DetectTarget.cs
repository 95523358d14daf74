/*
 * Finds colliders within radius of the owner's position plus centerOffSet on one layer, and stores
 * the GameObject of a collider registered in GamingManager's collider-to-handler map, firing
 * successEvent.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("FPS")]
public class DetectTarget : FsmStateAction
{
	public FsmFloat radius;

	public FsmVector3 centerOffSet;

	[UIHint(UIHint.Layer)]
	public int layer;

	public FsmGameObject result;

	public FsmEvent successEvent; 

	public override void OnEnter()
	{
		var ColliderArray = CollidersInRadiusWithLayer(Owner.transform, radius.Value, centerOffSet.Value, layer);

		// Scanning runs from the end of the OverlapSphere result, so the match taken is the last
		// registered collider in array order; no event fires if none is registered.
		for (var i = ColliderArray.Length-1; i >= 0; i--)
		{
			var collider = ColliderArray[i];

			BehaviorDamageHandler handler = null;

			if (GamingManager.Instance.ColliderBehaviorHandlers.TryGetValue(collider, out handler))
			{
				result.Value = handler.m_GameObject;

				Fsm.Event(successEvent);

				break;
			}

		}

		Finish();
	}

	private Collider[] CollidersInRadiusWithLayer(Transform transform, float radius, Vector3 centerOffSet, int targetLayer)
	{
		// layer is a layer index, so it is shifted into a bit mask: layer 8 becomes 1 << 8 = 256.
		return Physics.OverlapSphere(transform.position + centerOffSet, radius, 1 << targetLayer);
	}
}
