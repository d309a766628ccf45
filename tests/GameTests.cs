// The jobs of the game, played through the start's levels and commands on the engine stand-in's frame loop.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share the engine's static state, stored settings and game.timeCounter, so they run one
/// at a time, and each boots or loads a level before it starts.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Unlike the start's read loop, nothing catches here, so a failing command fails the test.
	/// </summary>
	static void Do (params string[] lines)
	{
		foreach (var line in lines)
			Commands.Do(line);
	}

	// A new run on the level, past its first frame, and Play pressed.
	static game Start (int level)
	{
		Levels.Boot();
		// Replaces the level 0 that Boot built. The first frame then runs Awake and Start before
		// Play is pressed.
		PlayerLoop.Load(level);
		Do("run 1", "click OnPlayClick");
		return Game;
	}

	// Plays the last level to its end, starting from the given total time.
	static void Complete (int timeCounter)
	{
		// No Boot here, so the best time and the plug-in counters carry over between calls. The
		// total is set before the first frame reads it.
		PlayerLoop.Load(2);
		game.timeCounter = timeCounter;
		// Car and trailer go to the centres of their spots, then 140 frames (2.8 s) pass.
		Do("run 1", "click OnPlayClick", "place car 0 0.5 20", "place trailer 6 0.5 0", "run 140");
	}

	/// <summary>
	/// Gives null instead of throwing, unlike the start's lookup.
	/// </summary>
	static GameObject Tagged (string tag) { return GameObject.FindGameObjectWithTag(tag); }
	static game Game { get { return Tagged("game").GetComponent<game>(); } }
	static Car Car { get { return Tagged("car").GetComponent<Car>(); } }
	static Controller Ui { get { return GameObject.Find("UI Root").GetComponent<Controller>(); } }
	static WheelCollider[] Wheels { get { return new[] { Car.frontRight, Car.frontLeft, Car.backRight, Car.backLeft }; } }
	/// <summary>
	/// True when the last frame's OnGUI drew a label with that style.
	/// </summary>
	static bool Drawn (string style) { return GUI.labels.ContainsKey(style); }

	[Fact]
	public void J01_StartMenuThenPlay ()
	{
		Levels.Boot();
		game.timeCounter = 3725;
		Do("run 1");
		var ui = Ui;
		Assert.True(ui.panelStartMenu.activeSelf);
		Assert.False(ui.panelMove.activeSelf || ui.panelTurn.activeSelf || ui.panelCameraRotation.activeSelf || ui.RestartButton.activeSelf);
		Assert.True(Game.isGamePause);
		Assert.Equal("Level 1", ui.LevelLabel.GetComponent<UILabel>().text);
		// 3725 s is 1 h, 2 min and 5 s, printed as 1:2:5.
		Assert.Equal("Total Time 1:2:5", ui.TotalTimeLabel.GetComponent<UILabel>().text);
		Assert.Equal(new Vector3(0, 0, 50), GameObject.Find("Environment(Clone)").transform.position);
		Assert.Equal(1, MasterCenter_IOS.Instance.adsAsked);
		Do("click OnPlayClick");
		Assert.False(ui.panelStartMenu.activeSelf);
		Assert.True(ui.panelMove.activeSelf && ui.panelTurn.activeSelf && ui.panelCameraRotation.activeSelf && ui.RestartButton.activeSelf);
		Assert.False(Game.isGamePause);
	}

	[Fact]
	public void J02_DriveButtonsGiveTorqueAndSpaceBrakes ()
	{
		Start(0);
		Do("click OnMoveForwardClick", "run 1");
		// Torque is scaled by the frame time: 1500 × 0.02 = 30.
		Assert.All(Wheels, w => Assert.Equal(1500 * 0.02f, w.motorTorque));
		Do("click OnMoveBackwardClick", "run 1");
		Assert.All(Wheels, w => Assert.Equal(-1500 * 0.02f, w.motorTorque));
		Do("down Space", "run 1");
		Assert.All(Wheels, w => Assert.True(w.brakeTorque == 3000 && w.motorTorque == 0));
		Do("up Space", "click OnMoveBackwardRelease", "run 1");
		Assert.All(Wheels, w => Assert.True(w.brakeTorque == 0 && w.motorTorque == 0));
		Do("click OnMoveForwardClick", "hit car cone", "run 1");
		Assert.All(Wheels, w => Assert.Equal(0, w.motorTorque));
	}

	[Fact]
	public void J03_SteeringRampsToTheLimitOnKeysAndTouch ()
	{
		Start(0);
		Do("axis Horizontal 1", "run 10");
		// Each frame adds 60 × 0.02 / 5 = 0.24 degrees, so 10 frames give 2.4. Another 200 frames
		// reach the 30-degree limit.
		Assert.Equal(10 * 60 * 0.02f / 5, Car.frontLeft.steerAngle, 3);
		Do("run 200");
		Assert.True(Car.frontLeft.steerAngle == 30 && Car.frontRight.steerAngle == 30);
		Do("axis Horizontal 0", "run 1");
		Assert.Equal(0, Car.frontRight.steerAngle);
		Do("platform Android", "click OnTurnLeftClick", "run 5");
		// Touch steering turns without the division by 5: 5 frames × 1.2 = 6 degrees to the left.
		Assert.Equal(-5 * 60 * 0.02f, Car.frontRight.steerAngle, 3);
		Do("click OnTurnLeftRelease", "run 1");
		Assert.Equal(0, Car.frontRight.steerAngle);
	}

	[Fact]
	public void J04_WheelsTurnSpinAndRestOnTheGround ()
	{
		Start(0);
		var wheel = Tagged("wheel");
		Do("speed car 1", "axis Horizontal 1", "run 11");
		// The ground's box is centred at y -0.5 and is 1 high, so its top is at 0 and the wheel's
		// centre sits one radius, 0.35, above it.
		Assert.Equal(0.35f, wheel.transform.position.y, 3);
		// rpm × 360 / 60 = rpm × 6 degrees a second, over 10 frames of 0.02 s.
		Assert.Equal(10 * Car.frontRight.rpm * 6 * 0.02f, wheel.transform.eulerAngles.x, 1);
		Assert.Equal(Car.frontRight.steerAngle, wheel.transform.eulerAngles.y, 1);
		Do("place car 500 0.5 0", "run 1");
		// At x 500 the car is beyond the ground's 200-wide box, so the wheel hangs at the
		// collider's y of 0.4 minus the suspension distance of 0.2.
		Assert.Equal(0.2f, wheel.transform.position.y, 3);
	}

	[Fact]
	public void J05_CrashStopsTheTimerAndReloadsWithTheTimeAdded ()
	{
		var g = Start(0);
		var car = Car;
		Do("run 75", "hit car cone", "run 1");
		Assert.Equal(1, car.crashSound.timesPlayed);
		Assert.True(Drawn("crashed"));
		var left = g.timeLeft;
		Do("run 50");
		Assert.Equal(left, g.timeLeft);
		Do("run 60");
		Assert.NotSame(car, Car);
		// The one and a half seconds played before the crash show up in the total as 1.
		Assert.Equal(1, game.timeCounter);
	}

	[Fact]
	public void J06_CargoLostStopsTheCarAndReloads ()
	{
		Start(1);
		var car = Car;
		Do("hit crate ground", "click OnMoveForwardClick", "run 1");
		Assert.True(Drawn("cargolost"));
		Assert.All(Wheels, w => Assert.Equal(0, w.motorTorque));
		Do("run 110");
		Assert.NotSame(car, Car);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void J07_HookHitchesTheGuideAndReleasesIt ()
	{
		Start(1);
		GameObject guide = Tagged("guide"), hook = Tagged("hook");
		// After 20 frames the guide is held (kinematic) but not yet parented; 10 frames later it
		// hangs from the hook and moves with the car.
		Do("click OnHookClick", "run 20");
		Assert.True(guide.rigidbody.isKinematic && Game.connected);
		Assert.Null(guide.transform.parent);
		Do("run 10");
		Assert.Same(hook.transform, guide.transform.parent);
		Do("place car 5 0.5 5");
		Assert.True(Vector3.Distance(hook.transform.position, guide.transform.position) < 0.001f);
		Do("click OnHookClick", "run 1");
		Assert.False(guide.rigidbody.isKinematic || Game.connected);
		Assert.Null(guide.transform.parent);
	}

	[Fact]
	public void J08_CarAndTrailerParkInTheirSpots ()
	{
		var g = Start(0);
		Do("place car 0 0.5 20", "run 1");
		Assert.True(g.carParked && Drawn("cpark"));
		g = Start(1);
		Do("place car 0 0.5 20", "place trailer 6 0.5 0", "run 1");
		Assert.True(g.carParked && g.trailerParked && Drawn("tpark"));
	}

	[Fact]
	public void J09_TimerCountsDownAndAParkedCarClearsTheLevel ()
	{
		Start(0);
		Do("run 50");
		// 50 frames of 0.02 s take one second off the 90.
		Assert.Equal("01 : 29", GUI.labels["time"]);
		Do("place car 0 0.5 20", "run 20");
		// Parked for 0.4 s is not yet a clear, while 0.6 s is.
		Assert.False(Drawn("clear"));
		Do("run 10");
		Assert.True(Drawn("clear"));
		Assert.All(Wheels, w => Assert.Equal(3000, w.brakeTorque));
		Do("run 110");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, game.timeCounter);
	}

	[Fact]
	public void J10_PauseShowsTheRestartPanel ()
	{
		var g = Start(1);
		game.timeCounter = 100;
		Do("click OnPauseClick", "run 1");
		Assert.True(Ui.PanelRestart.activeSelf && g.isGamePause);
		Assert.False(Ui.panelMove.activeSelf);
		// One ad was asked at the start menu and one at the pause.
		Assert.Equal(2, MasterCenter_IOS.Instance.adsAsked);
		var left = g.timeLeft;
		Do("run 10");
		Assert.Equal(left, g.timeLeft);
		Do("click NoClick", "run 1");
		Assert.False(Ui.PanelRestart.activeSelf || g.isGamePause);
		Do("click OnPauseClick", "click YesClick", "run 2");
		Assert.Equal(0, Application.loadedLevel);
		// YesClick goes back to level 0 and resets the total of 100 to 0.
		Assert.Equal(0, game.timeCounter);
		Assert.False(Ui.panelStartMenu.activeSelf || Game.isGamePause);
	}

	[Fact]
	public void J11_SoundToggleIsStoredAndRestored ()
	{
		Start(0);
		Do("click OnSoundMuteClick");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("0", PlayerPrefs.GetString("ShantyAudio"));
		Assert.Equal("Textures/soundToggleOnMute", Ui.SoundButton.GetComponent<UITexture>().mainTexture.name);
		Do("down R", "run 2");
		Assert.Equal("Textures/soundToggleOnMute", Ui.SoundButton.GetComponent<UITexture>().mainTexture.name);
		Do("click OnSoundMuteClick");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("1", PlayerPrefs.GetString("ShantyAudio"));
		Assert.Equal("Textures/soundToggle", Ui.SoundButton.GetComponent<UITexture>().mainTexture.name);
	}

	[Fact]
	public void J12_GameCompletedShowsAndPublishesTheTime ()
	{
		Levels.Boot();
		Complete(100);
		Assert.True(Ui.PanelFinalLabel.activeSelf && Ui.PanelRestart.activeSelf);
		// 100 s is printed as 0:1:40.
		Assert.Equal("Total Time 0:1:40", Ui.CompletedTimeLabel.GetComponent<UILabel>().text);
		Assert.Equal("Best Time 0:1:40", Ui.BestTimeLabel.GetComponent<UILabel>().text);
		Assert.Equal(new[] { 100 }, MasterCenter_IOS.Instance.published);
		var ads = MasterCenter_IOS.Instance.adsAsked;
		Do("click GameCenterClick", "click OnMoreGameClick");
		Assert.Equal(1, MasterCenter_IOS.Instance.leaderboardShown);
		Assert.Equal(ads + 1, MasterCenter_IOS.Instance.adsAsked);
	}

	[Fact]
	public void J13_HelpButtonAndF1ToggleTheHelp ()
	{
		Start(0);
		Do("click OnHelpClick", "run 1");
		Assert.True(Drawn("help"));
		Do("down F1", "run 1");
		Assert.True(Drawn("help"));
		Do("up F1", "run 1");
		Assert.False(Drawn("help"));
	}

	[Fact]
	public void J14_CameraFollowsOrbitsAndSwitchesView ()
	{
		Start(0);
		var camera = GameObject.Find("MainCamera").transform;
		Do("place car 10 0.5 0", "run 1");
		// Pitch is atan2(2.5, 6) and the range is √(36 + 6.25) = 6.5, so the camera sits 2.5 above
		// the car's 0.5 and 6 behind it. The far view below gives 6 + 0.5 and -12.
		Assert.Equal(new Vector3(10, 3, -6).ToString(), camera.position.ToString());
		Do("axis Mouse X 1", "run 10", "axis Mouse X 0");
		// 10 frames × 120 × 0.02 = 24 degrees of yaw.
		Assert.Equal(10 * 120 * 0.02f, camera.eulerAngles.y, 2);
		Do("click OnMoveForwardClick", "run 1");
		Assert.Equal(0, camera.eulerAngles.y, 2);
		Do("click OnSwitchVisionClick", "run 1");
		Assert.Equal(new Vector3(10, 6.5f, -12).ToString(), camera.position.ToString());
	}

	[Fact]
	public void J15_AnimalWalksStandsTurnsAndReactsToTheCrash ()
	{
		Start(0);
		var cow = Tagged("animal");
		Do("run 10");
		Assert.Equal("walk", cow.animation.playing);
		Assert.True(cow.transform.position.x > 10);
		Do("run 100");
		Assert.Equal("idle1", cow.animation.playing);
		var x = cow.transform.position.x;
		Do("run 60");
		// After its idle the cow turns to 270 degrees and walks back toward smaller x.
		Assert.Equal(270, cow.transform.eulerAngles.y, 2);
		Assert.True(cow.transform.position.x < x);
		// Facing along z, the default heading, the cosine of the heading is 0: it walks on the spot.
		cow.transform.rotation = Quaternion.Euler(0, 0, 0);
		x = cow.transform.position.x;
		Do("run 10");
		Assert.Equal(x, cow.transform.position.x, 3);
		Do("hit car cone", "run 1");
		Assert.Equal("idle1", cow.animation.playing);
		Do("hit animal car", "run 1");
		Assert.Equal("getHit", cow.animation.playing);
	}

	[Fact]
	public void J16_PropSpinsAroundZ ()
	{
		Start(0);
		var prop = Tagged("prop").transform;
		var before = prop.eulerAngles.z;
		Do("run 45");
		// 45 frames (0.9 s) turn the prop 90 degrees about z.
		Assert.Equal(before + 90, prop.eulerAngles.z, 1);
	}

	[Fact]
	public void CrashRules_OnceOnlyObstaclesAndGaradgeForTheTrailerAlone ()
	{
		Start(0);
		// A second contact plays no second crash sound.
		Do("hit car cone", "hit car wall");
		Assert.Equal(1, Car.crashSound.timesPlayed);
		Start(1);
		// On a trailer level the car touching ground, trailer or garadge is not a crash; only the
		// trailer touching garadge is, and that crash plays no sound.
		Do("hit car ground", "hit car trailer", "hit car garadge");
		Assert.False(Car.crashed || Game.crashed);
		Do("hit trailer garadge");
		Assert.True(Car.crashed && Game.crashed);
		Assert.Equal(0, Car.crashSound.timesPlayed);
	}

	[Fact]
	public void HookOutOfRangeDoesNothingAndIsNotKept ()
	{
		Start(1);
		// At z -3 the guide is 0.7 from the hook at -2.3, too far to hitch. Moving it back into
		// range later does not hitch it either, so the click was not kept.
		Do("place guide 0 0.5 -3", "click OnHookClick", "run 1");
		Assert.False(Tagged("guide").rigidbody.isKinematic || Car.hookClick);
		Do("place guide 0 0.5 -2.5", "run 1");
		Assert.False(Tagged("guide").rigidbody.isKinematic);
	}

	[Fact]
	public void ParkingRules_SensorCountsSpeedAndAGarageForBoth ()
	{
		var g = Start(0);
		// Moving one car sensor out of the spot, or driving at 0.14, keeps the car from counting
		// as parked.
		Do("place car 0 0.5 20", "place carsensor 0 0.5 0", "run 1");
		Assert.False(g.carParked);
		Do("place car 0 0.5 20", "speed car 0.14", "run 1");
		Assert.False(g.carParked);
		g = Start(1);
		Do("place trailer 6 0.5 0", "place sensor 0 0.5 -20", "run 1");
		Assert.False(g.trailerParked);
		Levels.Boot();
		PlayerLoop.Load(1);
		// With the trailer spot inactive, the car spot's Garage is set to take the trailer as
		// well.
		GameObject.Find("CarSpot").GetComponent<Garage>().parkTrailer = true;
		GameObject.Find("TrailerSpot").SetActive(false);
		Do("place car 0 0.5 20", "place trailer 0 0.5 20", "run 1");
		Assert.True(Game.carParked);
		Assert.False(Game.trailerParked);
	}

	[Fact]
	public void ClearRules_ACrashCancelsItAndTheTrailerMustParkToo ()
	{
		Start(0);
		Do("place car 0 0.5 20", "run 10", "hit car cone", "run 30");
		Assert.False(Drawn("clear") || Car.clear);
		Start(1);
		Do("place car 0 0.5 20", "run 40");
		Assert.False(Drawn("clear") || Car.clear);
	}

	[Fact]
	public void TimerRules_ZeroEndsTheLevelOnceAndRAddsTheTimeUsed ()
	{
		var g = Start(0);
		// 0.05 s runs out within three frames.
		g.timeLeft = 0.05f;
		Do("run 5");
		Assert.True(Drawn("outoftime") && Car.outOfTime);
		Do("run 110");
		// Running out of time adds the whole 90 s. After Play, 75 frames (1.5 s) and R add 1 more.
		Assert.Equal(90, game.timeCounter);
		Do("click OnPlayClick", "run 75", "down R", "run 1");
		Assert.Equal(91, game.timeCounter);
	}

	[Fact]
	public void BestTime_ASlowerRunKeepsItAndAFasterOneReplacesIt ()
	{
		Levels.Boot();
		Complete(100);
		Complete(500);
		// The slower run of 500 s leaves the stored best of 100; a faster run replaces it.
		Assert.Equal(100, PlayerPrefs.GetInt("ShantyParkingBestTime"));
		Assert.Equal("Best Time 0:1:40", Ui.BestTimeLabel.GetComponent<UILabel>().text);
		Complete(50);
		Assert.Equal(50, PlayerPrefs.GetInt("ShantyParkingBestTime"));
	}

	[Fact]
	public void StoredVolumeThatIsNotANumberMeansFullVolume ()
	{
		Levels.Boot();
		// A stored volume that does not parse gives full volume and the unmuted texture.
		PlayerPrefs.SetString("ShantyAudio", "loud");
		AudioListener.volume = 0;
		Do("run 1");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("Textures/soundToggle", Ui.SoundButton.GetComponent<UITexture>().mainTexture.name);
	}

	[Fact]
	public void ControlsScaleByTheGeometricMeanOfTheScreen ()
	{
		Levels.Boot();
		Screen.width = 960;
		Screen.height = 480;
		Do("run 1");
		// 960 / 480 = 2 and 480 / 320 = 1.5, so the scale is √3, about 1.73.
		var scale = Mathf.Sqrt(2 * 1.5f);
		Assert.Equal(new Vector3(scale, scale, 1), Ui.panelMove.transform.localScale);
		Assert.Equal(40 * scale, Ui.panelStartMenu.transform.localPosition.y, 3);
	}
}
