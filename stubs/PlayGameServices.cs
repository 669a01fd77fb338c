// Stand-in for the Google Play Game Services plug-in (the real plug-in isn't available here):
// a sign-in service that never signs in. Every request is recorded in Calls and printed;
// authenticate() raises authenticationFailedEvent. The other events are raised only by a
// test's own call of GPGManager's On... methods.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Record appends every request to the shared static Calls list and logs it; this class never
/// clears Calls, so entries from earlier calls stay until the caller clears the list.
/// </summary>
public enum GPGLeaderboardTimeScope
{
	AllTime,
	Week,
	Today
}

public class GPGScore
{
	public string leaderboardId;
	public string formattedScore;
	public long rank;
	public long value;
	public string displayName;
	public string avatarUrl;
}

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;
	public static event Action<List<GPGScore>> loadScoresSucceededEvent;
	public static event Action<string, string> loadScoresFailedEvent;
	public static event Action<string> profileImageLoadedAtPathEvent;

	public static void OnAuthenticationSucceeded(string playerId)
	{
		if (authenticationSucceededEvent != null)
		{
			authenticationSucceededEvent(playerId);
		}
	}

	public static void OnAuthenticationFailed(string error)
	{
		if (authenticationFailedEvent != null)
		{
			authenticationFailedEvent(error);
		}
	}

	public static void OnLoadScoresSucceeded(List<GPGScore> scores)
	{
		if (loadScoresSucceededEvent != null)
		{
			loadScoresSucceededEvent(scores);
		}
	}

	public static void OnLoadScoresFailed(string leaderboardId, string error)
	{
		if (loadScoresFailedEvent != null)
		{
			loadScoresFailedEvent(leaderboardId, error);
		}
	}

	public static void OnProfileImageLoadedAtPath(string path)
	{
		if (profileImageLoadedAtPathEvent != null)
		{
			profileImageLoadedAtPathEvent(path);
		}
	}
}

public static class PlayGameServices
{
	public static readonly List<string> Calls = new List<string>();

	public static bool isSignedIn()
	{
		// Always false in this stub, unlike the plug-in, which reports whether the player has
		// signed in.
		return false;
	}

	public static void authenticate()
	{
		Record("authenticate");
		GPGManager.OnAuthenticationFailed("not signed in: sign-in is not available here");
	}

	public static void showLeaderboards()
	{
		Record("showLeaderboards");
	}

	public static void showAchievements()
	{
		Record("showAchievements");
	}

	public static void submitScore(string leaderboardId, long score)
	{
		Record("submitScore " + leaderboardId + " " + score);
	}

	public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope scope, bool arg3, bool arg4)
	{
		Record("loadScoresForLeaderboard " + leaderboardId + " " + scope);
	}

	public static void unlockAchievement(string achievementId, bool arg2)
	{
		Record("unlockAchievement " + achievementId);
	}

	private static void Record(string line)
	{
		Calls.Add(line);
		Debug.Log("PlayGameServices: " + line);
	}
}
