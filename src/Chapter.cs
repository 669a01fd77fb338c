/*
 * Holds a chapter's stages and sums their scores and stars on every read, so the totals never go
 * stale; an empty list gives zero.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Chapter
{
	public List<Stage> Stages = new List<Stage>();

	public int TotalScore
	{
		get
		{
			int result = 0;
			for (int i = 0; i < Stages.Count; i++)
			{
				result += Stages[i].Score;
			}
			return result;
		}
	}

	public int TotalStars
	{
		get
		{
			int result = 0;
			for (int i = 0; i < Stages.Count; i++)
			{
				result += Stages[i].Stars;
			}
			return result;
		}
	}
}
