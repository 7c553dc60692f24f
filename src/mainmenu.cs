/*
 * Draws the immediate-mode main menu in OnGUI, where boolean flags decide which screens are drawn
 * each frame and button handlers switch screens by flipping them. Browsing cars and levels moves
 * the carsel indices and then calls carsel to refresh. Unlocks depend on the "Player Score"
 * preference. Choosing a car stores "selectedCar", and choosing a level hands the level number to
 * load and sets its start flag. The options screen changes the quality level and the steering
 * value saved as "pauseMenusteer".
 */
using UnityEngine;

[System.Serializable]
public class mainmenu : MonoBehaviour
{
	public TextMesh car2TextMesh;

	public TextMesh car3TextMesh;

	public TextMesh car4TextMesh;

	public TextMesh car5TextMesh;

	public TextMesh car6TextMesh;

	public GameObject cam;

	public carselection carsel;

	public loading load;

	/// <summary>
	/// These are screen flags. OnGUI tests each one in turn, so two screens would draw together if
	/// two flags were true. Handlers clear one flag and set another to switch screens.
	/// </summary>
	private bool maindisplay;

	private bool newdisplay;

	private bool optiondisplay;

	private bool helpdisplay;

	private bool carselection;

	private bool levelselection;

	private bool creddisplay;

	public int steer;

	public GUISkin s1;

	/// <summary>
	/// Starts on the main screen; the other flags default to false.
	/// </summary>
	public mainmenu()
	{
		maindisplay = true;
	}

	public virtual void Start()
	{
		// GetInt returns 0 when the key was never saved, and options() then turns that 0 into 6.
		steer = PlayerPrefs.GetInt("pauseMenusteer");
	}

	public virtual void OnGUI()
	{
		// Set at the start of each pass so every control drawn below uses s1.
		GUI.skin = s1;
		if (maindisplay)
		{
			mainMenu();
		}
		if (newdisplay)
		{
		}
		if (optiondisplay)
		{
			options();
		}
		if (helpdisplay)
		{
			help();
		}
		if (carselection)
		{
			selection();
		}
		if (levelselection)
		{
			levelsel();
		}
		if (creddisplay)
		{
			cred();
		}
	}

	public virtual void mainMenu()
	{
		// PLAY GAME starts browsing at car 1 and calls carsel to refresh before the selection
		// screen draws.
		if (GUI.Button(new Rect(310, 180, 200, 30), "PLAY GAME"))
		{
			carselection = true;
			maindisplay = false;
			carsel.whichcar = 1;
			carsel.carselections();
		}
		if (GUI.Button(new Rect(310, 220, 200, 30), "OPTIONS"))
		{
			maindisplay = false;
			optiondisplay = true;
		}
		if (GUI.Button(new Rect(310, 300, 200, 30), "HELP"))
		{
			maindisplay = false;
			helpdisplay = true;
		}
		// Rects are fixed pixel positions, so CREDITS appears at y 260, between OPTIONS and HELP,
		// even though it is checked last.
		if (GUI.Button(new Rect(310, 260, 200, 30), "CREDITS"))
		{
			maindisplay = false;
			creddisplay = true;
		}
	}

	/// <summary>
	/// Draws a confirmation prompt. OK clears newdisplay without setting another flag here and
	/// starts car browsing at car 1.
	/// </summary>
	public virtual void newgame()
	{
		GUI.Label(new Rect(180, 180, 500, 30), "This will Erase Previous Data");
		if (GUI.Button(new Rect(290, 220, 100, 30), "Cancel"))
		{
			newdisplay = false;
			maindisplay = true;
		}
		if (GUI.Button(new Rect(400, 220, 80, 30), "OK"))
		{
			newdisplay = false;
			carsel.whichcar = 1;
			carsel.carselections();
		}
	}

	public virtual void levelsel()
	{
		GUI.Label(new Rect(80, 20, 500, 30), "LEVEL SELECTION MENU");
		// BACK and NEXT change whichlevel by one with no bounds check here, and levelselections is
		// called right after each change.
		if (GUI.Button(new Rect(200, 350, 100, 30), "<-BACK"))
		{
			carsel.whichlevel = carsel.whichlevel - 1;
			carsel.levelselections();
		}
		if (GUI.Button(new Rect(540, 350, 100, 30), "NEXT->"))
		{
			carsel.whichlevel = carsel.whichlevel + 1;
			carsel.levelselections();
		}
		// Levels 2 and 3 show GO TO RACE only once the saved score reaches 1000 and 2000. For
		// example, a score of 1500 opens level 2 but not level 3. Values outside 1 to 3 show no
		// race button.
		switch (carsel.whichlevel)
		{
			case 1:
			{
				if (GUI.Button(new Rect(320, 350, 200, 30), "GO TO RACE"))
				{
					load.whichlevel = 1;
					// Hands the level to load and raises its start flag. The screen flag is then
					// cleared, so this menu stops drawing, and carsel.setLoading is called.
					load.start = true;
					levelselection = false;
					carsel.setLoading();
				}
				break;
			}
			case 2:
			{
				if (PlayerPrefs.GetInt("Player Score") >= 1000)
				{
					if (GUI.Button(new Rect(320, 350, 200, 30), "GO TO RACE"))
					{
						load.whichlevel = 2;
						load.start = true;
						levelselection = false;
						carsel.setLoading();
					}
				}
				break;
			}
			case 3:
			{
				if (PlayerPrefs.GetInt("Player Score") >= 2000)
				{
					if (GUI.Button(new Rect(320, 350, 200, 30), "GO TO RACE"))
					{
						load.whichlevel = 3;
						load.start = true;
						levelselection = false;
						carsel.setLoading();
					}
				}
				break;
			}
		}
		if (GUI.Button(new Rect(260, 380, 300, 30), "MAIN MENU"))
		{
			// Calls carsel.setmainmenu and then switches the flags back to the main screen.
			carsel.setmainmenu();
			maindisplay = true;
			levelselection = false;
		}
	}

	public virtual void selection()
	{
		GUI.Label(new Rect(80, 20, 500, 30), "Car SELECTION MENU");
		if (GUI.Button(new Rect(200, 350, 100, 30), "<-BACK"))
		{
			carsel.whichcar = carsel.whichcar - 1;
			carsel.carselections();
		}
		if (GUI.Button(new Rect(540, 350, 100, 30), "NEXT->"))
		{
			carsel.whichcar = carsel.whichcar + 1;
			carsel.carselections();
		}
		// Car n above 1 needs a saved score of at least (n-1)*1000. For example, 3500 opens cars 2
		// to 4. When the condition is met, that car's label is set to OPEN on every draw.
		switch (carsel.whichcar)
		{
			case 1:
			{
				if (GUI.Button(new Rect(320, 350, 200, 30), "Select Level"))
				{
					carsel.whichlevel = 1;
					carsel.levelselections();
					levelselection = true;
					carselection = false;
					// Saves the chosen car under "selectedCar" after starting level browsing at
					// level 1.
					PlayerPrefs.SetInt("selectedCar", carsel.whichcar);
				}
				break;
			}
			case 2:
			{
				if (PlayerPrefs.GetInt("Player Score") >= 1000)
				{
					// The text is only ever set to OPEN here and never reset, so it stays OPEN
					// after browsing away.
					car2TextMesh.text = "OPEN";
					if (GUI.Button(new Rect(320, 350, 200, 30), "Select Level"))
					{
						carsel.whichlevel = 1;
						carsel.levelselections();
						levelselection = true;
						carselection = false;
						PlayerPrefs.SetInt("selectedCar", carsel.whichcar);
					}
				}
				break;
			}
			case 3:
			{
				if (PlayerPrefs.GetInt("Player Score") >= 2000)
				{
					car3TextMesh.text = "OPEN";
					if (GUI.Button(new Rect(320, 350, 200, 30), "Select Level"))
					{
						carsel.whichlevel = 1;
						carsel.levelselections();
						levelselection = true;
						carselection = false;
						PlayerPrefs.SetInt("selectedCar", carsel.whichcar);
					}
				}
				break;
			}
			case 4:
			{
				if (PlayerPrefs.GetInt("Player Score") >= 3000)
				{
					car4TextMesh.text = "OPEN";
					if (GUI.Button(new Rect(320, 350, 200, 30), "Select Level"))
					{
						carsel.whichlevel = 1;
						carsel.levelselections();
						levelselection = true;
						carselection = false;
						PlayerPrefs.SetInt("selectedCar", carsel.whichcar);
					}
				}
				break;
			}
			case 5:
			{
				if (PlayerPrefs.GetInt("Player Score") >= 4000)
				{
					car5TextMesh.text = "OPEN";
					if (GUI.Button(new Rect(320, 350, 200, 30), "Select Level"))
					{
						carsel.whichlevel = 1;
						carsel.levelselections();
						levelselection = true;
						carselection = false;
						PlayerPrefs.SetInt("selectedCar", carsel.whichcar);
					}
				}
				break;
			}
			case 6:
			{
				if (PlayerPrefs.GetInt("Player Score") >= 5000)
				{
					car6TextMesh.text = "OPEN";
					if (GUI.Button(new Rect(320, 350, 200, 30), "Select Level"))
					{
						carsel.whichlevel = 1;
						carsel.levelselections();
						levelselection = true;
						carselection = false;
						PlayerPrefs.SetInt("selectedCar", carsel.whichcar);
					}
				}
				break;
			}
		}
		if (GUI.Button(new Rect(260, 380, 300, 30), "MAIN MENU"))
		{
			carsel.setmainmenu();
			maindisplay = true;
			carselection = false;
		}
	}

	public virtual void help()
	{
		if (GUI.Button(new Rect(310, 350, 200, 30), "MAIN MENU"))
		{
			maindisplay = true;
			helpdisplay = false;
		}
		GUI.Label(new Rect(180, 120, 500, 60), "USE ARROW KEYS OR WASD KEYS TO CONTROL THE CAR");
		GUI.Label(new Rect(180, 200, 500, 30), "PRESS SPACE KEY FOR NITRO BOOST");
		GUI.Label(new Rect(180, 240, 500, 30), "PRESS ESCAPE KEY TO PAUSE THE GAME");
	}

	public virtual void cred()
	{
		if (GUI.Button(new Rect(310, 350, 200, 30), "MAIN MENU"))
		{
			maindisplay = true;
			creddisplay = false;
		}
		GUI.Label(new Rect(180, 200, 500, 30), "Developed by Talsator");
		GUI.Label(new Rect(180, 240, 500, 30), "developer@mail.example");
	}

	public virtual void options()
	{
		// A 0 means the preference was never saved or the slider was dragged to 0, and either way
		// steering becomes 6.
		if (steer == 0)
		{
			steer = 6;
		}
		if (GUI.Button(new Rect(310, 140, 200, 30), "HIGH QUALITY"))
		{
			// Each quality button applies its level and returns to the main screen at once without
			// saving steer.
			QualitySettings.currentLevel = QualityLevel.Beautiful;
			maindisplay = true;
			optiondisplay = false;
		}
		if (GUI.Button(new Rect(310, 180, 200, 30), "MEDIUM QUALITY"))
		{
			QualitySettings.currentLevel = QualityLevel.Good;
			maindisplay = true;
			optiondisplay = false;
		}
		if (GUI.Button(new Rect(310, 220, 200, 30), "LOW QUALITY"))
		{
			QualitySettings.currentLevel = QualityLevel.Fastest;
			maindisplay = true;
			optiondisplay = false;
		}
		GUI.Label(new Rect(280, 260, 600, 80), "Car Steering Sensivity");
		// The slider spans 0 to 12 and is rounded each frame, so 7.6 becomes 8. A 0 picked here
		// turns back into 6 on the next draw.
		steer = Mathf.RoundToInt(GUI.HorizontalSlider(new Rect(310, 290, 200, 30), steer, 0, 12));
		if (GUI.Button(new Rect(310, 350, 200, 30), "MAIN MENU"))
		{
			// Only this button writes steer to preferences; leaving through a quality button
			// leaves the change unsaved.
			PlayerPrefs.SetInt("pauseMenusteer", steer);
			maindisplay = true;
			optiondisplay = false;
		}
	}
}
