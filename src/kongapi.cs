/*
 * Asks the hosting web page, through Application.ExternalEval, to initialize the Kongregate API
 * and call OnKongregateAPILoaded on an object named KongregateAPI. The callback parses the user
 * info string into an id, a name and a token. The object survives scene loads, and Awake saves the
 * current name under the "Player Name" preference.
 */
using UnityEngine;

[System.Serializable]
public class kongapi : MonoBehaviour
{
	public bool isKongregate;

	public int userId;

	public string gameAuthToken;

	[System.NonSerialized]
	public static string username = "Guest";

	public kongapi()
	{
		gameAuthToken = string.Empty;
	}

	public virtual void OnKongregateAPILoaded(object userInfoString)
	{
		isKongregate = true;
		Debug.Log("ON KONG");
		// Expects "id|name|token"; for example, "7|Guest2|t" gives userId 7, username "Guest2" and
		// token "t".
		string[] userArr = ((string)userInfoString).Split('|');
		userId = int.Parse(userArr[0]);
		username = userArr[1];
		gameAuthToken = userArr[2];
	}

	public virtual void Update()
	{
	}

	public virtual void start()
	{
		Object.DontDestroyOnLoad(gameObject);
		Application.ExternalEval("if(typeof(kongregateUnitySupport) != 'undefined'){" + " kongregateUnitySupport.initAPI('KongregateAPI', 'OnKongregateAPILoaded');" + "}");
	}

	public virtual void Awake()
	{
		Object.DontDestroyOnLoad(transform.gameObject);
		Application.ExternalEval("if(typeof(kongregateUnitySupport) != 'undefined'){" + " kongregateUnitySupport.initAPI('KongregateAPI', 'OnKongregateAPILoaded');" + "}");
		// The name saved here is the static username, which stays "Guest" until
		// OnKongregateAPILoaded has run.
		PlayerPrefs.SetString("Player Name", username);
	}
}
