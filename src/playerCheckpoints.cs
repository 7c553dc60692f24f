using UnityEngine;

/// <summary>
/// On the player's car: counts its waypoints and laps as the AI cars do, and ranks it against them.
/// </summary>
[System.Serializable]
public class playerCheckpoints : MonoBehaviour
{
	public GameObject waypointContainer;

	public int lap = 1;

	// Index of the next waypoint, which is also the number passed in this lap.
	public int checkPoints;

	public int posi;

	public virtual void Update()
	{
		Transform next = waypointContainer.transform.GetChild(checkPoints);
		Vector3 localPos = transform.InverseTransformPoint(new Vector3(next.position.x, transform.position.y, next.position.z));
		if (localPos.magnitude < 20)
		{
			checkPoints++;
			if (checkPoints >= waypointContainer.transform.childCount)
			{
				checkPoints = 0;
				lap++;
			}
		}

		posi = 1;
		foreach (AICar_Script_modified ai in FindObjectsOfType(typeof(AICar_Script_modified)))
		{
			ai.playerPosition = transform.position;
			ai.playerCheckPoint = checkPoints;
			if (ai.lap > lap || (ai.lap == lap && (ai.currentWaypoint > checkPoints || (ai.currentWaypoint == checkPoints && ai.getDot() > ai.playerGetDot()))))
				posi++;
		}
	}
}
