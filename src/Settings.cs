/*
 * Serializable player preferences and review-prompt state, with sound and music on and side
 * control off by default.
 */
using System;

[Serializable]
public class Settings
{
	public bool IsSoundEnabled = true;
	public bool IsMusicEnabled = true;
	public bool IsSideControlEnabled = false;
	public bool IsReviewShown = false;
	public DateTime ReviewLastDate = new DateTime();
	public int ReviewDelay = 3;
}
