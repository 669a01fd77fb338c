/*
 * A boat carrying marines that is sunk once all of them are gone. Each frame Update scans the
 * Marines array, where destroyed marines compare equal to null in Unity. When every entry is null,
 * the boat turns non-kinematic, is marked hit and is scheduled for removal after four seconds.
 */
using UnityEngine;

public class SmallBoatOfMarines : Unit 
{                                                                                                                       
	public TankExplode TankExplodePrefab;

	public GameObject[] Marines;
	private bool destroyIt;  

	public override void Start ()
	{
		base.Start();
	}

	public override void Update ()
	{           
		// An empty array never runs the loop, so such a boat is never sunk this way.
		if (destroyIt == false)
		{
			for (int i = 0; i < Marines.Length; i++) 
			{
				if(Marines[i] != null)
				{
					destroyIt = false ;
					break;
				}
				else
				{
					destroyIt = true;
				}
			}
		}

		if (destroyIt)
		{
			rigidbody2D.isKinematic = false;
			Destroy (gameObject,4f);
			IsHited = true ;
		}
		base.Update();
	}
}
