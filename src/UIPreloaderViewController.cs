/*
 * Preloader window that stores itself in the static Instance when initialized; Instance is null
 * before that.
 */
using UnityEngine;

public class UIPreloaderViewController : UIViewController
{
	public static UIPreloaderViewController Instance;
	
	public override void OnWindowInit()
	{
		UIPreloaderViewController.Instance = this;
		base.OnWindowInit();
	}
	
	public override void OnWindowShow()
	{
		base.OnWindowShow();
	}
}
