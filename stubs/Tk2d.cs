// Stand-in for 2D Toolkit (tk2d) (the real toolkit isn't available here): the UI items, sprites,
// text meshes and sprite animator that the scripts use. Nothing is drawn; the host clicks buttons
// through SimulateClick, and an animator completes its clip after a length of scaled time.
using System;
using UnityEngine;

// A button: a click sends SendMessageOnClickMethodName to sendMessageTarget, with the item as argument.
public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName;

	// The stand-in's own call, used by the host in place of a touch.
	public virtual void SimulateClick()
	{
		if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnClickMethodName))
		{
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this);
		}
	}
}

// A toggle button: a click flips IsOn, then sends its message like a button.
public class tk2dUIToggleControl : tk2dUIItem
{
	public bool IsOn;

	public override void SimulateClick()
	{
		IsOn = !IsOn;
		base.SimulateClick();
	}
}

public class tk2dUIProgressBar : MonoBehaviour
{
	public float Value;
}

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
}

public class tk2dSpriteAnimationClip
{
	public string name;
	// The stand-in's own: how long the clip plays, in seconds of scaled time.
	public float length = 0.5f;
}

// Plays DefaultClip from Start and raises AnimationCompleted once when it has played.
public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip DefaultClip = new tk2dSpriteAnimationClip();

	public event Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	private float startTime;
	private bool completed;

	private void Start()
	{
		startTime = Time.time;
		completed = false;
	}

	private void Update()
	{
		if (completed)
		{
			return;
		}
		float length = DefaultClip != null ? DefaultClip.length : 0f;
		if (Time.time - startTime >= length)
		{
			completed = true;
			if (AnimationCompleted != null)
			{
				AnimationCompleted(this, DefaultClip);
			}
		}
	}
}
