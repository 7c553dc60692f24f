using UnityEngine;

[System.Serializable]
public class WheelAlignment_Script : UnityEngine.MonoBehaviour {

	public UnityEngine.WheelCollider CorrespondingCollider ;
	public UnityEngine.GameObject SlipPrefab;
	private float RotationValue = 0.0f ;
	
	public virtual void Update()
	{
		RaycastHit hit;
		Vector3 ColliderCenterPoint =  CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
		//to get the center of the vehicles collider
	
		if ( Physics.Raycast( ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius) )
		{
			//Position of the shadow is adjusting according to the suspension distance
			transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
		}
		else {
			transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance) ;
		}
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle,0);
		//rotations work here
		RotationValue += CorrespondingCollider.rpm * 6 *Time.deltaTime;
	
		WheelHit wheelHit;
		CorrespondingCollider.GetGroundHit(out wheelHit);
		// Slip above 2 spawns a prefab 0.2 above the contact point every frame it lasts.
		if(Mathf.Abs(wheelHit.sidewaysSlip)>2.0f)
		{
			if (SlipPrefab) //soil texturing effect while slipping
			{
				var temp=wheelHit.point;
				temp.y+=0.2f;
			    Instantiate(SlipPrefab, temp, Quaternion.identity);
			}
		}
	}

}
