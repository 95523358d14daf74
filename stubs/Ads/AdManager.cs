// Stand-in for the ad plug-in's AdManager: shows no ad, logs show and hide.
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public static AdManager instance;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public void show()
	{
		Debug.Log("[Ads] show");
	}

	public void hide()
	{
		Debug.Log("[Ads] hide");
	}
}
