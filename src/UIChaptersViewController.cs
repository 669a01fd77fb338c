/*
 * Chapter selection window whose handlers return to the "/Main" window or pass chapter index 0 or
 * 1 to GameController.SelectChapter.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIChaptersViewController : UIViewController
{
	public List<tk2dUIItem> ChapterButtons;
	
	public override void OnWindowInit()
	{
		base.OnWindowInit();
	}
	
	public override void OnWindowShow()
	{
		base.OnWindowShow();
	}
	
	private void OnBackButtonClick()
	{
		WindowsController.Instance.ShowWindow("/Main");
	}
	
	private void OnChapterButtonClick0()
	{
		GameController.Instance.SelectChapter(0);
	}
	
	private void OnChapterButtonClick1()
	{
		GameController.Instance.SelectChapter(1);
	}
}
