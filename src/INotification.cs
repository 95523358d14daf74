/*
 * Schedules a message for a date, optionally repeating daily, and clears them.
 */
using System;

public interface INotification
{
	void NotificationMessage(string message, DateTime newDate, bool isRepeatDay);

	void CleanNotification();
}
