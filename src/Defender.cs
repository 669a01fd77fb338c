/*
 * The player's bazooka. Pressing on it starts a drag that aims the weapon, sets bullet velocity
 * from pull length and direction, and draws a predicted arc. With auto fire, bullets repeat while
 * the mouse is held and stop on release; without it, one shot fires on release. Dragging and
 * shooting only happen in the Game or PreGame states; any other state, or a game reset, ends the
 * drag through OnMouseUp.
 */
using System.Collections.Generic;
using UnityEngine;

public class Defender : MonoBehaviour
{
	#region Public Properties
	public int HP;
	public int Damage;
	#endregion
	
	#region Private Properties
	bool _clickedOn;
	/// <summary>
	/// Square of MaxStretch, set in Start, so it can be compared with squared pull lengths without
	/// a square root.
	/// </summary>
	float _maxStretchSqr;
	/// <summary>
	/// A ray from the pivot whose direction alone is updated, used to clamp the dragger onto the
	/// stretch circle.
	/// </summary>
	Ray _rayToMouse;
	/// <summary>
	/// Squared pull length, which scales bullet speed.
	/// </summary>
	float _stretch;			
	#endregion

	#region Public Variables
	public Transform Bazooka;
	public Transform Dragger;
	public LineRenderer TrajectoryRenderer;
	/// <summary>
	/// The last velocity computed by Dragging; Shoot uses it as it is.
	/// </summary>
	public Vector3 MBulletVelocity;
	public Transform ShootingPoint;
	public BazookaBullet BazookaBulletPrefab;
	#endregion

	#region Public Constants
	public float MaxStretch = 3.0f;
	public int SegmentCount = 50;
	public float SegmentScale = 0.1f;
	public float VelocityMultiplier = 3.0f;
	#endregion

	#region Private Vairaibles
	/// <summary>
	/// With this on, OnMouseDown repeats Shoot every AutoFireTime seconds after a 0.5 s delay.
	/// </summary>
	private bool IsAutoFire = true;
	private float AutoFireTime = 1.2f;
	#endregion

	#region Unity Methods
	void Start()
	{
		_maxStretchSqr = MaxStretch * MaxStretch;
		_rayToMouse = new Ray(transform.position, Vector3.zero);

		Dragger.gameObject.SetActive(false);
		TrajectoryRenderer.gameObject.SetActive(false);

		// A reset ends any active drag and its repeating fire.
		GameController.Instance.OnGameReset += OnMouseUp;
	}

	void Update()
	{
		if(_clickedOn)
		{
			if(GameController.Instance.State == GameController.GameState.Game ||
				GameController.Instance.State == GameController.GameState.PreGame)
			{
				Dragging();
			}
			else
			{
				// Leaving the playing states mid-drag releases the drag as if the mouse went up.
				OnMouseUp();
			}
		}
	}

	void OnMouseDown()
	{
		_clickedOn = true;
		Dragger.gameObject.SetActive(true);
		TrajectoryRenderer.gameObject.SetActive(true);

		if(IsAutoFire)
			InvokeRepeating("Shoot", 0.5f, AutoFireTime);
	}

	void OnMouseUp()
	{
		_clickedOn = false;
		Dragger.gameObject.SetActive(false);
		TrajectoryRenderer.gameObject.SetActive(false);

		if(IsAutoFire)
			CancelInvoke("Shoot");
		else
			Shoot();
	}
	#endregion

	#region Implementation
	void Shoot()
	{
		if(GameController.Instance.State == GameController.GameState.Game ||
			GameController.Instance.State == GameController.GameState.PreGame)
		{
			var bazookaBullet = (BazookaBullet)Instantiate(BazookaBulletPrefab, ShootingPoint.position, ShootingPoint.rotation);
			bazookaBullet.gameObject.rigidbody2D.velocity = MBulletVelocity;
			bazookaBullet.Damage = Damage;

			SoundController.Instance.PlaySound("Defender_Shoot", false);				
		}
		else
		{
			OnMouseUp();
		}
	}

	private void Dragging()
	{
		Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Vector2 p = mousePos - transform.position;   // vector from catapult pivot position to mouse position
		_stretch = p.sqrMagnitude;  // actual stretch distance

		// restrict catapult pull within the stretch circle
		if (_stretch > _maxStretchSqr)
		{
			_rayToMouse.direction = p;   
			mousePos = _rayToMouse.GetPoint(MaxStretch);   // make sure mouse position is with the max stretch length circle
			_stretch = _maxStretchSqr;   // and the shot no faster than at that circle
		}
		
		// Set the catapult anchor to the position of the dragger
		mousePos.z = 0.0f;
		Dragger.transform.position = mousePos;
		
		// Speed grows with the square of pull length, opposite to the pull: a 2-unit pull gives 4
		// × 3 = 12, and the 3-unit cap gives 9 × 3 = 27.
		var diff = (Vector3)p;
		float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
		// The 180 degree offset turns the bazooka away from the pull, the way the bullet will fly.
		Bazooka.rotation = Quaternion.AngleAxis(180 + angle, Vector3.forward);

		// Bullet velocity (depends on how much you pull
		MBulletVelocity = -diff.normalized * _stretch * VelocityMultiplier;

		// Trajectory
		DrawTrajectory(MBulletVelocity);
	}

	void DrawTrajectory(Vector3 velocity)
	{
		// Each step covers a path length of SegmentScale: the time step is SegmentScale divided by
		// current speed, so faster shots take shorter steps; zero velocity gives a zero step and
		// no movement.
		var points = new List<Vector3>();
		var pos_cur = TrajectoryRenderer.transform.position;
		points.Add(pos_cur);

		var totalDistance = 0.0f;
		Vector3 vel_cur = velocity;
		for (int i = 1; i < SegmentCount; ++i)
		{
			// approximate using Euler integration
			var time = vel_cur.sqrMagnitude != 0 ? SegmentScale / vel_cur.magnitude : 0.0f;
			
			// Gravity changes velocity first and position uses the new velocity; the arc ends at
			// SegmentCount points or when it drops below the pivot's height.
			vel_cur += Physics.gravity * time;
			
			var pos_next = points[i - 1] + vel_cur * time;

			if (pos_next.y < transform.position.y)
				break;

			points.Add(pos_next);
			totalDistance += Vector3.Distance(points[i - 1], points[i]);
		}

		TrajectoryRenderer.SetVertexCount(points.Count);
		// Points at or below the pivot's height are not written to the renderer.
		for (int i = 0; i < points.Count; ++i)
		{
			if (points[i].y > transform.position.y)
				TrajectoryRenderer.SetPosition(i, points[i]);
		}

		// Texture tiling along x is 20 per unit of arc length, so the pattern keeps its size as
		// the arc changes.
		TrajectoryRenderer.renderer.material.mainTextureScale = new Vector2(1.0f * totalDistance * 20.0f, 1.0f);
	}
	#endregion	
}
