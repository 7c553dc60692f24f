/*
 * Builds every level in code: Install registers the level names and a build callback that
 * Engine.Load invokes, making the menu for "MainMenu" and one shared race track for any other
 * name. The menu is one "Menu" object carrying mainmenu, carselection and loading, plus hidden
 * showroom cars, level previews and a loading screen for carselection to reveal. A race wires a
 * player car and two AI cars to the same six waypoints and gear ratios, then adds the camera,
 * pause menu, starter and sign.
 */
using UnityEngine;

/// <summary>
/// The game's levels, built in code as the engine would load them from the project's scenes.
/// </summary>
public static class Levels
{
	public static void Install()
	{
		// Order matters: Application.LoadLevel(int) indexes this array, so index 0 is the menu and
		// 1 to 3 are the races.
		Application.levels = new[] { "MainMenu", "Level1", "Level2", "Level3" };
		Application.build = level => { if (level == "MainMenu") MainMenu(); else Race(); };
	}

	/// <summary>
	/// Position is set before the parent, and the parent setter keeps the world pose, so x, y and z
	/// are world coordinates even for a child.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x, float y, float z)
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		go.transform.parent = parent;
		return go;
	}

	static GameObject Shown(string name)
	{
		var go = new GameObject(name);
		go.AddComponent<Renderer>().enabled = false;
		return go;
	}

	static void MainMenu()
	{
		new GameObject("Main Camera");
		if (!GameObject.Find("KongregateAPI"))
			new GameObject("KongregateAPI").AddComponent<kongapi>();
		var menuObject = new GameObject("Menu");
		var menu = menuObject.AddComponent<mainmenu>();
		menu.carsel = menuObject.AddComponent<carselection>();
		menu.load = menuObject.AddComponent<loading>();
		menu.carsel.cars = new GameObject[6];
		for (int i = 1; i <= 6; i++)
		{
			menu.carsel.cars[i - 1] = Shown("car" + i);
			if (i > 1)
			{
				var text = menu.carsel.cars[i - 1].AddComponent<TextMesh>();
				text.text = "LOCKED";
				// Fills mainmenu's public fields car2TextMesh to car6TextMesh by reflection; if a
				// field is missing, GetField gives null and SetValue then throws.
				typeof(mainmenu).GetField("car" + i + "TextMesh").SetValue(menu, text);
			}
		}
		menu.carsel.levels = new[] { Shown("level1"), Shown("level2"), Shown("level3") };
		menu.carsel.loadingScreen = Shown("Loading");
	}

	static void Race()
	{
		var waypoints = new GameObject("Waypoints");
		// Waypoint i sits at (xs[i], 1, zs[i]), and creation order is the child order that
		// playerCheckpoints walks with GetChild; the player starts 40 units short of Waypoint0,
		// beyond its 20-unit reach.
		float[] xs = { 0, 60, 60, 0, -60, -60 }, zs = { 40, 60, 140, 160, 140, 60 };
		for (int i = 0; i < 6; i++)
			Make("Waypoint" + i, waypoints.transform, xs[i], 1, zs[i]).AddComponent<Renderer>();

		var player = Car("car" + PlayerPrefs.GetInt("selectedCar"), 0);
		player.tag = "player";
		var script = player.AddComponent<PlayerCar_Script>();
		(script.FrontLeftWheel, script.FrontRightWheel) = Wheels(player, true);
		script.GearRatio = new[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };
		script.startsound = new AudioClip { name = "start" };
		script.collisionSound = new AudioClip { name = "crash" };
		script.engineSound = new AudioClip { name = "engine" };
		player.AddComponent<playerCheckpoints>().waypointContainer = waypoints;
		var anti = player.AddComponent<antiroll>();
		(anti.WheelL, anti.WheelR) = (script.FrontLeftWheel, script.FrontRightWheel);
		var boost = Make("NitrousBoost", player.transform, 0, 0.5f, -2);
		Make("Fire1", boost.transform, 0, 0.7f, -2).AddComponent<ParticleEmitter>();
		Make("Fire2", boost.transform, 0, 0.3f, -2).AddComponent<ParticleEmitter>();

		for (int i = 1; i <= 2; i++)
		{
			var car = Car("ai" + i, i % 2 == 1 ? -4 : 4);
			var ai = car.AddComponent<AICar_Script_modified>();
			ai.waypointContainer = waypoints;
			(ai.FrontLeftWheel, ai.FrontRightWheel) = Wheels(car, false);
			ai.GearRatio = script.GearRatio;
			car.AddComponent<fixZaxis>();
		}

		// Starts near SmoothFollow's first goal: for the player at (0, 0.5, 0) facing +z, distance
		// 10 and height 5 give (0, 5.5, -10).
		var cam = Make("Main Camera", null, 0, 5, -10).AddComponent<SmoothFollow>();
		cam.target = player.transform;
		new GameObject("PauseMenu").AddComponent<pauseMenu>().blackTexture = new Texture();
		new GameObject("RaceStarter").AddComponent<RaceStarter>();
		Make("Sign", null, 10, 3, 30).AddComponent<billboard>();
	}

	static GameObject Car(string name, float x)
	{
		var car = Make(name, null, x, 0.5f, 0);
		car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>();
		return car;
	}

	/// <summary>Four wheel colliders, and for the player their meshes; gives the front pair.</summary>
	static (WheelCollider, WheelCollider) Wheels(GameObject car, bool meshes)
	{
		// Only the player gets a skidmark template, which Engine.Prefab takes out of the scene so
		// its scripts don't run.
		var skid = meshes ? Engine.Prefab(new GameObject("Skidmark")) : null;
		var wheels = new WheelCollider[4];
		string[] names = { "FL", "FR", "RL", "RR" };
		for (int i = 0; i < 4; i++)
		{
			var p = car.transform.position;
			// An even i is the left side (x - 1) and i < 2 is the front (z + 1.5): for a car at
			// (-4, 0.5, 0), FL sits at (-5, 0.5, 1.5).
			wheels[i] = Make(car.name + "-" + names[i], car.transform, p.x + (i % 2 == 0 ? -1 : 1), p.y, p.z + (i < 2 ? 1.5f : -1.5f)).AddComponent<WheelCollider>();
			if (meshes)
			{
				var mesh = Make(car.name + "-" + names[i] + "mesh", car.transform, 0, 0, 0).AddComponent<WheelAlignment_Script>();
				mesh.CorrespondingCollider = wheels[i];
				mesh.SlipPrefab = skid;
			}
		}
		return (wheels[0], wheels[1]);
	}
}
