/*
 * Checks the small scene scripts end to end. Every test boots a scene through Boot.Scene, which
 * first clears saved prefs, opened URLs, the ad log, input and debug messages and resets time
 * scale and screen size. Each test then drives the scene with host frames, Run commands or direct
 * method calls, and asserts on objects looked up by name. host.Seconds turns a span into a whole
 * number of frames, rounded up.
 */
using UnityEngine;
using Xunit;

public class SmallScriptsTests
{
	/// <summary>
	/// The clip is expected to change after 2.1 seconds and to be back at the first clip after a
	/// further 3.1 seconds, so the playlist wraps to its start.
	/// </summary>
	[Fact]
	public void BGMusicPlaysItsClipsInTurnAndWrapsToTheFirst()
	{
		Host host = Boot.Scene("menu");
		AudioSource audio = Boot.Find("BGMusic").audio;
		Assert.Equal("menu theme", audio.clip.name);
		Assert.Equal(0.3f, audio.volume);
		host.Seconds(2.1f);
		Assert.Equal("menu theme 2", audio.clip.name);
		host.Seconds(3.1f);
		Assert.Equal("menu theme", audio.clip.name);
	}

	/// <summary>
	/// After 0.6 seconds of equal-length host frames, the label should show the host's steady frame
	/// rate written with two decimals.
	/// </summary>
	[Fact]
	public void FPSShowsTheFrameRateAveragedOverTheInterval()
	{
		Host host = Boot.Scene("menu");
		host.Seconds(0.6f);
		Assert.Equal("60.00", Boot.Find("FPS").guiText.text);
	}

	/// <summary>
	/// The component is added to a fresh object with no GUIText. One frame is enough for it to log
	/// its message and disable itself.
	/// </summary>
	[Fact]
	public void FPSWithoutAGUITextSaysSoAndTurnsItselfOff()
	{
		Host host = Boot.Scene("menu");
		FPS fps = new GameObject("bare").AddComponent<FPS>();
		host.Frames(1);
		Assert.False(fps.enabled);
		Assert.Contains("FramesPerSecond needs a GUIText component!", Debug.Messages);
	}

	/// <summary>
	/// The level menu is closed first so the game runs. The truck is then turned to face +x. After
	/// six seconds the camera should sit at x -10, y 5, z 0 with a yaw of 90, behind and above the
	/// truck. Positions are compared rounded to one decimal place.
	/// </summary>
	[Fact]
	public void SmoothFollowSettlesBehindAndAboveTheTurnedTarget()
	{
		Host host = Boot.Scene("game");
		host.Run("call levelmanager.LevelMenuCloseClicked");
		Host.Find("truck").transform.rotation = Quaternion.Euler(0, 90, 0);
		host.Seconds(6);
		Transform camera = Boot.Find("Main Camera").transform;
		Assert.Equal(-10, camera.position.x, 1);
		Assert.Equal(5, camera.position.y, 1);
		Assert.Equal(0, camera.position.z, 1);
		// eulerAngles wraps into [0, 360), so the yaw reads 90 rather than -270. Precision 0
		// rounds it to whole degrees.
		Assert.Equal(90, camera.eulerAngles.y, 0);
	}

	[Fact]
	public void EscapeLoadsTheMenu()
	{
		Host host = Boot.Scene("game");
		// The game scene starts with time frozen. Escape must both load the menu and set the time
		// scale back to 1.
		Assert.Equal(0, Time.timeScale);
		host.Run("key escape");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MoreGamesOpensTheStoreSearch()
	{
		Host host = Boot.Scene("menu");
		host.Run("click moregames");
		// The whole URL list is compared, so the click must open exactly one URL.
		Assert.Equal(new[] { "market://search?q=pub:evvario" }, Application.OpenedURLs);
	}

	[Fact]
	public void PlayShowsTheLoadingWindowWhichLoadsTheGame()
	{
		Host host = Boot.Scene("menu");
		// The click itself shows both windows and requests the banner ad at once. The loading bar
		// moves only as frames run.
		host.Run("click play");
		Assert.True(Boot.Find("karanlik").activeSelf);
		Assert.True(Boot.Find("loadingwindow").activeSelf);
		Assert.Equal(new[] { "LoadBannerAd SmartBanner BottomCenter" }, AdmobAd.Instance().Log);
		host.Frames(3);
		UISprite bar = Boot.Find("loadingbar").GetComponent<UISprite>();
		// fillAmount is compared to three decimals, and the label must show the same 30 percent.
		Assert.Equal(0.3f, bar.fillAmount, 3);
		Assert.Equal("Loading 30%", Boot.Find("loadinglabel").GetComponent<UILabel>().text);
		host.Frames(10);
		Assert.Equal("game", Application.loadedLevelName);
	}

	[Fact]
	public void LockLevelHidesTheLocksUpToTheSavedLevel()
	{
		Host host = Boot.Scene("game");
		// The saved level is set before the level window opens. With 3 saved, lock3 should be
		// hidden and lock4 still shown.
		PlayerPrefs.SetInt("level", 3);
		host.Run("call levelmanager.LevelMenuCloseClicked");
		host.Run("call pausemanager.Levelclicked");
		Assert.False(Boot.Find("lock3").activeSelf);
		Assert.True(Boot.Find("lock4").activeSelf);
	}

	[Fact]
	public void PauseFreezesAndTheMenuButtonsLeadOn()
	{
		Host host = Boot.Scene("game");
		host.Run("call pausemanager.pauseclicked");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Boot.Find("pausewindow").activeSelf);
		Assert.False(Boot.Find("direksiyon").activeSelf);
		host.Run("call pausemanager.Resumeclicked");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Boot.Find("pausewindow").activeSelf);
		// The truck is given a velocity before the level button is pressed, so the later check can
		// see that the level window stops it.
		Boot.Find("truck").rigidbody.velocity = Vector3.forward;
		host.Run("call pausemanager.pauseclicked");
		host.Run("call pausemanager.Levelclicked");
		Assert.True(Boot.Find("levelwindow").activeSelf);
		Assert.True(Boot.Find("closebutton").activeSelf);
		// Assert.Equal on Vector3 goes through Equals, which compares components exactly rather
		// than with the 1e-5 tolerance of ==.
		Assert.Equal(Vector3.zero, Boot.Find("truck").rigidbody.velocity);
		host.Run("call pausemanager.Menuclicked");
		// Loading the menu takes one frame, after which the time scale must be 1 again.
		host.Frames(1);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void FiveUpgradesFillTheBarAndDisableTheButton()
	{
		Host host = Boot.Scene("menu");
		StoreUpgradeButton upgrade = Boot.Find("upgradebutton").GetComponent<StoreUpgradeButton>();
		for (int i = 0; i < 4; i++) upgrade.Upgrade();
		// The bar is compared to four decimals after four upgrades, and the button is still
		// enabled. Only the fifth upgrade disables it.
		Assert.Equal(0.8f, Boot.Find("upgradebar").GetComponent<UISlider>().value, 4);
		Assert.True(upgrade.GetComponent<UIButton>().isEnabled);
		upgrade.Upgrade();
		Assert.False(upgrade.GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void ResetWindowRestoresWhereAndHowLargeItStarted()
	{
		Host host = Boot.Scene("menu");
		GameObject window = Boot.Find("slicedwindow");
		window.transform.localPosition = Vector3.zero;
		window.GetComponent<UISprite>().width = 50;
		window.GetComponent<UISprite>().height = 60;
		window.GetComponent<SlicedSprites>().ResetWindow();
		// Equals compares exactly here, so ResetWindow must restore the start position (10, 20, 0)
		// exactly, not just nearly.
		Assert.Equal(new Vector3(10, 20, 0), window.transform.localPosition);
		Assert.Equal(400, window.GetComponent<UISprite>().width);
		Assert.Equal(300, window.GetComponent<UISprite>().height);
	}

	[Fact]
	public void DockButtonBouncesUntilStopped()
	{
		Host host = Boot.Scene("menu");
		GameObject dock = Boot.Find("dockbutton");
		// StopBouncing is called right after boot. The trigger log must still start with Bounce,
		// so bouncing begins as soon as the scene starts.
		dock.GetComponent<DockButtonBouncing>().StopBouncing();
		Assert.Equal(new[] { "Bounce", "StopBounce" }, dock.GetComponent<Animator>().Triggers);
	}
}
