using UnityEngine;

public class MobileAppTracker : MonoBehaviour {

  private string advertiserID = "YOUR_ADVERTISER_ID";
  private string conversionKey = "YOUR_CONVERSION_KEY";

	// Use this for initialization
	void Start () {
	  // The free version never starts install tracking; sessions are measured only in the paid
	  // build.
	  if (GameController.Instance.IsFreeVersion) {
			return;
		}

	  // Initialize the singleton with the advertiser ID and conversion key parameters
		MATBinding.Init (advertiserID, conversionKey);
	  MATBinding.SetDelegate(true);

		// Automatically measure the install
	  MATBinding.MeasureSession();
	}
}
