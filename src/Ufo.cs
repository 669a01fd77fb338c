/*
 * Controls a flying enemy that drifts between five fixed points, choosing a random new one each
 * time it arrives. It fires laser bullets on a timer wherever it is, aiming the shooting point at
 * the target first. Direct bazooka bullets do no damage; explosions and nukes do, and smoke
 * appears once HP falls to half or less. At zero HP its child colliders and rigidbodies become
 * solid and get a random push, and the root collider is turned off. The root object is destroyed
 * after two seconds, or sooner when the falling wreck touches "Ground", which spawns an explosion.
 */
using UnityEngine;
using System.Linq;

public class Ufo : Unit {

	public MarineBullet BulletPrefab;

	public TankBulletExplode SelfExplodePrefab;

	public GameObject DamageSmoke;

	public Vector3[] UfoStopPoints;
	private Vector3 curStopPoint;

	private float initialHP;

	void Start () {
		// Captured before any damage as the baseline for the half-HP smoke check.
		initialHP = HP;
		UfoStopPoints = new Vector3[5];
		UfoStopPoints[0] = new Vector3(0, 0.7f);
		UfoStopPoints[1] = new Vector3(1f, 0.5f);
		UfoStopPoints[2] = new Vector3(-1f, 0.5f);
		UfoStopPoints[3] = new Vector3(0.6f, 0);
		UfoStopPoints[4] = new Vector3(-0.6f, 0);
		// Integer range with an exclusive max gives 0 to 4.
		int ufoStopPointIdx = Random.Range(0, UfoStopPoints.Length);
		curStopPoint = UfoStopPoints[ufoStopPointIdx];
		base.Start();
	}
	
	// Update is called once per frame
	void Update () {
		if (UnitsController.Instance.Tower.HP > 0 && !IsHited)
		{
			if (Vector3.SqrMagnitude(curStopPoint - transform.position) > 0.001f)
			{
				transform.position = Vector3.MoveTowards(transform.position, curStopPoint, Speed * Time.deltaTime);
			}
			else
			{
				// The same point may come up again; the next frame then picks once more, since it
				// is still within reach.
				int ufoStopPointIdx = Random.Range(0, UfoStopPoints.Length);
				curStopPoint = UfoStopPoints[ufoStopPointIdx];
			}

			// Unlike Unit.Update, there is no StartShootingRim check, so firing starts as soon as
			// the delay passes.
			if (Time.time - _previousShotTime > ShotDelay * ShotDelayMultiplier)
			{
				Shoot();
				_previousShotTime = Time.time;
			}
		}
	}

	public override void Shoot () {
		Quaternion relativeRotation = Quaternion.LookRotation(ShootingPointTransform.position - ShootingTargetPosition, ShootingPointTransform.TransformDirection(Vector3.up));
		// Only the z and w parts of the look rotation are kept, so the shooting point turns about
		// the z axis in the 2D plane.
		ShootingPointTransform.rotation = new Quaternion(0, 0, relativeRotation.z, relativeRotation.w);
		MarineBullet newBullet = Instantiate(BulletPrefab, ShootingPointTransform.position, ShootingPointTransform.rotation) as MarineBullet;
		newBullet.TargetPosition = ShootingTargetPosition;
		newBullet.Speed = 2.5f;
		newBullet.Damage = Damage;
		SoundController.Instance.PlaySound("Laser_Shoot", false);
		base.Shoot();
	}

	void OnTriggerEnter2D(Collider2D collider2d)
	{
		if (IsHited) 
			return;

		int damage = 0;
		if(collider2d.name.Contains("BazookaBulletExplode"))
		{
			damage = collider2d.GetComponent<BazookaBulletExplode>().Damage;
		}
		else if (collider2d.name.Contains("BazookaBullet"))
		{
			// A direct bullet hit is ignored; only its explosion counts.
			damage = 0;
		}
		else if(collider2d.name.Contains("NukeExplode"))
		{
			damage = 100500;
		}
		HP -= damage;
		// initialHP is a float, so with 10 starting HP the smoke turns on for any damaging hit
		// that leaves HP from 1 to 5.
		if(damage>0&&HP>0 && HP <= initialHP / 2) {
			DamageSmoke.SetActive(true);
		}
		if (HP <= 0)
		{
			Collider2D[] colliders = transform.GetComponentsInChildren<Collider2D>();
			for(int i=0;i<colliders.Length;++i)
			{
				// The root object is skipped; only the child parts become solid colliders that can
				// land on the ground.
				if(colliders[i].gameObject != gameObject)
					colliders[i].isTrigger = false;
			}

			Rigidbody2D[] rigidbodies = transform.GetComponentsInChildren<Rigidbody2D>();
			for(int i=0;i<rigidbodies.Length;++i)
			{
				if(rigidbodies[i].gameObject != gameObject)
				{
					rigidbodies[i].isKinematic = false;
					rigidbodies[i].AddForce(new Vector2(Random.Range(-50f,70f),Random.Range(10f,50f)));
				}
			}
			DamageSmoke.SetActive(false);
			// Turning off the root trigger stops further OnTriggerEnter2D hits from the falling
			// wreck.
			collider2D.enabled = false;
			Destroy(gameObject, 2.0f);
			Death();
			IsHited = true;
		}
	}

	void OnCollisionEnter2D(Collision2D collision2d) {
		// Collisions only matter after death, once the child colliders are no longer triggers.
		if (!IsHited)
			return;
		if (collision2d.collider.name.Contains( "Ground")) {
			Instantiate(SelfExplodePrefab, transform.position, transform.rotation);
			Death();
			Destroy(gameObject);
			DamageSmoke.SetActive(false);
		}
	}
	
}
