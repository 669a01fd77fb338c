/*
 * A mine that drifts toward the tower's x on its own row and explodes on any recognised hit. Every
 * handled hit deals 100500 damage. Bazooka and nuke hits also add a frag to SurpriseController,
 * and touching the tower takes 100500 HP from the tower. On death it spawns a TankBulletExplode
 * and is destroyed at the end of the frame.
 */
using UnityEngine;

public class NavalMine : Unit 
{
	public Vector3 TargetPosition;

	public TankBulletExplode TankBulletExplode;

	public override void Start ()
	{
		TargetPosition = new Vector2(UnitsController.Instance.Tower.transform.position.x, transform.position.y);
		base.Start ();
	}

	public override void Update ()
	{
		// Movement stops when the tower is at 0 HP, when the mine is hit, or within about 0.03
		// units of the target.
		if (UnitsController.Instance.Tower.HP > 0 && !IsHited && Vector3.SqrMagnitude(TargetPosition - transform.position) > 0.001f)
		{
			transform.position = Vector3.MoveTowards(transform.position, TargetPosition, Speed * Time.deltaTime);
		}
	}

	private void OnTriggerEnter2D(Collider2D collider2d)
	{
		if (IsHited) return;

		var damage = 0;
		if (collider2d.name.Contains("BazookaBulletExplode"))
		{
			damage = 100500;
			SurpriseController.Instance.FragsToSurprise += 1;
		}
		else if (collider2d.name.Contains("BazookaBullet"))
		{
			damage = 100500;
			SurpriseController.Instance.FragsToSurprise += 1;
		}
		else if (collider2d.name.Contains("Tower"))
		{
			damage = 100500;
			UnitsController.Instance.Tower.HP -= damage;
		}
		else if (collider2d.name.Contains("NukeExplode"))
		{
			damage = 100500;
			SurpriseController.Instance.FragsToSurprise += 1;
		}

		// A collider matching no name leaves damage at 0, so HP does not change.
		HP -= damage;
		if (HP <= 0)
		{
			rigidbody2D.isKinematic = false;
			Instantiate(TankBulletExplode, transform.position, transform.rotation);

			IsHited = true;
			Destroy(gameObject);
		}
	}
}
