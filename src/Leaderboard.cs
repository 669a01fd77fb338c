/*
 * Holds a leaderboard's title and its score list. PlayGameServicesAdapter replaces the list each
 * time that board reloads.
 */
using System.Collections.Generic;

public class Leaderboard
{
	public string Title;

	public List<LeaderboardScore> LeaderboardScores;

	public Leaderboard(string title, List<LeaderboardScore> leaderboardScores)
	{
		this.Title = title;
		this.LeaderboardScores = leaderboardScores;
	}
}
