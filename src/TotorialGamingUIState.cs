/*
 * Tutorial version of the gaming UI that drives itself. It runs its own initialization in Awake
 * and begin in Start, without waiting for a state machine. It hides itself and stops shooting once
 * the game machine enters a victory state. Pause, end and the pause button do nothing here.
 */
using UnityEngine;

public class TotorialGamingUIState : GamingUIState
{
    private void Awake()
    {
        onInitialized();
    }

    private void Start()
    {
        begin();
        GamingManager.Instance.Machine.onStateChanged += Machine_onStateChanged;
    }

    protected void Machine_onStateChanged()
    {
        if (GamingManager.Instance.Machine.currentState is GamingStateVictoryCutScene
                 || GamingManager.Instance.Machine.currentState is GamingStateVictory)
        {
            _gameObject.SetActive(false);
            input.Shoot(false);
        }
    }

    private void Update()
    {
    }

    public override void end()
    {
    }

    protected override void OnAnimationCompleted()
    {
        // Leaves the UI fully opaque once the animation ends.
        tweenAlpah.value = 1f;
    }

    protected override void OnGatlingGunButtonClick(GameObject o)
    {
        // If the gun timer is running, it is cancelled instead of adding the gun again. Either
        // way, a new 20-second timer starts on the same handle, which then removes the gun,
        // switches to the next weapon and resets the skill tweener.
        if(gatlingGunHandler.Active)
        {
            gatlingGunHandler.Cancel();
        }
        else
        {
            GamingManager.Player.AddItem.Try(new object[] { "4GatlingGun", 1 });
            GamingManager.Player.SetWeaponByName.Try("4GatlingGun");
            gatlingGunUITweener.Play(true);
        } 
        vp_Timer.In(20f, () => 
        {
            GamingManager.Player.RemoveItem.Try(new object[] { "4GatlingGun", 1 });
            input.ChangeToNextWeapon();
            ResetSkillUITweener(gatlingGunUITweener);
        }, gatlingGunHandler);
    }

    protected override void OnApplicationPause(bool isPause)
    {
    }

    public override void OnPauseButtonClick()
    {
    }
}
