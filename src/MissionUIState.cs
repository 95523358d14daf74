/*
 * Shows the mission briefing for GameController.CurrentPlayingGameMap. It fills the level,
 * victory, lose and reward labels, toggles the normal or infinity objects, and spawns the
 * recommended gun model. The game is paused while the briefing is opened over GamingUIState and
 * unpaused on end. Continue and the gun button return to the game or move on to gun selection, and
 * any other previous state throws.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionUIState : UIState
{
    public UIWidget backButtonWidget;

    public UILabel victoryDescription;
    public UILabel loseDescription;

    public UITweener missionSubTweener;

    public UILabel rewardLabel;
    public UILabel gunName;
	public UILabel levelName;
    public Transform gunModelParent;

    public GameObject[] normalActive;
    public GameObject[] infinityActive;

    public MissionUIState()
	{
	}

    public override void onInitialized()
    {
        base.onInitialized();

        UIEventListener.Get(backButtonWidget.cachedGameObject).onClick = OnBackButtonClicked;
    }

    

    public override void begin()
    {
        base.begin();
        // Pausing happens only when the briefing is opened over the running game.
        if (this.previousState is GamingUIState)
        {
            vp_TimeUtility.Paused = true;
        }
        levelName.text = Localization.Get(GameController.CurrentPlayingGameMap.ID);
        victoryDescription.text = GameController.CurrentPlayingGameMap.VictoryDescription;
        loseDescription.text = GameController.CurrentPlayingGameMap.LoseDescription;

        rewardLabel.text = GameController.CurrentPlayingGameMap.Reward.ToString();
        bool isInfinityMode = GameController.CurrentPlayingGameMap.VictoryType == GameVictoryType.Infinity;
        SetAciveGameObjects(normalActive, !isInfinityMode);
        SetAciveGameObjects(infinityActive, isInfinityMode);
        
        // The gun name and model are refreshed only when the map names a recommended gun;
        // otherwise the previous model stays.
        if(!string.IsNullOrEmpty(GameController.CurrentPlayingGameMap.RecommendGun))
        {
            gunName.text = Localization.Get(GameController.CurrentPlayingGameMap.RecommendGun);
            SpawnRecomandGun(GameController.CurrentPlayingGameMap.RecommendGun);
        }
    }

    void SpawnRecomandGun(string gunID)
    {
        // Children are destroyed from the last index down before the new model is added.
        for (int i = gunModelParent.childCount - 1; i >= 0 ; i--)
        {
            Destroy(gunModelParent.GetChild(i).gameObject);  
        }
        // The prefab is loaded from Resources at Items/ followed by the gun ID.
        GameObject prefab = Resources.Load(string.Format("Items/{0}", gunID)) as GameObject;

        GameObject g = Instantiate(prefab) as GameObject;
        vp_Layer.Set(g, 8, true);
        Transform t = g.transform;
        // After parenting, the local transform is reset so the model sits at the parent's origin
        // with unit scale.
        t.parent = gunModelParent;
        t.localScale = Vector3.one;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
    }

    void SetAciveGameObjects(GameObject[] list, bool active)
    {
        for (int i = list.Length - 1; i >= 0; i--)
        {
            list[i].SetActive(active);
        }
    }

    public override void end()
    {
        base.end();
        // Unpausing is unconditional, so it also runs when the state was not opened from the game.
        vp_TimeUtility.Paused = false;
    }

	protected override void BeginAnimation()
	{
		base.BeginAnimation();
		// The sub tweener plays forward with the base animation and in reverse on end.
		this.missionSubTweener.PlayForward ();
	}

	protected override void EndAnimation()
	{
        base.EndAnimation();
		this.missionSubTweener.PlayReverse ();
	}

    /// <summary>
    /// Left empty, so base.update does not run while the briefing is shown.
    /// </summary>
    public override void update(float deltaTime)
    {
    }

    public void OnBackButtonClicked(GameObject o)
    {
        _machine.changeToPreviousState();
    }

	public void OnContinueButtonClicked(){
        // The Flurry event key depends on the mode, and the chapter and level are attached as
        // parameters.
        var key = GameController.CurrentPlayingGameMap.VictoryType == GameVictoryType.Infinity ? "Infinity Mode" : "Single Mode";
		var param = new Dictionary<string, string>();
		param.Add ("Chapter", GameController.CurrentPlayingGameMap.Chapter);
		param.Add ("Level", GameController.CurrentPlayingGameMap.ID);
		Flurry.logEvent (key, param);

        if (this.previousState is GamingUIState)
        {
            _machine.changeToPreviousState();
        }
        else if (this.previousState is MapUIState)
        {
         
            // Coming from the map screen, continue moves on to gun selection.
            this._machine.changeState<SelectGunsUIState>(true);
        }
        else
        {
            throw new UnityException("Error!");
        }
	}

    public void OnRecommandGunClick()
    {
        if (this.previousState is GamingUIState)
        {
            _machine.changeToPreviousState();
        }
        else if (this.previousState is MapUIState)
        {
            // changeState returns the gun selection state, which is then asked to show the
            // recommended gun.
            this._machine.changeState<SelectGunsUIState>(true).ShowRecommandGun();
        }
        else
        {
            throw new UnityException("Error!");
        }
    }
}
