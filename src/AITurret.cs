using UnityEngine;

/// <summary>
/// The turret's aim: while playing, it turns its AIShooter to the nearest live zombie within
/// ViewRange and fires at the shooter's rate.
/// </summary>
public class AITurret : MonoBehaviour
{
	public float ViewRange = 30f;
	private AIShooter shooter;

	void Start()
	{
		shooter = GetComponentInChildren<AIShooter>();
	}

	void Update()
	{
		if (!(GamingManager.Instance.Machine.currentState is GamingStatePlaying))
		{
			return;
		}
		BehaviorDamageHandler target = null;
		float nearest = ViewRange;
		foreach (BehaviorDamageHandler handler in GamingManager.Instance.TransoformBehaviorHandlers.Values)
		{
			float distance = Vector3.Distance(transform.position, handler.m_Transform.position);
			if (handler.zombie != null && handler.CurrentHealth > 0 && handler.m_GameObject.activeInHierarchy && distance <= nearest)
			{
				nearest = distance;
				target = handler;
			}
		}
		if (target != null)
		{
			shooter.transform.LookAt(target.GetAttackPoint(shooter.transform.position));
			shooter.TryFire();
		}
	}
}
