using UnityEngine;

/// <summary>
/// Scene loads of the game. shouLoadNext is cleared when a level load starts and set again by the
/// UI once it is up.
/// </summary>
public static class LoadingManager
{
	public static bool shouLoadNext;

	public static void SceneManagerLoadScene(string sceneName)
	{
		Application.LoadLevel(sceneName);
	}

	public static void LoadLevel(string levelName, bool async = false)
	{
		shouLoadNext = false;
		Debug.Log("LoadingManager.LoadLevel: " + levelName);
		if (async)
		{
			Application.LoadLevelAsync(levelName);
		}
		else
		{
			Application.LoadLevel(levelName);
		}
	}
}
