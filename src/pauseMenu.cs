/*
 * Runs the in-race pause, controls and race-over screens. Update finds the object tagged "player"
 * and its playerCheckpoints component, flags the race as over on lap 3 past checkpoint 2, toggles
 * pause on Escape and sets Time.timeScale from the pause flag. OnGUI draws whichever screens are
 * flagged. Race over adds score once per scene load based on the finishing position and can submit
 * the total to Kongregate. Steering chosen here is saved as "pauseMenusteer".
 */
using UnityEngine;

[System.Serializable]
public class pauseMenu : MonoBehaviour
{
	private bool display;

	public GUISkin s1;

	public Texture blackTexture;

	public GameObject playerCar;

	[System.NonSerialized]
	public static int steer = 6;

	public playerCheckpoints carp;

	private bool displayRaceOver;

	private bool controldisplay;

	private bool changedscore;

	public virtual void start()
	{
		playerCar = GameObject.FindWithTag("player");
		carp = (playerCheckpoints)playerCar.GetComponent("playerCheckpoints");
	}

	public virtual void Update()
	{
		// The player is looked up whenever playerCar is null, so it is picked up once it exists.
		if (playerCar == null)
		{
			playerCar = GameObject.FindWithTag("player");
			if (playerCar != null)
			{
				carp = (playerCheckpoints)playerCar.GetComponent("playerCheckpoints");
			}
		}
		else
		{
			// The race is over once lap reaches 3 with more than 2 checkpoints, for example lap 3
			// and checkpoint 3. The flag is never cleared here.
			if (carp.lap == 3)
			{
				if (carp.checkPoints > 2)
				{
					displayRaceOver = true;
				}
			}
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			display = !display;
			controldisplay = false;
		}
		// timeScale follows display every frame, so it returns to 1 whenever the game is not
		// paused. controls() and raceOver() then set their own values later in the frame from
		// OnGUI.
		if (display)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = s1;
		if (display)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);
			if (GUI.Button(new Rect(310, 140, 200, 30), "Resume Game"))
			{
				display = false;
			}
			if (GUI.Button(new Rect(310, 180, 200, 30), "Restart Level"))
			{
				Application.LoadLevel(Application.loadedLevelName);
			}
			if (GUI.Button(new Rect(310, 220, 200, 30), "Controls"))
			{
				display = false;
				controldisplay = true;
			}
			if (GUI.Button(new Rect(310, 300, 200, 30), "Main Menu"))
			{
				Time.timeScale = 1;
				// fixedDeltaTime becomes 0.02 because timeScale was just set to 1.
				Time.fixedDeltaTime = 0.02f * Time.timeScale;
				Application.LoadLevel("MainMenu");
			}
		}
		if (controldisplay)
		{
			controls();
		}
		if (displayRaceOver)
		{
			// While the race-over screen shows, the pause screen is hidden on every pass.
			display = false;
			raceOver();
		}
	}

	public virtual void controls()
	{
		// Freezes time on each draw, because display is false and Update would otherwise reset
		// timeScale to 1.
		Time.timeScale = 0;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);
		GUI.Label(new Rect(280, 120, 600, 80), "Car Steering Sensivity");
		// The range here is 4 to 12, narrower than the main menu's 0 to 12.
		steer = Mathf.RoundToInt(GUI.HorizontalSlider(new Rect(310, 180, 200, 30), steer, 4, 12));
		if (GUI.Button(new Rect(310, 260, 200, 30), "Resume Game"))
		{
			controldisplay = false;
			PlayerPrefs.SetInt("pauseMenusteer", steer);
		}
		if (GUI.Button(new Rect(310, 300, 200, 30), "< BACK"))
		{
			display = true;
			controldisplay = false;
			PlayerPrefs.SetInt("pauseMenusteer", steer);
		}
	}

	public virtual void raceOver()
	{
		// Slows play to 5% instead of stopping it.
		Time.timeScale = 0.05f;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);
		GUI.Label(new Rect(160, 120, 600, 80), "Race Finished");
		{
			// Position 1 adds 1500 and position 2 adds 1000, so a score of 800 becomes 2300 on a
			// win. Any other position adds nothing.
			switch (carp.posi)
			{
				case 1:
				{
					// changedscore keeps the bonus to a single award even though OnGUI calls this
					// many times. Because it is an instance field, a scene reload resets it.
					if (!changedscore)
					{
						int score = PlayerPrefs.GetInt("Player Score");
						PlayerPrefs.SetInt("Player Score", score + 1500);
						changedscore = true;
					}
					GUI.Label(new Rect(160, 160, 600, 80), "NEW CAR WAS UNLOCKED");
					GUI.Label(new Rect(160, 140, 600, 80), "+1500 SCORE IS ADDED");
					break;
				}
				case 2:
				{
					if (!changedscore)
					{
						int score2 = PlayerPrefs.GetInt("Player Score");
						PlayerPrefs.SetInt("Player Score", score2 + 1000);
						changedscore = true;
					}
					GUI.Label(new Rect(160, 160, 600, 80), "NEW CAR WAS UNLOCKED");
					GUI.Label(new Rect(160, 140, 600, 80), "+1000 SCORE IS ADDED");
					break;
				}
				default:
				{
					GUI.Label(new Rect(160, 140, 600, 80), "YOU LOST THE RACE");
					break;
				}
			}
		}
		if (GUI.Button(new Rect(310, 220, 200, 30), "Submit Score"))
		{
			// Sends the stored total score, not this race's bonus, through the page's JavaScript.
			Application.ExternalCall("kongregate.stats.submit", "Score", PlayerPrefs.GetInt("Player Score"));
		}
		if (GUI.Button(new Rect(310, 260, 200, 30), "Main Menu"))
		{
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
			Application.LoadLevel("MainMenu");
		}
	}
}
