/*
 * Pause window: on show it copies the saved sound and music flags into its toggles. Its buttons go
 * to the main menu, continue or restart, or switch sound and music through their controllers.
 */
using UnityEngine;

public class UIPauseViewController : UIViewController
{
	public tk2dUIToggleControl SoundToggleControl;
	public tk2dUIToggleControl MusicToggleControl;

	public override void OnWindowInit()
	{
		base.OnWindowInit();
	}

	public override void OnWindowShow()
	{
		this.SoundToggleControl.IsOn = SettingsController.Instance.SettingsData.IsSoundEnabled;
		this.MusicToggleControl.IsOn = SettingsController.Instance.SettingsData.IsMusicEnabled;

		base.OnWindowShow();
	}
	
	public void OnMainButtonClick()
	{
		GameController.Instance.MainMenu();
	}
	
	public void OnContinueButtonClick()
	{
		GameController.Instance.Continue();
	}
	
	public void OnRestartButtonClick()
	{
		GameController.Instance.Restart();
	}

	private void OnSoundButtonClick()
	{
		// The toggle is read again from settings on the next show.
		SoundController.Instance.Switch();
	}
	
	private void OnMusicButtonClick()
	{
		MusicController.Instance.Switch();
	}
}
