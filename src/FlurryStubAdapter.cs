/*
 * Flurry adapter whose overrides do nothing, so code can run without the plugin.
 * IsAdAvailableForSpace and FetchAdForSpace are not overridden, so they keep the base behaviour.
 */
using UnityEngine;

public class FlurryStubAdapter : BaseFlurryAdapter<FlurryStubAdapter>
{
	protected override void Start()
	{
		base.Start();
	}

	public override void StartSession()
	{
	}

	public override void LogEvent(string eventName)
	{
	}

	public override void EnableAds(bool enableTestAds = false)
	{
	}

	public override void FetchAndDisplayAdForSpace(string space, FlurryAdPlace adPlace)
	{
	}

	public override void DisplayAdForSpace(string space, FlurryAdPlace adPlace)
	{
	}

	public override void RemoveAd(string adSpace)
	{
	}
}
