using System;
using UnityEngine;

public enum FlurryAdPlace
{
	Top,
	Fullscreen
}

/// <summary>
/// Base for analytics and ad adapters. Each operation throws MissingMemberException unless a
/// subclass overrides it, so a missing override fails only when it is called.
/// </summary>
public class BaseFlurryAdapter<T> : Singleton<T>
where T : class
{
	public virtual void StartSession()
	{
		throw new MissingMemberException();
	}

	public virtual void LogEvent(string eventName)
	{
		throw new MissingMemberException();
	}

	public virtual void EnableAds(bool enableTestAds = false)
	{
		throw new MissingMemberException();
	}

	public virtual void IsAdAvailableForSpace(string space, FlurryAdPlace adPlace)
	{
		throw new MissingMemberException();
	}

	public virtual void DisplayAdForSpace(string space, FlurryAdPlace adPlace)
	{
		throw new MissingMemberException();
	}

	public virtual void FetchAdForSpace(string space, FlurryAdPlace adPlace)
	{
		throw new MissingMemberException();
	}

	public virtual void FetchAndDisplayAdForSpace(string space, FlurryAdPlace adPlace)
	{
		throw new MissingMemberException();
	}

	public virtual void RemoveAd(string adSpace)
	{
		throw new MissingMemberException();
	}
}
