// Stands in for the game's scenes, which are not written: what Unity would find in each scene once loaded.
using UnityEngine;

public static class Scenes
{
	public static void Load(string name)
	{
		if (name == "UI")
			Object.Instantiate(Resources.Load<GameObject>("UI/UI"));
	}
}
