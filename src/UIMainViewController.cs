/*
 * Main menu window: on show it syncs the sound and music toggles with saved settings and requests
 * a full-screen ad. Its handlers open chapters, more apps, achievements or leaderboards, or switch
 * sound and music.
 */
using UnityEngine;

public class UIMainViewController : UIViewController
{
	public tk2dUIToggleControl SoundToggleControl;
	public tk2dUIToggleControl MusicToggleControl;

	public override void OnWindowInit()
	{
		base.OnWindowInit();
	}

	public override void OnWindowShow()
	{
		// The toggles are set again on every show, so they match changes made elsewhere, such as
		// in the pause window.
		this.SoundToggleControl.IsOn = SettingsController.Instance.SettingsData.IsSoundEnabled;
		this.MusicToggleControl.IsOn = SettingsController.Instance.SettingsData.IsMusicEnabled;

		ChartboostController.Instance.ShowFullScreenAD();
		base.OnWindowShow();
	}
	
	private void OnPlayButtonClick()
	{
		GameController.Instance.Chapters();
	}
	
	private void OnMoreGamesButtonClick()
	{
		ChartboostController.Instance.ShowMoreApps();
	}

	private void OnSoundButtonClick()
	{
		SoundController.Instance.Switch();
	}

	private void OnMusicButtonClick()
	{
		MusicController.Instance.Switch();
	}

	private void OnAchievementsButtonClick()
	{
		GameCenterController.Adapter.ShowAchievements();
	}

	private void OnLeaderboardsButtonClick()
	{
		GameCenterController.Adapter.ShowLeaderboards();
	}
}
