// Stand-in for the FPS kit's player event handler: the player's values, messages, attempts and
// activities; Register binds an object's OnValue_/OnMessage_/OnAttempt_/OnStart_/OnStop_ members.
using System.Reflection;
using UnityEngine;

/// <summary>
/// Register uses each public event field's name, so the field Reload binds members such as
/// OnStart_Reload.
/// </summary>
public class vp_FPPlayerEventHandler : MonoBehaviour
{
	public vp_Value<Vector3> Position = new vp_Value<Vector3>();
	public vp_Value<Vector2> Rotation = new vp_Value<Vector2>();
	public vp_Value<int> CurrentWeaponIndex = new vp_Value<int>();
	public vp_Value<int> CurrentWeaponAmmoCount = new vp_Value<int>();
	public vp_Value<float> ScopeMagnification = new vp_Value<float>();
	public vp_Message RefreshWaring = new vp_Message();
	public vp_Attempt AddItem = new vp_Attempt();
	public vp_Attempt RemoveItem = new vp_Attempt();
	public vp_Attempt SetWeaponByName = new vp_Attempt();
	public vp_Attempt SetNextWeapon = new vp_Attempt();
	public vp_Attempt NextScopeMagnification = new vp_Attempt();
	public vp_Attempt HaveMultiScopeMagnifications = new vp_Attempt();
	public vp_Activity Attack = new vp_Activity();
	public vp_Activity Zoom = new vp_Activity();
	public vp_Activity Reload = new vp_Activity();
	public vp_Activity SetWeapon = new vp_Activity();

	public void Register(object target)
	{
		foreach (FieldInfo f in GetType().GetFields())
			if (f.GetValue(this) is vp_Event)
				((vp_Event)f.GetValue(this)).Register(target, f.Name);
	}

	public void Unregister(object target)
	{
		foreach (FieldInfo f in GetType().GetFields())
			if (f.GetValue(this) is vp_Event)
				((vp_Event)f.GetValue(this)).Unregister(target);
	}
}
