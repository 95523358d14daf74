/*
 * Result-screen state for a won level. On entry it shows an ad and the victory panel, rates the
 * win in stars, saves that rating as the map value, animates the stars and the result data, plays
 * the win sound, takes one trial-gun charge and stops the Everyplay recording with the star count.
 * On exit the panel, the widget and the continue button are hidden.
 */
using UnityEngine;
using Prime31.StateKit;
class GameResultUIVictory : SKState<GameOverUIState>
{
    public override void onInitialized()
    {
        _context.victoryWidget.cachedGameObject.SetActive(false);
        _context.ContinueButton.alpha = 0f;
    }

    public override void begin()
    {
        CBPHAdManager.ShowAd(ADPlaceMent.game_result);
        _context.ResultUIPanelTweener.Play(true);
        _context.victoryWidget.cachedGameObject.SetActive(true);
        vp_Timer.In(1.5f, _context.BeginResultDataAnimation);
        _context.ContinueButton.alpha = 1f;
        // With a defence building the star rating comes from its remaining health; without one it
        // comes from the player's remaining lives.
        int result = 1;
        if(GamingManager.Instance.defenceBuildingHandler != null)
        {
            // The thresholds are strict: a ratio of 0.95 gives 3 stars, exactly 0.9 gives 2, 0.5
            // gives 1, and 0.4 or less gives 0.
            float rateOfHealth = GamingManager.Instance.defenceBuildingHandler.CurrentHealth / GamingManager.Instance.defenceBuildingHandler.health.MaxHealth;
            if (rateOfHealth > 0.9f)
            {
                result = 3;
            }
            else if (rateOfHealth > 0.7f)
            {
                result = 2;
            }
            else if (rateOfHealth > 0.4f)
            {
                result = 1;
            }
            else
            {
                result = 0;
            }  
        }
        else
        {
            // Remaining lives are used directly as the star count.
            result = GamingManager.Instance.Life ;
        }

        // MapUIItem turns on one star toggle for each point of this value.
        GameController.CurrentPlayingGameMap.PlayerMap.MapValue = result;
        _context.ShowResultStarAnimation(0.3f,result);
        NGUITools.PlaySound(GamingResourceManager.Load<AudioClip>("Audios/result_win"));
        TrialGunManager.Instance.TrialGun.RemainCount--;
        EveryplayManager.StopRecording();

		EveryplayManager.SetMetadata("score", GamingManager.Score);
		EveryplayManager.SetMetadata("level_name", GameController.CurrentPlayingGameMap.ID);
		EveryplayManager.SetMetadata("result_stars", result);
	}

    public override void end()
    {
		_context.ResultUIPanelTweener.Play(false);
        _context.victoryWidget.cachedGameObject.SetActive(false);
        _context.ContinueButton.alpha = 0f;
    }

    public override void reason()
    {
    }

    public override void update(float deltaTime)
    {
    }
}
