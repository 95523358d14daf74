/*
 * Tracks health for a character or object. It loads the health, movement and zombie data for its
 * id and registers itself with GamingManager, so lookups by Transform, Collider or GameObject find
 * it. Awake runs Init once. Start, or a pool's OnSpawned, sets a flag so that the next Update
 * calls Reset, which refills health, marks the object active and counts zombies; OnDisable zeroes
 * health and undoes that count. Damage from players, collisions and Attack all passes through
 * Damage. Each change to CurrentHealth raises OnHealthChange, which sends "Damaged" or "Dead" to
 * the PlayMaker FSM named "Health".
 */
using Lanbenex.Models;
using PathologicalGames;
using UnityEngine;

public class BehaviorDamageHandler : MonoBehaviour {
    public const int ZOMBIE_ENTER_SAFEHOUSE_SOUNT_COUNT = 1;
    public const string ZOMBIE_ENTER_SAFEHOUE_SOUNT_PATH = "Audios/bul_die";

    /// <summary>
    /// Key for the HumanoidDataBase lookups; Init replaces an empty value with the GameObject name
    /// and trims it.
    /// </summary>
    public string id;

    /// <summary>
    /// In OnCollisionEnter, impact is 0.1 times the squared relative speed and counts only above
    /// ImpactDamageThreshold. For example, speed 15 gives 22.5 and deals 22.5 times this
    /// multiplier, while speed 10 gives exactly 10 and deals nothing.
    /// </summary>
    public float ImpactDamageMultiplier;

    public float ImpactDamageThreshold = 10f;

    protected bool isInited;

    /// <summary>
    /// Holds 1 until Reset sets it to MaxHealth from the health model.
    /// </summary>
    private float currentHealth = 1f;
    public delegate void OnHealthChangedDelegate(float previous,float current);

    public event OnHealthChangedDelegate OnHealthChange;

    private bool killedByPlayer = false;

    public Lanbenex.Models.Health health { get; private set; }
    public Lanbenex.Models.Move move { get; private set; }
    public Lanbenex.Models.Zombie zombie { get; private set; }


    public GameObject m_GameObject {
        get;
        private set;
    }
    public Rigidbody m_Rigidbody {
        get;
        private set;
    }
    public PlayMakerFSM fsm { get; private set; }

    public Transform m_Transform { get; private set; }
    public Animator animator { get; private set; }

    /// <summary>
    /// isActive gates Damage and EnteredSafeHouse; isCounted makes each CharactorsCount decrement
    /// match one earlier increment; reset asks the next Update to call Reset.
    /// </summary>
    private bool isActive;
    private bool isCounted;

    private bool reset;

    private bool isSpawnd;

    public bool KilledByPlayer {
        get {
            return killedByPlayer;
        }
    }

    public float CurrentHealth {
        get {
            return currentHealth;
        }
        // The event fires only on a real change. Code that writes currentHealth directly
        // (OnDisable, EnteredSafeHouse) raises no event and so sends no FSM event.
        protected set {
            if (currentHealth != value) {
                float previous = currentHealth;
                currentHealth = value;
                if (OnHealthChange != null) {
                    OnHealthChange(previous, currentHealth);
                }
            }
        }
    }

    /// <summary>
    /// Runs once, guarded by isInited, from Awake or from Reset if Reset happens to come first.
    /// </summary>
    protected virtual void Init() {
        m_Rigidbody = rigidbody;
        m_Transform = transform;
        m_GameObject = gameObject;

        if (string.IsNullOrEmpty(id)) {
            id = name;
        }
        id = id.Trim();
        
        health = HumanoidDataBase.Instance.GetHealthModel(id);
        if (health == null) {
            // A missing health model is only logged, and Init carries on.
            Debug.LogError(id + " Null Health ");
        }
        move = HumanoidDataBase.Instance.GetMoveModel(id);
        zombie = HumanoidDataBase.Instance.GetZombieModel(id);
        fsm = HutongGames.PlayMaker.ActionHelpers.GetGameObjectFsm(m_GameObject, "Health");
        animator = GetComponentInChildren<Animator>();

        // Registers the root transform, then adds each child collider to ColliderBehaviorHandlers
        // and registers that collider's transform as well.
        AddToTransformBehaviorHandlers(m_Transform, this);
        Collider[] colliders = GetComponentsInChildren<Collider>();
        for (int i = colliders.Length -1; i >= 0; i--) {
            GamingManager.Instance.ColliderBehaviorHandlers.Add(colliders[i], this);
            AddToTransformBehaviorHandlers(colliders[i].transform, this);
        }

        // Subscribes to state changes so that subclasses can react through OnGamingStateChanged.
        GamingManager.Instance.Machine.onStateChanged += OnGamingStateChanged;
        OnHealthChange += BehaviorDamageHandler_OnHealthChange;

        SetNavMeshAgent();
        isInited = true;

    }

    protected virtual void SetNavMeshAgent() {
        if (move != null) {

            NavMeshAgent agent = GetComponent<NavMeshAgent>();

            if (agent != null) {
                // Faster movers get a lower priority number, which Unity avoidance treats as more
                // important; for example, MoveSpeed 2.15 gives 100 - 50 = 50, and MoveSpeed 4.3
                // gives 0.
                agent.avoidancePriority = 100 - Mathf.RoundToInt(100 * (move.MoveSpeed / 4.3f));
                agent.speed = move.MoveSpeed;
                agent.angularSpeed = move.RotationSpeed;
            }
        }
    }


    /// <summary>
    /// Only decreases matter: health still above 0 sends "Damaged", and 0 or below sends "Dead".
    /// The refill done by Reset sends nothing.
    /// </summary>
    void BehaviorDamageHandler_OnHealthChange(float previous,float current) {
        if (current < previous && fsm != null) {
            if (current > 0) {
                fsm.Fsm.Event("Damaged");
            }
            else {
                fsm.Fsm.Event("Dead");
            }
        }
    }

    void AddToTransformBehaviorHandlers(Transform t, BehaviorDamageHandler handler) {
        // The ContainsKey checks keep the first handler registered for a Transform or GameObject,
        // so a collider on the root object does not trigger a second Add.
        if (!GamingManager.Instance.TransoformBehaviorHandlers.ContainsKey(t)) {
            GamingManager.Instance.TransoformBehaviorHandlers.Add(t, handler);
        }
        GameObject obj = t.gameObject;
        if (!GamingManager.Instance.GameObjectBehaviorHandlers.ContainsKey(obj)) {
            GamingManager.Instance.GameObjectBehaviorHandlers.Add(obj, handler);
        }
    }

    protected virtual void OnGamingStateChanged() {
    }
    protected virtual void Awake() {
        if (!isInited) {
            Init();
        }
    }

    /// <summary>
    /// Start and OnSpawned only set the flag; the actual Reset happens on the next Update.
    /// </summary>
    protected virtual void Start() {
        reset = true;
    }
    protected virtual void Update() {
        if (reset) {
            Reset();
        }
    }

    public virtual void Reset() {
        if (!isInited) {
            Init();
        }
        // Goes through the setter, so listeners see the refill as an increase.
        CurrentHealth = health.MaxHealth;
        killedByPlayer = false;
        // Kinematic bodies are skipped because physics does not drive their velocity.
        if (m_Rigidbody != null && !m_Rigidbody.isKinematic) {
            m_Rigidbody.angularVelocity = Vector3.zero;
            m_Rigidbody.velocity = Vector3.zero;
        }
        // Only zombies are counted. The next OnDisable undoes this once.
        if (zombie != null) {
            GamingManager.CharactorsCount += 1;
            isCounted = true;
        }
        // From here on, Damage and EnteredSafeHouse accept calls again.
        isActive = true;
        reset = false;
    }

    /// <summary>
    /// Runs when a pool spawns this object again, so a reused instance gets a fresh Reset on its
    /// next Update.
    /// </summary>
    protected virtual void OnSpawned() {
        reset = true;
        isSpawnd = true;
    }
    protected virtual void OnDisable() {
        if (isActive) {
            isActive = false;
        }
        // Written to the field directly, so neither OnHealthChange nor an FSM event follows.
        currentHealth = 0;
        if(zombie != null && isCounted){
            GamingManager.CharactorsCount -= 1;
            isCounted = false;
        }
    }

    /// <summary>
    /// Rejects calls while inactive or already at 0 health, and otherwise clamps the result to
    /// 0..MaxHealth. For example, 30 health minus 50 damage gives 0, and a negative damage heals
    /// but never above MaxHealth. Returns true whenever the hit is accepted, even if the value does
    /// not change.
    /// </summary>
    protected virtual bool Damage(float damage) {
        if (!isActive) {
            return false;
        }
        if (CurrentHealth <= 0) {
            return false;
        }

        CurrentHealth = Mathf.Clamp(CurrentHealth - damage, 0, health.MaxHealth);
        return true;
    }

    public virtual void ApplyDamage(float damage) {
        if (Damage(damage)) {
        }
    }
    
    /// <summary>
    /// A head shot doubles the damage (20 becomes 40) and broadcasts the head shot message whenever
    /// the hit lands. On a kill it sets the animator's HeadShot flag and records the kill as the
    /// player's. With a move model, zombies pay their rewards through KilledTheZombie while other
    /// movers cost one life; objects without a move model do neither.
    /// </summary>
    public virtual void PlayerCauseDamage(float damage, bool headShot) {
        if(Damage(damage * (headShot ? 2 : 1))){
            if (headShot) {
                Messenger.Broadcast<string>("GamingMessage", Localization.Get("msg-headshot"));
            }
            if (CurrentHealth <= 0) {
                if (animator != null) {
                    animator.SetBool("HeadShot", headShot);
                }
                killedByPlayer = true;
                if (move != null) {
                    if (zombie != null) {
                        GamingManager.KilledTheZombie(id, zombie.DeathRewardCoins, zombie.DeathRewardExp, zombie.DeathRewardScore);
                    }
                    else {
                        GamingManager.ReduceLife(1, this);
                    }
                }
            }
        }
    }

    void OnCollisionEnter(Collision collision) {
        float impact = collision.relativeVelocity.sqrMagnitude * 0.1f;
        float realDamage = impact > ImpactDamageThreshold ? impact * ImpactDamageMultiplier : 0;
        if (realDamage > 0) {
            // The result of Damage is ignored here, so collision kills never run the player kill
            // handling.
            Damage(realDamage);
        }
    }

    /// <summary>
    /// 僵尸进入安全点时呼叫
    /// </summary>
    public void EnteredSafeHouse(bool handleEnemy) {
        // Reacts only while active, alive and holding a move model; a zombie called with
        // handleEnemy false is left alone.
        if (isActive && CurrentHealth > 0) {
            if (move != null) {
                if (zombie != null) {
                    if (handleEnemy) {//进入了安全区，处理敌人
                        if (GamingManager.Instance.Machine.currentState is GamingStatePlaying) {
                            // The sound plays only in the Playing state, while the life loss and
                            // the kill count apply in any state.
                            PlayZombieEnterSafeHouseSound(ZOMBIE_ENTER_SAFEHOUSE_SOUNT_COUNT);
                        }
                        GamingManager.ReduceLife(1, this);//同时减少能量点
                        // Health is zeroed through the field, so no "Dead" FSM event is sent for
                        // this removal.
                        currentHealth = 0;
                        GamingManager.KilledZombiesCount++;
                        DespawnSelf(2f);
                    }
                }
                else {
                    GamingManager.SavedTheSurvivor(id);
                    DespawnSelf(2f);
                }
            }
        }
    }

    /// <summary>
    /// Plays the clip and, while count stays above 0, schedules the next play after the clip length
    /// plus 1. With the count of 1 used here it plays once; a count of 2 would play twice.
    /// </summary>
    private void PlayZombieEnterSafeHouseSound(int count) {
        AudioClip clip = GamingResourceManager.Load<AudioClip>(ZOMBIE_ENTER_SAFEHOUE_SOUNT_PATH);
        NGUITools.PlaySound(clip);
        count--;
        if (count > 0) {
            vp_Timer.In(clip.length + 1, () => {
                PlayZombieEnterSafeHouseSound(count);
            });
        }
    }

    /// <summary>
    /// 消失
    /// </summary>
    public void DespawnSelf() {
        // Marked inactive first, so no further damage or safe-house handling happens while the
        // object leaves.
        isActive = false;
        // Pooled objects go back to the "Humanoid" pool; objects not spawned by that pool are
        // simply deactivated, which still runs OnDisable.
        if (PoolManager.Pools["Humanoid"].IsSpawned(m_Transform)) {
            PoolManager.Pools["Humanoid"].Despawn(m_Transform);
        }
        else {
            m_GameObject.SetActive(false);
        }
    }

    public void DespawnSelf(float delay) {
        isActive = false;
        if (PoolManager.Pools["Humanoid"].IsSpawned(m_Transform)) {
            PoolManager.Pools["Humanoid"].Despawn(m_Transform, delay);
        }
        else {
            // Without a pool, vp_Timer waits out the delay before deactivating.
            vp_Timer.In(delay,() => {
                m_GameObject.SetActive(false);
            });
        }
    }



    /// <summary>
    /// Returns a point 0.5 units from this object's position toward from; for example, this at the
    /// origin and from at (10,0,0) gives (0.5,0,0). If from equals the position, the normalized
    /// direction is zero and the position itself is returned.
    /// </summary>
    public virtual Vector3 GetAttackPoint(Vector3 from) {
        Vector3 dir = (m_Transform.position - from).normalized;
        return m_Transform.position - dir * 0.5f;
    }

    /// <summary>
    /// Damages whatever handler is registered for target by this object's zombie AttackDamage;
    /// unregistered targets are ignored.
    /// </summary>
    public void Attack(GameObject target) {
        BehaviorDamageHandler handler;
        if (GamingManager.Instance.GameObjectBehaviorHandlers.TryGetValue(target,out handler)) {
            handler.ApplyDamage(zombie.AttackDamage);
        }
    }
}
