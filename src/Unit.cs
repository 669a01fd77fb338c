/*
 * Provides the shared enemy state and default behaviour for the other enemy types. Start picks a
 * random tower target, sets a firing rim up to 0.3 right of StartShootingPoint, and cuts Speed to
 * 80–100%. Update walks toward StopPoint and calls the overridable Shoot on a timer once the rim
 * is reached. Death turns off the collider and adds a frag to SurpriseController.
 */
using UnityEngine;

public class Unit : MonoBehaviour {

	public int HP;
	public int Damage;
	public float StartShootingRim;
	public float Speed = 0.5f;
	public StopPoint StopPoint;
	public Vector3 ShootingTargetPosition;
	public Transform ShootingPointTransform;
	public float ShotDelay = 2;
	public float ShotDelayMultiplier = 1;
	public bool IsHited;
	public float _previousShotTime;
	public Animator UnitAnimator;

	public virtual void Start () {
		ShootingTargetPosition = UnitsController.Instance.ShootingTargets[Random.Range(0, UnitsController.Instance.ShootingTargets.Count)].position;
		// Units fire only at x at or left of this value, so the random offset spreads out when
		// each unit starts firing.
		StartShootingRim = UnitsController.Instance.StartShootingPoint.position.x + Random.Range(0f, 0.3f);
		Speed *= Random.Range(0.8f, 1f);
	}

	public virtual void Update () {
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
		}
		
	}

	public virtual void Shoot () {

	}

	/// <summary>
	/// Returns the launch velocity for a projectile fired at the given angle to reach the target.
	/// It uses horizontal distance d and height gap h, and applies v = sqrt(g·(d + h/tan a) / sin
	/// 2a). For example, at 45° with a target 1 unit away on the same level, v = sqrt(9.81) ≈ 3.13.
	/// </summary>
	protected Vector3 BallisticVelocity(Vector3 target, float angle)
	{
		Vector3 direction = target - ShootingPointTransform.position;
		float h = direction.y;
		direction.y = 0;
		float distance = direction.magnitude;
		float a = angle * Mathf.Deg2Rad;
		// The flattened direction is raised to the launch angle before being normalised.
		direction.y = distance * Mathf.Tan(a);
		distance += h / Mathf.Tan(a);
		// Uses the 3D Physics.gravity setting, not the 2D one.
		float velocity = Mathf.Sqrt(distance * Physics.gravity.magnitude / Mathf.Sin(2 * a));
		return velocity * direction.normalized;
	}
	public virtual void Death()
	{
		
		collider2D.enabled = false;
		SurpriseController.Instance.FragsToSurprise++;
	}
}
