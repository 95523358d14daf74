/*
 * Echoes each analytics call to the Unity log and forwards it to the Android Flurry plugin;
 * starting a session also turns on the plugin's own logging.
 */
using UnityEngine;
using System.Collections.Generic;

public class Flurry
{
    public static void onStartSession(string apiKey)
    {
        Debug.Log("[Flurry] Start Session");
        FlurryAndroid.onStartSession(apiKey, false, false);

        FlurryAndroid.setLogEnabled(true);
    }

    public static void logEvent(string eventName)
    {
        Debug.Log(string.Format("[Flurry] {0}", eventName));
        FlurryAndroid.logEvent(eventName);
    }

    public static void logEvent(string eventName, Dictionary<string, string> parameters)
    {
        Debug.Log(string.Format("[Flurry] {0}", eventName));
        FlurryAndroid.logEvent(eventName, parameters);
    }
}
