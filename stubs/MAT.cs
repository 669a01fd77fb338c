// Stand-in for the MobileAppTracking plug-in's MATBinding (the real plug-in isn't available here):
// prints what it is told and tracks nothing.
using UnityEngine;

public static class MATBinding
{
	public static void Init(string advertiserId, string conversionKey)
	{
		Debug.Log("MAT: Init " + advertiserId + " " + conversionKey);
	}

	public static void SetDelegate(bool enable)
	{
		Debug.Log("MAT: SetDelegate " + enable);
	}

	public static void MeasureSession()
	{
		Debug.Log("MAT: MeasureSession");
	}
}
