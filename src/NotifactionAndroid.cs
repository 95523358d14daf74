/*
 * Android notification backend that calls static methods on a Java LocalNotification class. Each
 * scheduled message gets an id from a counter stored in PlayerPrefs, so ids keep rising across
 * sessions until CleanNotification resets it. isRepeatDay is not passed on.
 */
using UnityEngine;
using System;

public class NotifactionAndroid : INotification
{
	private const string KEY = "NotificationID";
	private AndroidJavaObject notifaction;
	
	private int id;
	
	public NotifactionAndroid ()
	{
		id = PlayerPrefs.GetInt(KEY, 0);
		notifaction = new AndroidJavaObject("com.lanbenex.localnotification.LocalNotification",new object[0]);
		
	}
	
	public void NotificationMessage (string message, DateTime newDate, bool isRepeatDay)
	{
		notifaction.CallStatic("showNotification",id,message,ConvertTimeMillis(newDate));
		id++;
		PlayerPrefs.SetInt(KEY,id);
	}

	public void CleanNotification ()
	{
		 notifaction.CallStatic("clearAllNotifications");
		 id = 0;
		 PlayerPrefs.SetInt(KEY,id);
	}
	
	private static long ConvertTimeMillis(System.DateTime date){
		// Milliseconds since the Unix epoch in UTC; a time one second after the epoch gives 1000.
		return (long)new System.TimeSpan(date.ToUniversalTime().Ticks - new DateTime(1970,1,1,0,0,0,DateTimeKind.Utc).Ticks).TotalMilliseconds;
	}
}
