/*
 * Result-screen state for a lost level. On entry it shows an ad, the result panel and the lose
 * widget, starts the data animation after 0.5 s, plays the lose sound, takes one trial-gun charge
 * and stops the Everyplay recording with zero stars. The map value is left unchanged, and on exit
 * the shown parts are hidden.
 */
using UnityEngine;
using Prime31.StateKit;
class GameResultUILose : SKState<GameOverUIState>
{
    public override void onInitialized()
    {
        // Starts hidden, so only begin() reveals the widget and the map button.
        _context.loseWidget.cachedGameObject.SetActive(false);
        _context.MapButton.alpha = 0f;
    }

    public override void begin()
    {
        CBPHAdManager.ShowAd(ADPlaceMent.game_result);
        _context.ResultUIPanelTweener.Play(true);
        _context.loseWidget.cachedGameObject.SetActive(true);
        vp_Timer.In(0.5f, _context.BeginResultDataAnimation);
        _context.MapButton.alpha = 1f;
        NGUITools.PlaySound(GamingResourceManager.Load<AudioClip>("Audios/result_lose"));
        TrialGunManager.Instance.TrialGun.RemainCount--;
        EveryplayManager.StopRecording();

		EveryplayManager.SetMetadata("score", GamingManager.Score);
		EveryplayManager.SetMetadata("level_name", GameController.CurrentPlayingGameMap.ID);
		EveryplayManager.SetMetadata("result_stars", 0);
    }

    public override void end()
    {
        _context.ResultUIPanelTweener.Play(false);
        _context.loseWidget.cachedGameObject.SetActive(false);
        _context.MapButton.alpha = 0f;
    }

    public override void reason()
    {
    }

    public override void update(float deltaTime)
    {
    }
}
