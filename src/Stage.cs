/*
 * Serializable per-stage result: the score and star count that Chapter sums.
 */
using System;

[Serializable]
public class Stage
{
	public int Score;
	public int Stars;
}
