using UnityEngine;

/// <summary>
/// A straight shot at a point on the tower; it hits when it gets there.
/// </summary>
public class MarineBullet : Bullet
{
	#region Public Properties
	public MarineBulletExplode MarineBulletExplodePrefab;
	#endregion

	#region Unity Methods
	private void Update()
	{
		transform.position = Vector3.MoveTowards(transform.position, TargetPosition, Speed * Time.deltaTime);

		// Arrived within about 0.03 units, the same stop rule the units use.
		if (Vector3.SqrMagnitude(TargetPosition - transform.position) <= 0.001f)
		{
			UnitsController.Instance.Tower.HP -= Damage;
			Instantiate(MarineBulletExplodePrefab, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
	#endregion
}
