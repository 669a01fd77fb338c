// Stand-in for the Flurry Android analytics and ads plug-in (the real plug-in isn't available
// here): each call is recorded in Calls and printed. It sends nothing and shows no ad.
using System.Collections.Generic;
using UnityEngine;

public enum FlurryAdPlacement
{
	Standard,
	Top,
	FullscreenPortrait
}

public static class FlurryAndroid
{
	public static readonly List<string> Calls = new List<string>();

	public static void onStartSession(string apiKey, bool arg2, bool arg3)
	{
		Record("onStartSession " + apiKey);
	}

	public static void logEvent(string eventName)
	{
		Record("logEvent " + eventName);
	}

	public static void checkIfAdIsAvailable(string space, FlurryAdPlacement placement, long timeout)
	{
		Record("checkIfAdIsAvailable " + space + " " + placement);
	}

	public static void displayAd(string space, FlurryAdPlacement placement, long timeout)
	{
		Record("displayAd " + space + " " + placement);
	}

	public static void fetchAdsForSpace(string space, FlurryAdPlacement placement)
	{
		Record("fetchAdsForSpace " + space + " " + placement);
	}

	public static void removeAd(string space)
	{
		Record("removeAd " + space);
	}

	private static void Record(string line)
	{
		Calls.Add(line);
		Debug.Log("Flurry: " + line);
	}
}
