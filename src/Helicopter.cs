/*
 * An enemy helicopter flies to its stop point at a fixed height and, once past its shooting line,
 * fires marine bullets on a delay. Smoke shows after any hit that leaves it alive. Only bazooka
 * explosions and nukes reduce its HP, through triggers. At zero its child parts are released to
 * physics with a random push; touching an object named Ground then spawns an explosion and
 * destroys it. Its loop sound keeps playing after it is hit while the tower stands.
 */
using UnityEngine;

public class Helicopter : Unit
{
	public MarineBullet BulletPrefab;
	public Transform Barrel;
	public MarineBulletExplode BulletExplodePrefab;
	public TankBulletExplode SelfExplodePrefab;
	public GameObject DamageSmoke;

	/// <summary>
	/// The stop point's position with y replaced by stopPointHeight; it stays at the zero vector if
	/// StopPoint is null, so the helicopter then flies toward the origin.
	/// </summary>
	private Vector3 stopPointPosition;
	private float stopPointHeight = 0.38472f;

	#region Unity Methods
	public override void Start()
	{
		if(StopPoint != null)
		{
			stopPointPosition = StopPoint.transform.position;

			stopPointPosition.y = stopPointHeight;
		}

		base.Start();
	}

	public override void Update()
	{
		if(UnitsController.Instance.Tower.HP > 0)
		{
			if(!IsHited)
			{
				// Movement stops within about 0.03 units, since the squared-distance limit is
				// 0.001.
				if(Vector3.SqrMagnitude(stopPointPosition - transform.position) > 0.001f)
					transform.position = Vector3.MoveTowards(transform.position, stopPointPosition, Speed * Time.deltaTime);
		
				// A shot fires once ShotDelay × ShotDelayMultiplier seconds have passed since the
				// previous shot.
				if(transform.position.x <= StartShootingRim && Time.time - _previousShotTime > ShotDelay * ShotDelayMultiplier)
				{
					Shoot();
					_previousShotTime = Time.time;
				}
			}

			SoundController.Instance.PlaySound("Tank_Ride", true);
		}
	}
	#endregion

	#region Implementation
	public override void Shoot()
	{
		// Shoot

		var marineBullet = (MarineBullet)Instantiate(BulletPrefab, ShootingPointTransform.position, ShootingPointTransform.rotation);
		// No velocity is set; the bullet gets the target, speed 2.5 and the unit's damage.
		marineBullet.TargetPosition = ShootingTargetPosition;
		marineBullet.Speed = 2.5f;
		marineBullet.Damage = Damage;

		SoundController.Instance.PlaySound("Enemy_MarineShoot", false);

		base.Shoot();
	}

	void OnTriggerEnter2D(Collider2D collider2d)
	{
		if(IsHited)
			return;

		var damage = 0;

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

		// Smoke turns on after the first damaging hit that leaves the unit alive, whatever HP
		// remains.
		if(damage > 0 && HP > 0)
		{
			DamageSmoke.SetActive(true);
		}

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

			DamageSmoke.SetActive(false);
			
			// The root collider is disabled so no more triggers arrive; the 1 s destroy removes
			// the unit if it never reaches Ground.
			collider2D.enabled = false;
			Destroy(gameObject, 1.0f);
			Death();

			SoundController.Instance.PlaySound("Enemy_Death", false);

			IsHited = true;
		}
	}

	void OnCollisionEnter2D(Collision2D collision2d)
	{
		// Ground contact matters only once the helicopter is dead and falling.
		if(!IsHited)
			return;

		if(collision2d.collider.name.Contains("Ground"))
		{
			Instantiate(SelfExplodePrefab, transform.position, transform.rotation);

			Death();

			Destroy(gameObject);

			DamageSmoke.SetActive(false);
		}
	}
	#endregion
}
