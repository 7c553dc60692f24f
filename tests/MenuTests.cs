/*
 * Plays the main menu through the stub engine: each test loads "MainMenu" and clicks buttons by
 * their text, then checks what was drawn, PlayerPrefs, QualitySettings and which renderers are
 * enabled.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void EachScreenOpensAndMainMenuComesBack()
	{
		Play.Level("MainMenu");
		// Pairs each button with text that its screen draws; each screen hides PLAY GAME, and MAIN
		// MENU brings it back as the first item drawn.
		string[,] screens = { { "PLAY GAME", "Car SELECTION MENU" }, { "OPTIONS", "[HIGH QUALITY]" }, { "HELP", "PRESS SPACE KEY FOR NITRO BOOST" }, { "CREDITS", "Developed by Talsator" } };
		for (int i = 0; i < 4; i++)
		{
			Play.Click(screens[i, 0]);
			Assert.Contains(screens[i, 1], Play.Drawn());
			Assert.DoesNotContain("[PLAY GAME]", GUI.drawn);
			Play.Click("MAIN MENU");
			Assert.Equal("[PLAY GAME]", Play.Drawn()[0]);
		}
	}

	[Fact]
	public void QualityButtonsSetTheLevel()
	{
		Play.Level("MainMenu");
		foreach (var (button, level) in new[] { ("HIGH QUALITY", QualityLevel.Beautiful), ("LOW QUALITY", QualityLevel.Fastest), ("MEDIUM QUALITY", QualityLevel.Good) })
		{
			Play.Click("OPTIONS");
			Play.Click(button);
			Assert.Equal(level, QualitySettings.currentLevel);
			Assert.Equal("[PLAY GAME]", Play.Drawn()[0]);
		}
	}

	[Fact]
	public void SteeringIsSavedAndShownAgain()
	{
		Play.Level("MainMenu");
		// A saved 9 shows on the slider, 11.4 set on it is saved as 11, and a saved 0 shows as 6.
		PlayerPrefs.SetInt("pauseMenusteer", 9);
		Engine.Load("MainMenu");
		Play.Click("OPTIONS");
		Assert.Contains("<slider 9 of 0-12>", GUI.drawn);
		GUI.slider = 11.4f;
		Play.Click("MAIN MENU");
		Assert.Equal(11, PlayerPrefs.GetInt("pauseMenusteer"));

		PlayerPrefs.SetInt("pauseMenusteer", 0);
		Engine.Load("MainMenu");
		Play.Click("OPTIONS");
		Assert.Contains("<slider 6 of 0-12>", GUI.drawn);
	}

	[Fact]
	public void CarSelectionShowsTheCarAndUnlocksWithScore()
	{
		Play.Level("MainMenu");
		Play.Click("PLAY GAME");
		// NEXT moves from car1 to car2, which reads LOCKED and offers no Select Level; once Player
		// Score 1000 is saved, the click opens car2, saves 2 as selectedCar and shows the level
		// menu.
		Play.Click("NEXT->");
		Assert.True(Play.Get<Renderer>("car2").enabled);
		Assert.False(Play.Get<Renderer>("car1").enabled);
		Assert.DoesNotContain("[Select Level]", GUI.drawn);
		Assert.Equal("LOCKED", Play.Get<TextMesh>("car2").text);

		PlayerPrefs.SetInt("Player Score", 1000);
		Play.Click("Select Level");
		Assert.Equal("OPEN", Play.Get<TextMesh>("car2").text);
		Assert.Equal(2, PlayerPrefs.GetInt("selectedCar"));
		Assert.Contains("LEVEL SELECTION MENU", Play.Drawn());
	}

	[Fact]
	public void BackPastTheFirstCarShowsNone()
	{
		Play.Level("MainMenu");
		Play.Click("PLAY GAME");
		// BACK from the first car leaves every car hidden and draws no Select Level.
		Play.Click("<-BACK");
		Assert.DoesNotContain(Engine.scene, g => g.name.StartsWith("car") && g.renderer.enabled);
		Assert.DoesNotContain("[Select Level]", GUI.drawn);
	}

	[Fact]
	public void GoToRaceLoadsTheLevelWithTheChosenCar()
	{
		Play.Level("MainMenu");
		Play.Click("PLAY GAME");
		Play.Click("Select Level");
		Play.Click("NEXT->");
		Assert.True(Play.Get<Renderer>("level2").enabled);
		Assert.DoesNotContain("[GO TO RACE]", GUI.drawn);
		// Back on level1, GO TO RACE shows Loading; the level changes one frame later, because
		// loading.Update calls LoadLevel and Engine.Frame loads only after its frame ends.
		Play.Click("<-BACK");
		Play.Click("GO TO RACE");
		Assert.True(Play.Get<Renderer>("Loading").enabled);
		Play.Frames(1);
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Equal("car1", GameObject.FindWithTag("player").name);
	}
}
