/*
 * Loads the persisted Settings in Awake and saves them on pause, on quit and after each review
 * check. In Start it may open the Android review prompt.
 */
using System;
using UnityEngine;

public class SettingsController : MonoBehaviour
{
	public static SettingsController Instance;

	public Settings SettingsData;

	public void Awake()
	{
		SettingsController.Instance = this;
		this.Load();
	}

	/// <summary>
	/// Prompts when more than ReviewDelay days have passed since ReviewLastDate, or when the
	/// current stage number is 15. Example: with a delay of 3 and a last prompt 4 days ago, it
	/// prompts and stamps the date as now.
	/// </summary>
	public void CheckReviewTimer()
	{
		if (DateTime.Now.Subtract(this.SettingsData.ReviewLastDate).TotalDays > this.SettingsData.ReviewDelay || ChaptersController.Instance.CurrentStageNumber == 15)
		{
			EtceteraAndroid.askForReviewNow("Leave as a review.", "Please rate the game.", false);
			this.SettingsData.ReviewLastDate = DateTime.Now;
		}
		this.Save();
	}

	/// <summary>
	/// If nothing deserializes, the existing SettingsData is kept.
	/// </summary>
	private void Load()
	{
		Settings settings = ExtensionMethods.DeserializeFromPersistentDataPath<Settings>("Settings");
		if (settings != null)
		{
			this.SettingsData = settings;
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
		this.SettingsData.SaveToPersistentDataPath("Settings");
	}

	private void Start()
	{
		this.CheckReviewTimer();
	}
}
