/*
 * One entry on a leaderboard. The constructor sets only category, formatted value, rank, value and
 * alias. Context, Date, PlayerId, IsFriend, MaxRange and AvatarPath keep their defaults unless
 * they are assigned afterwards.
 */
using System;

public class LeaderboardScore
{
	public string Category;

	public string FormattedValue;

	public long Value;

	public ulong Context;

	public DateTime Date;

	public string PlayerId;

	public int Rank;

	public bool IsFriend;

	public string Alias;

	public int MaxRange;

	public string AvatarPath;

	public LeaderboardScore(string category, string formattedValue, int rank, long value, string alias)
	{
		this.Category = category;
		this.FormattedValue = formattedValue;
		this.Value = value;
		this.Alias = alias;
		this.Rank = rank;
	}
}
