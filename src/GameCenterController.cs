/*
 * UI hooks that open the Play Games achievement and leaderboard screens through the adapter
 * fetched in Awake.
 */
using UnityEngine;

public class GameCenterController : MonoBehaviour
{
	/// <summary>
	/// Static and set in Awake, so Awake must run before either Show method is called.
	/// </summary>
	public static PlayGameServicesAdapter Adapter;

	private void Awake()
	{
		GameCenterController.Adapter = Singleton<PlayGameServicesAdapter>.Instance;
	}

	public void ShowAchievements()
	{
		GameCenterController.Adapter.ShowAchievements();
	}

	public void ShowLeaderboards()
	{
		GameCenterController.Adapter.ShowLeaderboards();
	}
}
