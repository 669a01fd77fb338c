/*
 * Per-stage tuning data; UnitsController scales each spawned unit's HP, damage and shot delay by
 * the three multipliers.
 */
using System.Collections.Generic;

public class StageSettings
{
	public int Chapter;
	public List<int> UnitsTypes = new List<int>();
	public float Delay;
	public int TowerHP;
	public float UnitsHPMultiplier;
	public int DefenderHP;
	public float DamageMultiplier;
	public float ReloadTimeMultiplier;
	public int Star2;
	public int Star3;
	public int TopBackgroundIndex;
	public int BottomBackgroundIndex;
	// Surprise
	public int FragsToSurprise;
}
