/*
 * Drives the game flow. Each menu action sets State, which raises OnGameStateChangedEvent, and
 * then switches windows and music through the other controllers' singletons. StartStage resets
 * units and windows, sets up the stage, enters PreGame, and after a two-second coroutine enters
 * Game. In Game, Update spawns entries from the stage's UnitsTypes list, one per Delay, where 0
 * marks a gap. It ends the stage through CountScores when the tower dies, or when no live units
 * remain and nothing but gaps is left to spawn.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameController : MonoBehaviour
{
	public static GameController Instance;

	private GameController.GameState _state;

	public bool IsFreeVersion;

	private bool stageIsOver;

	public GUIStyle Style;

	/// <summary>
	/// The setter raises the event even when the value is unchanged, so listeners see every
	/// assignment.
	/// </summary>
	public GameController.GameState State
	{
		get
		{
			return this._state;
		}
		set
		{
			this._state = value;
			if (this.OnGameStateChangedEvent != null)
			{
				this.OnGameStateChangedEvent(value);
			}
		}
	}

	private void Awake()
	{
		GameController.Instance = this;
	}

	public void MainMenu()
	{
		this.State = GameController.GameState.MainMenu;
		this.Reset();
		WindowsController.Instance.ShowWindow("/Main");
		MusicController.Instance.PlayMusic("MainMenu");
	}

	public void Chapters()
	{
		this.AddChapter(1);
		this.AddChapter(2);
		WindowsController.Instance.ShowWindow("/Chapters");
	}

	/// <summary>
	/// Returns without changing windows if the chapter is still out of range after AddChapter had
	/// its chance to create it.
	/// </summary>
	public void SelectChapter(int chapter)
	{
		this.AddChapter(chapter);
		if (chapter >= ChaptersController.Instance.Chapters.Count)
		{
			return;
		}
		ChaptersController.Instance.CurrentChapterNumber = chapter;
		WindowsController.Instance.ShowWindow("/Stages");
	}

	/// <summary>
	/// Appends an empty Chapter only when chapter equals the current count and the previous chapter
	/// holds at least 30 stages. Example: with 2 chapters and 30 stages in Chapters[1],
	/// AddChapter(2) adds a third chapter.
	/// </summary>
	public void AddChapter(int chapter)
	{
		if (ChaptersController.Instance.Chapters.Count == chapter && ChaptersController.Instance.Chapters[chapter - 1].Stages.Count >= 30)
		{
			ChaptersController.Instance.Chapters.Add(new Chapter());
		}
	}

	public void StartStage(int stage)
	{
		// Accepts stage values up to Stages.Count. Example: with 10 stages, 10 passes and 11
		// returns.
		if (stage >= ChaptersController.Instance.Chapters[ChaptersController.Instance.CurrentChapterNumber].Stages.Count + 1)
		{
			return;
		}
		// In the free version, stage 3 and above opens the Buy window instead. The
		// non-short-circuit & evaluates all three operands.
		if (ChaptersController.Instance.CurrentChapterNumber >= 0 & stage >= 3 & this.IsFreeVersion)
		{
			WindowsController.Instance.ShowWindow("Buy");
			return;
		}
		// Reset runs first so units, windows and any pending ProcessStartStage from an earlier
		// stage are cleared before setup.
		this.Reset();
		ChaptersController.Instance.SetupStage(stage);
		WindowsController.Instance.ShowWindow("/Game");
		MusicController.Instance.PlayMusic(string.Concat("Chapter", ChaptersController.Instance.CurrentChapterNumber));
		this.State = GameController.GameState.PreGame;
		// Started by name so that Reset can stop it with StopCoroutine using the same string.
		base.StartCoroutine("ProcessStartStage");
	}

	private IEnumerator ProcessStartStage()
	{
		yield return new WaitForSeconds(2f);
		this.State = GameController.GameState.Game;
		yield return null;
	}

	public void Continue()
	{
		// Undoes the zero time scale that Pause sets.
		Time.timeScale = 1f;
		this.State = GameController.GameState.Game;
		WindowsController.Instance.ShowWindow("/Game");
	}

	public void CountScores(bool isWin)
	{
		this.State = GameController.GameState.CountScores;
		this.Reset();
		WindowsController.Instance.ShowWindow(isWin ? "/Win" : "/Loose");
	}

	public void Pause()
	{
		Time.timeScale = 0f;
		this.State = GameController.GameState.Pause;
		WindowsController.Instance.ShowWindow("/Pause");
	}

	public void Restart()
	{
		this.StartStage(ChaptersController.Instance.CurrentStageNumber);
	}

	public void NextStage()
	{
		ChaptersController.Instance.CurrentStageNumber++;
		this.StartStage(ChaptersController.Instance.CurrentStageNumber);
	}

	public void NextChapter()
	{
		ChaptersController.Instance.CurrentChapterNumber = ChaptersController.Instance.CurrentChapterNumber + 1;
		this.StartStage(0);
	}

	/// <summary>
	/// Fires OnGameReset before destroying units, so listeners run while the old units still exist.
	/// It also restores the time scale in case the game was paused.
	/// </summary>
	private void Reset()
	{
		if (this.OnGameReset != null)
		{
			this.OnGameReset();
		}
		this.stageIsOver = false;
		Time.timeScale = 1f;
		UnitsController.Instance.DestroyAllUnits();
		WindowsController.Instance.HideAllWindows();
		base.StopCoroutine("ProcessStartStage");
	}

	private void Update()
	{
		switch (this.State)
		{
			case GameController.GameState.MainMenu:
			{
				break;
			}
			case GameController.GameState.Game:
			{
				// At most one entry is consumed per frame, and only after Delay seconds have
				// passed since the last one.
				if (UnitsController.Instance.CurrentUnitNumber < ChaptersController.Instance.CurrentStageSettings.UnitsTypes.Count && Time.time - UnitsController.Instance.SpawnTime > ChaptersController.Instance.CurrentStageSettings.Delay)
				{
					int unitType = ChaptersController.Instance.CurrentStageSettings.UnitsTypes[UnitsController.Instance.CurrentUnitNumber];
					// A 0 entry spawns nothing. The scan sets stageIsOver only if this entry and
					// all later ones are 0. Example: [2,0,0] at index 1 gives true, and [0,3] at
					// index 0 gives false.
					if (unitType == 0)
					{
						bool onlyGapsLeft = false;
						for (int i = UnitsController.Instance.CurrentUnitNumber; i < ChaptersController.Instance.CurrentStageSettings.UnitsTypes.Count; i++)
						{
							if (ChaptersController.Instance.CurrentStageSettings.UnitsTypes[i] != 0)
							{
								onlyGapsLeft = false;
								break;
							}
							else
							{
								onlyGapsLeft = true;
							}
						}
						this.stageIsOver = onlyGapsLeft;
					}
					else
					{
						// unitType also indexes SpawnPoints, so every nonzero type needs a spawn
						// point at that index.
						UnitsController.Instance.SpawnUnit(unitType, UnitsController.Instance.SpawnPoints[unitType], UnitsController.Instance.GetFreeStopPoint);
					}
					// Gaps also advance the index and reset the timer, so each 0 takes up one
					// Delay.
					UnitsController.Instance.CurrentUnitNumber++;
					UnitsController.Instance.SpawnTime = Time.time;
				}
				// Loss is checked before win, so a tower at 0 HP loses even if the last unit died
				// in the same frame. CountScores leaves the Game state, so this branch stops
				// running.
				if (UnitsController.Instance.Tower.HP <= 0)
				{
					this.CountScores(false);
				}
				else if (UnitsController.Instance.AliveUnitsCount <= 0 && (UnitsController.Instance.CurrentUnitNumber >= ChaptersController.Instance.CurrentStageSettings.UnitsTypes.Count || this.stageIsOver))
				{
					this.CountScores(true);
				}
				break;
			}
			case GameController.GameState.CountScores:
			{
				break;
			}
			case GameController.GameState.Pause:
			{
				break;
			}
		}
	}

	public event Action OnGameReset;

	public event Action<GameController.GameState> OnGameStateChangedEvent;

	public enum GameState
	{
		MainMenu,
		PreGame,
		Game,
		CountScores,
		Pause
	}
}
