/*
 * Moves a unit straight along its spawn height toward the tower's x. Hitting the tower collider
 * takes 100500 from the tower and the same from itself. Once its HP drops to zero or below, it
 * turns physical, spawns an explosion and is destroyed at once.
 */
using UnityEngine;
using System.Linq;

public class Torpedo : Unit {

	public Vector3 TargetPosition;
	public TankBulletExplode TankBulletExplode;

	public override void Start ()
	{
		// The y stays at the spawn height, and z becomes 0 through the Vector2-to-Vector3
		// conversion.
		TargetPosition = new Vector2(UnitsController.Instance.Tower.transform.position.x, transform.position.y);
		base.Start();
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		if (UnitsController.Instance.Tower.HP > 0 && !IsHited && Vector3.SqrMagnitude(TargetPosition - transform.position) > 0.001f)
		{
			transform.position = Vector3.MoveTowards(transform.position, TargetPosition, Speed * Time.deltaTime);

			
		}
	}

	void OnTriggerEnter2D(Collider2D collider2d)
	{
		if (IsHited) 
			return;

		int damage = 0;
		// Order matters: "BazookaBulletExplode" also contains "BazookaBullet".
		if(collider2d.name.Contains("BazookaBulletExplode"))
		{
			damage = collider2d.GetComponent<BazookaBulletExplode>().Damage;
		}
		else if (collider2d.name.Contains("BazookaBullet"))
		{
			damage = collider2d.GetComponent<BazookaBullet>().Damage;
		}
		else if (collider2d.name.Contains("Tower"))
		{
			damage = 100500;
			UnitsController.Instance.Tower.HP -= damage;
		}
		else if(collider2d.name.Contains("NukeExplode"))
		{
			damage = 100500;
		}
		HP -= damage;
		if (HP <= 0)
		{
			rigidbody2D.isKinematic = false;
			// Set before Death, so no trigger raised during Death can run this again.
			IsHited = true;
			Death();
		}
	}

	public override void Death ()
	{
		Instantiate(TankBulletExplode, transform.position, transform.rotation);
		base.Death();
		Destroy(gameObject);
	}
}
