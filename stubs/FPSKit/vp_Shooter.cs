// Stand-in for the FPS kit's vp_Shooter: firing rate, projectile and shell settings, and the
// Fire / SpawnProjectiles / EjectShell steps that a subclass fills in.
using UnityEngine;

public class vp_Shooter : MonoBehaviour
{
	public GameObject ProjectilePrefab;
	public float ProjectileFiringRate = 0.3f;
	public int ProjectileCount = 1;
	public float ProjectileSpread;
	public GameObject ShellPrefab;
	public float ShellScale = 1;
	public Vector3 ShellEjectDirection = new Vector3(1, 1, 1);
	public Vector3 ShellEjectPosition = new Vector3(1, 0, 1);
	public float ShellEjectVelocity = 0.2f;
	public float ShellEjectSpin;

	protected Transform m_OperatorTransform;
	protected CharacterController m_CharacterController;
	protected float m_NextAllowedFireTime;

	protected virtual void Start()
	{
		m_OperatorTransform = transform;
		m_CharacterController = GetComponent<CharacterController>();
	}

	public virtual bool TryFire()
	{
		if (Time.time < m_NextAllowedFireTime)
			return false;
		Fire();
		return true;
	}

	protected virtual void Fire()
	{
		m_NextAllowedFireTime = Time.time + ProjectileFiringRate;
		SpawnProjectiles();
		EjectShell();
	}

	protected virtual void SpawnProjectiles() { }

	protected virtual void EjectShell() { }
}
