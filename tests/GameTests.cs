/*
 * Plays the game scene through xUnit facts: levels are chosen with click commands, window handlers
 * are called by name, containers are placed and vehicles are driven with axis and touch input. The
 * facts then check UILabel texts, which windows are shown, the time scale, the sounds played and
 * the saved level. StartLevel saves a level before clicking it, and LoadAll places every container
 * and waits out the finish, so most facts start a level, load it and move on.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
	static string Text(string name) { return Boot.Find(name).GetComponent<UILabel>().text; }

	/// <summary>
	/// Saves the chosen level before clicking its button in the level window.
	/// </summary>
	static Host StartLevel(int level)
	{
		Host host = Boot.Scene("game");
		PlayerPrefs.SetInt("level", level);
		host.Run("click " + level);
		return host;
	}

	// Puts each of the level's containers in the truck's load area and waits out the finish.
	static void LoadAll(Host host, int level, int count)
	{
		// A container's name joins the level and an index, so level 3 has container3_1 and
		// container3_2. Each goes to (0, 0.5, -4), and the 5.5 s wait lets the finish happen.
		for (int i = 1; i <= count; i++) host.Run("move container" + level + "_" + i + " 0 0.5 -4");
		host.Seconds(5.5f);
	}

	[Fact]
	public void ALevelIsPlayedThroughToTheNextOne()
	{
		Host host = Boot.Scene("game");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Boot.Find("levelwindow").activeSelf);
		host.Run("click 3");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Boot.Find("levelwindow").activeSelf);
		Assert.Equal("Level:3", Text("levelname"));
		Assert.Equal("2", Text("containers"));
		Assert.NotNull(GameObject.FindWithTag("clone2"));
		host.Run("move container3_1 0 0.5 -4");
		// Two frames count the container as loaded. Ten more leave the count at 1, so a container
		// that stays in place is counted only once.
		host.Frames(2);
		Assert.Equal("1", Text("containers"));
		Assert.Equal("1", Text("loadedcontainers"));
		host.Frames(10);
		Assert.Equal("1", Text("loadedcontainers"));
		LoadAll(host, 3, 2);
		Assert.Equal("0", Text("containers"));
		Assert.Equal(4, PlayerPrefs.GetInt("level"));
		Assert.True(Boot.Find("levelfinishwindow").activeSelf);
		Assert.Null(GameObject.FindWithTag("clone1"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { "bonus" }, Boot.Find("levelmanager").audio.Played);
		// The next level opens behind a help window, and closing it starts level 4 with 3
		// containers at full time scale.
		host.Run("call levelmanager.NextLevelClicked");
		Assert.True(Boot.Find("help2window").activeSelf);
		host.Run("call levelmanager.Help2CloseClicked");
		Assert.Equal("Level:4", Text("levelname"));
		Assert.Equal("3", Text("containers"));
		Assert.Equal(1, Time.timeScale);
		// F9 clears every saved preference.
		host.Run("key f9");
		Assert.Empty(PlayerPrefs.Values);
	}

	[Fact]
	public void TheBonusSoundPlaysOnEveryFinish()
	{
		Host host = StartLevel(1);
		LoadAll(host, 1, 1);
		host.Run("call levelmanager.NextLevelClicked");
		host.Run("call levelmanager.Help2CloseClicked");
		LoadAll(host, 2, 2);
		Assert.Equal(new[] { "bonus", "bonus" }, Boot.Find("levelmanager").audio.Played);
		Assert.Equal(3, PlayerPrefs.GetInt("level"));
	}

	[Fact]
	public void ALevelPickedDuringTheFinishIsPlayedNotFinished()
	{
		Host host = StartLevel(1);
		host.Run("move container1_1 0 0.5 -4");
		host.Frames(2);
		host.Run("call pausemanager.pauseclicked");
		host.Run("call pausemanager.Levelclicked");
		// Picking level 1 again while the finish is pending restarts the level. After 5.5 s it
		// still has one container and the saved level stays 1.
		host.Run("click 1");
		host.Seconds(5.5f);
		Assert.Equal("1", Text("containers"));
		Assert.False(Boot.Find("levelfinishwindow").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
	}

	[Fact]
	public void TheLastLevelCompletesTheGameAndKeepsTheSavedLevel()
	{
		Host host = StartLevel(8);
		// Finishing level 8 shows the game-completed window instead of the level finish, and the
		// saved level stays 8.
		LoadAll(host, 8, 5);
		Assert.True(Boot.Find("gamecompletedwindow").activeSelf);
		Assert.False(Boot.Find("levelfinishwindow").activeSelf);
		Assert.Equal(8, PlayerPrefs.GetInt("level"));
	}

	[Fact]
	public void ClosingTheLevelMenuResumesWithoutALevel()
	{
		Host host = Boot.Scene("game");
		host.Run("call levelmanager.LevelMenuCloseClicked");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Boot.Find("levelwindow").activeSelf);
		Assert.True(Boot.Find("direksiyon").activeSelf);
		Assert.Null(GameObject.FindWithTag("clone1"));
	}

	[Fact]
	public void TheForkliftLoadsAndTheTruckDrivesAfterAFinish()
	{
		Host host = StartLevel(1);
		Assert.True(Boot.Find("forklift").GetComponent<AxisCarController>().enabled);
		Assert.False(Boot.Find("truck").GetComponent<AxisCarController>().enabled);
		Assert.Equal("forklift", Boot.Find("Main Camera").GetComponent<SmoothFollow>().target.name);
		LoadAll(host, 1, 1);
		host.Run("call levelmanager.NextLevelClicked");
		Assert.True(Boot.Find("truck").GetComponent<AxisCarController>().enabled);
		Assert.False(Boot.Find("forklift").GetComponent<AxisCarController>().enabled);
		Assert.Equal("truck", Boot.Find("Main Camera").GetComponent<SmoothFollow>().target.name);
		Assert.False(Boot.Find("carbuttons").activeSelf);
		host.Run("call levelmanager.Help2CloseClicked");
		Assert.True(Boot.Find("carbuttons").activeSelf);
	}

	[Fact]
	public void AchievementsPopUpForAMoment()
	{
		Host host = Boot.Scene("game");
		host.Run("call levelmanager.LevelMenuCloseClicked");
		host.Run("click achievementbutton");
		Assert.True(Boot.Find("notificationwindow").activeSelf);
		Assert.Equal("Level Picker", Text("achievementname"));
		host.Run("call settingswindow.SoundAchievement");
		Assert.Equal("Sound Lover", Text("achievementname"));
		// The notification is hidden again within 3.1 s.
		host.Seconds(3.1f);
		Assert.False(Boot.Find("notificationwindow").activeSelf);
	}

	[Fact]
	public void AHeldLeverPlaysItsSound()
	{
		Host host = Boot.Scene("game");
		AudioSource audio = Boot.Find("crane").audio;
		host.Run("press trollyforward");
		host.Frames(2);
		Assert.Equal(new[] { "trolley" }, audio.Played);
		// Held for two frames, the trolley lever has played once, and one second later twice.
		// Switching to the rope lever adds exactly one rope play in its second.
		host.Seconds(1);
		Assert.Equal(new[] { "trolley", "trolley" }, audio.Played);
		host.Run("release trollyforward");
		host.Run("press ropeup");
		host.Seconds(1);
		Assert.Equal("rope", audio.Played[audio.Played.Count - 1]);
		Assert.Equal(3, audio.Played.Count);
	}

	[Fact]
	public void TheDrivingInputsMoveTheSelectedVehicle()
	{
		Host host = StartLevel(1);
		Transform forklift = Boot.Find("forklift").transform;
		host.Run("axis Throttle 1");
		host.Seconds(1);
		host.Run("axis Throttle 0");
		Assert.True(forklift.position.z > 0.5f);
		host.Run("axis Brake 1");
		// Two seconds of brake after a second of throttle leave the drivetrain in gear -1.
		host.Seconds(2);
		host.Run("axis Brake 0");
		Assert.Equal(-1, Boot.Find("forklift").GetComponent<AxisCarController>().drivetrain.gear);
	}

	[Fact]
	public void ThePedalsAndTheHandbrakeDrive()
	{
		Host host = StartLevel(1);
		Rigidbody forklift = Boot.Find("forklift").rigidbody;
		// The touch stays on the centre of the gaz control for one second.
		Input.SetTouch(0, Host.ScreenCentre(Boot.Find("gaz").GetComponent<ZALREVIA_Container>()));
		host.Seconds(1);
		Input.LiftTouch(0);
		Assert.True(forklift.velocity.magnitude > 1);
		Boot.Find("forklift").GetComponent<AxisCarController>().handbrakestatus = true;
		host.Frames(2);
		// Two frames with the handbrake on bring the speed to 0 within three decimals.
		Assert.Equal(0, forklift.velocity.magnitude, 3);
		Boot.Find("forklift").GetComponent<AxisCarController>().handbrakestatus = false;
		host.Run("call buttoncontrols.CarActivate");
		host.Run("press gazpedalnew");
		host.Seconds(1);
		Assert.True(forklift.velocity.magnitude > 1);
	}

	[Fact]
	public void TheSteeringKnobTurnsTheVehicle()
	{
		Host host = StartLevel(1);
		Transform forklift = Boot.Find("forklift").transform;
		Vector3 centre = Host.ScreenCentre(Boot.Find("direksiyon").GetComponent<ZALREVIA_Container>());
		host.Run("axis Throttle 1");
		// The touch starts 60 pixels above the knob's centre and moves to 60 pixels right of it, a
		// quarter turn. The knob must read more than 45 degrees, and the forklift's heading must
		// end between 1 and 90 degrees.
		Input.SetTouch(0, centre + new Vector3(0, 60, 0));
		host.Frames(1);
		Input.SetTouch(0, centre + new Vector3(60, 0, 0));
		host.Seconds(1);
		Assert.True(Boot.Find("direksiyon").GetComponent<ZALREVIA_Knob>().CurrentAngle > 45);
		Assert.True(forklift.eulerAngles.y > 1 && forklift.eulerAngles.y < 90);
	}
}
