using UnityEngine;

/// <summary>
/// An area that warns the player on one side of the screen: while a live zombie is within Radius
/// and the area is out of view (more than 45 degrees aside from the camera's forward), CurrentType
/// names the side it lies on. Each change asks the HUD to refresh its warnings.
/// </summary>
public class WaringArea : MonoBehaviour
{
	public WarningType CurrentType;
	public float Radius = 10f;

	void OnEnable()
	{
		GamingManager.WaringAreas.Add(this);
	}

	void OnDisable()
	{
		GamingManager.WaringAreas.Remove(this);
		SetType(WarningType.None);
	}

	void Update()
	{
		WarningType type = WarningType.None;
		Vector3 seen = GamingManager.PlayerFPSCamera.InverseTransformPoint(transform.position);
		if (Mathf.Abs(seen.x) > seen.z && HasLiveZombie())
		{
			type = seen.x < 0 ? WarningType.WarningOnLeft : WarningType.WarningOnRight;
		}
		SetType(type);
	}

	bool HasLiveZombie()
	{
		BehaviorDamageHandler handler;
		foreach (Collider c in Physics.OverlapSphere(transform.position, Radius))
		{
			if (GamingManager.Instance.ColliderBehaviorHandlers.TryGetValue(c, out handler) && handler.zombie != null && handler.CurrentHealth > 0)
			{
				return true;
			}
		}
		return false;
	}

	void SetType(WarningType type)
	{
		if (CurrentType != type)
		{
			CurrentType = type;
			GamingManager.Player.RefreshWaring.Send();
		}
	}
}
