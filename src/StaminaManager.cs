/*
 * Keeps a persistent stamina pool that refills one point per fixed interval up to a cap. The count
 * and the recovery start time are saved in xDataPrefs on each change. They are reloaded in Awake
 * and on resume, where time passed while away is credited in whole intervals. Update grants points
 * as each interval ends. The Stamina setter fires OnStaminaChangeEvent and starts the timer when
 * the pool first drops below full. The class also schedules a local notification for a full pool
 * and offers refills bought with diamonds or an in-app purchase.
 */
using System;
using UnityEngine;


public class StaminaManager : MonoBehaviour
{
	public const int MAX_STAMINA = 10;
	public const int STAMINE_RECOVERY_TIME_IN_SECONDS = 20 * 60; 
    public const int STAMINE_DIAMOND_PRICE = 180;
	
	/// <summary>
	/// Set once a notification is scheduled and cleared on resume, so pausing and then quitting
	/// schedules only one.
	/// </summary>
	private bool isSendNotification = false;

	public delegate void OnStaminaChange(int before, int after);

	public static event OnStaminaChange OnStaminaChangeEvent;
	
	public static StaminaManager Instance { get { return Singleton<StaminaManager>.Instance; } }

	private int stamina = MAX_STAMINA;

	private vp_Timer.Handle handler = new vp_Timer.Handle();

	public int Stamina
	{
		get
		{
			return stamina;
		}
		
		private set
		{
			if (stamina != value)
			{
				int staminaBefore = stamina;
				stamina = value;
				xDataPrefs.Set("UserDocument", "Stamina", stamina);
				
				//restart recovering if 'before' is max stamina
				if (staminaBefore == MAX_STAMINA && stamina < MAX_STAMINA)
				{
					StartNewRecoverying();
				}
				
				// stamina change event
				if (OnStaminaChangeEvent != null)
				{
					OnStaminaChangeEvent(staminaBefore, stamina);
				}
			}
		}
	}
	
	
	public void OnApplicationPause( bool pause)
    {
        if (pause)
	    {
		    sendStamimaRecoverNotification();
	    }
        else
        {
        	isSendNotification = false;
			// Rereads saved values and credits the time spent paused.
			Awake();
        }
    }

	public void OnApplicationQuit()
	{
		sendStamimaRecoverNotification();
	}

	void sendStamimaRecoverNotification()
	{
		if (!isSendNotification)
		{
			if (Stamina >= MAX_STAMINA)
				return;
			
            // SecondsLeft covers the point now recovering, hence the minus one. With 8 stamina and
            // 500 s left, that gives 500 + 1 × 1200 = 1700 s until full.
            DateTime fullTime = DateTime.Now.AddSeconds(SecondsLeft + Mathf.Clamp(MAX_STAMINA - Stamina - 1, 0, MAX_STAMINA) * STAMINE_RECOVERY_TIME_IN_SECONDS);
                            NotificationManager.Instance.NotificationMessage(Localization.Get("msg-push-engery-full"), fullTime, false);

			// make sure if this notification only send out once.
			isSendNotification = true;
		}
	}
	
	public bool UseStamina ( int cost )
	{
		if (Stamina >= cost)
		{
			// Going through the setter saves the value, fires the event and may start recovery.
			// When cost exceeds stamina, nothing changes.
			Stamina -= cost;
			return true;
		}
		
		return false;
	}

	private DateTime staminaStartingRecoveryTime;
	public DateTime StaminaStartingRecoveryTime
	{
		get { return staminaStartingRecoveryTime; }
		set
		{
			// Ticks are saved only when the value changes.
			if (staminaStartingRecoveryTime != value)
			{
				staminaStartingRecoveryTime = value;
				xDataPrefs.Set("UserDocument", "StaminaStartRecoveryTime", staminaStartingRecoveryTime.Ticks);
			}
		}
	}
			
	void Awake ()
	{
		// read stored stamina & checking the time left for recovery
		stamina = xDataPrefs.Get("UserDocument", "Stamina", MAX_STAMINA);
		if (Stamina < MAX_STAMINA)
		{
			long storedStartingTimeTicks = xDataPrefs.Get("UserDocument", "StaminaStartRecoveryTime", 0L);
			StaminaStartingRecoveryTime = new DateTime(storedStartingTimeTicks);	

			// provide free stamina if runtime is longer than stamina recovery time span
            RecoverElapsedStamina();
        }
	}

	void RecoverElapsedStamina()
	{
		TimeSpan span = DateTime.UtcNow - StaminaStartingRecoveryTime;
		
		double elapsedSeconds = span.TotalSeconds;

		// Whole intervals elapsed are added and clamped to the cap.
		Stamina = Mathf.Clamp(Stamina + (int)(elapsedSeconds / STAMINE_RECOVERY_TIME_IN_SECONDS), 0, MAX_STAMINA);
		
		if (Stamina < MAX_STAMINA)
		{
			// The leftover part of an interval is kept by moving the start time back. With 7
			// stamina and 2700 s elapsed, 2 points are added, giving 9, and the start time becomes
			// now minus 300 s, leaving 900 s.
			float remainder = (float) (elapsedSeconds % STAMINE_RECOVERY_TIME_IN_SECONDS);
			StaminaStartingRecoveryTime = DateTime.UtcNow.AddSeconds(-remainder);
		}
	}
	


	void Update ()
	{
		// The start time resets to now, so any overshoot past zero is not carried over.
		if ( Stamina < MAX_STAMINA && SecondsLeft <= 0)
		{
			Recovery1Stamina();
		}
	}
	
	void Recovery1Stamina ()
	{
		Stamina = Mathf.Clamp(Stamina + 1, 0, MAX_STAMINA);
		StaminaStartingRecoveryTime = DateTime.UtcNow;
	}
	
	void StartNewRecoverying ()
	{
		if (Stamina < MAX_STAMINA)
		{
			StaminaStartingRecoveryTime = DateTime.UtcNow;
		}
	}
	
	public void Fill ()
	{
		Stamina = MAX_STAMINA;
		StaminaStartingRecoveryTime = DateTime.UtcNow;
	}

	/// <summary>
	/// Gets the seconds left.
	/// </summary>
	/// <value>The seconds left.</value>
	public float SecondsLeft
	{
		// At full this reports a whole interval, which makes Progress 0.
		get
		{
			if (Stamina >= MAX_STAMINA)
			{
				return STAMINE_RECOVERY_TIME_IN_SECONDS;
			}
			else
			{
				return STAMINE_RECOVERY_TIME_IN_SECONDS - (float)(DateTime.UtcNow - StaminaStartingRecoveryTime).TotalSeconds;
			}
		}
	}
	
	public float Progress
	{
		get
		{
			// With 900 of 1200 s left, this gives 1 − 0.75 = 0.25.
			return 1 - Mathf.Clamp01(SecondsLeft / STAMINE_RECOVERY_TIME_IN_SECONDS);
		}
	}


    public void ShowPurchaseStamina ( string prefixMsg )
    {

        if (Stamina == MAX_STAMINA)
        {
            UIMessage.ShowAlert("msg-stamina-full", null, false);
        }
        else
        {
            // For example, 754.3 s left shows as 12 minutes 34 seconds.
            int minutes = (int)SecondsLeft / 60;
            int seconds = (int)SecondsLeft % 60;
            string message = string.Format(Localization.Get("msg-stamina-time-left"), minutes, seconds);
            message += "\n";
            if (!string.IsNullOrEmpty(prefixMsg))
            {
                prefixMsg += "\n";
            }

            if (GameController.PlayerDiamond >= STAMINE_DIAMOND_PRICE)
            {
                UIMessage.ShowConform(message + prefixMsg + string.Format(Localization.Get("msg-purchase-stamine-diamond"), STAMINE_DIAMOND_PRICE), (UIMessage.ConformEnum a ) => {
                    if (a == UIMessage.ConformEnum.OK)
                    {
                        // Fill runs only if the diamond deduction succeeds.
                        if ( GameController.PlusOrMinusPlayerDiamond( STAMINE_DIAMOND_PRICE * -1 ) )
                        {
                            Fill();
                        }
                    }
                }, true);
            }
            else
            {
                UIMessage.ShowConform(message + prefixMsg + Localization.Get("msg-purchase-stamine-money"), (UIMessage.ConformEnum a ) => {
                    if (a == UIMessage.ConformEnum.OK)
                    {
						Flurry.logEvent("Click Button", new System.Collections.Generic.Dictionary<string, string>() { { "Button Name", "Buy Stamina" } });
                        // The progress overlay shows only when Purchase returns true, and the
                        // callback hides it.
                        if ( IAP.IAPInitialize.Purchase( IAPSKU.RecoverStamina, ( bool b, int errorCode, string result )=> {
                            UIMessage.HideProgressing();
                            if ( b )
                            {
								SaleAddition.flurrySuccess(IAPSKU.RecoverStamina);
                                // buy stamina
                                Fill();
                            }
                            else if (errorCode == -10000)
                            {
                                // user cancel!
								SaleAddition.flurryCancel(IAPSKU.RecoverStamina);
                            }
                            else
                            {
								SaleAddition.flurryFailed(IAPSKU.RecoverStamina, errorCode, result);
                                UIMessage.ShowAlert( result, null, true );
                            }
                        })){
                            UIMessage.ShowProgressing();
                        }
                    }
                }, true);
            }
        }
        
    }
	

}
