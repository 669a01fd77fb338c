/*
 * An enemy plane flies left to a fixed x position, drops one bullet as it crosses its shooting
 * line, and breaks apart when explosion or nuke triggers bring its HP to zero. On death its child
 * parts turn into dynamic physics bodies. A later collision with an object named Ground spawns an
 * explosion and removes the plane. Movement and shooting stop once the tower's HP reaches zero.
 */
using UnityEngine;

public class Airplane : Unit
{
	public TankBullet BulletPrefab;
	public Transform Barrel;
	public TankExplode TankExplodePrefab;

	/// <summary>
	/// Set right after the single shot, so Update fires at most once per flight.
	/// </summary>
	public bool IsShotSet;

	/// <summary>
	/// The x coordinate the plane flies to; once it is reached or passed, the object is destroyed.
	/// </summary>
	public float SelfDestroyPositionX = -3.0f;	

	public override void Start()
	{

	}

	public override void Update()
	{
		if(UnitsController.Instance.Tower.HP <= 0)
			return;

		if(IsHited)
			return;

		// Only x changes, y is kept and z is forced to 0; with Speed 2 and a 0.02 s frame the
		// plane moves 0.04 units.
		if(transform.position.x > SelfDestroyPositionX)
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(SelfDestroyPositionX, transform.position.y, 0), Speed * Time.deltaTime);
		else
			Destroy(gameObject);

		if(transform.position.x <= StartShootingRim && !IsShotSet)
		{
			Shoot();
			IsShotSet = true;
		}

		SoundController.Instance.PlaySound("Airplane_Fly", true);
	}

	public override void Shoot()
	{
		// Only the damage is copied onto the bullet; no velocity or target is set here.
		var tankBullet = (TankBullet)Instantiate(BulletPrefab, ShootingPointTransform.position, ShootingPointTransform.rotation);
		tankBullet.Damage = Damage;
	
		SoundController.Instance.PlaySound("Building_Dead", false);

		base.Shoot();
	}

	void OnTriggerEnter2D(Collider2D collider2d)
	{
		if(IsHited)
			return;

		var damage = 0;

		// The checks run in this order because a name containing BazookaBulletExplode also
		// contains BazookaBullet; a direct bullet hit does no damage, only its explosion does.
		if(collider2d.name.Contains("BazookaBulletExplode"))
		{
			damage = collider2d.GetComponent<BazookaBulletExplode>().Damage;
		}
		else if(collider2d.name.Contains("BazookaBullet"))
		{
			damage = 0;
		}
		else if(collider2d.name.Contains("NukeExplode"))
		{
			damage = 100500; // kill all one shot
		}

		HP -= damage;

		// Child colliders become solid and child rigidbodies dynamic with a random kick, so the
		// parts tumble; the root collider is disabled and a 1 s destroy is queued.
		if(HP <= 0)
		{				
			var colliders = transform.GetComponentsInChildren<Collider2D>();

			for(int i = 0; i < colliders.Length; ++i)
				if(colliders[i].gameObject != gameObject)
					colliders[i].isTrigger = false;	

			var rigidbodies = transform.GetComponentsInChildren<Rigidbody2D>();

			for(int i = 0; i < rigidbodies.Length; ++i)
				if(rigidbodies[i].gameObject != gameObject)
				{
					rigidbodies[i].isKinematic = false;
					rigidbodies[i].AddForce(new Vector2(Random.Range(-50.0f, +70.0f), Random.Range(10.0f,50.0f)));
				}

			Instantiate(TankExplodePrefab, transform.position, transform.rotation);

			collider2D.enabled = false;			
			Destroy(gameObject, 1.0f);
			Death();

			// Set last, so later triggers are ignored and OnCollisionEnter2D starts reacting to
			// Ground.
			IsHited = true;

			SoundController.Instance.PlaySound("Airplane_Crash", false);
		}
	}

	void OnCollisionEnter2D(Collision2D collision2d)
	{
		if(!IsHited)
			return;

		if(collision2d.collider.name.Contains("Ground"))
		{
			Instantiate(TankExplodePrefab, transform.position, transform.rotation);

			Death();

			Destroy(gameObject);
		}
	}
}
