/*
 * The win screen plays a sound, starts a coroutine that ticks a counting sound across the stage
 * score, and requests a full-screen ad. When counting ends, the coroutine records progress from
 * tower damage, saves, and picks which next button to show. Stage number 29 is treated as the last
 * stage of a chapter.
 */
using System.Collections;
using UnityEngine;

public class UIWinViewController : UIViewController
{
	public tk2dUIItem NextButton;
	public tk2dUIItem NextChapterButton;

	public override void OnWindowInit()
	{
		base.OnWindowInit();
	}

	public override void OnWindowShow()
	{
		Reset();

		SoundController.Instance.PlaySound("Battle_Win", false);

		StartCoroutine("ProcessCountScores");

		ChartboostController.Instance.ShowFullScreenAD();

		base.OnWindowShow();
	}

	IEnumerator ProcessCountScores()
	{
		int scores = 0;
		// The step spreads the count over about 30 frames: a score of 300 gives step 10 and 30
		// yielded frames, and scores under 30 use step 1, one frame each.
		var step = Mathf.Max(1, ChaptersController.Instance.CurrentStage.Score / 30);
		for (int i = 1; i <= ChaptersController.Instance.CurrentStage.Score; i++)
		{
			scores++;

			if (scores % step == 0)
			{
				SoundController.Instance.PlaySound("GameOver_CountScores", true);

				yield return null;
			}
		}
		scores = ChaptersController.Instance.CurrentStage.Score;

		// Progress takes the tower damage taken, the stage's TowerHP minus the tower's current HP.
		ChaptersController.Instance.ComputeProgress(
				ChaptersController.Instance.CurrentChapterNumber,
				ChaptersController.Instance.CurrentStageNumber,
				ChaptersController.Instance.CurrentStageSettings.TowerHP - UnitsController.Instance.Tower.HP);
		if (ChaptersController.Instance.Chapters[ChaptersController.Instance.CurrentChapterNumber].Stages.Count == 30)
		{
		}

		ChaptersController.Instance.Save();

		// Next shows below stage 29; Next Chapter shows only at stage 29.
		NextButton.gameObject.SetActive(ChaptersController.Instance.CurrentStageNumber < 29);

		NextChapterButton.gameObject.SetActive(ChaptersController.Instance.CurrentStageNumber == 29);

		yield return null;
	}

	public void OnMainButtonClick()
	{
		GameController.Instance.MainMenu();
	}

	public void OnRestartButtonClick()
	{
		GameController.Instance.Restart();
	}

	public void OnNextButtonClick()
	{
		GameController.Instance.NextStage();
	}

	public void OnNextChapterButtonClick()
	{
		GameController.Instance.Chapters();
	}

	void OnDisable()
	{
		// Hiding the window mid-count stops the coroutine, so progress is not computed or saved in
		// that run.
		StopCoroutine("ProcessCountScores");
	}
}
