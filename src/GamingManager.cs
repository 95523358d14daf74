using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31.StateKit;
using PathologicalGames;

/// <summary>
/// The level's manager: its state machine, counters, awards and lookups, and the level's enemy
/// waves, read from the tables named after the level ("Map01Wave", "Map01Spawn").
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
	public int TotalWaves;
	public int Life;
	public int MaxLife = 3;
	public int CoinsAwardFromZombies;
	public int CoinsAwardFromSurviors;
	public int SurvivorAwardCoins = 10;
	public int DoubleCoinsFix = 1;
	public Transform[] EnemySpawnPoints;
	public Transform[] PatrolEnemyTargets;

	public event Action<int, int> OnLifeChangeEvent;

	public Dictionary<GameObject, BehaviorDamageHandler> GameObjectBehaviorHandlers = new Dictionary<GameObject, BehaviorDamageHandler>();
	public Dictionary<Collider, BehaviorDamageHandler> ColliderBehaviorHandlers = new Dictionary<Collider, BehaviorDamageHandler>();
	public Dictionary<Transform, BehaviorDamageHandler> TransoformBehaviorHandlers = new Dictionary<Transform, BehaviorDamageHandler>();

	public static event Action<int> OnCharactorsCountChange;

	public static List<WaringArea> WaringAreas = new List<WaringArea>();
	public static vp_FPPlayerEventHandler Player;
	public static Transform PlayerFPSCamera;
	public static int KilledZombiesCount;
	public static int SavedSurvivorsCount;
	public static int PassedTime;
	public static int Score;
	public static int CoinsAward;
	public static int ExpAward;

	private static int charactorsCount;
	private bool shouldShowGamingUI;
	private bool timedWaves;
	private float passedTime;
	private float nextWaveTime;
	private EnemyWaveModel[] waves;
	private EnemySpawnModel[] spawns;

	public static int CharactorsCount
	{
		get { return charactorsCount; }
		set
		{
			charactorsCount = value;
			if (OnCharactorsCountChange != null)
			{
				OnCharactorsCountChange(charactorsCount);
			}
		}
	}

	public static string PassedTimeString
	{
		get { return TimeSpan.FromSeconds(PassedTime).ToHoursMinutesSeconds(); }
	}

	/// <summary>
	/// Set when play starts or resumes after a cut scene or revive; the HUD state is then shown,
	/// except in the tutorial, whose scene has its own.
	/// </summary>
	public bool ShouldShowGamingUI
	{
		get { return shouldShowGamingUI; }
		set
		{
			shouldShowGamingUI = value;
			if (value && !totorialLevel)
			{
				UIController.Instance.StateMachine.changeState<GamingUIState>(true);
			}
		}
	}

	void Awake()
	{
		instance = this;
		Player = player;
		PlayerFPSCamera = player.GetComponentInChildren<Camera>().transform;
		waves = DatabaseManager.GetAllByTable<EnemyWaveModel>(Application.loadedLevelName + "Wave");
		spawns = DatabaseManager.GetAllByTable<EnemySpawnModel>(Application.loadedLevelName + "Spawn");
		if (waves != null)
		{
			Array.Sort(waves);
			Array.Sort(spawns);
		}

		Machine = new SKStateMachine<GamingManager>(this, new GamingStateStart());
		Machine.addState(new GamingStateStartCutScene());
		Machine.addState(new GamingStatePlaying());
		Machine.addState(new GamingStateCutScene());
		Machine.addState(new GamingStateCutSceneZombieEnterSafeHouse());
		Machine.addState(new GamingStateCutSceneKillSurvivor());
		Machine.addState(new GamingStateVictoryCutScene());
		Machine.addState(new GamingStateVictory());
		Machine.addState(new GamingStateLoseCutScene());
		Machine.addState(new GamingStateLose());
		Machine.addState(new GamingStateChoosingRevive());
		Machine.addState(new GamingStateRevive());
		Machine.addState(new GamingStateStop());
		Machine.onStateChanged += OnGamingStateChanged;
	}

	void Start()
	{
		timedWaves = waves != null && FindObjectOfType<CarWaveManager>() == null;
	}

	void OnGamingStateChanged()
	{
		if (Machine.currentState is GamingStatePlaying)
		{
			ShouldShowGamingUI = true;
		}
	}

	/// <summary>
	/// Play time counts only while playing; without a CarWaveManager the waves follow it, each
	/// starting when the one before has lasted its Duration, and start over after the last.
	/// </summary>
	void Update()
	{
		Machine.update(Time.deltaTime);
		if (Machine.currentState is GamingStatePlaying)
		{
			passedTime += Time.deltaTime;
			PassedTime = (int)passedTime;
			if (timedWaves && passedTime >= nextWaveTime)
			{
				StartNextEnemyWave();
			}
		}
	}

	public void StartNextEnemyWave()
	{
		EnemyWaveModel wave = waves[TotalWaves % waves.Length];
		TotalWaves++;
		nextWaveTime = passedTime + wave.Duration;
		Messenger.Broadcast<string>("GamingMessage", wave.WaveDescription);
		StartCoroutine(SpawnWave(wave.WaveID));
	}

	/// <summary>
	/// Each spawn of the wave, in Index order, places its enemies at once and waits its Duration.
	/// </summary>
	IEnumerator SpawnWave(int waveID)
	{
		foreach (EnemySpawnModel spawn in spawns)
		{
			if (spawn.WaveID == waveID)
			{
				for (int i = 0; i < spawn.EnemyCount; i++)
				{
					Transform at = EnemySpawnPoints != null && EnemySpawnPoints.Length > 0 ? EnemySpawnPoints[UnityEngine.Random.Range(0, EnemySpawnPoints.Length)] : transform;
					PoolManager.Pools["Humanoid"].Spawn(spawn.Enemy, at.position, at.rotation);
				}
				yield return new WaitForSeconds(spawn.Duration);
			}
		}
	}

	/// <summary>
	/// A new life: every life back. Called at the start and on revive.
	/// </summary>
	public void Reset()
	{
		int before = Life;
		Life = MaxLife;
		ReduceLifeBehavior = null;
		if (OnLifeChangeEvent != null)
		{
			OnLifeChangeEvent(before, Life);
		}
	}

	public void ResetResultData()
	{
		KilledZombiesCount = 0;
		SavedSurvivorsCount = 0;
		PassedTime = 0;
		Score = 0;
		CoinsAward = 0;
		ExpAward = 0;
		CoinsAwardFromZombies = 0;
		CoinsAwardFromSurviors = 0;
		TotalWaves = 0;
		passedTime = 0;
		nextWaveTime = 0;
		DoubleCoinsFix = GameController.DoubleCoins ? 2 : 1;
	}

	public static void KilledTheZombie(string id, int coins, int exp, int score)
	{
		KilledZombiesCount++;
		Instance.CoinsAwardFromZombies += coins;
		CoinsAward += coins;
		ExpAward += exp;
		Score += score;
	}

	public static void SavedTheSurvivor(string id)
	{
		SavedSurvivorsCount++;
		Instance.CoinsAwardFromSurviors += Instance.SurvivorAwardCoins;
		CoinsAward += Instance.SurvivorAwardCoins;
	}

	/// <summary>
	/// Takes lives while playing or in a cut scene. A survivor lost shows its cut scene, which ends
	/// in the lose state when no life is left; a zombie in the safe house shows its own, or the
	/// lose cut scene once no life is left.
	/// </summary>
	public static void ReduceLife(int life, BehaviorDamageHandler handler)
	{
		GamingManager manager = Instance;
		if (!(manager.Machine.currentState is GamingStatePlaying || manager.Machine.currentState is GamingStateCutScene) || manager.Life <= 0)
		{
			return;
		}
		int before = manager.Life;
		manager.Life = Mathf.Max(0, manager.Life - life);
		manager.ReduceLifeBehavior = handler;
		if (manager.OnLifeChangeEvent != null)
		{
			manager.OnLifeChangeEvent(before, manager.Life);
		}
		if (handler.zombie == null)
		{
			manager.Machine.changeState<GamingStateCutSceneKillSurvivor>();
		}
		else if (manager.Life > 0)
		{
			manager.Machine.changeState<GamingStateCutSceneZombieEnterSafeHouse>();
		}
		else
		{
			manager.Machine.changeState<GamingStateLoseCutScene>();
		}
	}

	public static void Revive()
	{
		Instance.Machine.changeState<GamingStateRevive>();
	}

	/// <summary>
	/// The C4: every live zombie dies as if the player had killed it, so its kill is paid.
	/// </summary>
	public static void C4DamageAll()
	{
		foreach (BehaviorDamageHandler handler in new HashSet<BehaviorDamageHandler>(Instance.TransoformBehaviorHandlers.Values))
		{
			if (handler.zombie != null && handler.CurrentHealth > 0)
			{
				handler.PlayerCauseDamage(handler.CurrentHealth, false);
			}
		}
	}

	/// <summary>
	/// Stops (or restarts) every character's animation and behaviour graph.
	/// </summary>
	public static void FreezeAll(bool isFreeze)
	{
		foreach (BehaviorDamageHandler handler in new HashSet<BehaviorDamageHandler>(Instance.TransoformBehaviorHandlers.Values))
		{
			if (handler.animator != null)
			{
				handler.animator.speed = isFreeze ? 0 : 1;
			}
			if (handler.fsm != null)
			{
				handler.fsm.enabled = !isFreeze;
			}
		}
	}

	public static Transform GetRandomPatrolEmemyTarget()
	{
		Transform[] targets = Instance.PatrolEnemyTargets;
		return targets[UnityEngine.Random.Range(0, targets.Length)];
	}
}
