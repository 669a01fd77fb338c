/*
 * An enemy that drives straight at the tower along its own row and blows up on contact or when
 * killed. Start fixes the target at the tower's x and the unit's own y. Update moves toward that
 * target while the tower still has HP. OnTriggerEnter2D turns hits into damage and calls Death,
 * which throws off the gun and flag, spawns an explosion and destroys the object.
 */
using UnityEngine;

public class Kamikadze : Unit
{
	public Vector3 TargetPosition;

	public Rigidbody2D GunRigidbody2D;
	public Rigidbody2D FlagRigidbody2D;

	public TankBulletExplode TankBulletExplode;

	public override void Start()
	{
		// Captured once, so the unit keeps its spawn height and does not follow the tower if it
		// later moves.
		TargetPosition = new Vector2(UnitsController.Instance.Tower.transform.position.x, transform.position.y);
		base.Start();
	}

	public override void Update()
	{
		if (UnitsController.Instance.Tower.HP > 0 && !IsHited && Vector3.SqrMagnitude(TargetPosition - transform.position) > 0.001f)
		{
			transform.position = Vector3.MoveTowards(transform.position, TargetPosition, Speed * Time.deltaTime);

			if (!UnitAnimator.GetCurrentAnimatorStateInfo(0).IsName("Kamikadze")) UnitAnimator.SetTrigger("Kamikadze");
		}
	}

	private void OnTriggerEnter2D(Collider2D collider2d)
	{
		// Once dead, further hits are ignored, so Death runs only once.
		if (IsHited) return;

		var damage = 0;
		// The Explode name is tested first because "BazookaBulletExplode" also contains
		// "BazookaBullet".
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
			// Touching the tower takes 100500 HP from the tower and deals the same to this unit,
			// so a kamikaze with HP up to 100500 dies on contact.
			damage = 100500;
			UnitsController.Instance.Tower.HP -= damage;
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
		// Random.Range on ints excludes the upper bound, so this fires "Death_01" or "Death_02".
		UnitAnimator.SetTrigger("Death_0" + Random.Range(1, 3));

		GunRigidbody2D.isKinematic = false;
		GunRigidbody2D.AddForce(new Vector2(Random.Range(-10f, 10f), Random.Range(10f, 10f)));
		GunRigidbody2D.AddTorque(1);

		FlagRigidbody2D.isKinematic = false;
		FlagRigidbody2D.AddForce(new Vector2(Random.Range(-10f, 10f), Random.Range(10f, 10f)));
		FlagRigidbody2D.AddTorque(1);

		Instantiate(TankBulletExplode, transform.position, transform.rotation);

		// Random.Range(0, 4) picks one of "Enemy_Death0" to "Enemy_Death3".
		SoundController.Instance.PlaySound("Enemy_Death" + Random.Range(0, 4), false);

        // Removal happens at the end of this frame, with no delay for the death animation.
        Destroy(gameObject);
	}
}
