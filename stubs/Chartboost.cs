// Stand-in for the Chartboost ads plug-in (the real plug-in isn't available here): the full-screen
// ad and More Games calls are recorded in Calls and printed. It shows nothing.
using System.Collections.Generic;
using UnityEngine;

public static class Chartboost
{
	public static readonly List<string> Calls = new List<string>();

	public static void showInterstitial(string location)
	{
		Record("showInterstitial " + location);
	}

	public static void showMoreApps(string location)
	{
		Record("showMoreApps " + location);
	}

	private static void Record(string line)
	{
		Calls.Add(line);
		Debug.Log("Chartboost: " + line);
	}
}
