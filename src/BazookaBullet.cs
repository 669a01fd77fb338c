using UnityEngine;

/// <summary>
/// The Defender's rocket. The Defender sets its velocity and gravity does the flight.
/// </summary>
public class BazookaBullet : Bullet
{
	#region Public Properties
	public BazookaBulletExplode BazookaBulletExplodePrefab;
	#endregion

	#region Unity Methods
	/// <summary>
	/// On an enemy or the ground the rocket leaves an explosion carrying its Damage. A unit hit
	/// directly also reads this bullet's Damage in its own OnTriggerEnter2D.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D collider2d)
	{
		if (collider2d.GetComponent<Unit>() != null || collider2d.name.Contains("Ground"))
		{
			var explode = (BazookaBulletExplode)Instantiate(BazookaBulletExplodePrefab, transform.position, Quaternion.identity);
			explode.Damage = Damage;
			Destroy(gameObject);
		}
	}
	#endregion
}
