/*
 * Drives races on Level1 through input axes, key presses, simulated clicks and direct field
 * writes, checking car controls, gearing, nitro, AI steering and lap counting, race position, the
 * pause menu and end-of-race scoring. Play.Level resets static fields, input and PlayerPrefs
 * before each test, so values such as nitrous or a saved score do not leak between tests. A value
 * written before Play.Frames is seen by that frame's updates. The 600 / 4.31 figure, about 139.2,
 * recurs as the expected full-throttle wheel torque.
 */
using UnityEngine;
using Xunit;

public class RaceTests
{
	/// <summary>
	/// Looked up on each use because restarting the level replaces the player object.
	/// </summary>
	static PlayerCar_Script Player => GameObject.FindWithTag("player").GetComponent<PlayerCar_Script>();

	/// <summary>
	/// The axis value stays set after these frames until it is changed again or Play.Level clears
	/// it.
	/// </summary>
	static void Hold(string axis, float value, int frames = 1)
	{
		Input.axes[axis] = value;
		Play.Frames(frames);
	}

	[Fact]
	public void NoCarMovesBeforeTheStart()
	{
		Play.Level("Level1");
		Hold("Vertical", 1);
		Hold("Horizontal", 1);
		// Before setgo arrives, full throttle and steering leave both the player and the AI with
		// zero torque and zero steer.
		Assert.Equal(0, Player.FrontLeftWheel.motorTorque);
		Assert.Equal(0, Player.FrontLeftWheel.steerAngle);
		Assert.Equal(0, Play.Get<AICar_Script_modified>("ai1").FrontLeftWheel.motorTorque);
		Play.Go();
		// Once started, full throttle gives 600 / 4.31, about 139.2.
		Assert.Equal(600 / 4.31f, Player.FrontLeftWheel.motorTorque, 3);
		Assert.NotEqual(0, Play.Get<AICar_Script_modified>("ai1").FrontLeftWheel.motorTorque);
	}

	[Fact]
	public void AxesGiveTorqueReverseAndSavedSteering()
	{
		Play.Level("Level1");
		PlayerPrefs.SetInt("pauseMenusteer", 8);
		// The steer setting is saved before the reload so that the new car loads 8 instead of the
		// slider's default of 6.
		Engine.Load("Level1");
		Play.Frames(1);
		Play.Go();
		Hold("Horizontal", -1);
		Assert.Equal(-8, Player.FrontRightWheel.steerAngle);
		Hold("Vertical", 0.5f);
		Assert.Equal(600 / 4.31f * 0.5f, Player.FrontRightWheel.motorTorque, 3);
		Hold("Vertical", -0.7f);
		// A Vertical value of -0.7 yields -0.2 of full torque, about -27.8.
		Assert.Equal(600 / 4.31f * -0.2f, Player.FrontRightWheel.motorTorque, 3);
	}

	[Fact]
	public void GearsFollowWheelRpmBothWays()
	{
		Play.Level("Level1");
		Play.Go();
		Player.FrontLeftWheel.rpm = Player.FrontRightWheel.rpm = 1000;
		Play.Frames(1);
		Assert.Equal(1, Player.CurrentGear);
		// At 1000 wheel rpm the car is in gear 1 with an engine pitch of 1.1.
		Assert.Equal(1.1f, Player.audio.pitch);
		Player.FrontLeftWheel.rpm = Player.FrontRightWheel.rpm = 300;
		Play.Frames(1);
		Assert.Equal(0, Player.CurrentGear);
		// At 300 rpm it drops to gear 0 and the pitch is 300 * 2.71 / 3000 + 0.5 = 0.771.
		Assert.Equal(300 * 2.71f / 3000 + 0.5f, Player.audio.pitch, 3);
	}

	[Fact]
	public void CrashSoundOnlyAboveFour()
	{
		Play.Level("Level1");
		var car = GameObject.FindWithTag("player");
		car.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, 0, 4) });
		Assert.DoesNotContain("sound: crash", Engine.log);
		car.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(3, 0, 3) });
		// An impact speed of exactly 4 plays no sound; (3, 0, 3) has a magnitude of about 4.24 and
		// does.
		Assert.Contains("sound: crash", Engine.log);
	}

	[Fact]
	public void NitroBoostsFlamesAndPullsTheCameraBack()
	{
		Play.Level("Level1");
		Play.Go();
		var camera = GameObject.Find("Main Camera").transform;
		var car = Player.transform;
		// Sixty frames of throttle let the camera settle, so its distance serves as the baseline.
		Hold("Vertical", 1, 60);
		var normal = (camera.position - car.position).magnitude;

		PlayerCar_Script.nitrous = 0;
		Hold("space", 1);
		// With nitrous at 0, space gives no boost and no camera pull.
		Assert.Equal(600 / 4.31f, Player.FrontLeftWheel.motorTorque, 3);
		Assert.False(SmoothFollow.goCam);
		Player.gameObject.SendMessage("nitrousIncrement", null);
		Player.gameObject.SendMessage("nitrousIncrement", null);
		Assert.Equal(2, PlayerCar_Script.nitrous);
		Hold("Horizontal", 1);
		// With nitrous available, torque rises by a factor of 1.4 to about 194.9.
		Assert.Equal(600 / 4.31f * 1.4f, Player.FrontLeftWheel.motorTorque, 3);
		Assert.Equal(4, Player.FrontLeftWheel.steerAngle);
		Assert.True(SmoothFollow.goCam);
		Assert.True(Player.child.particleEmitter.emit && Player.child2.particleEmitter.emit);
		Play.Frames(60);
		// Sixty boosted frames pull the camera more than 3 units further back than the baseline.
		Assert.True((camera.position - car.position).magnitude > normal + 3);

		var left = PlayerCar_Script.nitrous;
		Hold("space", 0);
		Assert.False(SmoothFollow.goCam);
		Assert.False(Player.child.particleEmitter.emit);
		// One frame after space is released, nitrous has risen by 0.007.
		Assert.Equal(left + 0.007f, PlayerCar_Script.nitrous, 4);
	}

	[Fact]
	public void AiSteersTowardItsWaypointAndCountsLaps()
	{
		Play.Level("Level1");
		Play.Go();
		var ai = Play.Get<AICar_Script_modified>("ai1");
		var waypoint = GameObject.Find("Waypoint0");
		Assert.Equal(0, waypoint.transform.position.y);
		// Waypoints are set to ground height and hidden.
		Assert.False(waypoint.renderer.enabled);

		ai.rigidbody.velocity = new Vector3(10, 0, 10);
		ai.transform.rotation = Quaternion.identity;
		ai.transform.position = new Vector3(-30, 0.5f, 40);
		Play.Frames(1);
		// From (-30, 0.5, 40), facing +z at velocity (10, 0, 10), the AI should steer 10 and apply
		// no torque.
		Assert.Equal(10, ai.FrontLeftWheel.steerAngle, 3);
		Assert.Equal(0, ai.FrontLeftWheel.motorTorque);
		ai.transform.position = new Vector3(-10, 0.5f, 0);
		ai.FrontLeftWheel.rpm = ai.FrontRightWheel.rpm = 1000;
		Play.Frames(1);
		Assert.Equal(1, ai.CurrentGear);
		Assert.True(ai.FrontLeftWheel.motorTorque > 0);
		Assert.Equal(0, ai.currentWaypoint);

		ai.transform.position = new Vector3(-5, 0.5f, 30);
		Play.Frames(1);
		Assert.Equal(1, ai.currentWaypoint);
		ai.currentWaypoint = 5;
		ai.transform.position = new Vector3(-50, 0.5f, 60);
		Play.Frames(1);
		// Passing the last waypoint, index 5, wraps the index to 0 and advances to lap 2.
		Assert.Equal((0, 2), (ai.currentWaypoint, ai.lap));

		ai.transform.rotation = Quaternion.Euler(0, 180, 0);
		ai.rigidbody.velocity = new Vector3(0, 0, 30);
		Play.Frames(1);
		Assert.Equal(-1, ai.transform.forward.z, 3);
		ai.rigidbody.velocity = new Vector3(0, 0, 3);
		Play.Frames(1);
		// Facing backwards at speed 30 the car stays pointed along -z; at speed 3 it is turned
		// until its forward points mostly along +x.
		Assert.True(ai.transform.forward.x > 0.9f);
	}

	[Fact]
	public void PlayerCheckpointsLapsAndPosition()
	{
		Play.Level("Level1");
		var progress = GameObject.FindWithTag("player").GetComponent<playerCheckpoints>();
		var (ai1, ai2) = (Play.Get<AICar_Script_modified>("ai1"), Play.Get<AICar_Script_modified>("ai2"));
		progress.transform.position = new Vector3(0, 0.5f, 30);
		Play.Frames(1);
		Assert.Equal(1, progress.checkPoints);
		progress.checkPoints = 5;
		progress.transform.position = new Vector3(-55, 0.5f, 55);
		Play.Frames(1);
		Assert.Equal((0, 2), (progress.checkPoints, progress.lap));
		// After checkpoint 5 the count wraps to 0 and the lap becomes 2, so the player leads in
		// position 1.
		Assert.Equal(1, progress.posi);

		ai1.lap = 2;
		ai1.currentWaypoint = 1;
		Play.Frames(1);
		// An AI on the same lap but one waypoint further ahead ranks above the player.
		Assert.Equal(2, progress.posi);
		ai1.currentWaypoint = 0;
		ai1.transform.position = new Vector3(-60, 0.5f, 40);
		Play.Frames(1);
		// With lap and waypoint equal, the AI's place decides the order: behind at (-60, 0.5, 40),
		// ahead at (-20, 0.5, 50).
		Assert.Equal(1, progress.posi);
		ai1.transform.position = new Vector3(-20, 0.5f, 50);
		Play.Frames(1);
		Assert.Equal(2, progress.posi);
		// ai2 keeps a copy of the player's checkpoint count.
		Assert.Equal(ai2.playerCheckPoint, progress.checkPoints);
	}

	[Fact]
	public void EscapePausesAndResumes()
	{
		Play.Level("Level1");
		Input.keys.Add(KeyCode.Escape);
		// Escape pauses: the next frame draws the menu and timeScale is 0.
		Assert.Contains("[Resume Game]", Play.Drawn());
		Assert.Equal(0, Time.timeScale);
		Input.keys.Add(KeyCode.Escape);
		Play.Frames(1);
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("[Resume Game]", Play.Drawn());

		Input.keys.Add(KeyCode.Escape);
		Play.Frames(1);
		Play.Click("Resume Game");
		// The Resume Game button also resumes, and the following frame draws nothing.
		Assert.Empty(Play.Drawn());
		Assert.Equal(1, Time.timeScale);

		Engine.scene.Clear();
		// A pause menu alone in an emptied scene, given only its black texture, still pauses on
		// Escape.
		new GameObject("PauseMenu").AddComponent<pauseMenu>().blackTexture = new Texture();
		Input.keys.Add(KeyCode.Escape);
		Play.Frames(1);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void PauseMenuControlsRestartAndMainMenu()
	{
		Play.Level("Level1");
		Input.keys.Add(KeyCode.Escape);
		Play.Frames(1);
		Play.Click("Controls");
		Assert.Contains("<slider 6 of 4-12>", Play.Drawn());
		GUI.slider = 2;
		Play.Frames(1);
		Play.Click("< BACK");
		// A slider value of 2 is stored as 4 once BACK is clicked.
		Assert.Equal(4, PlayerPrefs.GetInt("pauseMenusteer"));
		Assert.Contains("[Restart Level]", Play.Drawn());

		var car = GameObject.FindWithTag("player");
		Play.Click("Restart Level");
		Assert.Equal("Level1", Application.loadedLevelName);
		// Restart reloads Level1 with a new player object.
		Assert.NotSame(car, GameObject.FindWithTag("player"));
		Input.keys.Add(KeyCode.Escape);
		Play.Frames(1);
		Play.Click("Main Menu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Leaving for the main menu sets time running again.
		Assert.Equal(1, Time.timeScale);
	}

	/// <summary>
	/// Puts the player on checkpoint 3 of lap 3 with 500 points, sets the first aiAhead AI cars to
	/// lap 4, and runs five frames so the race-over code can act.
	/// </summary>
	static playerCheckpoints FinishRace(int aiAhead)
	{
		Play.Level("Level1");
		PlayerPrefs.SetInt("Player Score", 500);
		var progress = GameObject.FindWithTag("player").GetComponent<playerCheckpoints>();
		progress.lap = 3;
		progress.checkPoints = 3;
		for (int i = 1; i <= aiAhead; i++)
			Play.Get<AICar_Script_modified>("ai" + i).lap = 4;
		Play.Frames(5);
		return progress;
	}

	[Fact]
	public void RaceOverAwardsScoreOnceByPosition()
	{
		FinishRace(0);
		Assert.Contains("Race Finished", GUI.drawn);
		// Finishing first adds 1500 (500 becomes 2000), second adds 1000, and third adds nothing;
		// over five frames the award is given only once.
		Assert.Equal(2000, PlayerPrefs.GetInt("Player Score"));
		FinishRace(1);
		Assert.Equal(1500, PlayerPrefs.GetInt("Player Score"));
		FinishRace(2);
		Assert.Equal(500, PlayerPrefs.GetInt("Player Score"));
		Assert.Contains("YOU LOST THE RACE", GUI.drawn);
	}

	[Fact]
	public void RaceIsNotOverBeforeCheckpointThreeOfLapThree()
	{
		Play.Level("Level1");
		var progress = GameObject.FindWithTag("player").GetComponent<playerCheckpoints>();
		progress.lap = 3;
		progress.checkPoints = 2;
		// Checkpoint 2 of lap 3 does not yet end the race.
		Assert.DoesNotContain("Race Finished", Play.Drawn());
	}

	[Fact]
	public void SubmitScoreSendsTheTotalAndMainMenuLeaves()
	{
		FinishRace(1);
		Play.Click("Submit Score");
		// The 1500 total from second place is sent to the page as the Score stat.
		Assert.Contains("page call: kongregate.stats.submit(Score, 1500)", Engine.log);
		Play.Click("Main Menu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
