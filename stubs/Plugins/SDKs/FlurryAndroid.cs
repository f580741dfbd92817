// Stand-in for the Flurry Analytics Android plug-in (SDK not available here: it logs what it is told).
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey)
	{
		Debug.Log("Flurry: onStartSession");
	}

	public static void logEvent(string eventName, bool timed)
	{
		Debug.Log("Flurry: logEvent " + eventName + (timed ? " (timed)" : ""));
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool timed)
	{
		string text = "";
		if (parameters != null)
			foreach (KeyValuePair<string, string> p in parameters)
				text += " " + p.Key + "=" + p.Value;
		Debug.Log("Flurry: logEvent " + eventName + text + (timed ? " (timed)" : ""));
	}

	public static void endTimedEvent(string eventName)
	{
		Debug.Log("Flurry: endTimedEvent " + eventName);
	}
}
