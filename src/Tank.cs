/*
 * A tank that drives to its StopPoint and fires TankBullet shells with a ballistic velocity once
 * past StartShootingRim. The ride sound is requested only while it is moving. Hits count only from
 * bazooka explosions and nukes. Any damaging hit it survives shows smoke and lets it fire from
 * anywhere. A lethal hit goes through Death, which turns the child parts into solid debris with a
 * push, hides smoke and trail, spawns TankExplode and destroys the tank after a second.
 */
using UnityEngine;

public class Tank : Unit
{                   
	public TankBullet BulletPrefab;
	public Transform Barrel;
	public TankExplode TankExplodePrefab;

	public GameObject DamageSmoke;
	public GameObject TrailsmokeSlower;


	public override void Start ()
	{
		DamageSmoke.SetActive(false);
		// The trail smoke shows from the start and is hidden only in Death.
		TrailsmokeSlower.SetActive(true);

		base.Start ();
	}

    public override void Update ()
    {
		if (UnitsController.Instance.Tower.HP > 0 && !IsHited)
		{
			if (Vector3.SqrMagnitude(StopPoint.transform.position - transform.position) > 0.001f)
			{
				transform.position = Vector3.MoveTowards(transform.position, StopPoint.transform.position, Speed * Time.deltaTime);
				
				SoundController.Instance.PlaySound("Tank_Ride", true);
			}

			if (transform.position.x <= StartShootingRim && Time.time - _previousShotTime > ShotDelay * ShotDelayMultiplier) 
			{
				Shoot();        
				
				_previousShotTime = Time.time;
			}
		}
    }

	public override void Shoot()
	{
		var bullet = (TankBullet)GameObject.Instantiate (BulletPrefab, ShootingPointTransform.position, ShootingPointTransform.rotation);
		bullet.rigidbody2D.velocity = BallisticVelocity (ShootingTargetPosition, 30);
        bullet.TargetPosition = ShootingTargetPosition;
		bullet.Speed = 2.5f;
		bullet.Damage = Damage;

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
            // A direct bazooka hit is recognised but deals no damage; only the explosion collider
            // hurts the tank.
            damage = 0;
        }
		else if (collider2d.name.Contains("NukeExplode"))
        {
            damage = 100500;
        }
		HP -= damage;

		if (HP <= 0)
		{
			Death();
			
			IsHited = true;
		}

		// There is no half-health test here, unlike Robot and Ship: any hit that leaves HP above 0
		// shows smoke.
		if (damage > 0 && HP > 0) 
		{
			DamageSmoke.SetActive (true);	
			// With the rim at 100500, the x test in Update passes for any x below it, so shooting
			// then depends on the cooldown alone.
			StartShootingRim = 100500f;                
		}

	}

	public override void Death()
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
				// Each child is pushed 50 to 70 to the right and 10 to 30 upward.
				body.AddForce(new Vector2(UnityEngine.Random.Range(50f, 70f), UnityEngine.Random.Range(10f, 30f)));
			}
		}

		TrailsmokeSlower.SetActive(false);
		DamageSmoke.SetActive(false);
		Instantiate (TankExplodePrefab,transform.position,transform.rotation);
		Destroy (gameObject,1f);

		base.Death();

		SoundController.Instance.PlaySound("Enemy_Death", false);
	}
}
