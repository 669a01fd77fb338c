/*
 * A walking robot that fires MarineBullet shots like the marine, but takes damage only from
 * bazooka explosions and nukes. Start records initialHP for a half-health test. Update moves
 * toward StopPoint, shoots on cooldown and keeps requesting the looping ride sound.
 * OnTriggerEnter2D turns the children into loose physics debris on death; a non-lethal hit that
 * leaves half health or less shows DamageSmoke instead.
 */
using UnityEngine;

public class Robot : Unit 
{
	public MarineBullet BulletPrefab;

	public GameObject DamageSmoke;

    private int initialHP;

	public override void Start ()
	{
        // Saved before any damage arrives, because the half-health threshold in OnTriggerEnter2D
        // is based on it.
        initialHP = HP;

		base.Start ();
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
				_previousShotTime = Time.time;
			}

			SoundController.Instance.PlaySound("Tank_Ride", true);
		}
	}

	public override void Shoot() 
	{
		var bullet = (MarineBullet)GameObject.Instantiate(BulletPrefab, ShootingPointTransform.position, ShootingPointTransform.rotation);
		bullet.TargetPosition = ShootingTargetPosition;
		bullet.Speed = 2.5f;
		bullet.Damage = Damage;

		SoundController.Instance.PlaySound("Laser_Shoot", false);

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
                    body.AddForce(new Vector2(UnityEngine.Random.Range(50f, 70f), UnityEngine.Random.Range(10f, 30f)));
                }
            }

            // Destruction is delayed one second so the freed child bodies can fall before the
            // object goes.
            Destroy(gameObject, 1f);

			IsHited = true;
			Death();
		}

		// This uses integer division: with initialHP 15 the smoke appears at HP 7 or less, and the
		// HP > 0 test keeps it off on the killing hit.
		if (damage > 0 && HP <= initialHP / 2 && HP > 0) 
		{
			DamageSmoke.SetActive (true);
			// A rim of 100500 makes the x test in Update pass for any x below it, so a damaged
			// robot then fires whenever the cooldown allows.
			StartShootingRim = 100500f;                
		}
	}

	public override void Death()
	{
		SoundController.Instance.PlaySound("Enemy_Death", false);

		// Hides the smoke that the half-health check may have turned on.
		DamageSmoke.SetActive (false);

		base.Death();
	}
}
