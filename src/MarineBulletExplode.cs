/*
 * An explosion effect that carries a Damage value and removes itself when its tk2d sprite
 * animation completes.
 */
using UnityEngine;

public class MarineBulletExplode : MonoBehaviour 
{
	public int Damage;

	private void Start ()
	{
		transform.GetComponent<tk2dSpriteAnimator>().AnimationCompleted += delegate(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) 
		{
			Destroy (gameObject);
		};
	}
}
