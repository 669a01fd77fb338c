/*
 * Drives an enemy soldier that walks to its StopPoint and shoots MarineBullet copies at the tower,
 * switching between its walk and idle animations. While CanShoot is true, CurrentDelayTime follows
 * the clock every frame. A hit that does damage but does not kill sets CanShoot to false, which
 * stops fire until DelayAfterFirstHit seconds after the last frame before the hit. Death throws
 * the gun off as a free rigidbody, plays one of two voice clips and removes the object after one
 * second.
 */
using UnityEngine;

public class Terminator : Unit {

	public MarineBullet BulletPrefab;

	public Rigidbody2D GunRigidbody2D;

	public float CurrentDelayTime;
	/// <summary>
	/// Pause in seconds after a non-lethal hit; for example, a last free frame at 9.98 lets fire
	/// resume once Time.time passes 11.48.
	/// </summary>
	private float DelayAfterFirstHit = 1.5f;
	public bool CanShoot = true;

	public override void Start () {
		base.Start();
	}

	// Update is called once per frame
	public override void Update () {
		if (UnitsController.Instance.Tower.HP > 0 && !IsHited)
		{
			if (Vector3.SqrMagnitude(StopPoint.transform.position - transform.position) > 0.001f)
			{
				transform.position = Vector3.MoveTowards(transform.position, StopPoint.transform.position, Speed * Time.deltaTime);
				if(!UnitAnimator.GetCurrentAnimatorStateInfo(0).IsName("WalkWithGun")){
					UnitAnimator.SetTrigger("WalkWithGun");
				}
			}
			else
			{
				if(!UnitAnimator.GetCurrentAnimatorStateInfo(0).IsName("Idle")){
					UnitAnimator.SetTrigger("Idle");
				}
			}
			// The else branch only runs while CurrentDelayTime is frozen, because the line below
			// stops updating it once CanShoot is false.
			if(CanShoot){
				// With ShotDelay 2 and multiplier 1, a shot needs more than 2 seconds since the
				// previous one, and the unit's x must be at or left of its randomised rim.
				if (transform.position.x <= StartShootingRim && Time.time - _previousShotTime > ShotDelay * ShotDelayMultiplier)
				{
					Shoot();
					_previousShotTime = Time.time;
				}
				CurrentDelayTime = Time.time;
			}else{
				if (Time.time - CurrentDelayTime > DelayAfterFirstHit) {
					CanShoot = true;
				}
			}
			
		}
	}

	public override void Shoot () {
		// Each bullet copies this unit's randomised ShootingTargetPosition and its Damage, and
		// gets a fixed speed of 2.5.
		MarineBullet newBullet = Instantiate(BulletPrefab, ShootingPointTransform.position, ShootingPointTransform.rotation) as MarineBullet;
		newBullet.TargetPosition = ShootingTargetPosition;
		newBullet.Speed = 2.5f;
		newBullet.Damage = Damage;
		if(!UnitAnimator.GetCurrentAnimatorStateInfo(0).IsName("Shoot")){
			UnitAnimator.SetTrigger("Shoot");
		}
		SoundController.Instance.PlaySound("Enemy_MarineShoot", false);
		base.Shoot();
	}

	void OnTriggerEnter2D(Collider2D collider2d)
	{
		if (IsHited) 
			return;

		int damage = 0;
		// "BazookaBulletExplode" contains "BazookaBullet", so the explosion must be tested first
		// or it would be read as a plain bullet; any other collider deals 0.
		if (collider2d.name.Contains("BazookaBulletExplode"))
		{
			damage = collider2d.GetComponent<BazookaBulletExplode>().Damage;
		}
		else if (collider2d.name.Contains("BazookaBullet"))
		{
			damage = collider2d.GetComponent<BazookaBullet>().Damage;
		}
		else if(collider2d.name.Contains("NukeExplode"))
		{
			damage = 100500;
		}
		HP -= damage;
		if (HP <= 0)
		{
			Death();
			// Set after Death so later triggers during the one-second fade are ignored.
			IsHited = true;
		}
		else
		if(CanShoot&&damage>0){
			CanShoot = false;
		}
	}

	public override void Death ()
	{
		// The int Random.Range excludes its max, so this fires "Death_01" or "Death_02".
		UnitAnimator.SetTrigger("Death_0"+Random.Range(1,3));
		GunRigidbody2D.isKinematic = false;
		GunRigidbody2D.AddForce(new Vector2(Random.Range(-100f,100f), Random.Range(50f, 100f)));
		GunRigidbody2D.AddTorque(1);
		// Yields 0 or 1, giving each voice clip an even chance.
		int idx = Random.Range(0,2);
		if(idx>0){
			SoundController.Instance.PlaySound("Terminator_BeBack", false);
		}else{
			SoundController.Instance.PlaySound("Terminator_Asta", false);
		}
		base.Death();
		Destroy(this.gameObject, 1.0f);
	}
}
