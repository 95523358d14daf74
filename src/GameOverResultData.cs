/*
 * Fills the game-over screen's number tweens and pays out rewards as they finish. SetResult sets
 * each tween's target and updates the stored best score and total kills. The Awake hooks grant
 * experience, coins and, on Infinity maps, diamonds when their tweens complete. The amounts are
 * read from the tween targets at finish time, so SetResult has to run before those tweens end.
 */
using UnityEngine;

public class GameOverResultData : MonoBehaviour
{

    public TweenLong KilledZombiesCount;
    public TweenLong ZombieAwardCash;

    public TweenLong SavedSurvivorsCount;
    public TweenLong SurvivorAwardCash;

    public TweenLong FriendAwardCash;

    public TweenLong ExpAward;
    public TweenLong CoinsAward;
    public TweenLong Score;

    public UIWidget rewardCash;
    public UIWidget rewardDiamond;
    void Awake()
    {
        EventDelegate.Add(ExpAward.onFinished, RealAwardExp);
        EventDelegate.Add(CoinsAward.onFinished, RealAwardCoins);
        EventDelegate.Add(FriendAwardCash.onFinished, MissionReward);

    }

    public void SetResult(int killedZombiesCount, int savedSurvivorsCount
        , int expAward , int score
        , int zombieAwardCash, int survivorAwardCash, int friendAwardCash)
    {
        KilledZombiesCount.to = killedZombiesCount;
        SavedSurvivorsCount.to = savedSurvivorsCount;
        ExpAward.to = expAward;
        Score.to = score;
        PlayerInfo.BestScores = score;
        PlayerInfo.ZombiesKilledInTotal += killedZombiesCount;

        ZombieAwardCash.to = zombieAwardCash;
        SurvivorAwardCash.to = survivorAwardCash;
        FriendAwardCash.to = friendAwardCash;
        CoinsAward.to = zombieAwardCash + survivorAwardCash;

        // On Infinity maps the friend amount is paid as diamonds and left out of the coins. With
        // 100 zombie cash, 50 survivor cash and 30 friend cash, Infinity pays 150 coins plus 30
        // diamonds, and any other mode pays 180 coins.
        if (GameController.CurrentPlayingGameMap.VictoryType == GameVictoryType.Infinity)
        {
            rewardDiamond.cachedGameObject.SetActive(true);
            rewardCash.cachedGameObject.SetActive(false);   
        }
        else
        {
            CoinsAward.to += friendAwardCash;
            rewardDiamond.cachedGameObject.SetActive(false);
            rewardCash.cachedGameObject.SetActive(true);
        }
    }

    void RealAwardExp()
    {
        GameController.PlusPlayerExp((int)ExpAward.to);
    }

    void RealAwardCoins()
    {
        // UITweener.current is the tween whose onFinished list is running, here CoinsAward.
        var tween = UITweener.current as TweenLong;
        GameController.PlusOrMinusPlayerCash((int)tween.to);
    }

    void MissionReward()
    {
        if (GameController.CurrentPlayingGameMap.VictoryType == GameVictoryType.Infinity)
        {
            var tween = UITweener.current as TweenLong;
            GameController.PlusOrMinusPlayerDiamond((int)tween.to);
        }
    }
}
