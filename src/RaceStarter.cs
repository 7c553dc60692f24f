/// <summary>
/// Sets the shared start flag that the car scripts check each Update.
/// </summary>
[System.Serializable]
public class RaceStarter : UnityEngine.MonoBehaviour {
	public virtual void setgo()
	{
		staticscript.goStatic = true;
	}

}
