/*
 * An explosion that plays the enemy explosion sound on Start, holds a Damage value, and destroys
 * itself when its tk2d sprite animation completes.
 */
using UnityEngine;

public class TankBulletExplode : MonoBehaviour
{
	public int Damage;

	private void Start () 
    {
		SoundController.Instance.PlaySound("Enemy_Explosion", false);

        transform.GetComponent<tk2dSpriteAnimator>().AnimationCompleted += delegate(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) 
        {
            Destroy (gameObject);
        };
    }
}
