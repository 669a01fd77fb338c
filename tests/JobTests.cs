/*
 * Each test runs on the fresh scene that GameTest builds over an empty data folder. It plays the
 * game through typed commands such as "click", "wait", "press", "move" and "tilt". It then checks
 * windows, components, saved files, console output and the call logs of the ad, analytics and
 * sign-in services. Waits advance scaled time, so a pause or the tutorial stops what a wait would
 * move. Destroyed objects compare equal to null, so "x == null" asserts that a unit or rocket was
 * removed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test for each job of the game, driven as the host drives it.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void Start_OpensTheMainMenuWithItsMusicAndStartsTheServices()
	{
		// Startup alone, before any command, shows the main window and plays chapter 0's track. It
		// starts the analytics session, asks for sign-in and shows one interstitial. It also
		// prints the review prompt and writes Settings.json.
		Assert.Equal("/Main", Window);
		Assert.True(Child(MusicController.Instance, "Chapter0").audio.isPlaying);
		Assert.Contains("onStartSession YOUR_FLURRY_API_KEY", FlurryAndroid.Calls);
		Assert.Contains("authenticate", PlayGameServices.Calls);
		Assert.Contains("showInterstitial Default", Chartboost.Calls);
		Assert.Contains("Review prompt:", Output.ToString());
		Assert.True(File.Exists(Path.Combine(DataPath, "Settings.json")));
	}

	[Fact]
	public void Menus_PlayOpensTheChaptersAChapterItsStagesAndBackReturns()
	{
		Run("click Play");
		Assert.Equal("/Chapters", Window);
		// The chapter buttons are read once and reused below: chapter 0 is highlighted blue and
		// chapter 1 shows its lock.
		var buttons = ((UIChaptersViewController)WindowsController.Instance.ActiveWindowObject).ChapterButtons.Select(b => b.GetComponent<UIChapterButton>()).ToList();
		Assert.Equal(Color.blue, buttons[0].BorderSprite.color);
		Assert.True(buttons[1].LockedSprite.gameObject.activeSelf);

		// A locked chapter ignores the click, so the window stays on /Chapters.
		Run("click Chapter1");
		Assert.Equal("/Chapters", Window);
		Run("click Chapter0");
		Assert.Equal("/Stages", Window);
		Assert.Equal(0, Chapters.CurrentChapterNumber);
		Run("click Back");
		Assert.Equal("/Chapters", Window);
		Run("click Back");
		Assert.Equal("/Main", Window);

		// Showing the Back path under /Chapters directly still leaves the chapter buttons' parent
		// active.
		WindowsController.Instance.ShowWindow("/Chapters/Back");
		Assert.True(buttons[0].transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void PlayStage_LeadsInThenSpawnsOneUnitPerDelay()
	{
		// With one stage won, stage 3 stays locked and the window stays on /Stages, while stage 2
		// opens.
		Won(1);
		Run("click Play", "click Chapter0", "click Stage3");
		Assert.Equal("/Stages", Window);

		Run("click Stage2");
		Assert.Equal("/Game", Window);
		// Stage index 1 starts the tower at 101 HP, against 100 on stage index 0.
		Assert.Equal(101, Units.Tower.HP);
		// The lead-in ends between 1.9 s and 2.1 s. The first unit comes 2 s later and the second
		// 3.96 s after that, and the second is a marine.
		Run("wait 1.9");
		Assert.Equal(GameController.GameState.PreGame, GameController.Instance.State);
		Run("wait 0.2");
		Assert.Equal(GameController.GameState.Game, GameController.Instance.State);
		Run("wait 2");
		Assert.Equal(1, Units.AliveUnitsCount);
		Run("wait 3.96");
		Assert.Equal(2, Units.AliveUnitsCount);
		Assert.IsType<MarineUnit>(Units.ActiveUnits[1]);
	}

	[Fact]
	public void Defender_AimsWhileDraggedAndFiresRocketsThatKill()
	{
		Play(0);
		// After 10 s the player presses at (-2.5, 0.35) and drags far away. The dragger is held 3
		// units from the defender, and the launch velocity is 27 there.
		Run("wait 10", "press -2.5 0.35", "move -10 -10", "wait 0.05");
		Assert.Equal(3f, Vector3.Distance(Units.Defender.Dragger.position, Units.Defender.transform.position), 3);
		Assert.Equal(27f, Units.Defender.MBulletVelocity.magnitude, 3);
		// Moving back to just below and left of the press point aims up and forward: both velocity
		// parts turn positive while the dragger and trajectory line show.
		Run("move -3.2 -0.35", "wait 0.05");
		Assert.True(Units.Defender.Dragger.gameObject.activeSelf);
		Assert.True(Units.Defender.TrajectoryRenderer.gameObject.activeSelf);
		Assert.True(Units.Defender.MBulletVelocity.x > 0 && Units.Defender.MBulletVelocity.y > 0);
		// Holding the aim fires. A rocket is in flight within half a second, and 20 s later three
		// frags have been counted.
		Run("wait 0.5");
		Assert.NotNull(GameObject.Find("BazookaBullet(Clone)"));

		Run("wait 20");
		Assert.Equal(3, SurpriseController.Instance.CurrentFragsToSurprise);
		Run("release");
		Assert.False(Units.Defender.Dragger.gameObject.activeSelf);
	}

	[Theory]
	[InlineData(1, 1)]
	[InlineData(2, 1)]
	[InlineData(3, 1)]
	[InlineData(4, 0)]
	[InlineData(5, 1)]
	[InlineData(6, 1)]
	[InlineData(7, 1)]
	[InlineData(8, 1)]
	[InlineData(9, 1)]
	[InlineData(10, 1)]
	[InlineData(11, 2)]
	[InlineData(12, 1)]
	[InlineData(13, 1)]
	[InlineData(14, 1)]
	[InlineData(15, 1)]
	public void Enemies_EveryKindComesOnAndDiesByItsOwnRules(int type, int kills)
	{
		// Stage index 1 gets one unit of the tested kind, so after 4.1 s exactly one unit is out.
		// The 3 s wait checks that it has moved more than 0.4 from its spawn point.
		Won(1);
		Chapters.StagesSettings[1].UnitsTypes = new System.Collections.Generic.List<int> { type };
		Play(1);
		Run("wait 4.1");
		Unit unit = Units.ActiveUnits.Single();
		Vector3 spawned = Units.SpawnPoints[type].position;
		Run("wait 3");
		Assert.True(Vector3.Distance(unit.transform.position, spawned) > 0.4f);

		// A zero-damage nuke is expected to end every kind within 6 s and win the stage. The frags
		// it leaves differ by kind: 0 for kind 4, 2 for kind 11 and 1 for the rest.
		Blast(unit, "NukeExplode", 0);
		Run("wait 6");
		Assert.True(unit == null);
		Assert.Equal(kills, SurpriseController.Instance.CurrentFragsToSurprise);
		Assert.Equal("/Win", Window);
	}

	[Fact]
	public void Win_CountsTheScoreStoresItAndOpensTheNextStage()
	{
		Play(0);
		Run("wait 12.2");
		// The units are copied to a list first, since each blast can remove units from ActiveUnits
		// during the loop.
		foreach (Unit unit in Units.ActiveUnits.ToList())
		{
			Blast(unit, "NukeExplode", 0);
		}
		Run("wait 1.1");
		Assert.Equal("/Win", Window);
		// Skip(1) leaves out the startup interstitial, so this checks for a second one on winning.
		Assert.Contains("showInterstitial Default", Chartboost.Calls.Skip(1));

		// The result is stored a second later. Its score equals the tower's remaining HP, it earns
		// 3 stars and it is written to Chapters.json.
		Run("wait 1");
		Stage result = Chapters.Chapters[0].Stages.Single();
		Assert.Equal(Units.Tower.HP, result.Score);
		Assert.Equal(3, result.Stars);
		Assert.Contains("\"Score\":" + result.Score, File.ReadAllText(Path.Combine(DataPath, "Chapters.json")));
		var win = (UIWinViewController)WindowsController.Instance.ActiveWindowObject;
		// Within chapter 0 the next-stage button shows and the next-chapter button does not. Next
		// opens stage index 1.
		Assert.True(win.NextButton.gameObject.activeSelf);
		Assert.False(win.NextChapterButton.gameObject.activeSelf);

		Run("click Next");
		Assert.Equal("/Game", Window);
		Assert.Equal(1, Chapters.CurrentStageNumber);
	}

	[Fact]
	public void Lose_LogsTheFailureShowsAnAdAndRestarts()
	{
		// Only kind 4 units come, and within 20 s the stage is lost. The failure event counts
		// chapter and stage from 1, and another interstitial follows.
		Chapters.StagesSettings[0].UnitsTypes = new System.Collections.Generic.List<int> { 4 };
		Play(0);
		Run("wait 20");
		Assert.Equal("/Loose", Window);
		Assert.Contains("logEvent StageFailed_1_1", FlurryAndroid.Calls);
		Assert.Contains("showInterstitial Default", Chartboost.Calls.Skip(1));

		// Restart refills the tower to 100 HP, and Pause then Main leads back to the menu.
		Run("click Restart");
		Assert.Equal("/Game", Window);
		Assert.Equal(100, Units.Tower.HP);
		Run("click Pause", "click Main");
		Assert.Equal("/Main", Window);
	}

	[Fact]
	public void Pause_StopsTimeUntilContinueAndRestartsOrLeaves()
	{
		Play(0);
		// Pausing freezes the units: the first unit doesn't move over a 2 s wait, and it moves
		// again after Continue.
		Run("wait 6", "click Pause");
		Assert.Equal("/Pause", Window);
		Vector3 position = Units.ActiveUnits[0].transform.position;
		Run("wait 2");
		Assert.Equal(position, Units.ActiveUnits[0].transform.position);

		Run("click Continue", "wait 1");
		Assert.Equal(GameController.GameState.Game, GameController.Instance.State);
		Assert.NotEqual(position, Units.ActiveUnits[0].transform.position);

		// Restart from pause returns to PreGame with no live units. Restart and Main both put the
		// time scale back to 1.
		Run("click Pause", "click Restart");
		Assert.Equal(GameController.GameState.PreGame, GameController.Instance.State);
		Assert.Equal(0, Units.AliveUnitsCount);
		Assert.Equal(1f, Time.timeScale);
		Run("click Pause", "click Main");
		Assert.Equal(GameController.GameState.MainMenu, GameController.Instance.State);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Surprise_KillsChargeItAndTheDropKillsWhatItHits()
	{
		// Five marines are spawned together, and one zero-damage nuke at the first makes the
		// surprise button show; RuleTests spawns two and the button stays hidden.
		Play(0);
		Unit first = Spawn(1);
		for (int i = 0; i < 4; i++)
		{
			Spawn(1);
		}
		Run("wait 0.05");
		Blast(first, "NukeExplode", 0);
		Assert.True(UIGameViewController.Instance.SurpriseButton.activeSelf);

		// Using the surprise shows its shadow and the tilt tutorial. Tilting by 0.05 for one
		// second moves the shadow to x ≈ 0.9, checked to one decimal.
		Run("click Surprise");
		Assert.True(SurpriseController.Instance.Shadow.activeSelf);
		Assert.True(UIGameViewController.Instance.TiltTutorial.activeSelf);
		Run("click TiltTutorial", "tilt 0.05", "wait 1", "tilt 0");
		Assert.Equal(0.9f, SurpriseController.Instance.Shadow.transform.position.x, 1);

		// A new marine and its stop point are both placed right under the shadow. The drop kills
		// it within 3.5 s and hides the shadow.
		Unit target = Spawn(1);
		target.transform.position = new Vector3(0.9f, -0.75f, 0);
		target.StopPoint.transform.position = target.transform.position;
		Run("wait 3.5");
		Assert.True(target == null);
		Assert.False(SurpriseController.Instance.Shadow.activeSelf);
	}

	[Fact]
	public void FreeVersion_LaterStagesOpenBuyWhichLinksToTheStore()
	{
		// With three stages won, stage 4 opens the Buy window in the free version; that path has
		// no leading slash. Buy logs a click event and prints an Open URL line, and Main goes
		// back.
		Won(3);
		Run("click Play", "click Chapter0", "click Stage4");
		Assert.Equal("Buy", Window);
		Run("click Buy");
		Assert.Contains("logEvent FullVersionClick", FlurryAndroid.Calls);
		Assert.Contains("Open URL: ", Output.ToString());
		Run("click Main");
		Assert.Equal("/Main", Window);
	}

	[Fact]
	public void SoundAndMusic_SwitchOffAndOnInTheSettings()
	{
		// With sound off a requested sound doesn't play. Music off stops the chapter track, and
		// music on plays it again.
		Run("click Sound");
		Assert.False(SettingsController.Instance.SettingsData.IsSoundEnabled);
		SoundController.Instance.PlaySound("Battle_Win");
		Assert.False(Child(SoundController.Instance, "Battle_Win").audio.isPlaying);

		Run("click Music");
		Assert.False(Child(MusicController.Instance, "Chapter0").audio.isPlaying);
		Run("click Music");
		Assert.True(SettingsController.Instance.SettingsData.IsMusicEnabled);
		Assert.True(Child(MusicController.Instance, "Chapter0").audio.isPlaying);
	}

	[Fact]
	public void Saves_SurviveARestartAndAMissingFileKeepsTheDefaults()
	{
		// A fresh data folder gives one chapter with no stages, and music on.
		Assert.Empty(Chapters.Chapters.Single().Stages);
		Assert.True(SettingsController.Instance.SettingsData.IsMusicEnabled);

		// A 30 HP loss on stage index 0 is stored as score 70. Relaunch rebuilds the scene from
		// the saved files, so the score and the sound setting return, and a statistics file has
		// been written.
		Chapters.ComputeProgress(0, 0, 30);
		Chapters.Save();
		Run("click Sound");
		Relaunch();

		Assert.Equal(70, Chapters.Chapters[0].Stages.Single().Score);
		Assert.False(SettingsController.Instance.SettingsData.IsSoundEnabled);
		Assert.True(File.Exists(Path.Combine(DataPath, "Statistics.json")));
	}

	[Fact]
	public void ChapterUnlock_ThirtyStagesWonOpenTheNextChapter()
	{
		// Thirty wins make Play add a second chapter, mark the first done and highlight the
		// second. Its first stage shows chapter number 2 and plays the Chapter1 track.
		Won(30);
		Run("click Play");
		Assert.Equal(2, Chapters.Chapters.Count);
		var buttons = ((UIChaptersViewController)WindowsController.Instance.ActiveWindowObject).ChapterButtons.Select(b => b.GetComponent<UIChapterButton>()).ToList();
		Assert.True(buttons[0].DoneSprite.gameObject.activeSelf);
		Assert.Equal(Color.blue, buttons[1].BorderSprite.color);

		Run("click Chapter1", "click Stage1");
		Assert.Equal("/Game", Window);
		Assert.Equal("2", UIGameViewController.Instance.ChapterTextMesh.text);
		Assert.True(Child(MusicController.Instance, "Chapter1").audio.isPlaying);
	}

	[Fact]
	public void AchievementsAndLeaderboards_AskForSignIn()
	{
		// Without sign-in each button asks to authenticate again. With the startup call that makes
		// three, and no achievements are shown.
		Run("click Achievements", "click Leaderboards");
		Assert.Equal(3, PlayGameServices.Calls.Count(c => c == "authenticate"));
		Assert.DoesNotContain("showAchievements", PlayGameServices.Calls);
	}

	[Fact]
	public void Ads_MoreGamesAsksForTheAppsWindow()
	{
		// The log holds exactly the startup interstitial and then the more-apps request.
		Run("click MoreGames");
		Assert.Equal(new[] { "showInterstitial Default", "showMoreApps Default" }, Chartboost.Calls);
	}

	[Fact]
	public void AnalyticsAdapters_HandOnOrRefuseByWhatTheyOverride()
	{
		// Skip(1) leaves out the startup session. The fetch keeps the Top place, while the display
		// is logged with Standard.
		FlurryController.Instance.FetchAdForSpace("Banner", FlurryAdPlace.Top);
		FlurryController.Instance.DisplayAdForSpace("Banner", FlurryAdPlace.Top);
		Assert.Equal(new[] { "fetchAdsForSpace Banner Top", "displayAd Banner Standard" }, FlurryAndroid.Calls.Skip(1));

		// The stub adapter drops LogEvent but throws on FetchAdForSpace, and the iOS adapter
		// throws on LogEvent. None of them reaches the Android log, which keeps its three entries.
		Singleton<FlurryStubAdapter>.Instance.LogEvent("Ignored");
		Assert.Throws<MissingMemberException>(() => Singleton<FlurryStubAdapter>.Instance.FetchAdForSpace("Banner", FlurryAdPlace.Top));
		Assert.Throws<MissingMemberException>(() => Singleton<FlurryiOSAdapter>.Instance.LogEvent("Lost"));
		Assert.Equal(3, FlurryAndroid.Calls.Count);
	}

	[Fact]
	public void PooledSounds_ACopyPlaysOnceInAWhileAndGoesAfterItsClip()
	{
		// sounds is the pooled child count before any copy. After 0.2 s, two requests in one
		// moment add a single copy, named after its clip, with a pitch from 0.9 to 1.
		int sounds = SoundController.Instance.transform.childCount;
		Run("wait 0.2");
		SoundController.Instance.InstantiateSound(Units.Tower.transform, "Battle_Win");
		SoundController.Instance.InstantiateSound(Units.Tower.transform, "Battle_Win");
		Assert.Equal(sounds + 1, SoundController.Instance.transform.childCount);
		AudioSource copy = SoundController.Instance.transform.GetChild(sounds).audio;
		Assert.Equal("Battle_Win(Clone)", copy.name);
		Assert.InRange(copy.pitch, 0.9f, 1f);

		// 1.1 s later the copy has been removed.
		Run("wait 1.1");
		Assert.Equal(sounds, SoundController.Instance.transform.childCount);
	}

	[Fact]
	public void InstallTracking_IsNotStartedInTheFreeVersion()
	{
		// The free version prints no "MAT:" line at startup.
		Assert.True(GameController.Instance.IsFreeVersion);
		Assert.DoesNotContain("MAT:", Output.ToString());
	}

	[Fact]
	public void Windows_NestedPathsShowOneBranchWithItsParameter()
	{
		// A window is placed under Pause and the tree is scanned again from there. This gives it
		// the path /Pause/Inner and makes it the preloader instance.
		Transform pause = Child(WindowsController.Instance, "Pause").transform;
		var inner = new GameObject("Inner", typeof(UIPreloaderViewController));
		inner.transform.parent = pause;
		WindowsController.Instance.InitWindowsRecoursive(pause);
		Assert.Equal("/Pause/Inner", inner.GetComponent<UIViewController>().WindowPath);
		Assert.Same(inner.GetComponent<UIPreloaderViewController>(), UIPreloaderViewController.Instance);

		// A path with no leading slash and a trailing slash still resolves. Parameter 7 goes only
		// to the inner window, Pause gets none and Main is hidden.
		WindowsController.Instance.ShowWindow("Pause/Inner/", 7);
		Assert.True(inner.activeInHierarchy);
		Assert.Equal(7, inner.GetComponent<UIViewController>().Parameter);
		Assert.Null(Child(WindowsController.Instance, "Pause").GetComponent<UIViewController>().Parameter);
		Assert.False(Child(WindowsController.Instance, "Main").activeSelf);
	}
}
