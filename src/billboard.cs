/*
 * Turns its object every frame to face the object named "Main Camera", which is found once in
 * Start.
 */
using UnityEngine;

[System.Serializable]
public class billboard : MonoBehaviour
{
	public GameObject cam;

	public virtual void Start()
	{
		cam = GameObject.Find("Main Camera");
	}

	public virtual void Update()
	{
		transform.LookAt(cam.transform);
	}
}
