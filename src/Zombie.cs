/*
 * Controls a walker that moves along its spawn height toward the tower's x, keeping its "Zombie"
 * animation running. When it touches the tower, it takes its own Damage from the tower's HP and
 * gets 100500 damage itself, so it dies on contact. Bazooka hits and nukes can also kill it first.
 * Death drops the gun, spawns an explosion, plays one of four death sounds and removes the object
 * after two seconds.
 */
using UnityEngine;
using System.Linq;

public class Zombie : Unit {

	public Vector3 TargetPosition;
	public MarineBullet BulletPrefab;
	public Rigidbody2D GunRigidbody2D;
	public TankBulletExplode TankBulletExplode;

	public override void Start ()
	{
		TargetPosition = new Vector2(UnitsController.Instance.Tower.transform.position.x, transform.position.y);
		base.Start();
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		// Movement and the animation refresh both stop once the target point is reached within the
		// 0.001 squared-distance threshold.
		if (UnitsController.Instance.Tower.HP > 0 && !IsHited && Vector3.SqrMagnitude(TargetPosition - transform.position) > 0.001f)
		{
			transform.position = Vector3.MoveTowards(transform.position, TargetPosition, Speed * Time.deltaTime);
			if(!UnitAnimator.GetCurrentAnimatorStateInfo(0).IsName("Zombie")){
				UnitAnimator.SetTrigger("Zombie");
			}
		}
	}

	void OnTriggerEnter2D(Collider2D collider2d)
	{
		if (IsHited) 
			return;

		int damage = 0;
		// The explosion name is checked before "BazookaBullet" because it contains that text.
		if (collider2d.name.Contains("BazookaBulletExplode"))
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
			// The tower loses this unit's Damage, while the local damage value only kills the
			// zombie.
			UnitsController.Instance.Tower.HP -= Damage;
		}
		else if(collider2d.name.Contains("NukeExplode"))
		{
			damage = 100500;
		}
		HP -= damage;
		if (HP <= 0)
		{
			Death();
			IsHited = true;
		}
	}

	public override void Death ()
	{
		UnitAnimator.SetTrigger("Death_0"+Random.Range(1,3));
		GunRigidbody2D.isKinematic = false;
		// Random.Range(10f, 10f) always returns 10, so only the sideways push varies.
		GunRigidbody2D.AddForce(new Vector2(Random.Range(-10f,10f), Random.Range(10f, 10f)));
		GunRigidbody2D.AddTorque(1);

		Instantiate(TankBulletExplode, transform.position, transform.rotation);
		// The integer range yields clips "Enemy_Death0" to "Enemy_Death3".
		SoundController.Instance.PlaySound("Enemy_Death"+Random.Range(0,4), false);
		base.Death();
		Destroy(this.gameObject, 2.0f);
	}
}
