/*
 * Plain data holder for a projectile's target, speed and damage.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
	#region Public Properties
	public Vector3 TargetPosition;
	public float Speed;
	public int Damage;
	#endregion
}
