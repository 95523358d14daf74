// Stand-in for Unity's Mecanim sample helper Locomotion: feeds a speed and a direction into an
// Animator's "Speed" and "Direction" float parameters, damped over time.
using UnityEngine;

public class Locomotion
{
	public float m_SpeedDampTime = 0.1f;
	public float m_DirectionDampTime = 0.25f;

	Animator m_Animator;

	public Locomotion(Animator animator)
	{
		m_Animator = animator;
	}

	public void Do(float speed, float direction)
	{
		m_Animator.SetFloat("Speed", speed, m_SpeedDampTime, Time.deltaTime);
		m_Animator.SetFloat("Direction", direction, m_DirectionDampTime, Time.deltaTime);
	}
}
