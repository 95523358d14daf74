using UnityEngine;

/// <summary>
/// Added by Initialize; writes every xDataPrefs section when the app is paused or quits.
/// </summary>
public class xData : MonoBehaviour
{
	private void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			xDataPrefs.SaveAll();
		}
	}

	private void OnApplicationQuit()
	{
		xDataPrefs.SaveAll();
	}
}
