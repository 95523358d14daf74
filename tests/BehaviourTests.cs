/*
 * Drives game behaviours and PlayMaker actions through the simulated engine: each test builds
 * GameObjects or loads a level, advances time with Engine.Step or Engine.Run, and then checks
 * positions, health, pool membership, animator values and the last FSM event. Level, Spawn, Fsm,
 * Handler, Inspect and Path are setup helpers that the tests share. Level installs Scenes.Load as
 * the scene loader, loads Map01, and can run four seconds more so that play has begun. Several
 * tests add components to an inactive object, set their fields and only then activate it, so the
 * fields are in place before activation. Actions run through PlayMakerFSM.RunAction and report
 * their outcome through Finished, their stored results and Fsm.LastEvent.
 */
using System.Collections.Generic;
using System.Reflection;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class BehaviourTests : GameTest
{
	[Fact]
	public void CameraFadeFadesOutAndInAndCallsBack()
	{
		CameraFade fade = CameraFade.Instance;
		List<string> got = new List<string>();
		fade.FadeOut(0.5f, () => { got.Add("out"); fade.FadeIn(0.5f, () => got.Add("in")); });
		// Timeline: the 0.5 s fade-out has not ended at 0.4 s and has ended by 0.6 s. Its callback
		// then records "out" and starts a 0.5 s fade-in, which ends within the next 0.6 s and
		// records "in". After that the fade component is expected to be disabled.
		Engine.Run(0.4f);
		Assert.Empty(got);
		Engine.Run(0.2f);
		Assert.Equal(new[] { "out" }, got);
		Engine.Run(0.6f);
		Assert.Equal(new[] { "out", "in" }, got);
		Assert.False(fade.enabled);
		// A fade that ends covered calls back once.
		fade.FadeOut(0.5f, () => got.Add("covered"));
		// One second is twice the fade length, yet the list is expected to grow by exactly one
		// entry.
		Engine.Run(1f);
		Assert.Equal(new[] { "out", "in", "covered" }, got);
	}

	[Fact]
	public void AnimatorCutSceneCompletesWhenItsStateEnds()
	{
		GameObject go = new GameObject("StartEvent");
		// The object stays inactive while the Animator and the cut scene are configured, and is
		// activated only once EventName and SubAnimators are set.
		go.SetActive(false);
		Animator animator = go.AddComponent<Animator>();
		animator.stateLength = 2f;
		AnimatorCutSceneEvent cut = go.AddComponent<AnimatorCutSceneEvent>();
		cut.EventName = "Start";
		cut.SubAnimators = new[] { new GameObject("Survivor").AddComponent<Animator>() };
		go.SetActive(true);
		int done = 0;
		cut.Begin(() => done++);
		// With stateLength set to 2 s, 1.5 s falls short of the state's end and a further 0.6 s
		// (2.1 s in all) passes it. So done is expected to stay 0 and then become 1.
		Engine.Run(1.5f);
		Assert.Equal(0, done);
		Engine.Run(0.6f);
		Assert.Equal(1, done);
		// The sub animator is expected to be in "Base Layer.Start", which matches EventName
		// "Start". After End, both animators are expected to be back in "Base Layer.Default".
		Assert.Equal(Animator.StringToHash("Base Layer.Start"), cut.SubAnimators[0].stateHash);
		cut.End();
		Assert.Equal(Animator.StringToHash("Base Layer.Default"), animator.stateHash);
		Assert.Equal(Animator.StringToHash("Base Layer.Default"), cut.SubAnimators[0].stateHash);
	}

	[Fact]
	public void FocusCutSceneTurnsAndMovesTheCameraThenFadesAndCallsBack()
	{
		// The assignment sets the static player camera and keeps its transform, so the yaw can be
		// checked later.
		Transform player = GamingManager.PlayerFPSCamera = new GameObject("FPSCamera").transform;
		player.position = new Vector3(0f, 1f, 0f);
		GameObject camera = new GameObject("Camera");
		camera.AddComponent<Camera>().transform.parent = new GameObject("Focus").transform;
		CutSceneFocusPositionEvent focus = camera.transform.parent.gameObject.AddComponent<CutSceneFocusPositionEvent>();
		int done = 0;
		// The focus point is 20 units along +x from the player at (0,1,0). After 2.5 s the player
		// is expected to face yaw 90 and the focus object to be at x 12. By 5.7 s in all, the
		// callback has run once and the camera is inactive again.
		focus.Begin(new Vector3(20f, 1f, 0f), () => { done++; CameraFade.Instance.FadeIn(1f, null); });
		Assert.True(camera.activeSelf);
		Engine.Run(2.5f);
		Assert.Equal(90f, player.eulerAngles.y, 1);
		Assert.Equal(12f, focus.transform.position.x, 1);
		Engine.Run(3.2f);
		Assert.Equal(1, done);
		Assert.False(camera.activeSelf);
	}

	[Fact]
	public void SpawnedEventStepsItsCameraBackAndReturnsToThePool()
	{
		// Loads the map without the four extra seconds, so the start cut scene has not run.
		Level(false);
		Transform player = GamingManager.PlayerFPSCamera;
		player.position = new Vector3(0f, 2f, -5f);
		BehaviorDamageHandler zombie = Handler<BehaviorDamageHandler>("Zombie01");
		GameObject prefab = new GameObject("Event");
		prefab.SetActive(false);
		// The camera is parented under the still-inactive prefab, and the animation clip lasts 0.2
		// s.
		new GameObject("EventCamera").AddComponent<Camera>().transform.parent = prefab.transform;
		Animation animation = prefab.AddComponent<Animation>();
		animation.clip = new AnimationClip { length = 0.2f };
		prefab.AddComponent<SpawnedEvent>().EventAnimation = animation;

		// Spawning through the Humanoid pool is expected to hide the player camera, freeze the
		// zombie animator (speed 0) and start the event camera at the player's position.
		Transform spawned = PoolManager.Pools["Humanoid"].Spawn(prefab.transform, new Vector3(10f, 0f, 0f), Quaternion.identity);
		Transform camera = spawned.GetComponentInChildren<Camera>().transform;
		Assert.True(!player.gameObject.activeSelf && zombie.animator.speed == 0f);
		Assert.Equal(player.position, camera.position);
		// After 2.5 s the camera is expected back at its local origin while the instance is still
		// spawned. After 0.6 s more it is expected to be despawned, with the player and the
		// animator speed restored.
		Engine.Run(2.5f);
		Assert.Equal(Vector3.zero, camera.localPosition);
		Assert.True(PoolManager.Pools["Humanoid"].IsSpawned(spawned));
		Engine.Run(0.6f);
		Assert.False(PoolManager.Pools["Humanoid"].IsSpawned(spawned));
		Assert.True(player.gameObject.activeSelf && zombie.animator.speed == 1f);
	}

	/// <summary>
	/// Sets a field by name through reflection, whether public or not, so that private inspector
	/// fields can be configured. GetField does not return private fields declared on a base type. A
	/// name it cannot find gives null, and SetValue then throws NullReferenceException.
	/// </summary>
	static T Inspect<T>(T component, string field, object value)
	{
		component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(component, value);
		return component;
	}

	/// <summary>
	/// Looks up the ParticlesPool entry on every access. The tests count the children of its
	/// transform to see how many effect instances it holds.
	/// </summary>
	static SpawnPool Particles { get { return PoolManager.Pools["ParticlesPool"]; } }

	[Fact]
	public void MessengerSpawnParticleSpawnsOnItsMessageAtOnceOrLater()
	{
		GameObject effect = new GameObject("Blast", typeof(ParticleSystem));
		MessengerSpawnParticle now = new GameObject("Now").AddComponent<MessengerSpawnParticle>(), later = new GameObject("Later").AddComponent<MessengerSpawnParticle>();
		GameObject unnamed = new GameObject("Unnamed");
		unnamed.AddComponent<MessengerSpawnParticle>().messengerName = "";
		now.messengerName = later.messengerName = "Explode";
		now.particle = later.particle = effect.GetComponent<ParticleSystem>();
		later.delay = 0.5f;
		later.transform.position = new Vector3(5f, 0f, 0f);
		Engine.Step();
		Assert.True(unnamed == null);
		// "Now" is expected to spawn at once, giving one child. "Later" waits out its 0.5 s delay
		// and is then expected to place the second child at its own position (5,0,0).
		Messenger.Broadcast("Explode");
		Assert.Equal(1, Particles.transform.childCount);
		Engine.Run(0.6f);
		Assert.Equal(new Vector3(5f, 0f, 0f), Particles.transform.GetChild(1).position);
		// With both spawners destroyed, the second broadcast is expected to add nothing, so the
		// child count stays at two.
		Object.DestroyImmediate(now.gameObject);
		Object.DestroyImmediate(later.gameObject);
		Messenger.Broadcast("Explode");
		Engine.Run(0.6f);
		Assert.Equal(2, Particles.transform.childCount);
		// The kept helper clears the listeners when a scene loads.
		int heard = 0;
		Messenger.AddListener("Explode", () => heard++);
		new GameObject("MessengerHelper").AddComponent<MessengerHelper>();
		// Loading EmptyScene and stepping once is expected to drop the listener added above, so
		// heard stays 0.
		Application.LoadLevel("EmptyScene");
		Engine.Step();
		Messenger.Broadcast("Explode");
		Assert.Equal(0, heard);
	}

	[Fact]
	public void SurvivorEffectsFollowTheSurvivorAndGoBackToThePool()
	{
		GameObject survivor = new GameObject("Survivor");
		survivor.SetActive(false);
		// Inspect sets the private effect name before activation. On activation, the alive effect
		// is expected to become the survivor's first child, spawned from the particles pool.
		Inspect(survivor.AddComponent<SurvivorAliveComponent>(), "effectNameWithOutLocalized", "prefab-help");
		SurvivorNeedHelpParticle help = survivor.AddComponent<SurvivorNeedHelpParticle>();
		survivor.SetActive(true);
		Transform alive = survivor.transform.GetChild(0);
		Assert.True(Particles.IsSpawned(alive));
		// Of two calls in a row, only the first location (3,0,0) is expected to be shown, and the
		// pool keeps a single child.
		help.ShowHelpAt(new Vector3(3f, 0f, 0f));
		help.ShowHelpAt(new Vector3(9f, 0f, 0f));
		Transform shown = Particles.transform.GetChild(0);
		Assert.True(Particles.IsSpawned(shown) && shown.position == new Vector3(3f, 0f, 0f) && Particles.transform.childCount == 1);
		// Deactivating the survivor is expected to despawn both effects.
		survivor.SetActive(false);
		Assert.False(Particles.IsSpawned(alive) || Particles.IsSpawned(shown));
	}

	[Fact]
	public void GetTagedGameObjectPicksTheClosestARandomOrTheFirst()
	{
		PlayMakerFSM fsm = new GameObject("Zombie").AddComponent<PlayMakerFSM>();
		GameObject[] houses = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			houses[i] = new GameObject("House" + i) { tag = "SafeHouse" };
			// The houses sit at x = 10, 7 and 4. House2 is therefore nearest the zombie at the
			// origin, and House0 comes first in creation order.
			houses[i].transform.position = new Vector3(10f - 3f * i, 0f, 0f);
		}
		GameObject car = new GameObject("Car") { tag = "Car" };
		GetTagedGameObject find = new GetTagedGameObject { tag = "SafeHouse", closet = true };
		fsm.RunAction(find);
		Assert.Same(houses[2], find.resultStore.Value);
		find.closet = false;
		fsm.RunAction(find);
		Assert.Same(houses[0], find.resultStore.Value);
		find.random = true;
		HashSet<GameObject> picked = new HashSet<GameObject>();
		// Sixty random picks among three houses are expected to reach all three.
		for (int i = 0; i < 60; i++) { fsm.RunAction(find); picked.Add(find.resultStore.Value); }
		Assert.Equal(3, picked.Count);
		find.tag = "Car";
		fsm.RunAction(find);
		Assert.Same(car, find.resultStore.Value);
		// An unknown tag is expected to finish the action and leave the previous result, the car,
		// in resultStore.
		find.tag = "Nothing";
		fsm.RunAction(find);
		Assert.True(find.Finished && find.resultStore.Value == car);
	}

	[Fact]
	public void GetAudioIsPlayingTellsThePlayingSource()
	{
		PlayMakerFSM fsm = new GameObject("Zombie").AddComponent<PlayMakerFSM>();
		AudioSource source = fsm.gameObject.AddComponent<AudioSource>();
		// The 1 s clip is playing at first. After 1.1 s it has ended, and the action is expected
		// to store false and send the Stopped event.
		source.clip = new AudioClip { length = 1f };
		source.Play();
		GetAudioIsPlaying playing = new GetAudioIsPlaying { OnPlaying = new FsmEvent("Playing"), OnStopPlaying = new FsmEvent("Stopped") };
		fsm.RunAction(playing);
		Assert.True(playing.resultStore.Value && fsm.Fsm.LastEvent == "Playing");
		Engine.Run(1.1f);
		fsm.RunAction(playing);
		Assert.True(!playing.resultStore.Value && fsm.Fsm.LastEvent == "Stopped");
	}

	[Fact]
	public void DoLocomotionFeedsSpeedAndAngleToTheAnimator()
	{
		PlayMakerFSM fsm = new GameObject("Zombie").AddComponent<PlayMakerFSM>();
		Animator animator = fsm.gameObject.AddComponent<Animator>();
		Engine.Step();
		DoLocomotion once = new DoLocomotion { speed = 3f, angle = 40f };
		fsm.RunAction(once);
		Assert.True(once.Finished);
		// A single run is expected to set Speed to 0.6 rather than 3. With everyFrame set, the
		// action keeps running, and after 2 s Speed is expected to reach 3 and Direction 40.
		Assert.Equal(0.6f, animator.GetFloat("Speed"), 3);
		DoLocomotion every = new DoLocomotion { speed = 3f, angle = 40f, everyFrame = true };
		fsm.RunAction(every);
		Engine.Run(2f);
		Assert.False(every.Finished);
		Assert.Equal(3f, animator.GetFloat("Speed"), 2);
		Assert.Equal(40f, animator.GetFloat("Direction"), 1);
	}

	// A level as the host places it; play starts once its start cut scene has run.
	static GamingManager Level(bool play)
	{
		// The loader is installed and the UIController created and stepped before any LoadLevel
		// call below.
		Engine.SceneLoader = Scenes.Load;
		UIController ui = UIController.Instance;
		Engine.Step();
		// The current map is set to the Map01 entry before Map01 is loaded.
		GameController.CurrentPlayingGameMap = AllMaps().Find(m => m.ID == "Map01");
		Application.LoadLevel("Map01");
		Engine.Step();
		// Four seconds is the time the tests allow for the start cut scene before
		// GamingStatePlaying is expected.
		if (play) Engine.Run(4f);
		return GamingManager.Instance;
	}

	static BehaviorDamageHandler Spawn(string id, Vector3 at)
	{
		// Spawns the prefab loaded from "Human/" + id through the Humanoid pool and steps once
		// before reading its handler.
		Transform t = PoolManager.Pools["Humanoid"].Spawn(GamingResourceManager.Load<Transform>("Human/" + id), at, Quaternion.identity);
		Engine.Step();
		return t.GetComponent<BehaviorDamageHandler>();
	}

	static PlayMakerFSM Fsm(BehaviorDamageHandler handler)
	{
		// Reuses the handler's PlayMakerFSM or adds one, and clears LastEvent so that later checks
		// see only events from actions run after this call.
		PlayMakerFSM fsm = handler.GetComponent<PlayMakerFSM>() ?? handler.gameObject.AddComponent<PlayMakerFSM>();
		fsm.Fsm.LastEvent = null;
		return fsm;
	}

	[Fact]
	public void ZombieActionsReadTheHandlerRegisteredForTheirOwner()
	{
		Level(false);
		BehaviorDamageHandler zombie = Spawn("Zombie01", Vector3.zero), survivor = Spawn("Survivor01", new Vector3(1f, 0f, 0f));
		PlayMakerFSM fsm = Fsm(zombie);
		HandlerIsAlive alive = new HandlerIsAlive { isAliveEvent = new FsmEvent("Alive"), isDeadEvent = new FsmEvent("Dead") };
		fsm.RunAction(alive);
		Assert.Equal("Alive", fsm.Fsm.LastEvent);
		HandlerDeadSoundPath sound = new HandlerDeadSoundPath();
		GetHandlerAttackFrequency frequency = new GetHandlerAttackFrequency();
		GetHandlerDamageStunDuration stun = new GetHandlerDamageStunDuration();
		fsm.RunAction(sound);
		fsm.RunAction(frequency);
		fsm.RunAction(stun);
		// Expected for Zombie01: the die sound path, an attack frequency of 1 and a stun of 2. A
		// single attack is expected to bring the survivor to 40 health.
		Assert.Equal("Audios/zombie_die", sound.resultStore.Value);
		Assert.Equal(1f, frequency.Result.Value);
		Assert.Equal(2f, stun.resultStore.Value);
		fsm.RunAction(new HandlerAttackTarget { target = survivor.gameObject });
		Assert.Equal(40f, survivor.CurrentHealth);
		// An owner with no handler skips the attack and finishes.
		PlayMakerFSM stray = new GameObject("Stray").AddComponent<PlayMakerFSM>();
		GetHandlerAttackFrequency strayFrequency = new GetHandlerAttackFrequency();
		HandlerAttackTarget strayAttack = new HandlerAttackTarget { target = survivor.gameObject };
		stray.RunAction(strayFrequency);
		stray.RunAction(strayAttack);
		Assert.True(strayFrequency.Finished && strayAttack.Finished && survivor.CurrentHealth == 40f);

		GetIsAllZombiesDead allDead = new GetIsAllZombiesDead { NotAllDeadEvent = new FsmEvent("NotAllDead") };
		fsm.RunAction(allDead);
		Assert.Equal("NotAllDead", fsm.Fsm.LastEvent);
		// 100 damage is expected to kill Zombie01, which starts at 100 health as the impact test
		// shows. GetIsAllZombiesDead then sends no NotAllDead, so LastEvent stays null after Fsm
		// cleared it.
		zombie.ApplyDamage(100f);
		Fsm(zombie).RunAction(allDead);
		Assert.Null(fsm.Fsm.LastEvent);
		fsm.RunAction(alive);
		Assert.Equal("Dead", fsm.Fsm.LastEvent);
	}

	[Fact]
	public void DetectTargetFindsARegisteredHandlerInRangeOnItsLayer()
	{
		Level(false);
		BehaviorDamageHandler zombie = Spawn("Zombie01", new Vector3(5f, 0f, 0f));
		// The zombie at x 5 and a plain Post at x 2 are both on layer 8. The Post is nearer but
		// has no handler, and the action is expected to report the zombie.
		zombie.gameObject.layer = 8;
		new GameObject("Post", typeof(BoxCollider)) { layer = 8 }.transform.position = new Vector3(2f, 0f, 0f);
		PlayMakerFSM fsm = new GameObject("Survivor").AddComponent<PlayMakerFSM>();
		DetectTarget detect = new DetectTarget { radius = 10f, layer = 8, successEvent = new FsmEvent("Found") };
		fsm.RunAction(detect);
		Assert.True(detect.result.Value == zombie.gameObject && fsm.Fsm.LastEvent == "Found");
		// Layer 9 holds nothing, so the action is expected to finish with a null result.
		DetectTarget miss = new DetectTarget { radius = 10f, layer = 9 };
		fsm.RunAction(miss);
		Assert.True(miss.Finished && miss.result.Value == null);
	}

	[Fact]
	public void PatrolPicksATargetOtherThanTheLast()
	{
		GamingManager level = Level(false);
		// Target A sits at the origin and B at z 9. Successive runs are expected to alternate, B
		// first and then A.
		level.PatrolEnemyTargets = new[] { new GameObject("A").transform, new GameObject("B").transform };
		level.PatrolEnemyTargets[1].position = new Vector3(0f, 0f, 9f);
		PlayMakerFSM fsm = new GameObject("Zombie").AddComponent<PlayMakerFSM>();
		ZombieGetPatrolTargetPosition patrol = new ZombieGetPatrolTargetPosition();
		fsm.RunAction(patrol);
		Assert.Equal(new Vector3(0f, 0f, 9f), patrol.storeResult.Value);
		fsm.RunAction(patrol);
		Assert.Equal(Vector3.zero, patrol.storeResult.Value);
		// With one patrol target that target is taken again.
		level.PatrolEnemyTargets = new[] { level.PatrolEnemyTargets[0] };
		fsm.RunAction(patrol);
		Assert.True(patrol.Finished && patrol.storeResult.Value == Vector3.zero);
	}

	[Fact]
	public void ImpactsAndTheSafeHouseCountAgainstTheirHandlers()
	{
		GamingManager level = Level(true);
		Assert.IsType<GamingStatePlaying>(level.Machine.currentState);
		BehaviorDamageHandler zombie = Spawn("Zombie01", new Vector3(0f, 0f, 20f)), survivor = Spawn("Survivor01", new Vector3(5f, 0f, 20f));
		zombie.ImpactDamageMultiplier = 2f;
		// With ImpactDamageMultiplier at 2, a relative speed of 9 is expected to do no damage and
		// a speed of 15 to take 45 off 100 health.
		zombie.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(9f, 0f, 0f) });
		Assert.Equal(100f, zombie.CurrentHealth);
		zombie.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(15f, 0f, 0f) });
		Assert.Equal(55f, zombie.CurrentHealth);

		SafeHouse house = new GameObject("SafeHouse").AddComponent<SafeHouse>();
		int kills = GamingManager.KilledZombiesCount;
		// A stone with no handler enters the house trigger, then the survivor, then the zombie.
		// The survivor is expected to count as saved and the zombie as killed, and the zombie
		// costs one life and switches the level to the zombie-enters cut scene.
		house.SendMessage("OnTriggerEnter", new GameObject("Stone", typeof(BoxCollider)).GetComponent<Collider>());
		house.SendMessage("OnTriggerEnter", survivor.collider);
		house.SendMessage("OnTriggerEnter", zombie.collider);
		Assert.True(GamingManager.SavedSurvivorsCount == 1 && GamingManager.KilledZombiesCount == kills + 1);
		Assert.True(level.Life == level.MaxLife - 1 && level.ReduceLifeBehavior == zombie);
		Assert.IsType<GamingStateCutSceneZombieEnterSafeHouse>(level.Machine.currentState);
		// A second entry by the same zombie is expected to cost no further life.
		house.SendMessage("OnTriggerEnter", zombie.collider);
		Assert.Equal(level.MaxLife - 1, level.Life);
		// Eight seconds are expected to end the cut scene and despawn both humanoids.
		Engine.Run(8f);
		Assert.IsType<GamingStatePlaying>(level.Machine.currentState);
		Assert.False(PoolManager.Pools["Humanoid"].IsSpawned(zombie.transform) || PoolManager.Pools["Humanoid"].IsSpawned(survivor.transform));
	}

	[Fact]
	public void SurvivorAndZombieSoundsPlayWhileEnabled()
	{
		Level(false);
		BehaviorDamageHandler survivor = Spawn("Survivor01", Vector3.zero), zombie = Spawn("Zombie01", Vector3.zero);
		AudioSource cry = survivor.gameObject.AddComponent<AudioSource>(), walk = zombie.gameObject.AddComponent<AudioSource>();
		// Inspect sets private sound delays of 1 to 2 s. The survivor's hurt clip is expected at
		// once, and the zombie's walk clip only after a delay, which the 2.1 s run covers.
		Inspect(Inspect(survivor.gameObject.AddComponent<SurvivorDamagedComponent>(), "minSoundDelay", 1f), "maxSoundDelay", 2f);
		Inspect(Inspect(zombie.gameObject.AddComponent<ZombieWalkingSoundComponent>(), "minSoundDelay", 1f), "maxSoundDelay", 2f);
		Assert.True(cry.clip.name == "survivor_hurt" && walk.clip == null);
		Engine.Run(2.1f);
		Assert.Equal("zombie_walk", walk.clip.name);
		// Once the component is disabled and its clip cleared, another 2.1 s is expected to leave
		// the clip null.
		zombie.GetComponent<ZombieWalkingSoundComponent>().enabled = false;
		walk.clip = null;
		Engine.Run(2.1f);
		Assert.Null(walk.clip);
	}

	[Fact]
	public void TheLevelEndsOnlyWhilePlayingAndReviveResetsTheBuildingAndTheCar()
	{
		GamingManager level = Level(true);
		BehaviorDamageHandler zombie = Spawn("Zombie01", new Vector3(0f, 0f, 20f));
		// Handler builds the building and the car inactive, sets their ids and then activates
		// them. CarResetOnRestart is added to the car afterwards.
		BehaviorDamageHandler building = Handler<DefenceBuildingBehaviorDamageHandler>("DefenceBuilding01"), car = Handler<CarBehaviorDamageHandler>("Car01");
		car.gameObject.AddComponent<CarResetOnRestart>();
		Engine.Run(0.1f);
		// 2000 damage exceeds both maxima, 1000 and 500, which are checked after Revive.
		building.ApplyDamage(2000f);
		car.ApplyDamage(2000f);
		building.gameObject.SetActive(false);
		car.gameObject.SetActive(false);

		// GameLose takes life to 0 and enters the lose cut scene. A GameVictory right after is
		// expected to leave that state unchanged.
		Fsm(zombie).RunAction(new GameLose());
		Assert.True(level.Life == 0 && level.Machine.currentState is GamingStateLoseCutScene);
		Fsm(zombie).RunAction(new GameVictory());
		Assert.IsType<GamingStateLoseCutScene>(level.Machine.currentState);

		// Revive is expected to reactivate and heal the building and the car and to restore full
		// life. After 1.1 s play resumes, and GameVictory then leads to the victory cut scene.
		GamingManager.Revive();
		Assert.True(building.gameObject.activeSelf && car.gameObject.activeSelf && level.Life == level.MaxLife);
		Assert.True(building.CurrentHealth == 1000f && car.CurrentHealth == 500f);
		Engine.Run(1.1f);
		Assert.IsType<GamingStatePlaying>(level.Machine.currentState);
		Fsm(zombie).RunAction(new GameVictory());
		Assert.IsType<GamingStateVictoryCutScene>(level.Machine.currentState);
	}

	static T Handler<T>(string id) where T : BehaviorDamageHandler
	{
		// The object gets a BoxCollider and an Animator and stays inactive until id is set, so id
		// is assigned before activation.
		GameObject go = new GameObject(id, typeof(BoxCollider), typeof(Animator));
		go.SetActive(false);
		go.AddComponent<T>().id = id;
		go.SetActive(true);
		return go.GetComponent<T>();
	}

	[Fact]
	public void CarActionsWalkThePathAndStartTheNextWave()
	{
		GamingManager level = Level(false);
		GameObject go = new GameObject("CarPath");
		go.SetActive(false);
		CarPath path = go.AddComponent<CarPath>();
		// There are two paths. The first starts at (1,0,0) with nodes at z 10 and z 20. The second
		// starts where the first ends and has one node at x 11.
		path.paths = new[] { Path(new Vector3(1f, 0f, 0f), new Vector3(1f, 0f, 10f), new Vector3(1f, 0f, 20f)), Path(new Vector3(1f, 0f, 20f), new Vector3(11f, 0f, 20f)) };
		go.SetActive(true);
		PlayMakerFSM car = new GameObject("Car").AddComponent<PlayMakerFSM>();
		CarGetNextPathPosition next = new CarGetNextPathPosition { OnSuccess = new FsmEvent("Next") };
		List<Vector3> went = new List<Vector3>();
		// Four runs are made, but only three Next events are expected: the first path's start and
		// its two nodes. After CarStartNextPath, the next result is expected to be (11,0,20)
		// rather than the second path's start.
		for (int i = 0; i < 4; i++) { car.Fsm.LastEvent = null; car.RunAction(next); if (car.Fsm.LastEvent == "Next") went.Add(next.resultStore.Value); }
		CarStartNextPath start = new CarStartNextPath { OnSuccess = new FsmEvent("Started"), OnFailue = new FsmEvent("NoMore") };
		car.RunAction(start);
		Assert.Equal("Started", car.Fsm.LastEvent);
		car.RunAction(next);
		went.Add(next.resultStore.Value);
		Assert.Equal(new[] { new Vector3(1f, 0f, 0f), new Vector3(1f, 0f, 10f), new Vector3(1f, 0f, 20f), new Vector3(11f, 0f, 20f) }, went);
		// There is no third path, so starting another is expected to send NoMore.
		car.RunAction(start);
		Assert.Equal("NoMore", car.Fsm.LastEvent);
		CarGetRemainDistance remain = new CarGetRemainDistance();
		car.RunAction(remain);
		// The remaining distance is expected to be 20, both in the action's result and in the
		// static CarRemainDistance.
		Assert.True(remain.resultStore.Value == 20 && CarBehaviorDamageHandler.CarRemainDistance == 20);

		// Starting the next wave is expected to count one wave and leave two handlers with a
		// zombie.
		new GameObject("Waves").AddComponent<CarWaveManager>();
		car.RunAction(new CarStartNextWave());
		Engine.Step();
		Assert.Equal(1, level.TotalWaves);
		Assert.Equal(2, Object.FindObjectsOfType<BehaviorDamageHandler>().Count(h => h.zombie != null));
	}

	static Transform Path(Vector3 start, params Vector3[] nodes)
	{
		// Builds a parent at start with children N0, N1 and so on at the given world positions.
		// Assigning parent keeps world positions, because the setter calls SetParent with
		// worldPositionStays true.
		Transform path = new GameObject("A").transform;
		path.position = start;
		for (int i = 0; i < nodes.Length; i++)
		{
			Transform node = new GameObject("N" + i).transform;
			node.position = nodes[i];
			node.parent = path;
		}
		return path;
	}

	[Fact]
	public void SetCameraMoveTurnsThePlayerOnceOrEveryFrame()
	{
		GamingManager level = Level(false);
		PlayMakerFSM fsm = level.player.gameObject.AddComponent<PlayMakerFSM>();
		// One run with Delta (30,10) is expected to give Rotation (-10,30), with the components
		// swapped and the vertical one negated. The every-frame result (-70,210) is seven times
		// that, meaning six more applications during the 0.1 s run.
		SetCameraMove move = new SetCameraMove { input = level.player.GetComponent<MobileFPSInput>(), Delta = new Vector2(30f, 10f) };
		fsm.RunAction(move);
		Assert.True(move.Finished && level.player.Rotation.Get() == new Vector2(-10f, 30f));
		move.everyFrame = true;
		fsm.RunAction(move);
		Engine.Run(0.1f);
		Assert.True(!move.Finished && level.player.Rotation.Get() == new Vector2(-70f, 210f));
	}

	[Fact]
	public void TurretShootsTheNearestZombieInItsRangeWithTheEquippedTurretsStats()
	{
		GamingManager level = Level(true);
		// The turret is placed at (100,1,0), so the near zombie is 10 units away and the far one
		// 40 units.
		BehaviorDamageHandler near = Spawn("Zombie01", new Vector3(110f, 1f, 0f)), far = Spawn("Zombie01", new Vector3(140f, 1f, 0f));
		GameObject bullet = new GameObject("Bullet");
		bullet.SetActive(false);
		bullet.AddComponent<MobileHitscanBullet>();
		GameObject go = new GameObject("Turret");
		go.SetActive(false);
		AITurret turret = go.AddComponent<AITurret>();
		AIShooter shooter = go.AddComponent<AIShooter>();
		shooter.ProjectilePrefab = bullet;
		go.transform.position = new Vector3(100f, 1f, 0f);
		go.SetActive(true);
		// Over 1.1 s the near zombie is expected to take exactly three hits of the equipped
		// turret's CurrentDamage and the far one none. The firing interval is 60 / FrequencyPerMin
		// seconds.
		Engine.Run(1.1f);
		TulletModel model = ItemsDataBase.Instance.GetEquipedTullet();
		Assert.True(bullet.GetComponent<MobileHitscanBullet>().Damage == model.CurrentDamage && turret.ViewRange == model.Range);
		Assert.Equal(60f / model.FrequencyPerMin, shooter.ProjectileFiringRate);
		Assert.Equal(100f - 3 * model.CurrentDamage, near.CurrentHealth);
		Assert.Equal(100f, far.CurrentHealth);
	}
}

