using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31.StateKit;

/// <summary>
/// The level's manager: its state machine, counters and lookups. (Build skeleton; filled in by its
/// own issue.)
/// </summary>
public class GamingManager : MonoBehaviour
{
	private static GamingManager instance;

	public static GamingManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(GamingManager)) as GamingManager;
			}
			return instance;
		}
	}

	public SKStateMachine<GamingManager> Machine;

	public AbstractCutSceneEvent cutSceneEventStart;
	public AbstractCutSceneEvent cutSceneEventVictory;
	public AbstractCutSceneEvent cutSceneEventLose;
	public CutSceneFocusPositionEvent cutSceneFocusEvent;
	public vp_FPPlayerEventHandler player;
	public DefenceBuildingBehaviorDamageHandler defenceBuildingHandler;
	public BehaviorDamageHandler ReduceLifeBehavior;
	public bool totorialLevel;
	public bool ShouldShowGamingUI;
	public int TotalWaves;
	public int Life;
	public int CoinsAwardFromZombies;
	public int CoinsAwardFromSurviors;
	public int DoubleCoinsFix = 1;

	public event Action<int, int> OnLifeChangeEvent;

	public Dictionary<GameObject, BehaviorDamageHandler> GameObjectBehaviorHandlers = new Dictionary<GameObject, BehaviorDamageHandler>();
	public Dictionary<Collider, BehaviorDamageHandler> ColliderBehaviorHandlers = new Dictionary<Collider, BehaviorDamageHandler>();
	public Dictionary<Transform, BehaviorDamageHandler> TransoformBehaviorHandlers = new Dictionary<Transform, BehaviorDamageHandler>();

	public static event Action<int> OnCharactorsCountChange;

	public static List<WaringArea> WaringAreas = new List<WaringArea>();
	public static vp_FPPlayerEventHandler Player;
	public static Transform PlayerFPSCamera;
	public static int CharactorsCount;
	public static int KilledZombiesCount;
	public static int SavedSurvivorsCount;
	public static int PassedTime;
	public static int Score;
	public static int CoinsAward;
	public static int ExpAward;

	public static string PassedTimeString
	{
		get { return TimeSpan.FromSeconds(PassedTime).ToString2(); }
	}

	public void Reset()
	{
	}

	public void ResetResultData()
	{
	}

	public static void KilledTheZombie(string id, int coins, int exp, int score)
	{
	}

	public static void SavedTheSurvivor(string id)
	{
	}

	public static void ReduceLife(int life, BehaviorDamageHandler handler)
	{
	}

	public static void Revive()
	{
	}

	public static void C4DamageAll()
	{
	}

	public static void FreezeAll(bool isFreeze)
	{
	}

	public static Transform GetRandomPatrolEmemyTarget()
	{
		return null;
	}
}
