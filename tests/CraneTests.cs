/*
 * Drives the crane scene through xUnit facts. Each test boots the scene and steers it with
 * simulated touches, host commands and elapsed time, then checks the game state, the saved
 * PlayerPrefs and what the GUI drew. Touch turns GUI coordinates into a tap and runs a frame.
 * Regions finds drawn atlas areas by the pixel where they start. StartLevel, Load, Win and
 * SecondLevel build on one another to reach the states that later facts begin from.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CraneTests
{
	// Screen centres at 1024x768, GUI y down from the top.
	const int OkX = 509, OkY = 695;
	const int PauseX = 319, PauseY = 71;

	static LevelLogic Logic { get { return Boot.Find("gui").GetComponent<LevelLogic>(); } }
	static int Score { get { return Logic.GetStatistics().GetScore(); } }

	/// <summary>
	/// Turns a GUI point, with y measured down, into a touch with y measured up on a 768-high
	/// screen, so the OK button's y of 695 becomes 73. Pressing, lifting and then one frame
	/// together make a single tap.
	/// </summary>
	static void Touch(Host host, int x, int y)
	{
		host.Run("touch " + x + " " + (768 - y));
		host.Run("lift");
		host.Frames(1);
	}

	static bool Shown(string text) { return GUI.Drawn.Exists(d => d.text == text); }

	// What was drawn from the region whose top left is (x, y) in a 2048 atlas.
	static List<GUIDrawn> Regions(string texture, int x, int y)
	{
		// texCoords are fractions of the 2048 atlas with y pointing up, so a region's left edge is
		// x * 2048 and its top edge is (1 - yMax) * 2048. For (1115, 151) that means x of about
		// 0.544 and yMax of about 0.926, matched to within one pixel.
		return GUI.Drawn.FindAll(d => d.texture != null && d.texture.name == texture
			&& Mathf.Abs(d.texCoords.x * 2048 - x) < 1 && Mathf.Abs((1 - d.texCoords.yMax) * 2048 - y) < 1);
	}

	static GUIDrawn Region(string texture, int x, int y) { List<GUIDrawn> all = Regions(texture, x, y); return all.Count > 0 ? all[0] : null; }

	static bool Enabled(string name) { return Boot.Find(name).GetComponent<ZALREVIA_Collider>().enabled; }

	/// <summary>
	/// Waits 2.5 s for the menus to slide in, opens level selection and touches the level's button.
	/// The buttons sit 195 pixels apart from x 123, so level 3 is at 513. Random.seed is fixed so
	/// the random sequence repeats from run to run, and the last 1.1 s lets the level start.
	/// </summary>
	static Host StartLevel(int level)
	{
		Host host = Boot.Scene("crane");
		Random.seed = 1;
		host.Seconds(2.5f);
		Touch(host, 512, 365);
		Touch(host, 123 + 195 * (level - 1), 184);
		host.Seconds(1.1f);
		return host;
	}

	// Puts crates 1..count on the trailer of the truck standing at its start (level * 5, 0, 0).
	static void Load(Host host, int level, int count)
	{
		// Crate i goes to z = -2 - 2i at the truck's x. For level 1 with two crates, crate1 goes
		// to (5, 1, -4) and crate2 to (5, 1, -6).
		for (int i = 1; i <= count; i++) host.Run("move crate" + i + " " + level * 5 + " 1 " + (-2 - 2 * i));
		host.Frames(1);
	}

	// Wins level 1 and goes on from its summary to level 2.
	static Host SecondLevel()
	{
		Host host = StartLevel(1);
		Win(host, 1);
		host.Seconds(4.5f);
		Touch(host, 829, 615);
		host.Seconds(1.1f);
		return host;
	}

	// Loads every crate, confirms the message and stops the truck with its load 3 units from the finish.
	static void Win(Host host, int level)
	{
		Load(host, level, level + 1);
		Touch(host, OkX, OkY);
		// The truck and its crates move together and keep the offsets Load gave them: for level 1
		// the truck goes to z 37 and the crates to 33 and 31, still 4 and 6 behind it.
		host.Run("move truck(Clone) " + level * 5 + " 0 37");
		for (int i = 1; i <= level + 1; i++) host.Run("move crate" + i + " " + level * 5 + " 1 " + (35 - 2 * i));
		host.Frames(1);
	}

	[Fact]
	public void MenusSlideInAndReachHowToPlayOptionsStatsAndLevels()
	{
		Host host = Boot.Scene("crane");
		Assert.True(Region("atlas1", 1115, 151).screenRect.y < 0);
		host.Seconds(2.5f);
		Assert.Equal(328.5f, Region("atlas1", 1115, 151).screenRect.y, 0);

		Touch(host, 176, 672);
		Assert.NotNull(Region("howtoplay", 0, 0));
		Touch(host, 886, 731);
		Assert.Equal(GameState.MainMenu, Logic.State);

		PlayerPrefs.SetInt("GamesPlayed", 3);
		PlayerPrefs.SetInt("LastLevelCompleted", 1);
		PlayerPrefs.SetInt("LevelHighscore1", 150);
		PlayerPrefs.SetInt("LevelMedal1", 2);
		host.Seconds(2.5f);
		Touch(host, 512, 672);
		Assert.True(Shown("Games Played:\t\t3"));
		Touch(host, 512, 681);

		host.Seconds(2.5f);
		Touch(host, 512, 365);
		Assert.True(Shown("Best") && Shown("150"));
		Assert.NotNull(Region("atlas1", 810, 1222));
		Assert.Equal(2, Regions("atlas1", 1667, 326).Count);
		Assert.Equal(433, Region("atlas1", 1667, 2).screenRect.x, 0);
		// With only level 1 saved as completed, touching the third level's button leaves the
		// selection screen open.
		Touch(host, 123 + 195 * 2, 184);
		Assert.Equal(GameState.LevelSelection, Logic.State);
		Touch(host, 512, 731);

		host.Seconds(2.5f);
		Touch(host, 846, 672);
		Touch(host, 512, 399);
		Assert.True(Shown("Game progress was reset"));
		Assert.Equal(0, PlayerPrefs.GetInt("LastLevelCompleted") + PlayerPrefs.GetInt("LevelHighscore1") + PlayerPrefs.GetInt("GamesPlayed"));
	}

	[Fact]
	public void ALevelGoesFromCraneToTruckToTheFinishAndItsSummaryLeadsOn()
	{
		Host host = StartLevel(1);
		Assert.Equal(GameState.InProgress, Logic.State);
		Assert.True(Boot.Find("cranecamera").GetComponent<Camera>().enabled);
		Assert.True(Boot.Find("cranebuttons").activeSelf);
		Assert.True(Shown("1:29"));

		Load(host, 1, 1);
		// Trying to drive with one of the two crates loaded shows the count message and holds the
		// time scale at 0 until OK is touched.
		host.Run("tap caractivate");
		Assert.True(Shown("Loaded container: 1") && Shown("Must be (2) container on trailer."));
		Assert.Equal(0, Time.timeScale);
		Touch(host, OkX, OkY);
		Assert.False(Logic.GetComponent<MyGUIScript>().CarMode);

		int before = Score;
		// Loading both crates switches to driving without a tap: the score rises, the main and map
		// cameras replace the crane camera, and the car buttons replace the crane buttons.
		Load(host, 1, 2);
		Assert.True(Shown("Containers loaded."));
		Assert.True(Score > before);
		Assert.True(Boot.Find("Main Camera").GetComponent<Camera>().enabled);
		Assert.False(Boot.Find("cranecamera").GetComponent<Camera>().enabled);
		Assert.True(Boot.Find("mapcamera").GetComponent<Camera>().enabled);
		Assert.True(Boot.Find("carbuttons").activeSelf && Enabled("handbrake") && !Enabled("caractivate"));
		Assert.False(Boot.Find("cranebuttons").activeSelf);

		Win(host, 1);
		Assert.Equal(ResultState.LevelBasarili, Logic.RState);
		Assert.True(Shown("Level Completed."));
		Assert.Equal(1, PlayerPrefs.GetInt("LastLevelCompleted"));
		host.Seconds(4.5f);
		Assert.Equal(1, Region("atlas1", 2, 595).color.a);
		Touch(host, 829, 615);
		Assert.Equal(GameState.InProgress, Logic.State);
		Assert.Equal(3, Logic.KargoSayisi);
	}

	[Fact]
	public void PauseMenuResumesReplaysLeavesAndDimsAClosedNextLevel()
	{
		Host host = StartLevel(1);
		Touch(host, PauseX, PauseY);
		Assert.Equal(GameState.Paused, Logic.State);
		Assert.Equal(0.4f, Region("atlas1", 2, 595).color.a);
		Touch(host, 512, 484);
		Assert.Equal(GameState.Paused, Logic.State);
		Touch(host, 137, 731);
		Assert.Equal(new[] { "market://search?q=sampledeveloper" }, Application.OpenedURLs);
		Application.QuitCalled = false;
		Touch(host, 512, 559);
		Assert.True(Application.QuitCalled);
		Touch(host, 315, 67);
		Assert.Equal(GameState.InProgress, Logic.State);

		host.Seconds(3);
		Touch(host, PauseX, PauseY);
		Touch(host, 512, 259);
		Assert.Equal(GameState.InProgress, Logic.State);
		Assert.Equal(2, PlayerPrefs.GetInt("GamesPlayed"));
		Assert.True(Shown("1:30"));

		Touch(host, PauseX, PauseY);
		Touch(host, 512, 409);
		Assert.Equal(GameState.LevelSelection, Logic.State);
		Touch(host, 123, 184);
		Touch(host, PauseX, PauseY);
		Touch(host, 512, 334);
		Assert.Equal(GameState.MainMenu, Logic.State);

		// A replay before the level's truck has spawned still leaves one truck.
		Touch(host, 512, 365);
		Touch(host, 123, 184);
		Touch(host, PauseX, PauseY);
		Touch(host, 512, 259);
		host.Seconds(1.1f);
		Assert.Single(GameObject.FindGameObjectsWithTag("Truck"));
	}

	[Fact]
	public void TargetToBeSpawnedPicksTypesByTheirWeights()
	{
		Boot.Scene("crane");
		CannonLevel level = Boot.Find("level1").GetComponent<CannonLevel>();
		string[] types = TargetType.ALL_TYPES;
		TargetType.ALL_TYPES = new[] { "crate", "container" };
		try
		{
			// Weights 1 and 3 out of a sum of 4 should give about 1000 crates and 3000 containers
			// in 4000 picks. Seed 7 makes the counts repeatable, and the ranges allow 100 either
			// way.
			level.probalilitiesArray = new float[] { 1, 3 };
			level.probabilitiesSum = 4;
			Random.seed = 7;
			Dictionary<string, int> picks = new Dictionary<string, int> { { "crate", 0 }, { "container", 0 } };
			for (int i = 0; i < 4000; i++) picks[level.TargetToBeSpawned()]++;
			Assert.InRange(picks["crate"], 900, 1100);
			Assert.InRange(picks["container"], 2900, 3100);
		}
		finally
		{
			// ALL_TYPES is static, so it is put back even when an assertion fails.
			TargetType.ALL_TYPES = types;
		}
	}

	[Fact]
	public void TimeOverEndsTheLevelFailedAndTheSummaryMenuButtonLeaves()
	{
		Host host = StartLevel(1);
		// 80 s plus the 1.1 s of StartLevel leaves under 9 s on a clock that a replay resets to
		// 1:30, and the region at (1610, 921) is drawn by then. Nine more seconds run the clock
		// out.
		host.Seconds(80);
		Assert.NotNull(Region("atlas1", 1610, 921));
		host.Seconds(9);
		Assert.Equal(GameState.GameOver, Logic.State);
		Assert.Equal(ResultState.SureBitti, Logic.RState);
		host.Seconds(5);
		Assert.True(Shown("Time Over"));
		Assert.NotNull(Region("atlas1", 554, 896));
		Assert.Equal(0, PlayerPrefs.GetInt("LastLevelCompleted"));
		Touch(host, 549, 613);
		Assert.Equal(GameState.MainMenu, Logic.State);
	}

	[Fact]
	public void AFrameLongerThanTheTimeLeftStillEndsTheLevel()
	{
		StartLevel(1);
		// A single 200 s frame overshoots the time left by far, yet the remaining time stops at 0
		// and the level still ends as SureBitti.
		Engine.Frame(200);
		Assert.Equal(0, Logic.GetRemainingTime());
		Assert.Equal(ResultState.SureBitti, Logic.RState);
	}

	[Fact]
	public void ACrateCountsAsFallenOnlyAfterTheLoadIsConfirmed()
	{
		Host host = StartLevel(1);
		host.Run("move crate1 50 0 50");
		host.Frames(5);
		Assert.Equal(GameState.InProgress, Logic.State);

		Load(host, 1, 2);
		Touch(host, OkX, OkY);
		host.Run("move crate2 50 0 50");
		host.Frames(1);
		Assert.Equal(ResultState.KargoDustu, Logic.RState);
		host.Seconds(5);
		Assert.True(Shown("Fell Container(s)"));
		Touch(host, 260, 613);
		Assert.Equal(GameState.InProgress, Logic.State);
		Assert.Equal(2, PlayerPrefs.GetInt("GamesPlayed"));
	}

	[Fact]
	public void AMedalIsEarnedByReachingItsScoreExactly()
	{
		Host host = StartLevel(1);
		Load(host, 1, 2);
		Touch(host, OkX, OkY);
		int score = Score;
		// The thresholds are one above, equal to and one below the score read after loading. Only
		// the second is met, and met exactly, which gives medal 2, and the saved highscore equals
		// that score.
		Boot.Find("level1").GetComponent<CannonLevel>().scoringRequirements = new[] { score + 1, score, score - 1 };
		Win(host, 1);
		Assert.Equal(2, Logic.GetStatistics().GetMedal());
		Assert.Equal(2, PlayerPrefs.GetInt("LevelMedal1"));
		Assert.Equal(score, PlayerPrefs.GetInt("LevelHighscore1"));
	}

	[Fact]
	public void TheHandbrakeWarnsUntilItIsReleased()
	{
		Host host = StartLevel(1);
		Load(host, 1, 2);
		Touch(host, OkX, OkY);
		host.Run("tap gaz");
		Assert.Equal(GameState.HandBrake, Logic.State);
		Assert.True(Shown("Handbrake is >>ON<< now !..."));
		Touch(host, OkX, OkY);
		host.Run("tap handbrake");
		host.Frames(1);
		// This touch goes to the host as it stands, with y up, unlike Touch. It is held for 3
		// frames so the truck drives forward.
		host.Run("touch 921 115");
		host.Frames(3);
		Assert.Equal(GameState.InProgress, Logic.State);
		Assert.True(Boot.Find("truck(Clone)").rigidbody.velocity.z > 0);
	}

	[Fact]
	public void TheCraneButtonShowsOnlyWithin25UnitsOfTheCrane()
	{
		Host host = StartLevel(1);
		Load(host, 1, 2);
		Touch(host, OkX, OkY);
		Assert.True(Enabled("craneactivate"));
		// With the truck at its start (5, 0, 0), a z of 25.5 or 24.5 puts the crane just beyond or
		// just within 25 units.
		host.Run("move crane 5 0 25.5");
		host.Frames(1);
		Assert.False(Enabled("craneactivate"));
		host.Run("move crane 5 0 24.5");
		host.Frames(1);
		Assert.True(Enabled("craneactivate"));
	}

	[Fact]
	public void TheNextLevelStillGivesTheLoadingAwardAndTheFinishBonus()
	{
		Host host = SecondLevel();

		int start = Score;
		Load(host, 2, 3);
		Assert.True(Score > start);
		Touch(host, OkX, OkY);
		host.Run("move truck(Clone) 10 0 36");
		for (int i = 1; i <= 3; i++) host.Run("move crate" + i + " 10 1 " + (32 - 2 * i));
		Boot.Find("truck(Clone)").rigidbody.velocity = new Vector3(0, 0, 1);
		int loaded = Score;
		host.Frames(1);
		Assert.True(Score > loaded);
		Assert.Equal(GameState.InProgress, Logic.State);
	}

	[Fact]
	public void TheSecondSummaryCountsItsScoreUpAgain()
	{
		Host host = SecondLevel();
		Load(host, 2, 3);
		Touch(host, OkX, OkY);
		host.Run("move crate1 50 0 50");
		// Two frames after the crate falls the summary is shown, but its score has not yet counted
		// up to the result and the region at (563, 300) is not drawn yet.
		host.Frames(2);
		Assert.True(Shown("Fell Container(s)"));
		Assert.False(Shown(Logic.GetStatistics().GetResultScore().ToString()));
		Assert.Null(Region("atlas1", 563, 300));
	}
}
