/*
 * Plays sound effects in two ways. InstantiateSound clones a prefab from Sounds, and PlaySound
 * plays existing child AudioSources. Both do nothing while sound is disabled in settings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundController : MonoBehaviour
{
	public List<GameObject> Sounds;

	public float InstantiatedAudioSourceTime;

	public static SoundController Instance;

	public int InstantiatedAudioSourcesLimit = 19;

	public float Delta = 0.1f;

	public float BoxSoundLimit = 0.15f;

	private void Awake()
	{
		SoundController.Instance = this;
	}

	public void InstantiateSound(Transform element, string name = null)
	{
		// Global throttle: any request within Delta seconds of the last instantiated sound is
		// dropped, whatever its name. Example: with Delta 0.1, a request at 5.05 after one at 5.0
		// is ignored.
		if (Time.time - this.InstantiatedAudioSourceTime < this.Delta)
		{
			return;
		}
		if (SettingsController.Instance.SettingsData.IsSoundEnabled)
		{
			for (int i = 0; i < this.Sounds.Count; i++)
			{
				// Substring match where the first hit wins. The given name, or element.name when
				// name is null, only needs to appear inside the prefab's name.
				if (this.Sounds[i].name.Contains(name == null ? element.name : name))
				{
					GameObject sound = UnityEngine.Object.Instantiate(this.Sounds[i], element.position, element.rotation) as GameObject;
					sound.transform.parent = base.transform;
					AudioSource audioSource = sound.GetComponent<AudioSource>();
					// A random shift lowers the pitch by up to 0.1, so repeated sounds differ
					// slightly.
					audioSource.pitch = audioSource.pitch + UnityEngine.Random.Range(-0.1f, 0f);
					// The clone is destroyed after the clip's length, so it does not stay under
					// this transform.
					UnityEngine.Object.Destroy(sound, audioSource.clip.length);
					this.InstantiatedAudioSourceTime = Time.time;
					break;
				}
			}
		}
	}

	public void PlaySound(string name, bool checkIsPlaying = false)
	{
		if (SettingsController.Instance.SettingsData.IsSoundEnabled)
		{
			for (int i = 0; i < base.transform.childCount; i++)
			{
				AudioSource audioSource = base.transform.GetChild(i).audio;
				// Every child with exactly this name plays. With checkIsPlaying, a source that is
				// already playing is left running rather than restarted.
				if (audioSource.name == name)
				{
					if (checkIsPlaying)
					{
						if (!audioSource.isPlaying)
						{
							audioSource.Play();
						}
					}
					else
					{
						audioSource.Play();
					}
				}
			}
		}
	}

	public void Switch()
	{
		SettingsController.Instance.SettingsData.IsSoundEnabled = !SettingsController.Instance.SettingsData.IsSoundEnabled;
	}
}
