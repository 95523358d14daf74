/*
 * Startup component that survives scene loads, adds the data and coroutine helpers, keeps the
 * screen awake, starts an analytics session and loads the UI scene.
 */
using System;
using UnityEngine;

public class Initialize : MonoBehaviour
{
	#region Fields
	#endregion
	#region Methods
	private void Awake()
	{
		DontDestroyOnLoad (this);
		gameObject.AddComponent<InitCoroutine> ();
        gameObject.AddComponent<xData>();
		// -1 is Unity's never-sleep value.
		Screen.sleepTimeout = -1;
		int tmp = GameController.Quality;
		Flurry.onStartSession ("YOUR_FLURRY_API_KEY");
	}
	
	private void Start()
	{
		LoadingManager.SceneManagerLoadScene (GameScene.UI.ToString ());
	}

	private void OnApplicationPause(bool pause)
	{
		if (pause) 
		{
			TimeSpan ts = new TimeSpan();
			if(NetworkTime.UtcNow.HasValue)
			{
				TimeSpan oneDay = TimeSpan.FromDays(1);
				ts = oneDay.Subtract(NetworkTime.UtcNow.Value.TimeOfDay);
			}


			// Without network time ts stays zero and no notification is scheduled. Otherwise ts is
			// the span to the next UTC midnight; for example, 18:30 gives 5:30.
			if(ts != default(TimeSpan))
			{
				DateTime date = DateTime.UtcNow.Add(ts);
				NotificationManager.Instance.NotificationMessage(Localization.Get("msg-notification-daily-challenge"),date,false);
			}


		} 
	}

	#endregion
}
