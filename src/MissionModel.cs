/*
 * Saved progress for one mission that moves through a list of targets. Current counts toward
 * Targets[CurrentStep], and reaching that target marks the mission completed and raises
 * OnComplete. Every setter writes its value to xDataPrefs under "Missions", keyed by Map, Type and
 * SpecifyName. Rewards, SkipPrice and Targets are indexed by the same step, so each needs an entry
 * for every step.
 */
using UnityEngine;
using System;


[System.Serializable]
public  class MissionModel:BaseMissionModel{


    public string missionIcon= string.Empty;
    public int[] rewards;
    public  string description= string.Empty;
    
    public int[] targets;
    private int current;
    public int[] skipPrice;

    /// <summary>
    /// 当前模式下的第几个任务
    /// </summary>
	private int currentStep;
	
    /// <summary>
    /// 当前任务是不是处于激活状态
    /// </summary>
	private bool active;

    /// <summary>
    /// 目前完成的数量
    /// </summary>
	public int Current{
		get{return current;}
		set{
			if( current != value){
				current = value;
                //Completed
			    if( current >= CurrentTarget){
			        // OnComplete fires only when the mission goes from not completed to completed;
			        // falling below the target clears the flag, so it can fire again.
			        if(!isCompleted){
			            isCompleted = true;
                        if(OnComplete!=null){
                            OnComplete(this);
                        }
			        }
			    }else{
			        isCompleted = false;
			    }
                xDataPrefs.Set("Missions",Key+"Current",current);
			}
		}
	}
	
    /// <summary>
    /// 目前做的是这个成就中的第几个目标
    /// </summary>
	public int CurrentStep{
		get{return currentStep;}
		set{
			if( currentStep != value){
				currentStep = value;
				// Wraps around after the last target: with 3 targets, setting step 3 gives step 0.
				// Any step change also resets progress to 0.
				if( currentStep >= Targets.Length){
					//从头来过
					currentStep = 0;
				}
				Current = 0;
				isCompleted = false;
                xDataPrefs.Set("Missions",Key+"CurrentStep",currentStep);
			}
		}
	}

	public bool Active{
		get{return active;}
		set{
			if( active != value){
				active = value;
                xDataPrefs.Set("Missions",Key+"Active",active);
			}
		}
	}
	
    public void Init(){
        // The step is restored before Current because setting CurrentStep sets Current back to
        // zero.
        CurrentStep = xDataPrefs.Get<int>("Missions", Key+"CurrentStep", 0);
        Current = xDataPrefs.Get<int>("Missions", Key+"Current", 0);
        Active = xDataPrefs.Get<bool>("Missions", Key+"Active",false);
	}
    string Key{
        // Joins the three parts with no separator.
        get{return Map.ToString() + Type.ToString() + SpecifyName;}
    }



    public string MissionIcon
    {
        get { return missionIcon; }
        set { missionIcon = value; }
    }

    public string Description
    {
        get { return description; }
        set { description = value; }
    }

    public int[] Rewards
    {
        get { return rewards; }
        set { rewards = value; }
    }

    public int[] Targets
    {
        get { return targets; }
        set { targets = value; }
    }
    public int[] SkipPrice
    {
        get { return skipPrice; }
        set { skipPrice = value; }
    }



    /// <summary>
    /// 当前需要完成的目标
    /// </summary>
    /// <value>The current target.</value>
    public int CurrentTarget{
        get{ return Targets[ CurrentStep]; }
    }

    public int CurrentSkipPrice {
        get { return SkipPrice[CurrentStep]; }
    }

    /// <summary>
    /// 当前奖励
    /// </summary>
    /// <value>The current reward.</value>
    public int CurrentReward {
        get { return Rewards[CurrentStep]; }
    }

}
