/*
 * INotification that ignores its arguments and neither schedules nor clears anything.
 */
using UnityEngine;
using System;


public class NotifactionDisable : INotification
{
	public NotifactionDisable()
	{
	}

	public void NotificationMessage (string message, DateTime newDate, bool isRepeatDay)
	{
	}

	public void CleanNotification ()
	{
	}
}
