// Stand-in for the Flurry analytics plug-in's FlurryAndroid: logs each call.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Nothing leaves the process, whereas the plug-in sends these events to Flurry.
/// </summary>
public class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool initializeIap, bool useHttps)
	{
		Debug.Log("[Flurry] onStartSession " + apiKey);
	}

	public static void setLogEnabled(bool enable)
	{
		Debug.Log("[Flurry] setLogEnabled " + enable);
	}

	public static void logEvent(string eventName)
	{
		Debug.Log("[Flurry] logEvent " + eventName);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		Debug.Log(string.Format("[Flurry] logEvent {0} {{{1}}}", eventName, string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value))));
	}
}
