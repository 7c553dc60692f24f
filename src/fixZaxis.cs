[System.Serializable]
public class fixZaxis : UnityEngine.MonoBehaviour {
	public float rot;
	
	public virtual void Start()
	{
		rot=transform.eulerAngles.z;
	}
	
	public virtual void Update()
	{
		// Keeps the z angle within rot plus or minus 10 degrees, setting it back to rot plus or
		// minus 9 when exceeded.
		if(UnityEngine.Mathf.DeltaAngle(rot,transform.eulerAngles.z)>10)
		{
			UnityEngine.Vector3 tempRot = transform.eulerAngles;
			tempRot.z = rot+9;
			transform.eulerAngles = tempRot;
		}
		if(UnityEngine.Mathf.DeltaAngle(rot,transform.eulerAngles.z)<-10)
		{
			UnityEngine.Vector3 tempRot = transform.eulerAngles;
			tempRot.z = rot-9;
			transform.eulerAngles = tempRot;
		}
	}

}
