/*
 * Runs the main menu. On entry it syncs the mute toggle, and on the first entry of this instance
 * it can show the daily-challenge banner and the sale UI. The single-player and infinity buttons
 * lead to the tutorial, a map sub-mode or a locked alert, and each click is logged to Flurry.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class MainMenuUIState : UIState
{
    public UIToggle muteToggle;
    public GameObject singlePlayerButton;
    private bool isStarted;
    public GameObject goDailyChallenge;
    /// <summary>
    /// Stored in xDataPrefs with a default of true; the setter saves right away so the flag
    /// persists.
    /// </summary>
    private bool IsFirstLaunch {
        get {
            return xDataPrefs.Get<bool>("IsFirstLaunch", true);
        }
        set {
            xDataPrefs.Set("IsFirstLaunch", value);
            xDataPrefs.Save();
        }
    }
    public MainMenuUIState()
    {
    }

    public override void onInitialized()
    {
        base.onInitialized();
        UIEventListener.Get(singlePlayerButton).onClick = this.SinglePlayerButtonClicked;
    }
    public override void begin()
    {
        base.begin();

        muteToggle.value = AudioController.Mute;
        // isStarted is false only on the first begin, so the banner and sale UI appear at most
        // once per instance.
        if (!isStarted && DailyChallenge.IsNewDay)
        {
            NGUITools.SetActive(goDailyChallenge, true);
            goDailyChallenge.GetComponent<TweenAlpha>().PlayForward();
        }
        // The very first launch only clears the flag, so the sale UI is skipped on that run.
        if (IsFirstLaunch)
        {
            IsFirstLaunch = false;
        }else if(!isStarted)
        {
            SaleMonitor.ShowSaleUI();
        }
        isStarted = true;
    }

    public void SinglePlayerButtonClicked(GameObject o)
    {
        if (GameController.ShowToturial)
        {
            LoadingManager.LoadLevel("toturial");
            // The tutorial runs with a blank GameMapModel as the current map.
            GameController.CurrentPlayingGameMap = new GameMapModel();
        }
        else
        {
              // changeState returns the MapUIState, whose sub state machine is then switched to
              // normal mode.
              _machine.changeState<MapUIState>(true).SubStateMachine.changeState<MapUIStateNormalMode>();
        }

        var key = "Click Button";
        var param = new Dictionary<string, string>();
        param.Add("Button Name", "Single Mode");
        Flurry.logEvent(key, param);
    }

    public void InfinityPlayButtonClicked()
    {
        if(GameController.ShowToturial)
        {
            GameController.CurrentPlayingGameMap = new GameMapModel();
            LoadingManager.LoadLevel("toturial");
        }
        else if (GameController.InfinityModeUnlocked)
        {
            // Infinity mode opens only when unlocked; otherwise an alert is shown, and the click
            // is logged either way.
            _machine.changeState<MapUIState>(true).SubStateMachine.changeState<MapUIStateInfinityMode>();
        }
        else
        {
            UIMessage.ShowAlert("msg-infinitymode-locked", null, false);
        }
        var key = "Click Button";
        var param = new Dictionary<string, string>();
        param.Add("Button Name", "Infinity Mode");
        Flurry.logEvent(key, param);
    }

    public void OnMuteCheckBoxChanged()
    {
        AudioController.Mute = UIToggle.current.value;
    }

    public void OnStoreButtonClicked()
    {
        UIController.Instance.StateMachine.changeState<IAPUIState>(false);
    }

    public void SettingsButtonClicked()
    {
        Flurry.logEvent("Open Settings");
    }
}
