/*
 * Spawns enemy units from prefabs, scales them by the current stage settings and binds each one to
 * a free stop point, tracking them in ActiveUnits. GetFreeStopPoint supplies the first unoccupied
 * point, AliveUnitsCount counts entries not yet destroyed, and DestroyAllUnits removes them all
 * and resets the spawn counters.
 */
using UnityEngine;
using System.Collections.Generic;


public class UnitsController : MonoBehaviour
{
	public static UnitsController Instance; 

	public List<Unit> Units;
	public List<Unit> ActiveUnits;

	public Tower Tower;

	public Defender Defender;

	public List<Transform> SpawnPoints;
	public Transform StartShootingPoint;

	public List<StopPoint> StopPoints;

	public StopPoint GetFreeStopPoint
	{
		get
		{
			for (int i = 0; i < StopPoints.Count; i++)
			{
				// A destroyed unit compares equal to null in Unity, so its point counts as free
				// again.
				if (StopPoints[i].Unit == null)
				{
					return StopPoints[i];
				}
			}
			return null;
		}
	}

	public List<Transform> ShootingTargets;

	public int CurrentUnitNumber;

	public float SpawnTime;

	public int AliveUnitsCount
	{
		get
		{
			int result = 0;
			for (int i = 0; i < ActiveUnits.Count; i++)
			{
				if (ActiveUnits[i] != null)
				{
					result++;
				}
			}
			return result;
		}
	}

	private void Awake () 
	{
		UnitsController.Instance = this;
		this.SpawnTime = Time.time;
	}

	public void SpawnUnit (int type, Transform spawnPoint, StopPoint stopPoint) 
	{
		// An out-of-range type throws here instead of returning.
		if (Units[type] == null ||
		    stopPoint == null ||
		    spawnPoint == null)
		{
			return;
		}

		Unit unit = Instantiate(Units[type], spawnPoint.position, Quaternion.identity) as Unit;
		// The cast truncates toward zero: HP 10 times 1.25 gives 12.
		unit.HP = (int)(unit.HP * ChaptersController.Instance.CurrentStageSettings.UnitsHPMultiplier);
		unit.Damage = (int)(unit.Damage * ChaptersController.Instance.CurrentStageSettings.DamageMultiplier);
		unit.ShotDelayMultiplier = ChaptersController.Instance.CurrentStageSettings.ReloadTimeMultiplier;
		unit.StopPoint = stopPoint;
		stopPoint.Unit = unit;
		this.ActiveUnits.Add(unit);
	}

	public void DestroyAllUnits()
	{
		for (int i = 0; i < ActiveUnits.Count; i++)
		{
			if (ActiveUnits[i] != null)
			{
				Destroy(ActiveUnits[i].gameObject);
			}
		}
		ActiveUnits.Clear();

		this.CurrentUnitNumber = 0;
		this.SpawnTime = 0;
	}
}
