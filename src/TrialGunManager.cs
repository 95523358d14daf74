using UnityEngine;

/// <summary>
/// Holds the gun offered for trial. (Build skeleton; the trial rules come with their own issue.)
/// </summary>
public class TrialGunManager : MonoBehaviour
{
	public static TrialGunManager Instance
	{
		get { return Singleton<TrialGunManager>.Instance; }
	}

	public TrialGunModel TrialGun = new TrialGunModel();
}
