using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the game and plays it from typed commands, one a line; after each it prints the state.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scene.Build();
		Console.WriteLine(Status());
		string line;
		while ((line = Console.ReadLine()) != null && Run(line))
		{
			Console.WriteLine(Status());
		}
		Engine.Quit();
	}

	/// <summary>
	/// click NAME, press X Y, move X Y, release, tilt X, wait SECONDS; quit returns false.
	/// </summary>
	public static bool Run(string line)
	{
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return true;
		}
		float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : 0f).ToArray();
		switch (words[0])
		{
			case "click":
				tk2dUIItem item = WindowsController.Instance.ActiveWindowObject.GetComponentsInChildren<tk2dUIItem>()
					.FirstOrDefault(i => i.name == (words.Length > 1 ? words[1] : ""));
				if (item == null)
				{
					Console.WriteLine("No button " + string.Join(" ", words.Skip(1)) + " in the window shown.");
				}
				else
				{
					item.SimulateClick();
				}
				break;
			case "press":
			case "move":
				Input.mousePosition = new Vector3(numbers.ElementAtOrDefault(0), numbers.ElementAtOrDefault(1), 0);
				if (words[0] == "press")
				{
					Engine.MouseDown();
				}
				break;
			case "release":
				Engine.MouseUp();
				break;
			case "tilt":
				Input.acceleration = new Vector3(numbers.ElementAtOrDefault(0), 0, 0);
				break;
			case "wait":
				for (int i = 0; i < Math.Round(numbers.ElementAtOrDefault(0) / Scene.FrameTime); i++)
				{
					Engine.Step(Scene.FrameTime);
				}
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("Commands: click NAME, press X Y, move X Y, release, tilt X, wait SECONDS, quit.");
				break;
		}
		return true;
	}

	/// <summary>The window shown, the state, chapter and stage as shown, the tower, enemies and kills.</summary>
	public static string Status()
	{
		ChaptersController chapters = ChaptersController.Instance;
		return string.Format("[{0}] state {1}, chapter {2}, stage {3}, tower HP {4}, enemies {5}, kills {6}",
			WindowsController.Instance.ActivePath, GameController.Instance.State, chapters.CurrentChapterNumber + 1,
			chapters.CurrentStageNumber + 1, UnitsController.Instance.Tower.HP, UnitsController.Instance.AliveUnitsCount,
			SurpriseController.Instance.CurrentFragsToSurprise);
	}
}
