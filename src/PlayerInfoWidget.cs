/*
 * Header widget showing the player's cash, diamonds, level and experience. Update copies the
 * GameController values every frame into properties that react only to a change. A change plays a
 * sound and tweens the cash and diamond labels, or animates the experience bar. OnEnable writes
 * the backing fields directly, so opening the widget shows the values at once with no sound. The
 * bar steps one level per pass toward GameController.PlayerLevel, so a gain of several levels
 * shows as repeated fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerInfoWidget : MonoBehaviour
{
    public GameObject Cash;
    public GameObject Diamond;
    public GameObject Exp;

    public GameObject ExpLabel;

    public UILabel LevelLabel;

    public AudioClip cashChangeAudio;
    public AudioClip diamondChangeAudio;

    uint currentCash;
    uint curenmtDiamond;


    uint currentExp;
    uint currentLevel;




    uint CurrentCash
    {
        get { return currentCash; }
        set
        {
            if (currentCash != value)
            {
                currentCash = value;
                NGUITools.PlaySound(cashChangeAudio);
                Refresh(true);
            }

        }
    }

    uint CurenmtDiamond
    {
        get { return curenmtDiamond; }
        set
        {
            if (curenmtDiamond != value)
            {
                curenmtDiamond = value;
                NGUITools.PlaySound(diamondChangeAudio);
                Refresh(true);
            }

        }
    }

    uint CurrentExp
    {
        get { return currentExp; }
        set
        {
            if (currentExp != value)
            {
                currentExp = value;
                RefreshExp(true);
            }
        }
    }

    uint CurrentLevel
    {
        get { return currentLevel; }
        set
        {
            // Unlike the other properties, this one updates the label even when the value is
            // unchanged.
            currentLevel = value;
            LevelLabel.text = currentLevel.ToString();
        }
    }
    void Awake()
    {
    
    }

    void OnEnable()
    {
        currentCash = GameController.PlayerCash;
        curenmtDiamond = GameController.PlayerDiamond;
        CurrentLevel = GameController.PlayerLevel;
        currentExp = GameController.PlayerExp;
        Refresh(false);
        RefreshExp(false);
    }

    void Refresh(bool tween)
    {
        // Passed as a long, so TweenLong uses its speed overload: a cash change of 15 at 10 per
        // second takes 1.5 s, and anything over 20 is capped at 2 s. A speed of 0 snaps straight
        // to the value.
        long speed = tween ? 10 : 0;
        if (Cash.activeInHierarchy)
        {
            TweenLong.Begin(Cash, speed, (long)CurrentCash);
        }

        if (Diamond.activeInHierarchy)
        {
            TweenLong.Begin(Diamond, speed, (long)CurenmtDiamond);
        }
    }

    void RefreshExp(bool tween)
    {
        if (Exp.activeInHierarchy)
        {
            uint minExp = GameController.LevelExp(CurrentLevel);
            uint maxExp = GameController.LevelExp(CurrentLevel + 1);

            float percentage = 0;
            uint labelNum = 0;
            // The displayed level may lag behind the real one. A lower level shows a full bar, a
            // higher level shows an empty bar, and only the real level shows actual progress.
            if (CurrentLevel == GameController.PlayerLevel)
            {
                // With level thresholds of 100 and 200 and 150 experience, the bar is at 0.5.
                percentage = (float)(CurrentExp - minExp) / (float)(maxExp - minExp);
                labelNum = CurrentExp;
            }
            else if (CurrentLevel < GameController.PlayerLevel)
            {

                percentage = 1f;
                labelNum = maxExp;
            }
            else
            {
                percentage = 0;
                labelNum = minExp;
            }

            float duration = tween ? 1f : 0f;
            var tp = TweenProgress.Begin(Exp, duration, percentage);


            // The label reads as the current count over the next threshold, such as "150/200".
            TweenLong.Begin(ExpLabel, duration, labelNum, "{0}/" + maxExp);


            if (CurrentLevel < GameController.PlayerLevel)
            {
                if (tween)
                {
                    // The next level starts only after this fill finishes. The true flag removes
                    // the callback after one call, and the bar resets to 0 before the next pass.
                    EventDelegate.Add(tp.onFinished, () =>
                    {
                        CurrentLevel++;
                        tp.value = 0f;
                        RefreshExp(tween);
                    }, true);
                }
                else
                {
                    // Without tweening it recurses at once until the displayed level equals the
                    // player's level.
                    CurrentLevel++;
                    tp.value = 0f;
                    RefreshExp(tween);
                }

            }
            else if (CurrentLevel > GameController.PlayerLevel)
            {
                if (tween)
                {
                    EventDelegate.Add(tp.onFinished, () =>
                    {
                        CurrentLevel--;
                        tp.value = 1f;
                        RefreshExp(tween);
                    }, true);
                   
                }
                else
                {
                    CurrentLevel--;
                    tp.value = 1f;
                    RefreshExp(tween);
                }
            }
            else
            {
                // Drops any step callback still queued, so a finished bar at the real level
                // doesn't change the level again.
                tp.onFinished.Clear();
            }
          

        }
    }


    void Update()
    {
        CurrentCash = GameController.PlayerCash;
        CurenmtDiamond = GameController.PlayerDiamond;
        CurrentExp = GameController.PlayerExp;

    }
	
	public void OnDiamondButtonClick () {
        // Opens the in-app purchase screen and logs the button press to Flurry.
        UIController.Instance.StateMachine.changeState<IAPUIState>(false);
        Flurry.logEvent("Click Button", new Dictionary<string, string>() { {"Button Name","Shop" } });
	}

    public void OnStaminaButtonClick()
    {
        
        StaminaManager.Instance.ShowPurchaseStamina(null);
        Flurry.logEvent("Click Button", new Dictionary<string, string>() { { "Button Name", "Stamina" } });

    }
	
}
