using UnityEngine;

/// <summary>
/// Shows the main menu's choice on the stage: one showroom car, one level preview or the loading
/// screen.
/// </summary>
[System.Serializable]
public class carselection : MonoBehaviour
{
	public GameObject[] cars;

	public GameObject[] levels;

	public GameObject loadingScreen;

	public int whichcar;

	public int whichlevel;

	// A number outside the cars shows none of them.
	public virtual void carselections()
	{
		setmainmenu();
		if (whichcar >= 1 && whichcar <= cars.Length)
			cars[whichcar - 1].renderer.enabled = true;
	}

	public virtual void levelselections()
	{
		setmainmenu();
		if (whichlevel >= 1 && whichlevel <= levels.Length)
			levels[whichlevel - 1].renderer.enabled = true;
	}

	public virtual void setLoading()
	{
		setmainmenu();
		loadingScreen.renderer.enabled = true;
	}

	public virtual void setmainmenu()
	{
		foreach (GameObject car in cars)
			car.renderer.enabled = false;
		foreach (GameObject level in levels)
			level.renderer.enabled = false;
		loadingScreen.renderer.enabled = false;
	}
}
