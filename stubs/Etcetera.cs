// Stand-in for the Etcetera Android plug-in (the real plug-in isn't available here): the review
// prompt is only printed; there is no dialog.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void askForReviewNow(string title, string message, bool arg3)
	{
		Debug.Log("Review prompt: " + title + " " + message);
	}
}
