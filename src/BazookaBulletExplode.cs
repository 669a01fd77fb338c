/*
 * An explosion effect that carries damage for units' trigger checks, plays a sound, and removes
 * itself and any parent when its animation ends or after 0.5 s.
 */
using UnityEngine;

public class BazookaBulletExplode : MonoBehaviour
{
	#region Public Properties
	public int Damage;
	#endregion

	#region Unity Methods
	void Start()
	{
		SoundController.Instance.PlaySound("Enemy_Explosion", false);

		transform.GetComponent<tk2dSpriteAnimator>().AnimationCompleted += (arg1, arg2) =>
		{
			Destroy(gameObject);	
			if(transform.parent != null)
				Destroy(transform.parent.gameObject);
		};

		Destroy(gameObject, 0.5f);
	}
	#endregion
}
