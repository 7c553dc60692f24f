/// <summary>
/// One frame after start, stops every child particle emitter and sets its animator to
/// self-destruct, so the burst fades out and the children remove themselves.
/// </summary>
[System.Serializable]
public class EmitterCleanup : UnityEngine.MonoBehaviour {
	public virtual void Start()
	{
		StartCoroutine_Auto(OneShotEmitters());
		this.Explosion();
	}

	public virtual System.Collections.IEnumerator OneShotEmitters() {
		// Waits one frame before stopping the emitters, so they emit for that first frame.
		yield return null;

		for (int i = 0; i < gameObject.transform.childCount; ++i) {
			UnityEngine.Transform child = gameObject.transform.GetChild(i);
			if (child.particleEmitter) {
				child.particleEmitter.emit = false;
				((UnityEngine.ParticleAnimator) child.GetComponent("ParticleAnimator")).autodestruct = true;
			}
		}
	}

    public virtual void Explosion() 
	{
	}

}
