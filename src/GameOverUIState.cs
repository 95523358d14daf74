/*
 * Drives the end-of-game screen as a UI state with its own nested state machine. On begin it picks
 * the victory or revive sub-state from the game manager's current state, rewinds the score
 * tweeners and fills in the result figures, and update forwards time to the sub-machine.
 * BeginResultDataAnimation plays the score tweeners group by group on timers kept in
 * gameoverAnimationsTimer so that end can cancel them; its last timer pauses game time, which end
 * undoes. The button handlers stop the game, switch the parent UI machine and load the empty scene
 * after half a second.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31.StateKit;
using System;

public class GameOverUIState : UIState
{
    public UIWidget ContinueButton;
    public UIWidget MapButton;
    public GameObject TryAgainButton;
    
    public UITweener ResultUIPanelTweener;//显示结果的面版
    public UITweener ButtonsTweener;// 完成按扭 或 重试按钮
    public List<UITweener> gameOverSequencedByGroupUITweeners;// 显示游戏成绩的组动画
    public GameOverResultData resultData;


    public GameObject ReviveNowObject;
    public UILabel revivieNowCountLabel;

    /// <summary>
    /// 游戏胜利的Widget
    /// </summary>
    public UIWidget victoryWidget;
    /// <summary>
    /// 游戏失败的Widget
    /// </summary>
    public UIWidget loseWidget;
    public UIWidget inifinityLoseWidget;
    public UIToggle[] resultStars;
    /// <summary>
    /// Handles of the timers scheduled by BeginResultDataAnimation; end cancels any that are still
    /// active.
    /// </summary>
    private List<vp_Timer.Handle> gameoverAnimationsTimer = new List<vp_Timer.Handle>();

    /// <summary>
    /// Nested machine whose states are GameResultUIStop, GameResultUIVictory, GameResultUILose,
    /// GameResultUIInifinityLose and GameResultUIReviveState; built in InitSubMachine and ticked
    /// from update.
    /// </summary>
    private SKStateMachine<GameOverUIState> subMachine;

    /// <summary>
    /// Runs once. It wires the buttons, gathers the score tweeners and builds the sub-machine that
    /// begin and update rely on.
    /// </summary>
    public override void onInitialized()
    {
        base.onInitialized();

        // Continue and Map share one handler, which tells them apart by the clicked object's name.
        UIEventListener.Get(ContinueButton.cachedGameObject).onClick = OnContinueButtonClick;
        UIEventListener.Get(MapButton.cachedGameObject).onClick = OnContinueButtonClick;
        UIEventListener.Get(TryAgainButton).onClick = OnTryAgainButtonClick;

        // Tweeners under resultData, inactive ones included, are appended to any already assigned
        // in the inspector.
        var resultTweens = resultData.GetComponentsInChildren<UITweener>(true);
        gameOverSequencedByGroupUITweeners.AddRange(resultTweens);
        // Ascending tweenGroup order lets BeginResultDataAnimation find group boundaries, so
        // groups 2,0,1 become 0,1,2; List.Sort is not stable, so order within one group is not
        // kept.
        gameOverSequencedByGroupUITweeners.Sort((x, y) => { return x.tweenGroup - y.tweenGroup; });

        ResultUIPanelTweener.Play(false);

        InitSubMachine();
    }

    #region 子状态机初始化

    private void InitSubMachine()
    {
        // GameResultUIStop is the starting state and the one end returns to.
        subMachine = new SKStateMachine<GameOverUIState>(this, new GameResultUIStop());
        subMachine.addState(new GameResultUIVictory());
        subMachine.addState(new GameResultUILose());
        subMachine.addState(new GameResultUIInifinityLose());
        subMachine.addState(new GameResultUIReviveState());
    }

    #endregion

    /// <summary>
    /// 进入游戏结束界面：胜利时显示胜利结果，否则进入复活状态
    /// </summary>
    public override void begin()
    {
        base.begin();

        // Only a win goes straight to the results; any other game state first offers a revive.
        if (GamingManager.Instance.Machine.currentState is GamingStateVictory)
        {
            subMachine.changeState<GameResultUIVictory>();
        }
        else
        {
            subMachine.changeState<GameResultUIReviveState>();
        }

        // Every score tweener is rewound so the sequence can replay on each visit.
        ResetResultTweeners();
        SetResultData();

        TryAgainButton.SetActive(!GamingManager.Instance.totorialLevel);
    }

    /// <summary>
    /// 处理UI子状态机
    /// </summary>
    /// <param name="deltaTime"></param>
    public override void update(float deltaTime)
    {
        base.update(deltaTime);
        // The sub-states only tick while this UI state is being updated.
        subMachine.update(deltaTime);
    }

    /// <summary>
    /// Turns on the first star toggles one every 0.5 s after delay. For example, delay 1 with star
    /// 2 turns on toggle 0 at 1 s and toggle 1 at 1.5 s, and leaves the rest off.
    /// </summary>
    public void ShowResultStarAnimation(float delay, int star)
    {
        // A star count above the number of toggles leaves every toggle untouched.
        if (resultStars.Length < star)
        {
            return;
        }

        for (int i = 0; i < resultStars.Length; i++)
        {
            UIToggle result = resultStars[i];
            result.value = false;
            if (i < star)
            {
                // result is declared inside the loop body, so each closure turns on its own
                // toggle.
                vp_Timer.In(delay, () =>
                {
                    result.value = true;
                });
                delay += 0.5f;
            }
        }
    }

    private void ResetResultTweeners()
    {
        var childs = this.gameOverSequencedByGroupUITweeners;
        for (int i = childs.Count - 1; i >= 0; i--)
        {
            childs[i].ResetToStart();
        }
    }

    /// <summary>
    /// 修改到结果显示状态
    /// </summary>
    public void ChangeToResultState()
    {
        // Does nothing unless the game is in its lose state; an endless map gets its own lose
        // screen.
        if (GamingManager.Instance.Machine.currentState is GamingStateLose)
        {
            if (GameController.CurrentPlayingGameMap.VictoryType == GameVictoryType.Infinity)
            {
                subMachine.changeState<GameResultUIInifinityLose>();
            }
            else
            {
                subMachine.changeState<GameResultUILose>();
            }
        }
    }

    /// <summary>
    /// 关闭或退出GameOverUI
    /// </summary>
    public override void end()
    {
        base.end();

        // Cancels the pending group timers and the final pause timer so none of them fires after
        // the screen closes.
        for (int i = this.gameoverAnimationsTimer.Count - 1; i >= 0; i--)
        {
            if (this.gameoverAnimationsTimer[i].Active)
            {
                this.gameoverAnimationsTimer[i].Cancel();
            }
        }

        subMachine.changeState<GameResultUIStop>();
        // Undoes the pause set by SequencedUITweenerFinished.
        vp_TimeUtility.Paused = false;
    }

    /// <summary>
    /// 按tweenGroup分组依次播放游戏成绩的动画，
    /// 每组在上一组的延迟和时长结束后开始，全部结束后调用SequencedUITweenerFinished。
    /// </summary>
    public void BeginResultDataAnimation()
    {
        // drawGroup starts at 0, so if the first tweener is in another group only drawGroup
        // changes; delay grows only from the second item on.
        int drawGroup = 0;
        float delay = 0;

        int tweenCount = this.gameOverSequencedByGroupUITweeners.Count;
        // Old handles are dropped, not cancelled, so end cancels only the handles listed since
        // this call.
        gameoverAnimationsTimer.Clear();

        for (int i = 0; i < tweenCount; i++)
        {
            // A group starts at the previous group's start plus the delay and duration of that
            // group's last tweener, not its longest one. Example: groups 0,0,1,2, with tweener 1
            // at delay 0.2 and duration 0.5 and tweener 2 at 0 and 1. Items 0 and 1 start at 0,
            // item 2 at 0.7 and item 3 at 1.7.
            if (drawGroup != this.gameOverSequencedByGroupUITweeners[i].tweenGroup)
            {
                drawGroup = this.gameOverSequencedByGroupUITweeners[i].tweenGroup;
                if (i > 0)
                {
                    delay += this.gameOverSequencedByGroupUITweeners[i - 1].delay + this.gameOverSequencedByGroupUITweeners[i - 1].duration;
                }
            }

            vp_Timer.Handle handle = new vp_Timer.Handle();
            vp_Timer.In(delay, this.gameOverSequencedByGroupUITweeners[i].PlayForward, handle);

            gameoverAnimationsTimer.Add(handle);
        }

        // Requires at least one tweener, since the last element is read here. The finish timer
        // fires once the last tweener's delay and duration have passed after its group start.
        vp_Timer.Handle endHandle = new vp_Timer.Handle();
        delay += this.gameOverSequencedByGroupUITweeners[tweenCount - 1].delay + this.gameOverSequencedByGroupUITweeners[tweenCount - 1].duration;
        vp_Timer.In(delay, this.SequencedUITweenerFinished, endHandle);
        gameoverAnimationsTimer.Add(endHandle);
    }

    #region 页面回调

    private void OnContinueButtonClick(GameObject g)
    {
        // The analytics label comes from the clicked object's name: a name containing Continue
        // logs Next, and anything else logs Menu.
        if (g.name.Contains("Continue"))
        {
            Flurry.logEvent("Click Button", new System.Collections.Generic.Dictionary<string, string> { { "Button Name", "Next" } });
        }
        else
        {
            Flurry.logEvent("Click Button", new System.Collections.Generic.Dictionary<string, string> { { "Button Name", "Menu" } });
        }

        // Stops the game, moves the parent UI machine to the map, then loads the empty scene 0.5 s
        // later.
        GamingManager.Instance.Machine.changeState<GamingStateStop>();
        this._machine.changeState<MapUIState>(true);
        vp_Timer.In(0.5f, () =>
        {
            Application.LoadLevelAsync(GameScene.EmptyScene.ToString());
        });
        sale();
    }

    private void OnTryAgainButtonClick(GameObject g)
    {
        Flurry.logEvent("Click Button", new System.Collections.Generic.Dictionary<string, string> { { "Button Name", "Restart" } });
        GamingManager.Instance.Machine.changeState<GamingStateStop>();
        this._machine.changeState<SelectGunsUIState>(true);
        vp_Timer.In(0.5f, () =>
        {
            Application.LoadLevelAsync(GameScene.EmptyScene.ToString());
        });
        sale();
    }

    /// <summary>
    /// Switches the sale pack, then shows the sale UI half a second later.
    /// </summary>
    void sale()
    {
        SaleAddition.ChangePack();
        vp_Timer.In(0.5f, new vp_Timer.Callback(SaleMonitor.ShowSaleUI));
    }
    #endregion

    #region 设置游戏成绩
    private void SetResultData()
    {
        int totalGetCoins = GamingManager.CoinsAward;
        int exp = GamingManager.ExpAward;
        int victoryCoins = 0;

        // Endless mode is checked first, so it earns this reward whether won or lost. The formula
        // is 0.2 × W(W+1)/2, truncated: 10 waves give 11 coins and 5 waves give 3. Other maps pay
        // their fixed Reward only on victory, otherwise 0.
        if (GameController.CurrentPlayingGameMap.VictoryType == GameVictoryType.Infinity)
        {
            // 无尽模式的通关奖励
            victoryCoins = (int)(0.2f * GamingManager.Instance.TotalWaves * (1 + GamingManager.Instance.TotalWaves) / 2.0f);
        }
        else if (GamingManager.Instance.Machine.currentState is GamingStateVictory)
        {
            // 通关奖励
            victoryCoins = GameController.CurrentPlayingGameMap.Reward;
        }

        // Each coin figure is multiplied by DoubleCoinsFix, while experience and score are passed
        // unscaled.
        resultData.SetResult(
            GamingManager.KilledZombiesCount, 
            GamingManager.SavedSurvivorsCount, 
            exp, 
            GamingManager.Score, 
            GamingManager.Instance.CoinsAwardFromZombies * GamingManager.Instance.DoubleCoinsFix,
            GamingManager.Instance.CoinsAwardFromSurviors * GamingManager.Instance.DoubleCoinsFix,
            victoryCoins * GamingManager.Instance.DoubleCoinsFix);
    }
    #endregion

    private void PopUpAd()
    {
        if (!GameController.RemoveAds)
        {
        }
    }

    private void SequencedUITweenerFinished()
    {
        // Game time is paused only if this screen is still active when the sequence ends.
        if (this.isActived)
        {
            vp_TimeUtility.Paused = true;
        }

        PopUpAd();
    }

    /// <summary>
    /// 使用复活道具
    /// </summary>
    public void OnUseReviveItemClick()
    {
        // Ignored outside the revive phase.
        if (this.subMachine.currentState is GameResultUIReviveState)
        {
            ItemModel reviveItem = ItemsDataBase.Instance.GetItem("Xhp07");

            // When the item is used, the stock label is refreshed, the player revived and the
            // sub-machine parked in its stop state.
            if (reviveItem.Use())
            {
                this.revivieNowCountLabel.text = string.Format("x{0}", reviveItem.ItemsStock);
                GamingManager.Revive();
                this.subMachine.changeState<GameResultUIStop>();
            }
            else
            {
                ((GameResultUIReviveState)this.subMachine.currentState).Pause(true);
                // With no stock, the revive state is paused during the purchase flow. The callback
                // casts currentState again, so the sub-machine must still be in the revive state
                // when it returns.
                SaleAddition.PayForRevive(ok =>
                {
                    ((GameResultUIReviveState)this.subMachine.currentState).Pause(false);
                    if(ok)
                    {
                        GamingManager.Revive();
                        this.subMachine.changeState<GameResultUIStop>();
                    }
                });
            }
        }
    }

    /// <summary>
    /// 选择免费复活按扭
    /// </summary>
    public void OnFreeReviveClick()
    {
        if (this.subMachine.currentState is GameResultUIReviveState)
        {
        }
    }
}
