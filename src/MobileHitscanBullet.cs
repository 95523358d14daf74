using UnityEngine;
using PathologicalGames;

/// <summary>
/// The game's bullet: on spawn it hits the first collider ahead within Range, then goes away. A
/// registered character takes the Damage as the player's, as a headshot on a collider tagged
/// "Head".
/// </summary>
public class MobileHitscanBullet : MonoBehaviour
{
	public float Damage;
	public float Range;

	void OnSpawned()
	{
		RaycastHit hit;
		BehaviorDamageHandler handler;
		if (Physics.SphereCast(transform.position, 0.01f, transform.forward, out hit, Range)
			&& GamingManager.Instance.ColliderBehaviorHandlers.TryGetValue(hit.collider, out handler))
		{
			handler.PlayerCauseDamage(Damage, hit.collider.CompareTag("Head"));
		}
		PoolManager.Pools["Projectile"].Despawn(transform);
	}
}
