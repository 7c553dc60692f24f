[System.Serializable]
public class fixZaxis : UnityEngine.MonoBehaviour {
	public float rot;
	
	public virtual void Start()
	{
		rot=transform.rotation.z;
	}
	
	public virtual void Update()
	{
		// Keeps rotation z within rot plus or minus 10, setting it back to rot plus or minus 9
		// when exceeded.
		if(transform.rotation.z>rot+10)
		{
			var temp=rot+9;
			UnityEngine.Quaternion tempRot = transform.rotation;
			tempRot.z = temp;
			transform.rotation = tempRot;
		}
		if(transform.rotation.z<rot-10)
		{
			var temp=rot-9;
			UnityEngine.Quaternion tempRot = transform.rotation;
			tempRot.z = temp;
			transform.rotation = tempRot;
		}
	}

}
