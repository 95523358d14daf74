/*
 * Revive prompt shown after death. On entry it shows an ad, fades in the revive button, shows the
 * revive item stock and starts a 5-second countdown that calls the context's ChangeToResultState
 * unless the state is left first. Pause freezes and resumes that countdown.
 */
using System;
using UnityEngine;
using Prime31.StateKit;
class GameResultUIReviveState : SKState<GameOverUIState>
{
    /// <summary>
    /// One handle is reused for every entry, so an old countdown can be cancelled before a new one
    /// starts.
    /// </summary>
    private vp_Timer.Handle handler = new vp_Timer.Handle();
    private UITweener reviveTweener;
    public override void onInitialized()
    {
        reviveTweener = TweenAlpha.Begin(_context.ReviveNowObject,0.3f,0);
    }

    public override void begin()
    {
        CBPHAdManager.ShowAd(ADPlaceMent.after_death);
        reviveTweener.Play(false);
        // Shows the stock with an "x" prefix, for example "x3".
        _context.revivieNowCountLabel.text = String.Format("x{0}", ItemsDataBase.Instance.GetItem("Xhp07").ItemsStock);
        if (handler.Active)
        {
            handler.Cancel();
        }
        vp_Timer.In(5.0f,_context.ChangeToResultState , handler);
    }

    public override void end()
    {
        reviveTweener.Play(true);
        // Leaving the state, e.g. by a revive, stops the countdown; begin() starts it again.
        if (handler.Active)
        {
            handler.Cancel();
        }
    }

    public override void reason()
    {
    }

    public override void update(float deltaTime)
    {
    }

    public void Pause(bool paused)
    {
        if(handler.Active)
        {
            handler.Paused = paused;
        }
    }
}
