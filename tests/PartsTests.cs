/*
 * Exercises single game components from a freshly loaded level: the page API callback, wheel mesh
 * placement and skidmarks, anti-roll force, rocket explosions with emitter cleanup, sign
 * orientation and z-rotation limits. Each test resets shared state through Play.Level, advances
 * with Play.Frames and reads results back from the scene, the engine log or component fields.
 * Vectors are compared as ToString text, so floating-point noise below the printed precision does
 * not fail a check.
 */
using UnityEngine;
using Xunit;

public class PartsTests
{
	[Fact]
	public void PageCallbackSetsThePlayer()
	{
		Play.Level("MainMenu");
		Assert.Equal("Guest", PlayerPrefs.GetString("Player Name"));
		// Loading the menu should log a request to the page that names the object and method its
		// reply must reach.
		Assert.Contains(Engine.log, l => l.Contains("initAPI('KongregateAPI', 'OnKongregateAPILoaded')"));
		var api = Play.Get<kongapi>("KongregateAPI");
		// The reply packs id, name and token separated by pipes; "42" becomes userId 42.
		api.gameObject.SendMessage("OnKongregateAPILoaded", "42|ann|tok9");
		Assert.Equal((true, 42, "ann", "tok9"), (api.isKongregate, api.userId, kongapi.username, api.gameAuthToken));
		// Loading another level must keep the very same component instance.
		Engine.Load("Level1");
		Assert.Same(api, Play.Get<kongapi>("KongregateAPI"));
	}

	[Fact]
	public void MalformedPageCallbackChangesNoId()
	{
		Play.Level("MainMenu");
		var api = Play.Get<kongapi>("KongregateAPI");
		// With two fields, "ann" falls in the id slot, so parsing fails, is logged, and userId and
		// token stay 0 and empty.
		api.gameObject.SendMessage("OnKongregateAPILoaded", "ann|tok9");
		Assert.Contains(Engine.log, l => l.StartsWith("FormatException"));
		Assert.Equal((0, ""), (api.userId, api.gameAuthToken));
	}

	[Fact]
	public void WheelMeshSitsOnTheGroundTurnsAndSkids()
	{
		Play.Level("Level1");
		Play.Go();
		var collider = Play.Get<WheelCollider>("car0-FL");
		var mesh = GameObject.Find("car0-FLmesh").transform;
		Assert.Equal(new Vector3(-1, 0.4f, 1.5f).ToString(), mesh.position.ToString());
		Input.axes["Horizontal"] = 1;
		collider.rpm = 100;
		collider.sidewaysSlip = 2.5f;
		Play.Frames(2);
		// 100 rpm is 600 degrees a second; at a 0.02 step that is 12 degrees of roll, and full
		// Horizontal gives a 6-degree steer yaw.
		Assert.Equal((Quaternion.Euler(100 * 6 * 0.02f, 6, 0) * Vector3.forward).ToString(), mesh.forward.ToString());
		// A sideways slip of 2.5 leaves a mark 0.2 below the mesh's resting height of 0.4.
		Assert.Equal(new Vector3(-1, 0.2f, 1.5f).ToString(), GameObject.Find("Skidmark").transform.position.ToString());

		collider.sidewaysSlip = 2;
		Play.Frames(1);
		// A slip of exactly 2 still adds a mark, so the count reaches two.
		Assert.Equal(2, Engine.scene.FindAll(g => g.name == "Skidmark").Count);
		collider.transform.parent.position = new Vector3(0, 3, 0);
		Play.Frames(1);
		// Raising the car body to y 3 moves the mesh up with it, to y 2.7.
		Assert.Equal(new Vector3(-1, 2.7f, 1.5f).ToString(), mesh.position.ToString());
	}

	[Fact]
	public void AntiRollPushesTheWheelsApart()
	{
		Play.Level("Level1");
		var roll = GameObject.FindWithTag("player").GetComponent<antiroll>();
		roll.WheelL.transform.position = new Vector3(-1, 0.4f + 0.06f, 1.5f);
		roll.WheelR.transform.position = new Vector3(1, 0.4f + 0.18f, 1.5f);
		Play.Frames(1);
		// Wheel heights 0.06 and 0.18 above the 0.4 rest height should give no vertical force to
		// two decimals.
		Assert.Equal(0, roll.rigidbody.force.y, 2);
		roll.WheelR.transform.position = new Vector3(1, 2, 1.5f);
		Play.Frames(1);
		// With the right wheel lifted to y 2, the expected push is (1 - 0.2) * 5000 = 4000.
		Assert.Equal((1 - 0.2f) * 5000, roll.rigidbody.force.y, 1);
	}

	[Fact]
	public void RocketExplodesWhereItHitsAndTheEmittersGo()
	{
		Play.Level("Level1");
		var explosion = new GameObject("Explosion");
		explosion.AddComponent<EmitterCleanup>();
		Emitter("Flash", explosion);
		Engine.Prefab(explosion);
		var rocket = new GameObject("Rocket").AddComponent<Rocket>();
		rocket.speed = 10;
		rocket.explosion = explosion;
		rocket.transform.position = new Vector3(5, 0.3f, 5);
		// Pitching 90 degrees about x points the rocket straight down from y 0.3, so at speed 10
		// it reaches the ground within one frame.
		rocket.transform.rotation = Quaternion.Euler(90, 0, 0);
		Emitter("Trail", rocket.gameObject);

		var trail = GameObject.Find("Trail").transform;
		Play.Frames(1);
		Assert.Null(GameObject.Find("Rocket"));
		Assert.Equal(new Vector3(5, 0, 5).ToString(), GameObject.Find("Explosion").transform.position.ToString());
		// The trail is detached from the destroyed rocket, stops emitting and is set to
		// autodestruct, so existing particles can fade out.
		Assert.Null(trail.parent);
		Assert.True(trail.gameObject.GetComponent<ParticleAnimator>().autodestruct && !trail.particleEmitter.emit);
		Play.Frames(2);
		// The flash stops emitting two frames after the explosion, and its object is removed one
		// frame later.
		Assert.False(GameObject.Find("Flash").GetComponent<ParticleEmitter>().emit);
		Play.Frames(1);
		Assert.Null(GameObject.Find("Flash"));
	}

	/// <summary>
	/// Adds a child with an emitter and an animator under the given parent.
	/// </summary>
	static void Emitter(string name, GameObject parent)
	{
		var emitter = new GameObject(name);
		emitter.AddComponent<ParticleEmitter>();
		emitter.AddComponent<ParticleAnimator>();
		emitter.transform.parent = parent.transform;
	}

	[Fact]
	public void SignFacesTheCamera()
	{
		Play.Level("Level1");
		var sign = GameObject.Find("Sign").transform;
		var toCamera = (GameObject.Find("Main Camera").transform.position - sign.position).normalized;
		// A dot product above 0.99 keeps the sign's forward within about 8 degrees of the
		// direction to the camera.
		Assert.True(Vector3.Dot(sign.forward, toCamera) > 0.99f);
	}

	[Fact]
	public void RotationZStaysWithinTenOfItsStart()
	{
		Play.Level("Level1");
		var car = new GameObject("car");
		car.transform.rotation = Quaternion.Euler(0, 0, 5);
		var fix = car.AddComponent<fixZaxis>();
		// The first frame runs with a starting z of 5.
		Play.Frames(1);
		car.transform.rotation = Quaternion.Euler(0, 0, 15.5f);
		Play.Frames(1);
		// Overshooting to 15.5 is pulled back to 14.
		Assert.Equal(14, car.transform.eulerAngles.z, 2);
		car.transform.rotation = Quaternion.Euler(0, 0, -5.5f);
		Play.Frames(1);
		// -5.5 is pulled back to -4, which eulerAngles reports as 356.
		Assert.Equal(356, car.transform.eulerAngles.z, 2);
		car.transform.rotation = Quaternion.Euler(0, 0, 15);
		Play.Frames(1);
		// Exactly 15 is left unchanged.
		Assert.Equal(15, car.transform.eulerAngles.z, 2);
	}
}
