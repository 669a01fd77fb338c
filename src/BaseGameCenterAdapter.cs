/*
 * Base class for leaderboard and achievement adapters. Each virtual method throws
 * MissingMemberException, so a subclass must override every operation its callers use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BaseGameCenterAdapter<T> : Singleton<T>
where T : class
{
	public LeaderboardScore Me;

	/// <summary>
	/// Subclasses fill this as scores load. PlayGameServicesAdapter keys it by the
	/// notewar.leaderboard id.
	/// </summary>
	public Dictionary<string, Leaderboard> Leaderboards = new Dictionary<string, Leaderboard>();

	public virtual void Authenticate()
	{
		throw new MissingMemberException();
	}

	public virtual void ReportAchievement(string achievementId, float percent)
	{
		throw new MissingMemberException();
	}

	public virtual void ReportScore(string leaderboardId, long score)
	{
		throw new MissingMemberException();
	}

	public virtual void ShowAchievements()
	{
		throw new MissingMemberException();
	}

	public virtual void ShowLeaderboards()
	{
		throw new MissingMemberException();
	}

	public virtual void GetLeaderboards(string[] leaderboardIds)
	{
		throw new MissingMemberException();
	}
}
