/*
 * Implements the adapter on Google Play Games Services. Callers pass notewar.* ids, and the
 * FromIOS tables translate them before each plugin call. GetLeaderboardIOSID translates back when
 * scores arrive. Start subscribes to GPGManager events before authenticating. Loaded scores land
 * in the inherited Leaderboards dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayGameServicesAdapter : BaseGameCenterAdapter<PlayGameServicesAdapter>
{
	/// <summary>
	/// Queries the plugin on every read, so nothing is cached here.
	/// </summary>
	public bool IsAuthenticated
	{
		get
		{
			return PlayGameServices.isSignedIn();
		}
	}

	public override void Authenticate()
	{
		if (!this.IsAuthenticated)
		{
			PlayGameServices.authenticate();
		}
	}

	/// <summary>
	/// Subscribes first so that the authentication result reaches the handlers.
	/// loadScoresSucceededEvent gets two handlers, so every load runs OnLeaderboardLoaded and then
	/// the logging handler.
	/// </summary>
	protected override void Start()
	{
		GPGManager.authenticationSucceededEvent += this.OnPlayerAuthenticated;
		GPGManager.loadScoresSucceededEvent += this.OnLeaderboardLoaded;
		GPGManager.authenticationFailedEvent += this.OnAuthFailedHandler;
		GPGManager.loadScoresFailedEvent += this.OnLoadScoresFailedHandler;
		GPGManager.loadScoresSucceededEvent += this.OnLoadScoresSuccededHandler;
		GPGManager.profileImageLoadedAtPathEvent += this.OnLoadedImagePathHandler;
		this.Authenticate();
		base.Start();
	}

	/// <summary>
	/// When the player is not signed in, this only starts sign-in, and the board screen opens on a
	/// later call.
	/// </summary>
	public override void ShowLeaderboards()
	{
		if (!this.IsAuthenticated)
		{
			PlayGameServices.authenticate();
		}
		else
		{
			PlayGameServices.showLeaderboards();
		}
	}

	/// <summary>
	/// Same pattern as ShowLeaderboards: without sign-in, this only starts authentication.
	/// </summary>
	public override void ShowAchievements()
	{
		if (!this.IsAuthenticated)
		{
			PlayGameServices.authenticate();
		}
		else
		{
			PlayGameServices.showAchievements();
		}
	}

	/// <summary>
	/// An unknown id is logged as a warning and becomes an empty string. The score is dropped
	/// without notice when the player is not signed in.
	/// </summary>
	public override void ReportScore(string leaderboardId, long score)
	{
		leaderboardId = this.GetLeaderboardIDFromIOS(leaderboardId);
		if (this.IsAuthenticated)
		{
			PlayGameServices.submitScore(leaderboardId, score);
		}
	}

	/// <summary>
	/// Each board is requested separately and asynchronously. Results arrive through
	/// loadScoresSucceededEvent into OnLeaderboardLoaded.
	/// </summary>
	public override void GetLeaderboards(string[] leaderboardIds)
	{
		if (!this.IsAuthenticated)
		{
			Debug.Log("Not authed!");
			return;
		}
		for (int i = 0; i < leaderboardIds.Length; i++)
		{
			Debug.Log(leaderboardIds[i]);
			PlayGameServices.loadScoresForLeaderboard(this.GetLeaderboardIDFromIOS(leaderboardIds[i]), GPGLeaderboardTimeScope.AllTime, false, false);
		}
	}

	/// <summary>
	/// The dictionary key and the title come from the last score, so one callback is treated as one
	/// board. Example: scores from YOUR_LEADERBOARD_ID_2 are stored under notewar.leaderboard.2. An
	/// empty list or an unknown id leaves the key empty, and nothing is stored. An existing entry
	/// keeps its title and only gets the new list.
	/// </summary>
	private void OnLeaderboardLoaded(List<GPGScore> scores)
	{
		List<LeaderboardScore> leaderboardScores = new List<LeaderboardScore>();
		string leaderboardIOSID = string.Empty;
		string leaderboardId = string.Empty;
		foreach (GPGScore score in scores)
		{
			leaderboardIOSID = this.GetLeaderboardIOSID(score.leaderboardId);
			leaderboardId = score.leaderboardId;
			LeaderboardScore leaderboardScore = new LeaderboardScore(this.GetLeaderboardIOSID(score.leaderboardId), score.formattedScore, (int)score.rank, score.value, score.displayName);
			leaderboardScore.AvatarPath = score.avatarUrl;
			leaderboardScores.Add(leaderboardScore);
		}
		if (!string.IsNullOrEmpty(leaderboardIOSID))
		{
			if (this.Leaderboards.ContainsKey(leaderboardIOSID))
			{
				this.Leaderboards[leaderboardIOSID].LeaderboardScores = leaderboardScores;
			}
			else
			{
				this.Leaderboards.Add(leaderboardIOSID, new Leaderboard(leaderboardId, leaderboardScores));
			}
		}
	}

	private void OnLoadedImagePathHandler(string path)
	{
	}

	/// <summary>
	/// percent is ignored, so any report unlocks the whole achievement.
	/// </summary>
	public override void ReportAchievement(string achievementId, float percent)
	{
		achievementId = this.GetAchievementIDFromIOS(achievementId);
		if (this.IsAuthenticated)
		{
			PlayGameServices.unlockAchievement(achievementId, true);
		}
	}

	private void OnLoadScoresFailedHandler(string arg1, string arg2)
	{
		Debug.Log(string.Concat("FAILED TO LOAD LEADERBOARDS : ", arg1, " --- ", arg2));
	}

	private void OnLoadScoresSuccededHandler(List<GPGScore> scores)
	{
		Debug.Log("LEADERBOARDS LOADED.");
	}

	private void OnPlayerAuthenticated(string param)
	{
		Debug.Log(string.Concat("Google Auth OK: ", param));
	}

	private void OnAuthFailedHandler(string error)
	{
		Debug.Log(string.Concat("Google Auth Failed: ", error));
	}

	/// <summary>
	/// Maps the two known Play ids to notewar.leaderboard ids. Any other id logs a warning and
	/// returns an empty string.
	/// </summary>
	private string GetLeaderboardIOSID(string androidID)
	{
		string id = string.Empty;
		if (androidID == "YOUR_LEADERBOARD_ID_1")
		{
			id = "notewar.leaderboard.1";
		}
		else if (androidID == "YOUR_LEADERBOARD_ID_2")
		{
			id = "notewar.leaderboard.2";
		}
		else
		{
			Debug.LogWarning(string.Concat("BAD ANDROID LEADERBOARD ID PASSED. ", androidID));
		}
		return id;
	}

	/// <summary>
	/// Inverse of GetLeaderboardIOSID. Unknown ids yield an empty string.
	/// </summary>
	private string GetLeaderboardIDFromIOS(string iosID)
	{
		string id = string.Empty;
		if (iosID == "notewar.leaderboard.1")
		{
			id = "YOUR_LEADERBOARD_ID_1";
		}
		else if (iosID == "notewar.leaderboard.2")
		{
			id = "YOUR_LEADERBOARD_ID_2";
		}
		else
		{
			Debug.LogWarning(string.Concat("BAD ANDROID (iosID) LEADERBOARD ID PASSED. ", iosID));
		}
		return id;
	}

	/// <summary>
	/// Translates the five notewar.achievement ids. Anything else logs a warning and yields an
	/// empty string.
	/// </summary>
	private string GetAchievementIDFromIOS(string iosID)
	{
		string id = string.Empty;
		if (iosID == "notewar.achievement.1")
		{
			id = "YOUR_ACHIEVEMENT_ID_1";
		}
		else if (iosID == "notewar.achievement.2")
		{
			id = "YOUR_ACHIEVEMENT_ID_2";
		}
		else if (iosID == "notewar.achievement.3")
		{
			id = "YOUR_ACHIEVEMENT_ID_3";
		}
		else if (iosID == "notewar.achievement.4")
		{
			id = "YOUR_ACHIEVEMENT_ID_4";
		}
		else if (iosID == "notewar.achievement.5")
		{
			id = "YOUR_ACHIEVEMENT_ID_5";
		}
		else
		{
			Debug.LogWarning("BAD IOS ACHIEVEMENT ID PASSED.");
		}
		return id;
	}
}
