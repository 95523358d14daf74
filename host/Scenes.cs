// Stands in for the game's scenes, which are not written: what Unity would find in each scene once loaded.
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static void Load(string name)
	{
		if (name == "UI")
			Object.Instantiate(Resources.Load<GameObject>("UI/UI"));
		else if (name == "toturial" || System.Enum.IsDefined(typeof(GameMap), name))
			PlaceLevel(name == "toturial");
		// "EmptyScene" holds nothing: loading it clears the level while the kept UI stays.
	}

	// A level: its GamingManager with the cut-scene events (animated ones play their state for a
	// second) and the player with its touch input and camera, holding its first gun loaded.
	static void PlaceLevel(bool tutorial)
	{
		GameObject level = new GameObject("Level");
		level.SetActive(false);
		GamingManager manager = level.AddComponent<GamingManager>();
		manager.totorialLevel = tutorial;
		manager.cutSceneEventStart = CutScene<StartCutSceneEvent>(level, "Start");
		manager.cutSceneEventVictory = CutScene<VictoryCutSceneEvent>(level, "Victory");
		manager.cutSceneEventLose = CutScene<LoseCutSceneEvent>(level, "Lose");
		manager.cutSceneFocusEvent = Child(level, "FocusEvent").AddComponent<CutSceneFocusPositionEvent>();
		GameObject player = Child(level, "Player");
		manager.player = player.AddComponent<vp_FPPlayerEventHandler>();
		player.AddComponent<MobileFPSInput>();
		Child(player, "FPSCamera").AddComponent<Camera>();
		GunModel gun = ItemsDataBase.Instance.GetEquipedGuns()[0];
		manager.player.CurrentWeaponIndex.Set(1);
		manager.player.CurrentWeaponAmmoCount.Set(gun == null ? 0 : gun.CurrentMaxAmmo);
		if (tutorial) PlaceTutorialHud(level);
		level.SetActive(true);
	}

	// The tutorial's own HUD: the UI prefab's Gaming widgets, copied, under a TotorialGamingUIState
	// that takes the Gaming state's inspector values.
	static void PlaceTutorialHud(GameObject level)
	{
		GameObject hud = Object.Instantiate(Resources.Load<GameObject>("UI/UI").transform.Find("Gaming").gameObject);
		hud.transform.parent = level.transform;
		GamingUIState gaming = hud.GetComponent<GamingUIState>();
		TotorialGamingUIState state = hud.AddComponent<TotorialGamingUIState>();
		foreach (FieldInfo field in typeof(GamingUIState).GetFields(BindingFlags.Instance | BindingFlags.Public)) field.SetValue(state, field.GetValue(gaming));
		Object.DestroyImmediate(gaming);
	}

	static T CutScene<T>(GameObject level, string eventName) where T : AnimatorCutSceneEvent
	{
		GameObject go = Child(level, eventName + "CutScene");
		go.AddComponent<Animator>();
		T cutScene = go.AddComponent<T>();
		cutScene.EventName = eventName;
		return cutScene;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}
}
