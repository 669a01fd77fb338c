/*
 * Sends analytics events and ad requests to the FlurryAndroid plugin. FlurryController calls
 * StartSession from its Awake. AdPlaceToAdPlacement turns the game's FlurryAdPlace values into the
 * plugin's FlurryAdPlacement values for the ad checks, fetches and combined fetch-and-display
 * calls.
 */
using UnityEngine;

public class FlurryAndroidAdapter : BaseFlurryAdapter<FlurryAndroidAdapter>
{
	public override void StartSession()
	{
		if (!string.IsNullOrEmpty("YOUR_FLURRY_API_KEY"))
		{
			FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", true, false);
		}
		else
		{
			Debug.Log("FlurryAndroidAdapter: Set apiKey in Configs");
		}
	}

	public override void LogEvent(string eventName)
	{
		FlurryAndroid.logEvent(eventName);
	}

	/// <summary>
	/// Left empty, so enableTestAds has no effect on Android.
	/// </summary>
	public override void EnableAds(bool enableTestAds = false)
	{
	}

	public override void IsAdAvailableForSpace(string space, FlurryAdPlace adPlace)
	{
		FlurryAndroid.checkIfAdIsAvailable(space, this.AdPlaceToAdPlacement(adPlace), 1);
	}

	public override void DisplayAdForSpace(string space, FlurryAdPlace adPlace)
	{
		FlurryAndroid.displayAd(space, FlurryAdPlacement.Standard, 1000);
		Debug.Log("----------------------> DISPLAYING AD FOR SPACE !!!! <----------------------");
	}

	public override void FetchAdForSpace(string space, FlurryAdPlace adPlace)
	{
		FlurryAndroid.fetchAdsForSpace(space, this.AdPlaceToAdPlacement(adPlace));
		Debug.Log("----------------------> FETCHING AD FOR SPACE !!!! <----------------------");
	}

	/// <summary>
	/// Uses the plugin's displayAd with the mapped placement and makes no separate fetch call
	/// first.
	/// </summary>
	public override void FetchAndDisplayAdForSpace(string space, FlurryAdPlace adPlace)
	{
		FlurryAndroid.displayAd(space, this.AdPlaceToAdPlacement(adPlace), 1);
		Debug.Log("----------------------> DISPLAYING AD !!!! <----------------------");
	}

	/// <summary>
	/// Removes the ad shown in that space through the plugin and logs the removal.
	/// </summary>
	public override void RemoveAd(string adSpace)
	{
		FlurryAndroid.removeAd(adSpace);
		Debug.Log("----------------------> REMOVING AD !!!! <----------------------");
	}

	/// <summary>
	/// Top maps to Top and Fullscreen maps to FullscreenPortrait. Any other value keeps the
	/// Standard default set before the switch.
	/// </summary>
	private FlurryAdPlacement AdPlaceToAdPlacement(FlurryAdPlace adPlace)
	{
		FlurryAdPlacement flurryAdPlacement = FlurryAdPlacement.Standard;
		switch (adPlace)
		{
			case FlurryAdPlace.Top:
				{
					flurryAdPlacement = FlurryAdPlacement.Top;
					break;
				}
			case FlurryAdPlace.Fullscreen:
				{
					flurryAdPlacement = FlurryAdPlacement.FullscreenPortrait;
					break;
				}
		}
		return flurryAdPlacement;
	}
}
