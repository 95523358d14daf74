/*
 * Singleton front for an INotification backend, created in Awake as the Android implementation. It
 * clears all notifications at startup and whenever the app resumes. It schedules messages either
 * for a given date or for a given hour today.
 */
using UnityEngine;
using System;

public class NotificationManager : MonoBehaviour {
	
	public static  NotificationManager Instance
	{
		get { return Singleton<NotificationManager>.Instance; }
	}
	
	private INotification notifaction;
	
	void Awake ()
	{
		notifaction = new NotifactionAndroid();
		CleanNotification();
	}
	
	public void NotificationMessage(string message,int hour,bool isRepeatDay)
	{
		int year = System.DateTime.Now.Year;
		int month = System.DateTime.Now.Month;
		int day = System.DateTime.Now.Day;
		// Built in local time with minutes and seconds zero; hour 20 gives 20:00 today even if
		// that time has passed, and an hour outside 0–23 throws.
		System.DateTime newDate = new System.DateTime(year, month, day, hour, 0, 0);
		NotificationMessage(message, newDate,isRepeatDay);
	}

	public void NotificationMessage(string message,DateTime newDate,bool isRepeatDay)
	{
		Debug.Log("Notification" + message);
		notifaction.NotificationMessage(message,newDate,isRepeatDay);	
	}
	
	public void OnApplicationPause(bool pause)
	{
		// Runs only on resume, when pause is false.
		if (!pause) { CleanNotification();  }
	}
	
	public void CleanNotification()
	{
		notifaction.CleanNotification();
	}
}
