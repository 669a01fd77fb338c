/*
 * Binds the Android Flurry adapter singleton in Awake and starts its session. It subscribes to
 * game-state changes in Start, once GameController.Instance has been set.
 */
using UnityEngine;

public class FlurryController : MonoBehaviour
{
	public static FlurryAndroidAdapter Instance;

	private void Awake()
	{
		FlurryController.Instance = Singleton<FlurryAndroidAdapter>.Instance;
		FlurryController.Instance.StartSession();
	}

	private void Start()
	{
		GameController.Instance.OnGameStateChangedEvent += this.OnGameStateChanged;
	}

	public void OnGameStateChanged(GameController.GameState state)
	{
	}
}
