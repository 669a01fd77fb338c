/*
 * A unit that walks to its StopPoint and, instead of shooting, toggles its Barier object each
 * cooldown period; while the barrier is active, every trigger hit is ignored. Only bazooka
 * explosions and nukes hurt it, and direct bazooka bullets deal 0. Death makes child colliders
 * solid, releases child rigidbodies with a push, hides the barrier and destroys the unit after one
 * second.
 */
using UnityEngine;

public class R2D2 : Unit 
{                                                                                                                       
    public TankBullet BulletPrefab;
	public TankExplode TankExplodePrefab;

	public GameObject Barier;


    public override void Start ()
    {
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
			if (Time.time - _previousShotTime > ShotDelay * ShotDelayMultiplier) 
			{
				// The shot timer from Unit is reused as the barrier period: with a period of 2 s,
				// the barrier is on for 2 s, then off for 2 s.
				Barier.SetActive(!Barier.activeSelf);
				_previousShotTime = Time.time;
			}
		}
    }

    private void OnTriggerEnter2D(Collider2D collider2d)
    {
		// The barrier check comes before any damage is read, so a hit during the active phase has
		// no effect at all.
		if (IsHited || Barier.activeSelf) return;
		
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
			Death();
			IsHited = true;
		}
    }

    public override void Death()
    {
		var fixDeathColliders = transform.GetComponentsInChildren<Collider2D>();
		foreach (var dcollider2d in fixDeathColliders) 
		{
			// GetComponentsInChildren also returns the root's own components; this test leaves the
			// root alone and changes only the child parts.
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
				body.AddForce(new Vector2(Random.Range(50f, 70f), Random.Range(10f, 30f)));
			}
		}
		
		// Turned off so the barrier does not remain on the wreck.
		Barier.SetActive(false);

		SoundController.Instance.PlaySound("R2D2_Death", false);

		base.Death();

		Destroy(gameObject, 1f);
	}
}
