/*
 * Plays whole levels from a new save. Play starts a map the way the chat does, waits out the start
 * cut scene and returns the GamingManager, which the tests then drive with taps, engine time and
 * direct calls. The tests cover the HUD, each victory type, the C4 and gatling items, pause, lives
 * and survivors, revive, infinity payouts, damage rules, side warnings, stars and result sums.
 * Paid, On, Zombies and Character are shared helpers, and PlayerListener records what the level
 * asks of the player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using Prime31.StateKit;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	public LevelTests()
	{
		NewSave();
	}

	// The map's level loads as from the chat (GameController.StartTheGame), placed by the host, and
	// plays its start cut scene into play.
	static GamingManager Play(string id, Action<string> scenes = null)
	{
		// A given loader replaces the real Scenes.Load.
		Engine.SceneLoader = scenes ?? Scenes.Load;
		UIController ui = UIController.Instance;
		// The step lets the UI controller start before the game does.
		Engine.Step();
		GameController.CurrentPlayingGameMap = AllMaps().Single(m => m.ID == id);
		GameController.StartTheGame();
		Engine.Step();
		Assert.IsType<GamingStateStartCutScene>(GamingManager.Instance.Machine.currentState);
		// The start cut scene must end within 3.5 s.
		Engine.Run(3.5f);
		Assert.IsType<GamingStatePlaying>(GamingManager.Instance.Machine.currentState);
		return GamingManager.Instance;
	}

	/// <summary>
	/// Payouts double while GameController.DoubleCoins is on, so Paid(100) is 200, and otherwise
	/// 100.
	/// </summary>
	static uint Paid(int coins) { return (uint)(GameController.DoubleCoins ? 2 * coins : coins); }
	/// <summary>
	/// Counts the toggles switched on under a path, which is how lives and stars are shown.
	/// </summary>
	static int On(string path) { return Find(path).GetComponentsInChildren<UIToggle>().Count(t => t.value); }

	static BehaviorDamageHandler[] Zombies()
	{
		// Distinct is needed because one handler can appear under several transforms in the map;
		// only handlers with a zombie are kept.
		return GamingManager.Instance.TransoformBehaviorHandlers.Values.Distinct().Where(h => h.zombie != null).ToArray();
	}

	// A character as a level holds one: a body collider and a head collider tagged "Head".
	static BehaviorDamageHandler Character<T>(string id, Vector3 at) where T : BehaviorDamageHandler
	{
		GameObject go = new GameObject(id);
		// The object stays inactive while its position, head and id are set, so the handler wakes
		// on a complete character. The head's local y of 1.5 is where headshots land.
		go.SetActive(false);
		go.transform.position = at;
		go.AddComponent<BoxCollider>();
		GameObject head = new GameObject("Head");
		head.tag = "Head";
		head.AddComponent<BoxCollider>();
		head.transform.parent = go.transform;
		head.transform.localPosition = new Vector3(0, 1.5f, 0);
		T handler = go.AddComponent<T>();
		handler.id = id;
		go.SetActive(true);
		// One frame lets the handler register with the level.
		Engine.Step();
		return handler;
	}

	class PlayerListener
	{
		public List<string> Heard = new List<string>();
		/// <summary>
		/// Each handler records its call in order and returns true.
		/// </summary>
		bool OnAttempt_AddItem(object[] a) { Heard.Add("add " + a[0]); return true; }
		bool OnAttempt_SetWeaponByName(object[] a) { Heard.Add("set " + a[0]); return true; }
		bool OnAttempt_RemoveItem(object[] a) { Heard.Add("remove " + a[0]); return true; }
		bool OnAttempt_SetNextWeapon() { Heard.Add("next"); return true; }
	}

	[Fact]
	public void LevelStartPlaysTheStartCutSceneThenTheHudShowsGoalLivesAndAmmo()
	{
		GamingManager level = Play("Map02");
		Assert.IsType<GamingUIState>(Screen);
		Assert.Equal("Zombies left", Text("Gaming/GoalDesc"));
		// Map02 asks for 3 kills, gives 3 lives and 5 loaded rounds, and has one wave.
		Assert.Equal("3", Text("Gaming/GoalLeft"));
		Assert.Equal(3, On("Gaming/Lifes"));
		Assert.Equal("5", Text("Gaming/Reload/Ammo"));
		Assert.Equal(3, Zombies().Length);
		Assert.Equal(3, GamingManager.CharactorsCount);
		// A zombie put away before its first frame was never counted.
		GameObject early = UnityEngine.Object.Instantiate(GamingResourceManager.Load<Transform>("Human/Zombie01")).gameObject;
		early.SetActive(false);
		Assert.Equal(3, GamingManager.CharactorsCount);
		Assert.Equal(1, level.TotalWaves);
	}

	[Fact]
	public void TimeLimitedMapIsWonByWaitingAndContinueGoesToTheMap()
	{
		TrialGunModel trial = TrialGunManager.Instance.TrialGun;
		// A trial gun standing in for another gun spends a round on a won level, so 2 becomes 1.
		trial.PreviousEquiedID = ItemsDataBase.Instance.GetEquipedGuns()[(int)trial.Type].ID;
		ItemsDataBase.Instance.Equip(ItemsDataBase.Instance.GetAllGunsByType(trial.Type).Single(g => g.ID == trial.ID));
		trial.RemainCount = 2;
		uint cash = GameController.PlayerCash;
		GamingManager level = Play("Map01");
		// Map01 is won by lasting 10 s: after 5 s, 5 remain.
		Engine.Run(5f);
		Assert.Equal("5", Text("Gaming/GoalLeft"));
		Engine.Run(5f);
		Assert.IsType<GamingStateVictoryCutScene>(level.Machine.currentState);
		// The victory cut scene ends within 3 s. A win with every life kept gives 3 stars and
		// moves the chapter's unlock index to 1.
		Engine.Run(3f);
		Assert.IsType<GamingStateVictory>(level.Machine.currentState);
		Assert.IsType<GameOverUIState>(Screen);
		Assert.Equal(3, On("GameOver/Result/Victory"));
		Assert.Equal(1, GameController.ChapterUnlockIndex["Chapter1"].CurrentUnlockIndex);
		Assert.Equal(1, trial.RemainCount);
		// The coins count up over 5 s; then the label and the balance both show 100, doubled under
		// double coins.
		Engine.Run(5f);
		Assert.Equal(Paid(100).ToString(), Text("GameOver/Result/Data/Coins"));
		Assert.Equal(cash + Paid(100), GameController.PlayerCash);

		// Continue leads to the map screen and tears the level down.
		Tap("GameOver/Result/Continue", Engine.FrameTime);
		Engine.Run(1f);
		Assert.IsType<MapUIState>(Screen);
		Assert.Null(GamingManager.Instance);
	}

	[Fact]
	public void KillCountMapIsWonWithTheC4AndPaysALevelUpThenTriesAgain()
	{
		Social.localUser.Authenticate(null);
		// Sets experience 10 short of the next level, so the 30 earned from the kills levels the
		// player up. Math.Max stops the amount from going negative when fewer than 10 points are
		// missing.
		GameController.PlusPlayerExp(Math.Max(0, (int)(GameController.LevelExp(GameController.PlayerLevel + 1) - GameController.PlayerExp) - 10));
		uint cash = GameController.PlayerCash, diamonds = GameController.PlayerDiamond, level0 = GameController.PlayerLevel;
		GamingManager level = Play("Map02");
		int c4 = Stock("Xhp02");
		// The C4 uses one Xhp02 and kills every zombie, each worth 5 coins and 10 experience.
		Tap("Gaming/C4", Engine.FrameTime);
		Assert.Equal(c4 - 1, Stock("Xhp02"));
		Assert.All(Zombies(), z => Assert.Equal(0, z.CurrentHealth));
		Assert.Equal(3, GamingManager.KilledZombiesCount);
		Assert.Equal(15, level.CoinsAwardFromZombies);
		Assert.Equal(30, GamingManager.ExpAward);
		Engine.Run(8f);
		Assert.IsType<GameOverUIState>(Screen);
		Assert.Equal("3", Text("GameOver/Result/Data/Kills"));
		// The result pays 135 coins. The new level is posted as a score, and its diamonds arrive
		// with the alert's OK.
		Assert.Equal(Paid(135).ToString(), Text("GameOver/Result/Data/Coins"));
		Assert.Equal(cash + Paid(135), GameController.PlayerCash);
		Assert.Equal(level0 + 1, GameController.PlayerLevel);
		Assert.Equal((long)GameController.PlayerLevel, Social.Scores.Last().Value);
		Tap("Message/Alert/OK", Engine.FrameTime);
		Engine.Run(0.5f);
		Assert.Equal(diamonds + GameController.PlayerLevel, GameController.PlayerDiamond);

		// Try Again returns to gun selection with no level left running.
		Tap("GameOver/Result/TryAgain", Engine.FrameTime);
		Engine.Run(1f);
		Assert.IsType<SelectGunsUIState>(Screen);
		Assert.Null(GamingManager.Instance);
	}

	[Fact]
	public void ANewSaveClearsTheFirstFiveMapsInOrderByPlayAndOpensInfinity()
	{
		GameController.InfinityModeUnlocked = false;
		foreach (GameMapModel map in GameMapDataBase.Instance.chapterMaps["Chapter1"].Where(m => m.UnLockIndex <= 5).OrderBy(m => m.UnLockIndex))
		{
			GamingManager level = Play(map.ID);
			// Time-limited maps are waited out; on kill-count maps the C4 meets each wave.
			for (int second = 0; second < 30 && !(level.Machine.currentState is GamingStateVictory); second++)
			{
				// The 30-second cap stops the loop if a map never reaches victory.
				if (map.VictoryType == GameVictoryType.KillZombiesCount && Zombies().Any(z => z.CurrentHealth > 0)) Tap("Gaming/C4", Engine.FrameTime);
				Engine.Run(1f);
			}
			// Each win moves the unlock index to that map's own index, which is why the maps are
			// played in order; after the fifth, infinity mode opens.
			Assert.Equal(map.UnLockIndex, GameController.ChapterUnlockIndex["Chapter1"].CurrentUnlockIndex);
			Engine.Run(5f);
			Tap("GameOver/Result/Continue");
			Assert.IsType<MapUIState>(Screen);
		}
		Assert.True(GameController.InfinityModeUnlocked);
	}

	[Fact]
	public void GatlingButtonGivesTheGatlingFor20Seconds()
	{
		Play("Map02");
		PlayerListener listener = new PlayerListener();
		GamingManager.Player.Register(listener);
		int gatling = Stock("Xhp03");
		// The gatling uses one Xhp03 and asks the player to add and select it; while it is held,
		// the ChangeWeapon tap asks for nothing.
		Tap("Gaming/Gatling", Engine.FrameTime);
		Tap("Gaming/ChangeWeapon", Engine.FrameTime);
		Assert.Equal(gatling - 1, Stock("Xhp03"));
		Assert.Equal(new[] { "add 4GatlingGun", "set 4GatlingGun" }, listener.Heard);
		Engine.Run(19.5f);
		Assert.Equal(2, listener.Heard.Count);
		// At 20 s the gatling is removed and the player moves to the next weapon.
		Engine.Run(0.5f);
		Assert.Equal(new[] { "add 4GatlingGun", "set 4GatlingGun", "remove 4GatlingGun", "next" }, listener.Heard);
	}

	[Fact]
	public void PauseStopsTimeAndResumesRestartsOrGoesToTheMap()
	{
		GamingManager level = Play("Map01");
		Tap("Gaming/Pause", Engine.FrameTime);
		Assert.IsType<PauseUIState>(Screen);
		// PassedTime stands still while paused and runs again after Resume.
		int passed = GamingManager.PassedTime;
		Engine.Run(3f);
		Assert.Equal(passed, GamingManager.PassedTime);
		Tap("Pause/Resume", Engine.FrameTime);
		Assert.IsType<GamingUIState>(Screen);
		Engine.Run(2f);
		Assert.True(GamingManager.PassedTime > passed);

		// An application pause also opens the pause screen; Restart stops the level and returns to
		// gun selection.
		Engine.Broadcast("OnApplicationPause", true);
		Assert.IsType<PauseUIState>(Screen);
		Tap("Pause/Restart", Engine.FrameTime);
		Assert.IsType<GamingStateStop>(level.Machine.currentState);
		Engine.Run(1f);
		Assert.IsType<SelectGunsUIState>(Screen);
		Assert.Null(GamingManager.Instance);

		Play("Map01");
		Tap("Gaming/Pause", Engine.FrameTime);
		Tap("Pause/Menu", Engine.FrameTime);
		Engine.Run(1f);
		Assert.IsType<MapUIState>(Screen);
		Assert.Null(GamingManager.Instance);
		// Leaving through the menu puts timeScale back to 1.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ShotSurvivorCostsALifeThroughItsCutSceneAndTheLastOneLosesAtOnce()
	{
		GamingManager level = Play("Map02");
		Func<BehaviorDamageHandler> survivor = () => PoolManager.Pools["Humanoid"].Spawn(GamingResourceManager.Load<Transform>("Human/Survivor01"), Vector3.zero, Quaternion.identity).GetComponent<BehaviorDamageHandler>();
		BehaviorDamageHandler first = survivor();
		Engine.Step();
		// Shooting a survivor costs a life and plays a slow-motion cut scene at timeScale 0.1,
		// after which play resumes at normal speed.
		first.PlayerCauseDamage(50, false);
		Assert.IsType<GamingStateCutSceneKillSurvivor>(level.Machine.currentState);
		Assert.Equal(0.1f, Time.timeScale);
		Assert.Equal(2, On("Gaming/Lifes"));
		Engine.Run(8f);
		Assert.IsType<GamingStatePlaying>(level.Machine.currentState);
		Assert.Equal(1f, Time.timeScale);

		// On the last life the same shot takes the lives to 0 and ends in a loss.
		level.Life = 1;
		BehaviorDamageHandler last = survivor();
		Engine.Step();
		last.PlayerCauseDamage(50, false);
		Assert.Equal(0, level.Life);
		Engine.Run(8f);
		Assert.IsType<GamingStateLose>(level.Machine.currentState);
		Assert.IsType<GameOverUIState>(Screen);
	}

	[Fact]
	public void LosingEveryLifeOffersARevive()
	{
		GamingManager level = Play("Map02");
		// 999 damage to the lives causes an immediate loss, and the result offers three revives.
		GamingManager.ReduceLife(999, Zombies()[0]);
		Engine.Run(3f);
		Assert.IsType<GamingStateLose>(level.Machine.currentState);
		Assert.IsType<GameOverUIState>(Screen);
		Assert.Equal("x3", Text("GameOver/ReviveNow"));
		// One revive leaves 2 in stock; after the revive state the level plays on with 3 lives.
		Tap("GameOver/ReviveNow/Revive", Engine.FrameTime);
		Assert.Equal(2, Stock("Xhp07"));
		Assert.IsType<GamingStateRevive>(level.Machine.currentState);
		Engine.Run(1.5f);
		Assert.IsType<GamingStatePlaying>(level.Machine.currentState);
		Assert.IsType<GamingUIState>(Screen);
		Assert.Equal(3, level.Life);

		// Without a revive within 5 seconds, the loss screen.
		GamingManager.ReduceLife(999, Zombies()[1]);
		while (!(level.Machine.currentState is GamingStateLose)) Engine.Step();
		// Without a revive, the loss result appears 5 s after the lose state begins.
		Engine.Run(4.9f);
		Assert.False(Find("GameOver/Result/Lose").activeSelf);
		Engine.Run(0.2f);
		Assert.True(Find("GameOver/Result/Lose").activeSelf);
	}

	[Fact]
	public void InfinityLossPaysTheWavesInDiamondsAndKeepsTheBestScore()
	{
		uint cash = GameController.PlayerCash, diamonds = GameController.PlayerDiamond;
		GamingManager level = Play("Infinity01");
		// 21 s bring three waves of three zombies each.
		Engine.Run(21f);
		Assert.Equal(3, level.TotalWaves);
		Assert.Equal(9, Zombies().Length);
		// Killing everything and then losing pays 6 × 5 + 3 × 8 = 54 coins and 1 diamond, each
		// under Paid, and saves 105 as both the best score and the map value.
		GamingManager.C4DamageAll();
		GamingManager.ReduceLife(999, Zombies()[0]);
		Engine.Run(8f);
		Assert.True(Find("GameOver/Result/InfinityLose").activeSelf);
		Engine.Run(5f);
		Assert.Equal(105, PlayerInfo.BestScores);
		Assert.Equal(105, GameController.CurrentPlayingGameMap.PlayerMap.MapValue);
		Assert.Equal(cash + Paid(6 * 5 + 3 * 8), GameController.PlayerCash);
		Assert.Equal(diamonds + Paid(1), GameController.PlayerDiamond);
	}

	[Fact]
	public void BulletsDamageAsThePlayersHeadshotsDoubleAndHealthStaysInRange()
	{
		Play("Map04");
		BehaviorDamageHandler zombie = Character<BehaviorDamageHandler>("Zombie02", new Vector3(0, 0, 20));
		GameObject bullet = new GameObject("Bullet");
		bullet.SetActive(false);
		bullet.AddComponent<MobileHitscanBullet>().Damage = 15;
		bullet.GetComponent<MobileHitscanBullet>().Range = 30;
		Action<float> shootAt = y => PoolManager.Pools["Projectile"].Spawn(bullet.transform, new Vector3(0, y, 0), Quaternion.LookRotation(new Vector3(0, 0, 20)));
		// A negative amount leaves health at its full 60.
		zombie.ApplyDamage(-10);
		Assert.Equal(60, zombie.CurrentHealth);
		// The body shot takes 15, and the shot at the head's height takes double that, 30.
		shootAt(0);
		Assert.Equal(45, zombie.CurrentHealth);
		shootAt(1.5f);
		Assert.Equal(15, zombie.CurrentHealth);
		Assert.Equal(0, GamingManager.KilledZombiesCount);
		// ApplyDamage takes health to 0 without counting a kill, and negative player damage does
		// not lift it back from 0.
		zombie.ApplyDamage(100);
		Assert.Equal(0, zombie.CurrentHealth);
		Assert.Equal(0, GamingManager.KilledZombiesCount);
		zombie.PlayerCauseDamage(-100, false);
		Assert.Equal(0, zombie.CurrentHealth);

		BehaviorDamageHandler second = Character<BehaviorDamageHandler>("Zombie02", new Vector3(0, 0, 20));
		// A headshot of 30 doubles to 60 and kills, counting one kill worth 15 points.
		second.PlayerCauseDamage(30, true);
		Assert.Equal(1, GamingManager.KilledZombiesCount);
		Assert.Equal(15, GamingManager.Score);
		BehaviorDamageHandler building = Character<DefenceBuildingBehaviorDamageHandler>("DefenceBuilding01", Vector3.one);
		// Player damage leaves the defence building's health at 1000.
		building.PlayerCauseDamage(500, true);
		Assert.Equal(1000, building.CurrentHealth);
	}

	[Fact]
	public void WarningAreaOutOfViewWarnsOnItsSideWhileALiveZombieIsIn()
	{
		Play("Map02");
		WaringArea area = new GameObject("LeftArea").AddComponent<WaringArea>();
		// The area sits at x = -10 with a radius of 3. A live zombie inside it raises the left
		// warning and loops the left tween, and the zombie's death clears both.
		area.transform.position = new Vector3(-10, 0, 0);
		area.Radius = 3;
		UITweener left = Find("Gaming").GetComponent<GamingUIState>().warningLeft.Tweener;
		Engine.Step();
		Assert.Equal(WarningType.None, area.CurrentType);
		Zombies()[0].transform.position = new Vector3(-10, 0, 1);
		Engine.Step();
		Assert.Equal(WarningType.WarningOnLeft, area.CurrentType);
		Assert.Equal(UITweener.Style.Loop, left.style);
		Zombies()[0].ApplyDamage(1000);
		Engine.Step();
		Assert.Equal(WarningType.None, area.CurrentType);
		Assert.Equal(UITweener.Style.Once, left.style);
	}

	[Theory]
	[InlineData(GameVictoryType.KillZombiesCount, 2, 9, false)]
	[InlineData(GameVictoryType.KillZombiesCount, 3, 0, true)]
	[InlineData(GameVictoryType.TimeLimited, 9, 2, false)]
	[InlineData(GameVictoryType.TimeLimited, 0, 3, true)]
	[InlineData(GameVictoryType.ReachTargetPosition, 9, 9, false)]
	[InlineData(GameVictoryType.Infinity, 9, 9, false)]
	public void PlayingIsWonOnceTheMapsGoalOfThreeIsReached(GameVictoryType type, int kills, int seconds, bool won)
	{
		// Each type is checked against an amount of 3: kills for KillZombiesCount and seconds for
		// TimeLimited. With 9 of each, the other two types still do not win.
		GameController.CurrentPlayingGameMap = new GameMapModel { VictoryType = type, VictoryAmount = 3 };
		GamingManager.KilledZombiesCount = kills;
		GamingManager.PassedTime = seconds;
		// A null context is enough for this check, and a single update decides it.
		SKStateMachine<GamingManager> machine = new SKStateMachine<GamingManager>(null, new GamingStatePlaying());
		machine.addState(new GamingStateVictoryCutScene());
		machine.update(0.02f);
		Assert.Equal(won, machine.currentState is GamingStateVictoryCutScene);
	}

	[Fact]
	public void VictoryStarsFollowTheDefenceBuildingsHealthOrTheLivesLeft()
	{
		GamingManager level = Play("Map01");
		// With no defence building, the stars equal the lives left.
		level.Life = 2;
		level.Machine.changeState<GamingStateVictory>();
		Engine.Run(1.5f);
		Assert.Equal(2, On("GameOver/Result/Victory"));
		BehaviorDamageHandler building = Character<DefenceBuildingBehaviorDamageHandler>("DefenceBuilding01", Vector3.one);
		// Each pair is the damage dealt to the building and the stars expected for it.
		foreach (int[] c in new[] { new[] { 50, 3 }, new[] { 100, 2 }, new[] { 150, 2 }, new[] { 300, 1 }, new[] { 600, 0 } })
		{
			building.Reset();
			building.ApplyDamage(c[0]);
			// Emptying the UI and passing through Playing lets the victory state and its result
			// screen be entered again.
			UIController.Instance.StateMachine.changeState<EmptyUIState>();
			level.Machine.changeState<GamingStatePlaying>();
			level.Machine.changeState<GamingStateVictory>();
			Engine.Run(1.5f);
			Assert.Equal(c[1], On("GameOver/Result/Victory"));
		}
	}

	[Fact]
	public void ResultsSumTheDoubledCoinsWithTheRewardOrPayTheWavesInDiamonds()
	{
		GamingManager level = Play("Map02");
		GameOverResultData data = Find("GameOver/Result/Data").GetComponent<GameOverResultData>();
		level.CoinsAwardFromZombies = 15;
		level.CoinsAwardFromSurviors = 10;
		level.DoubleCoinsFix = 2;
		level.Machine.changeState<GamingStateVictory>();
		// DoubleCoinsFix of 2 doubles the sums, 15 → 30 and 10 → 20, and adding 240 makes 290.
		Assert.Equal(new long[] { 30, 20, 240, 290 }, new[] { data.ZombieAwardCash.to, data.SurvivorAwardCash.to, data.FriendAwardCash.to, data.CoinsAward.to });
		Assert.True(data.rewardCash.cachedGameObject.activeSelf);

		GameController.CurrentPlayingGameMap.VictoryType = GameVictoryType.Infinity;
		level.TotalWaves = 4;
		UIController.Instance.StateMachine.changeState<EmptyUIState>();
		level.Machine.changeState<GamingStateLose>();
		// For an infinity loss the third slot shows the 4 waves instead, the total is 30 + 20 =
		// 50, and the reward is shown in diamonds.
		Assert.Equal(new long[] { 30, 20, 4, 50 }, new[] { data.ZombieAwardCash.to, data.SurvivorAwardCash.to, data.FriendAwardCash.to, data.CoinsAward.to });
		Assert.True(data.rewardDiamond.cachedGameObject.activeSelf);
	}
}
