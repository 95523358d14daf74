/*
 * Runs the in-game touch HUD. Button presses and drags go to a MobileFPSInput, and each update
 * copies ammo, victory progress and defence-building health from GamingManager into the widgets.
 * begin registers the state with the player and subscribes to character-count changes, and end
 * undoes both, stops zooming and releases shoot and camera input. The C4 and gatling buttons spend
 * item stock or fall back to a purchase flow, and their scale tweens pulse while more than
 * warningCount characters are present. Game messages are queued without duplicates and shown one
 * at a time on timers, and edge warnings are flagged and then redrawn in LateUpdate.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GamingUIState : UIState
{
    public MobileFPSInput input;
    public GameObject ShootButton;
    public UIDragSpringDelta dragButton;
    public GameObject ChangeToNextWeaponButton;
    public GameObject ReloadButton;
    public GameObject ZoomButton;
    public GameObject SniperScope;
    public GameObject Crosshair;

    public GameObject ScopeMagnificationButton;
    public UILabel ScopeMagnificationLabel;

    public GameObject C4Button;
    UILabel c4Label;

    vp_Timer.Handle doubleCoinsHandler = new vp_Timer.Handle();
    vp_Timer.Handle tweenScaleHandler = new vp_Timer.Handle();
    /// <summary>
    /// Character-count threshold: the item buttons start pulsing once GamingManager.CharactorsCount
    /// exceeds this value.
    /// </summary>
    private int warningCount = 15;

    public GameObject GatlingGunButton;
    protected UILabel gatlingGunLabel;
    protected UITweener gatlingGunUITweener;
    protected vp_Timer.Handle gatlingGunHandler = new vp_Timer.Handle();

    public UILabel GameMessageLabel;
    public UITweener GameMessageUITweener;
    public string[] changgGunIcons;
    UISprite changeGunUISprite;
    UILabel bulletCountLabel;
    private List<string> messagesList = new List<string>();

    public AudioClip StartZoomAudio;
    public AudioClip C4Audio;
    public UIToggle[] Lifes;

    public UILabel amountLeftDescLabel;
    public UILabel amountLeftLabel;

    public UISlider defenceBuildingHealthProgress;

    /// <summary>
    /// Wires the button handlers and caches child widgets. ReloadButton, ScopeMagnificationButton
    /// and C4Button are optional and are null-checked. ShootButton, ChangeToNextWeaponButton,
    /// ZoomButton, GatlingGunButton and dragButton are dereferenced directly, so they must be
    /// assigned.
    /// </summary>
    public override void onInitialized()
    {
        base.onInitialized();
        UIEventListener.Get(ShootButton).onPress += OnShootButtonPress;
        UIEventListener.Get(ChangeToNextWeaponButton).onClick += OnChangeToNextWeaponButtonClick;
        if(ReloadButton!=null)
        {
            UIEventListener.Get(ReloadButton).onClick += OnReloadButtonClick;
        }
        UIEventListener.Get(ZoomButton).onClick += OnZoomButtonClick;
        if(ScopeMagnificationButton !=null)
        {
            UIEventListener.Get(ScopeMagnificationButton).onClick += this.OnScopeMagnificationButtonClick;
        }
        if (C4Button != null)
        {
            UIEventListener.Get(C4Button).onClick += this.OnC4ButtonClick;
        }
        UIEventListener.Get(GatlingGunButton).onClick += this.OnGatlingGunButtonClick;
        dragButton.OnDragDelegate += OnCameraButtonDrag;
        changeGunUISprite = ChangeToNextWeaponButton.GetComponent<UISprite>();
        if(ReloadButton!=null)
        {
            bulletCountLabel = ReloadButton.GetComponentInChildren<UILabel>();
        }
        if (C4Button != null)
        {
            c4Label = C4Button.GetComponentInChildren<UILabel>();
        }
        gatlingGunLabel = GatlingGunButton.GetComponentInChildren<UILabel>();
        // Takes the first UITweener under the gatling button, searching inactive children too; an
        // empty result makes the [0] index throw.
        gatlingGunUITweener = GatlingGunButton.GetComponentsInChildren<UITweener>(true)[0];
        Messenger.AddListener<string>("GamingMessage", ShowGameMessage);
        NGUITools.SetActive(SniperScope, false);
        if(ScopeMagnificationButton != null)
        {
            NGUITools.SetActive(ScopeMagnificationButton, false);
        }
    }

    private int _currentWeaponAmmoCount;
    /// <summary>
    /// Writes the label only when the count actually changes, so the per-frame assignment in update
    /// does not rewrite the text every frame.
    /// </summary>
    public int CurrentWeaponAmmoCount { 
        get {
            return _currentWeaponAmmoCount;
        } 
        set {
            if(_currentWeaponAmmoCount != value)
            {
                _currentWeaponAmmoCount = value;
                if(bulletCountLabel != null)
                {
                    bulletCountLabel.text = _currentWeaponAmmoCount.ToString();
                }
            }
        }
    }
    
    public override void update(float deltaTime)
    {
        base.update(deltaTime);
        CurrentWeaponAmmoCount = GamingManager.Player.CurrentWeaponAmmoCount.Get();

        switch (GameController.CurrentPlayingGameMap.VictoryType)
        {
            case GameVictoryType.KillZombiesCount:
                // Clamped below at zero: with VictoryAmount 50 and 53 kills the raw value is -3,
                // which displays as 0.
                int zombiesLeft = GameController.CurrentPlayingGameMap.VictoryAmount - GamingManager.KilledZombiesCount;
                zombiesLeft = Mathf.Max(0, zombiesLeft);
                amountLeftLabel.text = zombiesLeft.ToString();
                amountLeftDescLabel.text = Localization.Get("lb-zombieremain");
                break;
            case GameVictoryType.TimeLimited:
                int timeLeft = GameController.CurrentPlayingGameMap.VictoryAmount - GamingManager.PassedTime;
                timeLeft = Mathf.Max(0, timeLeft);
                amountLeftLabel.text = timeLeft.ToString();
                amountLeftDescLabel.text = Localization.Get("lb-timeremain");
                break;
            case GameVictoryType.ReachTargetPosition:
                amountLeftDescLabel.text = Localization.Get("lb-distanceremain");
                amountLeftLabel.text = CarBehaviorDamageHandler.CarRemainDistance.ToString();
                    break;
            // Infinity mode has no target, so both labels are blanked.
            case GameVictoryType.Infinity:
               amountLeftDescLabel.text = string.Empty;
               amountLeftLabel.text = string.Empty;
                break;
        }
        if (GamingManager.Instance.defenceBuildingHandler != null)
        {
            // Slider fill is current health over max health, refreshed only while a defence
            // building exists.
            defenceBuildingHealthProgress.value = GamingManager.Instance.defenceBuildingHandler.CurrentHealth / GamingManager.Instance.defenceBuildingHandler.health.MaxHealth;
        }
    }

    /// <summary>
    /// Turns on the first `after` toggles and turns off the rest; with 5 toggles and after = 3,
    /// indices 0–2 are on and 3–4 are off. `before` is not used.
    /// </summary>
    private void OnLifeChange(int before, int after)
    {
        for (int i = 0; i < Lifes.Length; i++)
        {
            Lifes[i].value = i < after;
        }
    }

    public override void begin()
    {
        base.begin();
		GamingManager.Player.Register (this);
        GamingManager.OnCharactorsCountChange += OnCharactorsCountChange;
        // A null input marks the first begin: one-time lookup and setup happen here, while later
        // begins only request a warning refresh.
        if (input == null)
        {
            input = FindObjectOfType(typeof(MobileFPSInput)) as MobileFPSInput;

            // Removing before adding keeps the handler subscribed exactly once.
            GamingManager.Instance.OnLifeChangeEvent -= OnLifeChange;
            GamingManager.Instance.OnLifeChangeEvent += OnLifeChange;
            ResetSkillUITweener(gatlingGunUITweener);

            // Syncs the life toggles with the current life count straight away, without waiting
            // for a change event.
            OnLifeChange(0, GamingManager.Instance.Life);
            if(GamingManager.Instance.defenceBuildingHandler != null)
            {
                defenceBuildingHealthProgress.alpha = 1;
                defenceBuildingHealthProgress.value = 1;
            }
            else if (defenceBuildingHealthProgress != null)
            {
                defenceBuildingHealthProgress.alpha = 0;
            }
        }else
        {
            OnMessage_RefreshWaring();
        }

        // Item stock labels are refreshed on every begin, since stock may have changed while
        // another state was shown.
        RefreshItemButtonLabel(c4Label, ItemsDataBase.Instance.GetItem("Xhp02"));
        RefreshItemButtonLabel(gatlingGunLabel, ItemsDataBase.Instance.GetItem("Xhp03"));

        SetWeaponSprite(GamingManager.Player.CurrentWeaponIndex.Get());
        // Checks the character count immediately, so the pulse can start without waiting for the
        // next count change.
        OnCharactorsCountChange(GamingManager.CharactorsCount);
    }

    TweenScale xhp02Tween;
    /// <summary>
    /// Created lazily on first access: a 0.5 s scale toward 1.5x whose finish handler snaps the
    /// button to 0.75x. tweenScaleItem overwrites its style each time.
    /// </summary>
    public TweenScale Xhp02Tween { get
        {
            if(xhp02Tween ==null)
            {
                xhp02Tween = TweenScale.Begin(C4Button, 0.5f, Vector3.one * 1.5f);
                EventDelegate.Add(xhp02Tween.onFinished, () =>
                {
                    C4Button.transform.localScale = Vector3.one * 0.75f;
                });
                xhp02Tween.style = UITweener.Style.PingPong;
            }
            return xhp02Tween;
        }
    }

    TweenScale xhp03Tween;
    public TweenScale Xhp03Tween
    {
        get
        {
            if (xhp03Tween == null)
            {
                xhp03Tween = TweenScale.Begin(GatlingGunButton, 0.5f, Vector3.one * 1.5f);
                EventDelegate.Add(xhp03Tween.onFinished, () =>
                {
                    GatlingGunButton.transform.localScale = Vector3.one * 0.75f;
                });
                xhp03Tween.style = UITweener.Style.PingPong;
            }
            return xhp03Tween;
        }
    }

    void OnCharactorsCountChange(int count)
    {
        // The Active check stops a second pulse chain from starting while a rescheduled
        // tweenScaleItem is still pending.
        if (count > warningCount && !tweenScaleHandler.Active)
        {
            tweenScaleItem();
        }
    }

    /// <summary>
    /// Random.Range(0, 2) yields 0 or 1, so at most one button gets PingPong and the other plays
    /// Once. For example, with 16 characters and r = 1 the gatling button plays Once and C4
    /// ping-pongs. When need is false, Play(false) runs both tweens in reverse. The timer is
    /// cancelled before any reschedule, so only one 5 s call is ever pending, and the chain stops
    /// once the count drops to warningCount or below.
    /// </summary>
    void tweenScaleItem()
    {
        var need = GamingManager.CharactorsCount > warningCount;
        var r = UnityEngine.Random.Range(0, 2);
        Xhp03Tween.style = need && r == 0 ? UITweener.Style.PingPong : UITweener.Style.Once;
        if (C4Button != null)
        {
            Xhp02Tween.style = need && r == 1 ? UITweener.Style.PingPong : UITweener.Style.Once;
        }
        Xhp03Tween.Play(need);
        if (C4Button != null)
        {
            Xhp02Tween.Play(need);
        }
        tweenScaleHandler.Cancel();
        if (need)
        {
            vp_Timer.In(5, tweenScaleItem, tweenScaleHandler);
        }
    }

    protected void ResetSkillUITweener(UITweener t)
    {
        t.enabled = false;
        t.ResetToStart();
    }

    /// <summary>
    /// Unity calls this when the application is paused or resumed; pausing while this state is
    /// active opens the pause UI.
    /// </summary>
    protected virtual void OnApplicationPause(bool isPause)
    {
        if (isActived && isPause)
        {
            OnPauseButtonClick();
        }
    }

    public override void end()
    {
        base.end();

        if(GamingManager.Player!=null)
        {
            GamingManager.Player.Zoom.TryStop();
            GamingManager.Player.Unregister(this);
        }
        SniperScope.SetActive(false);
        Crosshair.SetActive(true);
        // Hides both warnings so none stay visible after leaving the state.
        warningLeft.End();
        warningRight.End();
        GamingManager.OnCharactorsCountChange -= OnCharactorsCountChange;
        if (C4Button != null)
        {
            // Sample(0, false) snaps each tween back to its start before it is disabled, and
            // cancelling the handler stops the pulse chain.
            Xhp02Tween.Sample(0, false);
        }
        Xhp03Tween.Sample(0, false);
        if (C4Button != null)
        {
            Xhp02Tween.enabled = false;
        }
        Xhp03Tween.enabled = false;
        tweenScaleHandler.Cancel();

        // Zeroes camera movement and releases shooting, so input held at the moment of leaving
        // does not stay applied.
        input.CameraMove(Vector2.zero);
        input.Shoot(false);
    }

    protected virtual void RefreshItemButtonLabel(UILabel label,  ItemModel item)
    {
        // The label may be null, for example when there is no C4 button; item is dereferenced
        // whenever it is.
        if (label != null)
        {
            label.text = item.ItemsStock.ToString();
        }
    }

    public void OnMissionButtonClick()
    {
        this._machine.changeState<MissionUIState>(true);
    }

    /// <summary>
    /// NGUI reports press as true on touch down and false on release, and both are forwarded only
    /// while active.
    /// </summary>
    private void OnShootButtonPress(GameObject o, bool press)
    {
        if(isActived)
        {
            input.Shoot(press);
        }
    }

    void OnCameraButtonDrag(Vector2 delta)
    {
        if(isActived)
            {
                // Scales the drag by 1 + 2 × AimSensitivity; a sensitivity of 0.5 doubles the
                // delta.
                delta *= 1 + GameController.AimSensitivity * 2;
                input.CameraMove(delta);
            }
    }

    void OnChangeToNextWeaponButtonClick(GameObject o)
    {
        // Weapon cycling is blocked while the gatling timer is pending, so the temporary gun
        // cannot be switched away early.
        if(gatlingGunHandler.Active)
        {
            return;
        }
        input.ChangeToNextWeapon();
    }

    void OnReloadButtonClick(GameObject o)
    {
        input.Reload();
    }

    void OnZoomButtonClick(GameObject o)
    {
        input.Zoom();
    }

    void OnScopeMagnificationButtonClick(GameObject o)
    {
        // The label is updated only when the input reports that the magnification actually
        // changed.
        if(input.NextScopeMagnification())
        {
            ScopeMagnificationLabel.text = string.Format("X{0}", GamingManager.Player.ScopeMagnification.Get());
        }
    }

    public virtual void OnPauseButtonClick()
    {
        this._machine.changeState<PauseUIState>(true);
    }

    void OnC4ButtonClick(GameObject o)
    {
        var item = ItemsDataBase.Instance.GetItem("Xhp02");
        // Stock is spent when available; otherwise a purchase flow runs, and a successful purchase
        // triggers the blast directly.
        if (item.Use())
        {
            GamingManager.C4DamageAll();
           
            RefreshItemButtonLabel(c4Label, item);
            NGUITools.PlaySound(C4Audio);
        }
        else
        {
            SaleAddition.PayForC4((ok) =>
            {
                if (ok)
                {
                    GamingManager.C4DamageAll();
                    NGUITools.PlaySound(C4Audio);
                    
                }
                // If the purchase flow moved the state machine elsewhere, control returns to this
                // state whatever the outcome.
                if (!(this._machine.currentState is GamingUIState))
                {
                    this._machine.changeState<GamingUIState>(true);
                }
            });
        }
        
    }

    protected virtual void OnGatlingGunButtonClick(GameObject o)
    {
       // A new use while the gun is active cancels the pending timer instead of equipping again.
       // Because the 20 s removal timer is scheduled on the same handler in both cases, a second
       // use restarts the full 20 s.
       Action go = ()=>
       {
           if(gatlingGunHandler.Active)
           {
               gatlingGunHandler.Cancel();
           }else
           {
               
               GamingManager.Player.AddItem.Try("4GatlingGun", 1);
               GamingManager.Player.SetWeaponByName.Try("4GatlingGun");
               gatlingGunUITweener.Play(true);
           }

           vp_Timer.In(20, () =>
           {
               // On expiry the gun is removed, the next weapon is selected and the skill tweener
               // is rewound.
               GamingManager.Player.RemoveItem.Try("4GatlingGun", 1);
               input.ChangeToNextWeapon();

               ResetSkillUITweener(gatlingGunUITweener);
           },
           gatlingGunHandler);
       };
        var item = ItemsDataBase.Instance.GetItem("Xhp03");
        if (item.Use())
        {
            RefreshItemButtonLabel(gatlingGunLabel, item);
            go();
        }
        else
        {
            SaleAddition.PayForGatling((ok) =>
            {
                if (ok)
                {
                    go();        
                }
                if (!(this._machine.currentState is GamingUIState))
                {
                    this._machine.changeState<GamingUIState>(true);
                }
            });
        }
    }

    /// <summary>
    /// Shows the scope overlay instead of the crosshair while a sniper weapon is in use. The
    /// magnification button appears only if the player has more than one magnification.
    /// </summary>
    protected virtual void OnMessage_SniperWeaponMove(bool isSniper)
    {
        SniperScope.SetActive(isSniper);
        if(ScopeMagnificationButton != null)
        {
            ScopeMagnificationButton.SetActive(isSniper && GamingManager.Player.HaveMultiScopeMagnifications.Try());
        }
        if(ScopeMagnificationLabel != null)
        {
            ScopeMagnificationLabel.text = string.Format("X{0}", GamingManager.Player.ScopeMagnification.Get());
        }
        Crosshair.SetActive(!isSniper);
    }

    protected virtual void OnStop_SetWeapon()
    {
        // The SetWeapon argument is cast to an int weapon index.
        SetWeaponSprite((int)GamingManager.Player.SetWeapon.Argument);
    }

    protected virtual void SetWeaponSprite(int i)
    {
        // Weapon indices 1–3 map to icons 0–2; any other index leaves the sprite unchanged.
        switch (i)
        {
            case 1:
                changeGunUISprite.spriteName = changgGunIcons[0];
                break;
            case 2:
                changeGunUISprite.spriteName = changgGunIcons[1];
                break;
            case 3:
                changeGunUISprite.spriteName = changgGunIcons[2];
                break;
        }
    }

    protected virtual void OnStart_Zoom()
    {
        NGUITools.PlaySound(StartZoomAudio);
    }

    protected virtual void ShowGameMessage(string message)
    {
        // Duplicates are checked only against messages still waiting; a message already taken off
        // the queue can be queued again.
        if(messagesList.Contains(message))
        {
            return;
        }
        messagesList.Add(message);
        if (!isExcutingMessageQueue)
        {
            ExcuteMessageQueue();
        }
    }

    bool isExcutingMessageQueue;
    /// <summary>
    /// If there is no label the method returns before setting the flag, so messages stay queued and
    /// each later ShowGameMessage retries.
    /// </summary>
    void ExcuteMessageQueue()
    {
        if (GameMessageLabel == null)
        {
            return;
        }
        isExcutingMessageQueue = true;
        string message = messagesList[0];
        messagesList.RemoveAt(0);
 
        GameMessageLabel.text = message;
        ShowTheMessage(true);

        // Each delay is multiplied by Time.timeScale. At scale 1 with a 0.5 s tweener, the message
        // hides at 2 s and the next one starts at 2.5 s, after the hide animation.
        vp_Timer.In(2f * Time.timeScale, () =>
        {
            ShowTheMessage(false);
        });

        vp_Timer.In((2f + GameMessageUITweener.duration) * Time.timeScale, () =>
        {
            if (messagesList.Count == 0)
            {
                isExcutingMessageQueue = false;
			} else {
				ExcuteMessageQueue();
			}
		});
    }

    private void ShowTheMessage(bool show)
    {
        GameMessageUITweener.Play(show);
    }

    /// <summary>
    /// Lets many refresh requests within a frame collapse into a single RefreshWaring in
    /// LateUpdate.
    /// </summary>
    protected bool shouldRefreshWarning;

    protected virtual void OnMessage_RefreshWaring()
    {
        shouldRefreshWarning = true;
    }

    protected virtual void LateUpdate()
    {
        if(shouldRefreshWarning)
        {
            RefreshWaring();
        }
    }

    protected virtual void RefreshWaring()
    {
        if (isNeedToShowWaringAt(WarningType.WarningOnLeft))
        {
            warningLeft.Show();
        }else
        {
            warningLeft.End();
        }

        if (isNeedToShowWaringAt(WarningType.WarningOnRight))
        {
            warningRight.Show();
        }
        else
        {
            warningRight.End();
        }
        shouldRefreshWarning = false;
    }

    public WarningAnimation warningLeft;
    public WarningAnimation warningRight;

    /// <summary>
    /// Returns true if any warning area currently reports the given side; while the state is
    /// inactive, no warning is shown.
    /// </summary>
    protected virtual bool isNeedToShowWaringAt(WarningType type)
    {
        if(!isActived)
        {
            return false;
        }

        for (int i = GamingManager.WaringAreas.Count - 1; i >= 0; i--)
        {
            if (GamingManager.WaringAreas[i].CurrentType == type)
            {
                return true;
            }
        }
        return false;
    }

}
