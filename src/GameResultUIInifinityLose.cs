/*
 * Result-screen state for the end of an infinity-mode run. On entry it shows an ad, slides in the
 * result panel and lose widget, starts the result data animation after half a second, saves the
 * run's score as the map value, plays the lose sound, takes one trial-gun charge and stops the
 * Everyplay recording with its metadata. On exit it hides the panel, the widget and the map button
 * again.
 */
using UnityEngine;
using Prime31.StateKit;

class GameResultUIInifinityLose : SKState<GameOverUIState>
{
    public override void onInitialized()
    {
        _context.inifinityLoseWidget.cachedGameObject.SetActive(false);
        _context.MapButton.alpha = 0f;
    }

    public override void begin()
    {
        CBPHAdManager.ShowAd(ADPlaceMent.game_result);
        _context.ResultUIPanelTweener.Play(true);
        _context.inifinityLoseWidget.cachedGameObject.SetActive(true);
        vp_Timer.In(0.5f, _context.BeginResultDataAnimation);
        _context.MapButton.alpha = 1f;
        // In this mode the map value holds the score, which InfinityMapUIItem shows as the best
        // score.
        GameController.CurrentPlayingGameMap.PlayerMap.MapValue = GamingManager.Score;
        NGUITools.PlaySound(GamingResourceManager.Load<AudioClip>("Audios/result_lose"));
        TrialGunManager.Instance.TrialGun.RemainCount--;
        EveryplayManager.StopRecording();
		
		// Additional data
		EveryplayManager.SetMetadata("score", GamingManager.Score);
		EveryplayManager.SetMetadata("level_name", GameController.CurrentPlayingGameMap.ID);
		// A run that ends here always reports zero stars.
		EveryplayManager.SetMetadata("result_stars", 0);
    }

    public override void end()
    {
        _context.ResultUIPanelTweener.Play(false);
        _context.inifinityLoseWidget.cachedGameObject.SetActive(false);
        _context.MapButton.alpha = 0f;
    }

    public override void reason()
    {
    }

    public override void update(float deltaTime)
    {
    }
}
