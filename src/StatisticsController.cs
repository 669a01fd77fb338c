/*
 * Keeps the persisted Statistics. Load in Awake replaces StatisticsData only when a stored copy
 * deserializes, and Save writes it back whenever the app pauses or quits.
 */
using UnityEngine;

public class StatisticsController : MonoBehaviour
{
	public static StatisticsController Instance;

	public Statistics StatisticsData;

	public void Awake()
	{
		StatisticsController.Instance = this;
		this.Load();
	}

	private void Load()
	{
		Statistics statistic = ExtensionMethods.DeserializeFromPersistentDataPath<Statistics>("Statistics");
		if (statistic != null)
		{
			this.StatisticsData = statistic;
		}
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		this.Save();
	}

	private void OnApplicationQuit()
	{
		this.Save();
	}

	public void Save()
	{
		this.StatisticsData.SaveToPersistentDataPath("Statistics");
	}
}
