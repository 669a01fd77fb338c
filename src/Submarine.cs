/*
 * A submarine that keeps requesting its looping sonar sound and leaves the rest of each frame to
 * Unit.Update. Shoot spawns a torpedo Unit and adds it to UnitsController.Instance.ActiveUnits.
 * Damage comes only from bazooka explosions and nukes. On death the children fall away, a splash
 * sound and TankExplode play, and the Explode coroutine removes the sub after 0.8 seconds.
 */
using UnityEngine;
using System.Collections;

public class Submarine : Unit 
{                                                                                                                       
    public Unit TorpedoPrefab;
    public Transform Barrel;

    public TankExplode TankExplodePrefab;

    public override void Start ()
    {
        base.Start();
    }

    public override void Update ()
    {
        SoundController.Instance.PlaySound("Submarine_sonar", true);

        base.Update();
    }

    public override void Shoot()
    {
        var unit = (Unit)GameObject.Instantiate(TorpedoPrefab, ShootingPointTransform.position, ShootingPointTransform.rotation);
        // Spawned torpedoes are registered in ActiveUnits along with the other units.
        UnitsController.Instance.ActiveUnits.Add(unit);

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
					// Each child is pushed 50 to 70 to the right and 10 to 30 upward.
					body.AddForce(new Vector2(UnityEngine.Random.Range(50f, 70f), UnityEngine.Random.Range(10f, 30f)));
				}
			}
			SoundController.Instance.PlaySound("Water_Splash", false);

			Instantiate(TankExplodePrefab, transform.position, transform.rotation);
			// The coroutine is started by name, so this string must match the Explode method.
			StartCoroutine("Explode");

			Death();
			IsHited = true;
		}
    }

	IEnumerator Explode()
	{
		// The delay lets the explosion and the falling parts show before the object is removed.
		yield return new WaitForSeconds(0.8f);

		Destroy(gameObject);
	}
}
