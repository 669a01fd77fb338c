/*
 * Upgrade prompt window: it plays a sound on show, returns to the main menu, or opens a store link
 * and logs a click event.
 */
using UnityEngine;

public class UIBuyViewController : UIViewController
{
  public override void OnWindowInit()
  {
    base.OnWindowInit();
  }
  
  public override void OnWindowShow()
  {
    SoundController.Instance.PlaySound("Battle_Loose");
    base.OnWindowShow();
  }

  public void OnMainButtonClick()
  {
    GameController.Instance.MainMenu();
  }

  public void OnBuyButtonClick()
  {
    Application.OpenURL("itms-apps://itunes.apple.com/app/idYOUR_APP_ID");
    FlurryController.Instance.LogEvent("FullVersionClick");
  }
}
