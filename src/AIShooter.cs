/*
 * Runs an AI turret's shots on top of vp_Shooter. Start copies the equipped turret model's damage,
 * range and firing rate onto the bullet prefab and the AITurret. Each shot then spawns projectiles
 * from the "Projectile" pool and shells from the "Shell" pool, and sets the animator trigger. Both
 * pools must exist before the first shot.
 */
using UnityEngine;
using PathologicalGames;

public class AIShooter : vp_Shooter {

	private MobileHitscanBullet projectileBullet;

	 /// <summary>
	 /// Looks up the MobileHitscanBullet on ProjectilePrefab on the first read and caches it, so
	 /// later reads skip GetComponent.
	 /// </summary>
	 MobileHitscanBullet ProjectileBullet {
		get { 
			if(projectileBullet == null)
				projectileBullet = ProjectilePrefab.GetComponent<MobileHitscanBullet>();
			return projectileBullet;
			 }
	}

    /// <summary>
    /// 应用当前装备炮塔的参数
    /// </summary>
    protected override void Start()
    {
        base.Start();

        // Takes the first MobileHitscanBullet among the prefab's children, inactive ones included,
        // and writes to that prefab component rather than to a spawned copy.
        MobileHitscanBullet bullet = ProjectilePrefab.GetComponentsInChildren<MobileHitscanBullet>(true)[0];
        AITurret turret = GetComponent<AITurret>();

        TulletModel turretModel = ItemsDataBase.Instance.GetEquipedTullet();


        if (turretModel != null)
        {
            bullet.Damage = turretModel.CurrentDamage;
            bullet.Range = turretModel.Range;
            turret.ViewRange = turretModel.Range;
            // Turns shots per minute into seconds between shots, so 120 per minute gives 60 / 120
            // = 0.5 s.
            ProjectileFiringRate = 60f / turretModel.FrequencyPerMin;
        }
    }

	protected override void Fire() {

		base.Fire();
		SetAnimatorTrigger();
	

	}
	

	protected override void SpawnProjectiles() {
		
		  // SPAWN AND INITIALIZE THE PROJECTILE 
		for (int v = 0; v < ProjectileCount; v++) {
			
			if (ProjectilePrefab != null) {

				Transform t = null;
				 // Each projectile starts at the operator's position and rotation and is scaled to
				 // 0.2 on every axis.
				 t = PoolManager.Pools["Projectile"].Spawn(ProjectilePrefab.transform, m_OperatorTransform.position, m_OperatorTransform.rotation);
				 t.localScale = new Vector3(0.2f,0.2f,0.2f);

				// A random roll around the forward axis, then a yaw within plus or minus
				// ProjectileSpread degrees, scatters the shots.
				t.Rotate(0, 0, Random.Range(0, 360));
				t.Rotate(0, Random.Range(-ProjectileSpread, ProjectileSpread), 0);
			}
		}		
	}
	
	protected override void EjectShell() {
		
		// if there is no shell prefab set, we're done
		if (ShellPrefab == null)
			return;
		
		// spawm the shell and give it some velocity
		
		Transform t = null;
		t = PoolManager.Pools["Shell"].Spawn(ShellPrefab.transform, m_OperatorTransform.position + m_OperatorTransform.TransformDirection(ShellEjectPosition), m_OperatorTransform.rotation);
		t.localScale = new Vector3(ShellScale, ShellScale, ShellScale);
		
		// Moves the spawned shell's GameObject onto layer 29.
		vp_Layer.Set(t.gameObject, 29, false);
		
		// we need a vector that takes shell eject angle into account
		if (t.rigidbody) {
			Vector3 v = transform.TransformDirection(ShellEjectDirection) * ShellEjectVelocity;
			t.rigidbody.AddForce(v, ForceMode.Impulse);
		}
		
		// add any velocity from the controller we're using
		if (m_CharacterController) {
			Vector3 v = m_CharacterController.velocity;
			// VelocityChange adds the controller's velocity regardless of the shell's mass, so the
			// shell keeps the operator's movement.
			t.rigidbody.AddForce(v, ForceMode.VelocityChange);
		}
		
		// apply torque
		if (ShellEjectSpin > 0) {
			// A coin flip picks the sign of the random torque.
			if (Random.value > 0.5f) {
				t.rigidbody.AddRelativeTorque(-Random.rotation.eulerAngles * ShellEjectSpin);		
			} else {
				t.rigidbody.AddRelativeTorque(Random.rotation.eulerAngles * ShellEjectSpin);					
			}
		}		
	}

	public Animator animator;
	public string attackTriggerParamater;
	/// <summary>
	/// Sets the named trigger only when an animator is assigned and does nothing otherwise.
	/// </summary>
	protected virtual void SetAnimatorTrigger()
	{
		if( animator !=null){
			animator.SetTrigger(attackTriggerParamater);
		}
	}

}
