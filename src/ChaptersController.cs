using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The game's progress and its stage table. A chapter's Stages hold the results of the stages
/// won, in order, so Stages.Count is the newest stage open to play.
/// </summary>
public class ChaptersController : MonoBehaviour
{
	public static ChaptersController Instance;

	public List<Chapter> Chapters;

	public List<StageSettings> StagesSettings;

	/// <summary>
	/// -1 until a chapter is chosen.
	/// </summary>
	public int CurrentChapterNumber = -1;

	public int CurrentStageNumber;

	public StageSettings CurrentStageSettings;

	/// <summary>
	/// The result of the stage in play, from the tower HP lost so far.
	/// </summary>
	public Stage CurrentStage
	{
		get
		{
			return this.GetStageResult(this.CurrentStageSettings, this.CurrentStageSettings.TowerHP - UnitsController.Instance.Tower.HP);
		}
	}

	private void Awake()
	{
		ChaptersController.Instance = this;
		this.StagesSettings = JsonSerializer.Deserialize<List<StageSettings>>(Resources.Load<TextAsset>("StageSettings").text, ExtensionMethods.JsonOptions);
		this.Load();
	}

	private void Load()
	{
		// A first run, with nothing saved, has one empty chapter.
		this.Chapters = ExtensionMethods.DeserializeFromPersistentDataPath<List<Chapter>>("Chapters");
		if (this.Chapters == null)
		{
			this.Chapters = new List<Chapter>();
			this.Chapters.Add(new Chapter());
		}
	}

	public void Save()
	{
		this.Chapters.SaveToPersistentDataPath("Chapters");
	}

	public void SetupStage(int stage)
	{
		this.CurrentStageNumber = stage;
		this.CurrentStageSettings = this.GetStageSettings(this.CurrentChapterNumber, stage);
		UnitsController.Instance.Tower.HP = this.CurrentStageSettings.TowerHP;
	}

	/// <summary>
	/// Stores the stage's result: appended when it is the next stage, replaced on a replay only
	/// by a better score. Returns the score stored before, 0 for a new stage.
	/// </summary>
	public int ComputeProgress(int chapter, int stage, int damage)
	{
		Stage result = this.GetStageResult(this.GetStageSettings(chapter, stage), damage);
		List<Stage> stages = this.Chapters[chapter].Stages;
		if (stage == stages.Count)
		{
			stages.Add(result);
			return 0;
		}
		int previousScore = stages[stage].Score;
		if (result.Score > previousScore)
		{
			stages[stage] = result;
		}
		return previousScore;
	}

	/// <summary>
	/// The row for the given chapter and the stage's index within that chapter.
	/// </summary>
	private StageSettings GetStageSettings(int chapter, int stage)
	{
		return this.StagesSettings.FindAll(s => s.Chapter == chapter)[stage];
	}

	/// <summary>
	/// Score is the tower HP kept; Stars is 3 from Star3, 2 from Star2, else 1.
	/// </summary>
	private Stage GetStageResult(StageSettings settings, int damage)
	{
		Stage result = new Stage();
		result.Score = settings.TowerHP - damage;
		if (result.Score >= settings.Star3)
		{
			result.Stars = 3;
		}
		else if (result.Score >= settings.Star2)
		{
			result.Stars = 2;
		}
		else
		{
			result.Stars = 1;
		}
		return result;
	}
}
