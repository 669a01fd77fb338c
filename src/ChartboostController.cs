/*
 * Registers itself as Instance on Awake and forwards full-screen ad and More Apps requests to
 * Chartboost's "Default" location.
 */
using UnityEngine;

public class ChartboostController : MonoBehaviour
{
	public static ChartboostController Instance;

	private void Awake()
	{
		ChartboostController.Instance = this;
	}

	public void ShowFullScreenAD()
	{
		Chartboost.showInterstitial("Default");
	}

	public void ShowMoreApps()
	{
		Chartboost.showMoreApps("Default");
	}
}
