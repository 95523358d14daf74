using System;
using System.Net.Http;
using UnityEngine;

/// <summary>
/// Network UTC time: the Date header of an HTTP reply from the URL in the environment variable
/// GAME_TIME_URL, then advanced by the local clock. Unset or unreachable gives null.
/// </summary>
public static class NetworkTime
{
	private static readonly HttpClient client = new HttpClient() { Timeout = TimeSpan.FromSeconds(5) };
	private static DateTime? fetchedTime;
	private static float fetchedAt;

	public static DateTime? UtcNow
	{
		get
		{
			if (!fetchedTime.HasValue)
			{
				return null;
			}
			return fetchedTime.Value.AddSeconds(Time.realtimeSinceStartup - fetchedAt);
		}
	}

	/// <summary>
	/// True when network time is known and its UTC date is later than that of time.
	/// </summary>
	public static bool IsNewDay(DateTime time)
	{
		return UtcNow.HasValue && UtcNow.Value.Date > time.Date;
	}

	/// <summary>
	/// Asks the server again and passes the result (null without network time) to onDone.
	/// </summary>
	public static void Run(Action<DateTime?> onDone = null)
	{
		fetchedTime = null;
		string url = Environment.GetEnvironmentVariable("GAME_TIME_URL");
		if (!string.IsNullOrEmpty(url))
		{
			try
			{
				using (HttpResponseMessage reply = client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead).Result)
				{
					if (reply.Headers.Date.HasValue)
					{
						fetchedTime = reply.Headers.Date.Value.UtcDateTime;
						fetchedAt = Time.realtimeSinceStartup;
					}
				}
			}
			catch (Exception ex)
			{
				Debug.Log("NetworkTime: " + ex.GetBaseException().Message);
			}
		}
		if (onDone != null)
		{
			onDone(UtcNow);
		}
	}
}
