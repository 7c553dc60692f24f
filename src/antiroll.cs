/*
 * Anti-roll bar for two wheels, run each physics step: the difference in suspension travel, scaled
 * by AntiRoll, pushes the more extended side down and the other up.
 */
using UnityEngine;

[System.Serializable]
public class antiroll : UnityEngine.MonoBehaviour {
	public UnityEngine.WheelCollider WheelL ;
	public UnityEngine.WheelCollider WheelR ;
	
	public float AntiRoll = 5000.0f ;
	
	public virtual void FixedUpdate()
	{
		WheelHit hit = new WheelHit();
		// A value of 1.0 means full extension and is kept when a wheel is off the ground.
		float travelL = 1.0f;
		float travelR = 1.0f;
		
		bool groundedL = WheelL.GetGroundHit(out hit);
		if (groundedL)
			travelL = (-WheelL.transform.InverseTransformPoint(hit.point).y - WheelL.radius) / WheelL.suspensionDistance;
		
		bool groundedR = WheelR.GetGroundHit(out hit);
		if (groundedR)
			travelR = (-WheelR.transform.InverseTransformPoint(hit.point).y - WheelR.radius) / WheelR.suspensionDistance;
		
		// For example, travelL 0.6 and travelR 0.2 give 0.4 × 5000 = 2000.
		float antiRollForce = (travelL - travelR) * AntiRoll;
		
		if (groundedL)
			rigidbody.AddForceAtPosition(WheelL.transform.up * -antiRollForce,
			                             WheelL.transform.position);
		if (groundedR)
			rigidbody.AddForceAtPosition(WheelR.transform.up * antiRollForce,
			                             WheelR.transform.position);
	}

}
