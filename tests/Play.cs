using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a level as host/ builds it, with the engine and the game's shared values as at launch.
/// </summary>
static class Play
{
	public static void Level(string level)
	{
		Engine.scene.Clear();
		Engine.log.Clear();
		Input.axes.Clear();
		PlayerPrefs.values.Clear();
		Time.timeScale = 1;
		staticscript.goStatic = false;
		SmoothFollow.goCam = false;
		PlayerCar_Script.nitrous = 0;
		PlayerCar_Script.nitrousShow = false;
		Levels.Install();
		Engine.Load(level);
		Engine.Frame();
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	public static void Click(string text)
	{
		GUI.click = text;
		Engine.Frame();
	}

	/// <summary>What the next frame draws: a button's own frame still draws the screen it left.</summary>
	public static System.Collections.Generic.List<string> Drawn()
	{
		Engine.Frame();
		return GUI.drawn;
	}

	public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	public static void Go()
	{
		GameObject.Find("RaceStarter").SendMessage("setgo", null);
		Engine.Frame();
	}
}
