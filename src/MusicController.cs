/*
 * Plays music by treating each child's AudioSource as a track named after its object.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{
	public static MusicController Instance;

	private void Awake()
	{
		MusicController.Instance = this;
	}

	private void Start()
	{
		this.PlayMusic("Chapter0");
	}

	/// <summary>
	/// Flips the saved music flag and replays the current chapter's track, or Chapter0 when the
	/// chapter number is negative.
	/// </summary>
	public void Switch()
	{
		SettingsController.Instance.SettingsData.IsMusicEnabled = !SettingsController.Instance.SettingsData.IsMusicEnabled;
		this.PlayMusic(string.Concat("Chapter", (ChaptersController.Instance.CurrentChapterNumber >= 0 ? ChaptersController.Instance.CurrentChapterNumber.ToString() : "0")));
	}

	/// <summary>
	/// Stops every track whose name differs and starts the matching one if it is idle. If music is
	/// disabled or no name matches, all tracks stop.
	/// </summary>
	public void PlayMusic(string name)
	{
		for (int i = 0; i < base.transform.childCount; i++)
		{
			AudioSource track = base.transform.GetChild(i).audio;
			if (!SettingsController.Instance.SettingsData.IsMusicEnabled)
			{
				track.Stop();
			}
			else if (track.name != name)
			{
				track.Stop();
			}
			else if (!track.isPlaying)
			{
				track.Play();
			}
		}
	}
}
