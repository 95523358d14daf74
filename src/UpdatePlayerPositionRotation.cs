/*
 * Drives the first-person player from this transform. Each LateUpdate it copies the position plus
 * positionFix. It then adds the frame's pitch and yaw change to the player's rotation instead of
 * overwriting it, so rotation applied elsewhere is kept.
 */
using UnityEngine;

public class UpdatePlayerPositionRotation : MonoBehaviour {
	
	private Transform m_Transform;
	private vp_FPPlayerEventHandler Player;
	private float m_LastXAngle = 0;
	private float m_LastYAngle = 0;
	
	public Vector3 positionFix;
	
	void OnEnable () {
		m_Transform = transform;
		Player = GamingManager.Player;
		// Enabling sets the rotation to this transform's angles outright and records the baseline,
		// so later frames apply only deltas.
		Player.Rotation.Set(new Vector2(m_Transform.eulerAngles.x,m_Transform.eulerAngles.y));
		m_LastYAngle = m_Transform.eulerAngles.y;
		m_LastXAngle = m_Transform.eulerAngles.x;
	}
	
	
	void LateUpdate(){
		Player.Position.Set(m_Transform.position + positionFix);
		// DeltaAngle wraps across 0/360: if the last yaw was 350 and it is now 10, DeltaAngle(10,
		// 350) is -20, so yaw grows by 20 rather than dropping by 340.
		Player.Rotation.Set(new Vector2(Player.Rotation.Get().x - Mathf.DeltaAngle(m_Transform.eulerAngles.x,m_LastXAngle),Player.Rotation.Get().y - Mathf.DeltaAngle(m_Transform.eulerAngles.y,m_LastYAngle)));
		m_LastYAngle = m_Transform.eulerAngles.y;
		m_LastXAngle = m_Transform.eulerAngles.x;
	}
}
