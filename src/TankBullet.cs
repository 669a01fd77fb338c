using UnityEngine;

/// <summary>
/// A shell fired on a ballistic arc (Tank, Ship, Cutter) or dropped (Airplane).
/// </summary>
public class TankBullet : Bullet
{
	#region Public Properties
	public TankBulletExplode TankBulletExplodePrefab;
	#endregion

	#region Unity Methods
	private void OnTriggerEnter2D(Collider2D collider2d)
	{
		if (collider2d.name.Contains("Tower"))
		{
			UnitsController.Instance.Tower.HP -= Damage;
			Explode();
		}
		else if (collider2d.name.Contains("Ground"))
		{
			Explode();
		}
	}
	#endregion

	#region Implementation
	private void Explode()
	{
		Instantiate(TankBulletExplodePrefab, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}
	#endregion
}
