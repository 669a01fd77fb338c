/*
 * Adapter that does nothing and reports IsAuthenticated as false. ShowAchievements and
 * ShowLeaderboards are not overridden, so calling them still throws MissingMemberException from
 * the base.
 */
using UnityEngine;

public class StubGCAdapter : BaseGameCenterAdapter<StubGCAdapter>
{
	public bool IsAuthenticated
	{
		get
		{
			return false;
		}
	}

	public override void Authenticate()
	{
	}

	public override void GetLeaderboards(string[] leaderboardIds)
	{
	}

	private void OnLeaderboardLoaded(object scores)
	{
	}

	private void OnPlayerAuthenticated()
	{
	}

	public override void ReportAchievement(string achievementId, float percent)
	{
	}

	public override void ReportScore(string leaderboardId, long score)
	{
	}

	protected override void Start()
	{
		base.Start();
	}
}
