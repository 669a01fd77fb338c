/*
 * A falling object that detonates when it touches the ground. On a Ground trigger it spawns a
 * BazookaBulletExplode with damage 100500, tells SurpriseController to disable the surprise, plays
 * a sound and removes itself. If nothing else happens it is destroyed after 10 seconds, and a
 * solid Ground collision schedules removal in 3 seconds.
 */
using UnityEngine;

public class Surprise : MonoBehaviour 
{
	public BazookaBulletExplode BazookaBulletExplode;

	private void Start () 
	{
		Destroy(gameObject, 10);
	}

	private void OnTriggerEnter2D(Collider2D collider2d)
	{
		if (collider2d.name.Contains("Ground"))
		{          
			Explode();
		}
	}

	private void OnCollisionEnter2D(Collision2D collision2D)
	{
		if (collision2D.collider.name.Contains("Ground"))
		{
			Destroy(gameObject, 3f);
		}
	}
	
	private void Explode()
	{
		var explode = (BazookaBulletExplode)Instantiate(BazookaBulletExplode, transform.position, transform.rotation);
		// The explosion's Damage is overwritten here, so units that read it take 100500 whatever
		// the prefab holds.
		explode.Damage = 100500;
        SurpriseController.Instance.DisableSurprise();

		SoundController.Instance.PlaySound("Piano_Fall", false);

		Destroy(gameObject);
	}
}
