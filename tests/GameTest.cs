using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in has one world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the host's scene with the saved data in a fresh folder, and drives it as the host
/// does: typed commands, frames, the console.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "tower-defence-test-" + Guid.NewGuid().ToString("N"));
	protected StringWriter Output = new StringWriter();

	protected GameTest()
	{
		Application.persistentDataPath = DataPath;
		FlurryAndroid.Calls.Clear();
		Chartboost.Calls.Clear();
		PlayGameServices.Calls.Clear();
		Console.SetOut(Output);
		Scene.Build();
	}

	public void Dispose()
	{
		Engine.Unload();
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		if (Directory.Exists(DataPath))
		{
			Directory.Delete(DataPath, true);
		}
	}

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Program.Run(line);
		}
	}

	/// <summary>The application quits and starts again on the same saved data.</summary>
	protected void Relaunch()
	{
		Engine.Quit();
		Engine.Unload();
		Output = new StringWriter();
		Console.SetOut(Output);
		Scene.Build();
	}

	protected static string Window
	{
		get { return WindowsController.Instance.ActivePath; }
	}

	protected static ChaptersController Chapters
	{
		get { return ChaptersController.Instance; }
	}

	protected static UnitsController Units
	{
		get { return UnitsController.Instance; }
	}

	/// <summary>Marks stages of chapter 0 as won, as a save would.</summary>
	protected static void Won(int stages, int chapter = 0)
	{
		while (Chapters.Chapters[chapter].Stages.Count < stages)
		{
			Chapters.Chapters[chapter].Stages.Add(new Stage { Score = 1, Stars = 1 });
		}
	}

	/// <summary>Opens a stage from the menus; the tutorial of the first stage is dismissed.</summary>
	protected static void Play(int stage, int chapter = 0)
	{
		Run("click Play", "click Chapter" + chapter, "click Stage" + (stage + 1));
		if (UIGameViewController.Instance.Tutorial.activeSelf)
		{
			Run("click Tutorial");
		}
	}

	/// <summary>Spawns a unit of the stage table's type number the way GameController does.</summary>
	protected static Unit Spawn(int type)
	{
		Units.SpawnUnit(type, Units.SpawnPoints[type], Units.GetFreeStopPoint);
		return Units.ActiveUnits.Last();
	}

	/// <summary>An explosion of the kind given, with its damage, where the unit is.</summary>
	protected static void Blast(Unit unit, string kind, int damage)
	{
		BazookaBulletExplode prefab = kind == "NukeExplode"
			? SurpriseController.Instance.Surprises[0].BazookaBulletExplode
			: Units.Defender.BazookaBulletPrefab.BazookaBulletExplodePrefab;
		var blast = (BazookaBulletExplode)UnityEngine.Object.Instantiate(prefab, unit.transform.position, Quaternion.identity);
		blast.Damage = damage;
		Run("wait 0.05");
	}

	protected static GameObject Child(Component parent, string name)
	{
		for (int i = 0; i < parent.transform.childCount; i++)
		{
			if (parent.transform.GetChild(i).name == name)
			{
				return parent.transform.GetChild(i).gameObject;
			}
		}
		return null;
	}
}
