[System.Serializable]
public class staticscript : UnityEngine.MonoBehaviour {
	// Set by RaceStarter.setgo; the car scripts apply torque and steering only while it is true.
	public static bool goStatic;

}
