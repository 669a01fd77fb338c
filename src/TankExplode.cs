/*
 * A blast effect that plays the explosion sound and is removed when its animation completes or
 * after one second, whichever comes first.
 */
using UnityEngine;

public class TankExplode : MonoBehaviour
{
	private void Start () 
	{
		SoundController.Instance.PlaySound("Enemy_Explosion", false);
		
		transform.GetComponent<tk2dSpriteAnimator>().AnimationCompleted += delegate(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) 
		{
			Destroy (gameObject);
		};
		Destroy (gameObject, 1f);
	}
}
