/*
 * Each test sets up one narrow case on GameTest's fresh scene. It does so by writing stage unit
 * lists, wins or settings fields directly, or by calling controllers. It then checks one rule: the
 * tutorial pause, chapter adding, how a stage ends, score keeping, damage and frag rules, or how
 * service adapters map or refuse calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void Tutorial_PausesOnlyTheFirstStageStartedFromTheMenus()
	{
		// The first stage opened from the menus shows the tutorial with time stopped, so no unit
		// comes in 5 s. After it is dismissed, a restart shows no tutorial and runs at normal
		// speed.
		Run("click Play", "click Chapter0", "click Stage1", "wait 5");
		Assert.True(UIGameViewController.Instance.Tutorial.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0, Units.AliveUnitsCount);

		Run("click Tutorial");
		Assert.Equal(GameController.GameState.Game, GameController.Instance.State);
		Run("click Pause", "click Restart");
		Assert.False(UIGameViewController.Instance.Tutorial.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void AddChapter_AppendsOnlyTheNextChapterAfterThirtyWins()
	{
		// With 29 wins nothing is added. With 30, number 2 is still refused, and number 1 is
		// appended as the second chapter.
		Won(29);
		GameController.Instance.AddChapter(1);
		Assert.Single(Chapters.Chapters);
		Won(30);
		GameController.Instance.AddChapter(2);
		Assert.Single(Chapters.Chapters);
		GameController.Instance.AddChapter(1);
		Assert.Equal(2, Chapters.Chapters.Count);

		// Selecting a chapter past the list keeps /Chapters open and sets the current chapter to
		// -1.
		Run("click Play");
		GameController.Instance.SelectChapter(2);
		Assert.Equal("/Chapters", Window);
		Assert.Equal(-1, Chapters.CurrentChapterNumber);
	}

	[Fact]
	public void StageEnd_TrailingGapsEndItEarlyAndALossOutweighsAWin()
	{
		// The three zero entries after the one marine don't hold back the win: killing the marine
		// gives /Win within 4 s.
		Won(1);
		Chapters.StagesSettings[1].UnitsTypes = new List<int> { 1, 0, 0, 0 };
		Play(1);
		Run("wait 4.1");
		Blast(Units.ActiveUnits.Single(), "NukeExplode", 0);
		Run("wait 4");
		Assert.Equal("/Win", Window);

		// With an empty list and the tower at 0 HP, the stage ends as a loss.
		Chapters.StagesSettings[1].UnitsTypes = new List<int>();
		Run("click Restart");
		Units.Tower.HP = 0;
		Run("wait 2.1");
		Assert.Equal("/Loose", Window);
	}

	[Fact]
	public void ComputeProgress_AppendsANewStageAndKeepsTheBestReplay()
	{
		// The figures fit score = the tower's starting HP minus the third argument. The call
		// returns the best stored before it. On stage 0, 50 gives score 50 and 2 stars; 10 gives
		// 90 and returns 50; 60 would make only 40, so 90 stays. On stage 1, 80 gives 101 − 80 =
		// 21 and 1 star.
		Assert.Equal(0, Chapters.ComputeProgress(0, 0, 50));
		Assert.Equal(2, Chapters.Chapters[0].Stages[0].Stars);
		Assert.Equal(50, Chapters.ComputeProgress(0, 0, 10));
		Assert.Equal(90, Chapters.ComputeProgress(0, 0, 60));
		Assert.Equal(90, Chapters.Chapters[0].Stages[0].Score);
		Assert.Equal(3, Chapters.Chapters[0].Stages[0].Stars);

		Chapters.ComputeProgress(0, 1, 80);
		Assert.Equal(21, Chapters.Chapters[0].Stages[1].Score);
		Assert.Equal(1, Chapters.Chapters[0].Stages[1].Stars);
	}

	[Fact]
	public void SurpriseCharge_FillsTheBarBeforeTheButtonShows()
	{
		// A nuke at the first of two marines spawned together fills the death bar to 0.4 and shows
		// it, but the surprise button stays hidden.
		Play(0);
		Unit first = Spawn(1);
		Spawn(1);
		Run("wait 0.05");
		Blast(first, "NukeExplode", 0);
		Assert.Equal(0.4f, UIGameViewController.Instance.DeathBar.Value, 3);
		Assert.True(UIGameViewController.Instance.DeathBar.gameObject.activeSelf);
		Assert.False(UIGameViewController.Instance.SurpriseButton.activeSelf);
	}

	[Fact]
	public void Rockets_HurtOnlyTheUnitsThatTakeDirectHitsAndTheirBlastHurtsAll()
	{
		// The tank is moved apart from the marine, then a 4-damage rocket is dropped on each in
		// turn. Each rocket is gone within 0.1 s, leaving the marine at 2 HP and the tank at 26.
		Play(0);
		Unit marine = Spawn(1);
		Unit tank = Spawn(2);
		Run("wait 0.05");
		tank.transform.position = new Vector3(1f, -0.75f, 0);
		foreach (Unit unit in new[] { marine, tank })
		{
			var rocket = (BazookaBullet)UnityEngine.Object.Instantiate(Units.Defender.BazookaBulletPrefab, unit.transform.position, Quaternion.identity);
			rocket.Damage = 4;
			Run("wait 0.1");
			Assert.True(rocket == null);
		}
		Assert.Equal(2, marine.HP);
		Assert.Equal(26, tank.HP);
	}

	[Fact]
	public void Shields_SmokeAndHoldFire_FollowEachKindsRule()
	{
		// A 5-damage blast at R2D2, spawned with three other kinds, leaves R2D2 at 15 and the
		// robot at 20 without smoke. The tank smokes and its StartShootingRim becomes 100500, and
		// the terminator can't shoot.
		Play(0);
		Unit r2d2 = Spawn(7);
		var robot = (Robot)Spawn(5);
		var tank = (Tank)Spawn(2);
		var terminator = (Terminator)Spawn(6);
		Run("wait 0.05");
		Blast(r2d2, "BazookaBulletExplode", 5);
		Assert.Equal(15, r2d2.HP);
		Assert.Equal(20, robot.HP);
		Assert.False(robot.DamageSmoke.activeSelf);
		Assert.True(tank.DamageSmoke.activeSelf);
		Assert.Equal(100500f, tank.StartShootingRim);
		Assert.False(terminator.CanShoot);

		// Two seconds later the terminator can shoot and R2D2's barrier is up. A 10-damage blast
		// then leaves R2D2 at 15, while the robot drops to 10, smokes and gets the same
		// StartShootingRim.
		Run("wait 2");
		Assert.True(terminator.CanShoot);
		Assert.True(((R2D2)r2d2).Barier.activeSelf);
		Blast(r2d2, "BazookaBulletExplode", 10);
		Assert.Equal(15, r2d2.HP);
		Assert.Equal(10, robot.HP);
		Assert.True(robot.DamageSmoke.activeSelf);
		Assert.Equal(100500f, robot.StartShootingRim);
	}

	[Fact]
	public void NavalMine_CountsAKillOnlyWhenThePlayerSinksIt()
	{
		// A mine sunk by a blast counts one frag. A mine set at x = −1.9 is gone within 1 s and
		// loses the stage, and the frag count stays 1.
		Play(0);
		Unit shot = Spawn(8);
		Run("wait 0.05");
		Blast(shot, "BazookaBulletExplode", 1);
		Assert.Equal(1, SurpriseController.Instance.CurrentFragsToSurprise);

		Unit rammer = Spawn(8);
		rammer.transform.position = new Vector3(-1.9f, -0.75f, 0);
		Run("wait 1");
		Assert.True(rammer == null);
		Assert.Equal("/Loose", Window);
		Assert.Equal(1, SurpriseController.Instance.CurrentFragsToSurprise);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(12)]
	[InlineData(14)]
	public void Attacks_ShotsShellsRamsAndTorpedoesHurtTheTower(int type)
	{
		// Each of these kinds alone on stage index 1 brings the tower below its starting 101 HP
		// within 30 s.
		Won(1);
		Chapters.StagesSettings[1].UnitsTypes = new List<int> { type };
		Play(1);
		Run("wait 30");
		Assert.True(Units.Tower.HP < 101);
	}

	[Fact]
	public void PlayGames_MapsIdsAndStoresLoadedScoresPerLeaderboard()
	{
		// A loaded score is filed under a board key whose Title is the loaded leaderboard id. That
		// score also carries the key as its category.
		PlayGameServicesAdapter adapter = GameCenterController.Adapter;
		GPGManager.OnLoadScoresSucceeded(new List<GPGScore> { new GPGScore { leaderboardId = "YOUR_LEADERBOARD_ID_2", formattedScore = "12", rank = 1, value = 12, displayName = "Ann" } });
		string board = adapter.Leaderboards.Keys.Single();
		Assert.Equal("YOUR_LEADERBOARD_ID_2", adapter.Leaderboards[board].Title);
		Assert.Equal(board, adapter.Leaderboards[board].LeaderboardScores.Single().Category);

		// A later load for the same board replaces its scores in the given order. A load with an
		// unknown id adds no board.
		GPGManager.OnLoadScoresSucceeded(new List<GPGScore> { new GPGScore { leaderboardId = "YOUR_LEADERBOARD_ID_2", value = 30 }, new GPGScore { leaderboardId = "YOUR_LEADERBOARD_ID_2", value = 20 } });
		GPGManager.OnLoadScoresSucceeded(new List<GPGScore> { new GPGScore { leaderboardId = "Unknown" } });
		Assert.Equal(new long[] { 30, 20 }, adapter.Leaderboards.Single().Value.LeaderboardScores.Select(s => s.Value));

		// A known board reports with no id error, and an unknown board or achievement prints its
		// bad-id line. Loading boards prints "Not authed!", and no submit, unlock or load call
		// reaches the service.
		adapter.ReportScore(board, 5);
		Assert.DoesNotContain("(iosID)", Output.ToString());
		adapter.ReportScore("Unknown", 5);
		adapter.ReportAchievement("Unknown", 100);
		adapter.GetLeaderboards(new[] { board });
		Assert.Contains("BAD ANDROID (iosID) LEADERBOARD ID PASSED. Unknown", Output.ToString());
		Assert.Contains("BAD IOS ACHIEVEMENT ID PASSED.", Output.ToString());
		Assert.Contains("Not authed!", Output.ToString());
		Assert.DoesNotContain(PlayGameServices.Calls, c => c.StartsWith("submitScore") || c.StartsWith("unlockAchievement") || c.StartsWith("loadScores"));

		// The stub adapter reports no sign-in and throws on ShowLeaderboards; the Game Center
		// adapter throws on Authenticate.
		Assert.False(Singleton<StubGCAdapter>.Instance.IsAuthenticated);
		Assert.Throws<MissingMemberException>(() => Singleton<StubGCAdapter>.Instance.ShowLeaderboards());
		Assert.Throws<MissingMemberException>(() => Singleton<GameCenterAdapter>.Instance.Authenticate());
	}

	[Fact]
	public void FlurryPlacements_MapTopAndFullscreen()
	{
		// Fullscreen is logged as FullscreenPortrait and Top stays Top; Skip(1) leaves out the
		// startup session.
		FlurryController.Instance.IsAdAvailableForSpace("Space", FlurryAdPlace.Fullscreen);
		FlurryController.Instance.FetchAndDisplayAdForSpace("Space", FlurryAdPlace.Top);
		FlurryController.Instance.RemoveAd("Space");
		Assert.Equal(new[] { "checkIfAdIsAvailable Space FullscreenPortrait", "displayAd Space Top", "removeAd Space" }, FlurryAndroid.Calls.Skip(1));
	}

	[Fact]
	public void ReviewTimer_AsksAfterTheDelayOrOnStageFifteen()
	{
		// A last review date two days back is kept, and one four days back is moved later.
		// Reaching stage index 15 moves even the two-day date.
		Settings settings = SettingsController.Instance.SettingsData;
		DateTime recent = DateTime.Now.AddDays(-2);
		settings.ReviewLastDate = recent;
		SettingsController.Instance.CheckReviewTimer();
		Assert.Equal(recent, settings.ReviewLastDate);

		settings.ReviewLastDate = DateTime.Now.AddDays(-4);
		SettingsController.Instance.CheckReviewTimer();
		Assert.True(settings.ReviewLastDate > recent.AddDays(1));

		settings.ReviewLastDate = recent;
		Chapters.CurrentStageNumber = 15;
		SettingsController.Instance.CheckReviewTimer();
		Assert.NotEqual(recent, settings.ReviewLastDate);
	}
}
