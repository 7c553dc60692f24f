/// <summary>
/// Flies forward at speed and raycasts ahead each frame; on a hit it spawns the explosion facing
/// the surface normal, detaches its emitters and destroys itself.
/// </summary>
[System.Serializable]
public class Rocket : UnityEngine.MonoBehaviour {
	public float speed ;
	public UnityEngine.GameObject explosion ;
	
	public virtual void Update()
	{
		gameObject.transform.Translate(UnityEngine.Vector3.forward * speed * UnityEngine.Time.deltaTime);
		UnityEngine.RaycastHit hit= new UnityEngine.RaycastHit();
		// The ray length equals one frame's travel, so only surfaces within the next step count as
		// hits.
		if(UnityEngine.Physics.Raycast(gameObject.transform.position,gameObject.transform.forward,out hit,speed * UnityEngine.Time.deltaTime )){
			if(explosion)
				UnityEngine.Object.Instantiate(explosion,hit.point, UnityEngine.Quaternion.LookRotation(hit.normal));

			DetachEmitters();
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void DetachEmitters()
	{
		// Runs from the last child down, because unparenting a child shifts the indices of those
		// after it.
		for (int i = gameObject.transform.childCount - 1; i >= 0; i--) {
			UnityEngine.Transform child = gameObject.transform.GetChild(i);
			if (child.particleEmitter) {
				child.parent = null;
				child.particleEmitter.emit = false;
				( (UnityEngine.ParticleAnimator) child.GetComponent(typeof(UnityEngine.ParticleAnimator)) ).autodestruct = true;
			}
		}
	}

}
