using UnityEngine;

[System.Serializable]
public class loading : MonoBehaviour
{
	public int whichlevel;

	// Set by mainmenu's GO TO RACE.
	public bool start;

	public virtual void Update()
	{
		if (start)
		{
			start = false;
			// MainMenu is level 0, the races are levels 1 to 3.
			Application.LoadLevel(whichlevel);
		}
	}
}
