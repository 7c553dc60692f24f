using UnityEngine;

/// <summary>
/// Chase camera on "Main Camera": eases to a place behind and above its target and looks at it.
/// </summary>
[System.Serializable]
public class SmoothFollow : MonoBehaviour
{
	// Set by PlayerCar_Script while the nitro boost runs; the camera then pulls back.
	public static bool goCam;

	public Transform target;

	public float distance = 10.0f;

	public float boostDistance = 16.0f;

	public float height = 5.0f;

	public float damping = 3.0f;

	public virtual void LateUpdate()
	{
		var back = goCam ? boostDistance : distance;
		var wanted = target.position - target.forward * back + Vector3.up * height;
		transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
		transform.LookAt(target);
	}
}
