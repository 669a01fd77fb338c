/*
 * An infantry unit that walks to its StopPoint, idles there, and fires MarineBullet prefabs at
 * ShootingTargetPosition once it has reached StartShootingRim. Update drives both movement and the
 * shot cooldown. Shoot builds and configures each bullet. OnTriggerEnter2D applies hit damage and
 * hands off to Death, which flings the gun loose and destroys the object a second later.
 */
using UnityEngine;

public class MarineUnit : Unit 
{
	public MarineBullet BulletPrefab;

	public Rigidbody2D GunRigidbody2D;

	public override void Start ()
	{
        // Each marine gets a random scale and animator speed between 0.8 and 1.0 of the prefab's,
        // so units in a group differ.
        transform.localScale *= Random.Range(0.8f, 1.0f);

        UnitAnimator.speed *= Random.Range(0.8f, 1f);
        base.Start ();
	}

	public override void Update ()
	{
		if (UnitsController.Instance.Tower.HP > 0 && !IsHited)
		{
			// Squared distance avoids a square root; 0.001 squared is about 0.03 units of real
			// distance.
			if (Vector3.SqrMagnitude(StopPoint.transform.position - transform.position) > 0.001f)
			{
				transform.position = Vector3.MoveTowards(transform.position, StopPoint.transform.position, Speed * Time.deltaTime);

				if (!UnitAnimator.GetCurrentAnimatorStateInfo(0).IsName("WalkWithGun")) UnitAnimator.SetTrigger("WalkWithGun");
			}
			else
			{
				if (!UnitAnimator.GetCurrentAnimatorStateInfo(0).IsName("Idle")) UnitAnimator.SetTrigger("Idle");
			}

			// Shooting needs x at or left of StartShootingRim and a cooldown of ShotDelay *
			// ShotDelayMultiplier seconds; for example, 2 * 1.5 allows one shot every 3 seconds.
			if (transform.position.x <= StartShootingRim && Time.time - _previousShotTime > ShotDelay * ShotDelayMultiplier) 
			{
				Shoot();      
				_previousShotTime = Time.time;
			}
		}
	}

	public override void Shoot() 
	{
		var bullet = (MarineBullet)GameObject.Instantiate(BulletPrefab, ShootingPointTransform.position, ShootingPointTransform.rotation);
		bullet.TargetPosition = ShootingTargetPosition;
		bullet.Speed = 2.5f;
		// The bullet carries this unit's Damage, so the damage value lives on the shooter, not on
		// the prefab.
		bullet.Damage = Damage;

		if (!UnitAnimator.GetCurrentAnimatorStateInfo(0).IsName("Shoot")) UnitAnimator.SetTrigger("Shoot");

		SoundController.Instance.PlaySound("Enemy_MarineShoot", false);

		base.Shoot ();                
	}

	private void OnTriggerEnter2D(Collider2D collider2d)
	{
		if (IsHited) return;

		var damage = 0;
		// As in the other units, the Explode name is checked before its prefix "BazookaBullet".
		if (collider2d.name.Contains("BazookaBulletExplode"))
		{
			damage = collider2d.GetComponent<BazookaBulletExplode>().Damage;
		}
		else if (collider2d.name.Contains("BazookaBullet"))
		{
			damage = collider2d.GetComponent<BazookaBullet>().Damage;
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
	}

	public override void Death()
	{
		UnitAnimator.SetTrigger("Death_0" + Random.Range(1, 3));

		GunRigidbody2D.isKinematic = false;
		// The gun is pushed 100 to the left or right at most, and 50 to 100 upward.
		GunRigidbody2D.AddForce(new Vector2(Random.Range(-100f, 100f), Random.Range(50f, 100f)));
		GunRigidbody2D.AddTorque(1);

		SoundController.Instance.PlaySound("Enemy_Death" + Random.Range(0, 4), false);

		base.Death();

		// The one-second delay leaves time for the death animation and the falling gun before
		// removal.
		Destroy(gameObject, 1f);
	}
}
