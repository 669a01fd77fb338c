using System.Collections.Generic;
using UnityEngine;

public class UIStagesViewController : UIViewController
{
	public List<tk2dUIItem> StageButtons;

	public override void OnWindowInit()
	{
		base.OnWindowInit();
	}

	public override void OnWindowShow()
	{
		base.OnWindowShow();
	}

	/// <summary>
	/// The button's index in StageButtons is the zero-based stage; StartStage refuses a stage
	/// that is not open yet.
	/// </summary>
	private void OnStageButtonClick(tk2dUIItem item)
	{
		GameController.Instance.StartStage(StageButtons.IndexOf(item));
	}

	private void OnBackButtonClick()
	{
		WindowsController.Instance.ShowWindow("/Chapters");
	}
}
