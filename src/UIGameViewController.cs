using System;
using UnityEngine;

public class UIGameViewController : UIViewController
{
	public static UIGameViewController Instance;

	// Text meshes
	public tk2dTextMesh ChapterTextMesh;
	public tk2dTextMesh StageTextMesh;

	// Objects
	public GameObject SurpriseButton;

	// Progress bar
	public tk2dUIProgressBar DeathBar;

	// Tutorial
	public GameObject Tutorial;

	// TiltTutorial
	public GameObject TiltTutorial;
	
	public override void OnWindowInit()
	{
		// Instance stays null until this window is initialised.
		Instance = this;
		base.OnWindowInit();
	}
	
	public override void OnWindowShow()
	{
		// Numbers are kept zero-based and shown one-based: chapter 0 displays as "1".
		this.ChapterTextMesh.text = (ChaptersController.Instance.CurrentChapterNumber + 1).ToString();
		this.StageTextMesh.text = (ChaptersController.Instance.CurrentStageNumber + 1).ToString();

		this.SurpriseButton.SetActive(false);

		this.DeathBar.Value = SurpriseController.Instance.Charge;

		// Tutorial
		this.Tutorial.SetActive(ChaptersController.Instance.CurrentChapterNumber == 0 &&
		                        ChaptersController.Instance.CurrentStageNumber == 0);
		// Play pauses for the tutorial only on the first stage of the first chapter, and only
		// when it was started from the menus (the state is still MainMenu while StartStage shows
		// this window). In every other case the tutorial stays hidden.
		if (ChaptersController.Instance.CurrentChapterNumber == 0 &&
		    ChaptersController.Instance.CurrentStageNumber == 0 &&
		    GameController.Instance.State == GameController.GameState.MainMenu) 
		{
			// A timeScale of 0 freezes time-driven play until OnTutorialButtonClick sets it back
			// to 1 and the state to Game.
			Time.timeScale = 0;
			GameController.Instance.State = GameController.GameState.Pause;
			this.Tutorial.SetActive(true);
		}
		else 
		{
			this.Tutorial.SetActive(false);
		}

		base.OnWindowShow();
	}

	public void ShowTiltTutorial()
	{
		// This is the same pause as the first tutorial, and OnTiltTutorialButtonClick undoes it.
		Time.timeScale = 0;
		GameController.Instance.State = GameController.GameState.Pause;
		this.TiltTutorial.SetActive(true);
	}

	public void OnTiltTutorialButtonClick()
	{
		Time.timeScale = 1;
		GameController.Instance.State = GameController.GameState.Game;
		this.TiltTutorial.SetActive(false);
	}

	public void OnPauseButtonClick()
	{
		GameController.Instance.Pause();
	}

	public void OnTutorialButtonClick()
	{
		Time.timeScale = 1;
		GameController.Instance.State = GameController.GameState.Game;
		this.Tutorial.SetActive(false);
	}

	public void OnEnableSurpriseClick()
	{
		SurpriseController.Instance.EnableSurprise();
		this.SurpriseButton.SetActive(false);
	}
}
