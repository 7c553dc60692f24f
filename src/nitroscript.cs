/// <summary>
/// Empty per-frame hook, so the component has no effect when attached.
/// </summary>
[System.Serializable]
public class nitroscript : UnityEngine.MonoBehaviour 
{
	public virtual void Update()
	{
	}

}
