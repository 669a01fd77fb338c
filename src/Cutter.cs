/*
 * An enemy boat moves to its stop point and, while past its shooting line, fires ballistic rockets
 * at the target on a delay. Smoke appears once damage brings it to half health. Only bazooka
 * explosions and nukes reduce its HP, through trigger hits. At zero its child parts are released
 * to physics and the object is destroyed after 1.5 s.
 */
using UnityEngine;

public class Cutter : Unit
{
	public TankBullet BulletPrefab;
	public Transform Barrel;
	public TankExplode TankExplodePrefab;
	public GameObject DamageSmoke;

	/// <summary>
	/// Captured in Start before any damage, to set the half-health smoke threshold.
	/// </summary>
	private int initialHP;

	#region Unity Methods
	public override void Start()
	{
		initialHP = HP;

		DamageSmoke.SetActive(false);

		base.Start();
	}

	public override void Update()
	{
		if(UnitsController.Instance.Tower.HP <= 0)
			return;

		if(IsHited)
			return;

		// Movement stops within about 0.03 units (squared distance 0.001) of the stop point.
		if(Vector3.SqrMagnitude(StopPoint.transform.position - transform.position) > 0.001f)
			transform.position = Vector3.MoveTowards(transform.position, StopPoint.transform.position, Speed * Time.deltaTime);

		// A shot fires whenever more than ShotDelay × ShotDelayMultiplier seconds have passed
		// since the last one; for example, 2 × 1.5 gives one rocket every 3 s.
		if(transform.position.x <= StartShootingRim && Time.time - _previousShotTime > ShotDelay * ShotDelayMultiplier)
		{
			Shoot();
			_previousShotTime = Time.time;
		}

		SoundController.Instance.PlaySound("Boat_Engine", true);
	}
	#endregion

	#region Implementation
	public override void Shoot()
	{
		// Shoot

		var tankBullet = (TankBullet)Instantiate(BulletPrefab, ShootingPointTransform.position, ShootingPointTransform.rotation);
		// The launch velocity comes from BallisticVelocity toward the target, with 30 as its
		// second argument; the bullet is also given the target, speed 2.5 and damage.
		tankBullet.rigidbody2D.velocity = BallisticVelocity(ShootingTargetPosition, 30.0f);
		tankBullet.TargetPosition = ShootingTargetPosition;
		tankBullet.Speed = 2.5f;
		tankBullet.Damage = Damage;

		SoundController.Instance.PlaySound("Enemy_ShootRocket", false);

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

		// Integer division means initialHP 5 gives a threshold of 2, so smoke shows at HP 2 or 1
		// but not at 3; a killing hit skips this.
		if(HP > 0 && damage > 0 && HP <= initialHP / 2)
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

					// Parts get only a small spin here, not a random push.
					rigidbodies[i].AddTorque(0.1f);
				}

			DamageSmoke.SetActive(false);

			SoundController.Instance.PlaySound("Enemy_Death", false);
			// The whole unit, with its released parts, is removed 1.5 s after death.
			Destroy(gameObject, 1.5f);

			Death();

			IsHited = true;
		}
	}
	#endregion
}
