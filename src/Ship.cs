/*
 * A boat that sails to its StopPoint and launches TankBullet rockets with a ballistic velocity,
 * alternating between two launch points. Update handles movement, the shot cooldown and the
 * looping engine sound. OnTriggerEnter2D takes damage only from bazooka explosions and nukes and
 * shows smoke at half health or less. On death it frees the child bodies with a small spin, plays
 * the death sound and destroys the ship after 1.5 seconds.
 */
using UnityEngine;

public class Ship : Unit 
{                                                                                                                       
    public TankBullet BulletPrefab;
	public Transform Barrel;
	public TankExplode TankExplodePrefab;

	public GameObject DamageSmoke;

	public Transform AdditionShootingPoint;
	public bool IsAdditionShootingPointEnabled;

    private int initialHP;

    public override void Start ()
    {
        initialHP = HP;

		// Smoke starts hidden; only the half-health check in OnTriggerEnter2D turns it on.
		DamageSmoke.SetActive(false);

        base.Start();

    }

    public override void Update ()
    {
		if (UnitsController.Instance.Tower.HP > 0 && !IsHited)
		{
			if (Vector3.SqrMagnitude(StopPoint.transform.position - transform.position) > 0.001f)
			{
				transform.position = Vector3.MoveTowards(transform.position, StopPoint.transform.position, Speed * Time.deltaTime);
			}

			if (transform.position.x <= StartShootingRim && Time.time - _previousShotTime > ShotDelay * ShotDelayMultiplier) 
			{
				Shoot();      	
				_previousShotTime = Time.time ;
			}

			SoundController.Instance.PlaySound("Boat_Engine", true);
		}
    }

	public override void Shoot()
	{
		// The flag picks the launch point and is flipped after every shot, so shots alternate
		// between the two points whatever the starting value.
		var shootingPoint = IsAdditionShootingPointEnabled ? AdditionShootingPoint : ShootingPointTransform;

		var bullet = (TankBullet)GameObject.Instantiate (BulletPrefab, IsAdditionShootingPointEnabled? AdditionShootingPoint.position :  shootingPoint.position, shootingPoint.rotation);
		// The velocity is set right after spawning, from BallisticVelocity toward
		// ShootingTargetPosition with 30 as its second argument.
		bullet.rigidbody2D.velocity = BallisticVelocity (ShootingTargetPosition, 30);
		bullet.TargetPosition = ShootingTargetPosition;
		bullet.Speed = 1.5f;
		bullet.Damage = Damage;
        IsAdditionShootingPointEnabled = !IsAdditionShootingPointEnabled;

		SoundController.Instance.PlaySound("Enemy_ShootRocket", false);

		base.Shoot ();                
	}

	private void OnTriggerEnter2D(Collider2D collider2d)
	{
		if (IsHited) return;

		var damage = 0;
		if (collider2d.name.Contains("BazookaBulletExplode"))
		{
			damage = collider2d.GetComponent<BazookaBulletExplode>().Damage;
		}
		else if (collider2d.name.Contains("BazookaBullet"))
		{
			damage = 0;
		}
		else if (collider2d.name.Contains("NukeExplode"))
		{
			damage = 100500;
		}
		HP -= damage;

		// This uses integer division: with initialHP 9 the smoke appears at HP 4 or less, and the
		// HP > 0 test stops it on the killing hit.
		if (HP > 0 && damage > 0 && HP <= initialHP / 2)
		{
			DamageSmoke.SetActive(true);
		}

		if (HP <= 0)
		{
			var fixDeathColliders = transform.GetComponentsInChildren<Collider2D>();
			foreach (var dcollider2d in fixDeathColliders) 
			{
				if(dcollider2d.gameObject != gameObject)
				{
					dcollider2d.isTrigger = false;			
				}
			}
			
			var bodies = transform.GetComponentsInChildren<Rigidbody2D>();
			foreach (var body in bodies) 
			{
				if(body.gameObject != gameObject)
				{
					body.isKinematic = false;		
					// Children get only a 0.1 torque and no push, unlike the push given in Tank
					// and Submarine.
					body.AddTorque(0.1f);
				}
			}

			SoundController.Instance.PlaySound("Enemy_Death", false);

			DamageSmoke.SetActive(false);
			// A 1.5 s delay, half a second longer than the other units in this document.
			Destroy(gameObject, 1.5f);

			Death();

			IsHited = true;
		}
	}
}
