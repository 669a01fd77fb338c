/*
 * Stage-failed window: on show it requests a full-screen ad, logs a failure event and plays the
 * loss sound; its buttons go to the main menu or restart.
 */
using UnityEngine;

public class UILooseViewController : UIViewController
{
	public override void OnWindowInit()
	{
		base.OnWindowInit();
	}
	
	public override void OnWindowShow()
	{
		ChartboostController.Instance.ShowFullScreenAD();
		// Numbers are logged 1-based, so chapter 0, stage 2 logs "StageFailed_1_3".
		FlurryController.Instance.LogEvent("StageFailed_" + 
		                                   (ChaptersController.Instance.CurrentChapterNumber + 1) + "_" +
		                                   (ChaptersController.Instance.CurrentStageNumber + 1));
		SoundController.Instance.PlaySound("Battle_Loose");
		base.OnWindowShow();
	}
	
	public void OnMainButtonClick()
	{
		GameController.Instance.MainMenu();
	}

	public void OnRestartButtonClick()
	{
		GameController.Instance.Restart();
	}
}
