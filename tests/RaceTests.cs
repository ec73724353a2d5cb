/*
 * Drives whole race scenes through the Play helper and checks the game state that results.
 * Play.Race loads a level with chosen car, wheels, body, height, mode and save-point settings, and
 * Play.Run feeds scripted commands such as frame steps, trigger enters, moves, turns and method
 * calls. Assertions then read scene objects, static fields on Main, Arrow and other types, and
 * PlayerPrefs. Each test calls Play.Race before Play.Run, so every test starts from a freshly
 * loaded race.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests
{
	/// <summary>
	/// Relies on Unity's implicit object-to-bool conversion, which is true only for a found, live
	/// object, so a missing or destroyed object reads as not shown.
	/// </summary>
	static bool Shown(string name)
	{
		return Play.Find(name);
	}

	/// <summary>
	/// Returns the name of the sprite on a Button's image, which is how the tests read a button's
	/// on, off or colour state.
	/// </summary>
	static string Sprite(string button)
	{
		return Play.Get<Button>(button).image.sprite.name;
	}

	[Fact]
	public void LevelSetupKeepsTheChosenCarAndWheelsAndPlacesItAtTheStart()
	{
		string o = Play.Race(car: 3, wheel: 5, body: 5, height: 2);
		GameObject car = Play.Find("URAL");
		Assert.Single(GameObject.FindGameObjectsWithTag("Car"));
		// Only the wheel set picked by wheel: 5 should exist; the default set Wheels0 must be
		// gone.
		Assert.Null(Play.Find("Wheels0"));
		Assert.True(Shown("Wheels5"));
		Axles axles = car.GetComponent<Axles>();
		Assert.Equal(6, axles.allWheels.Length);
		// WheelRL-2 must be wired in as the left wheel of the first extra axle, which is how the
		// six-wheel car gets its middle axle.
		Assert.Same(Play.Find("WheelRL-2").GetComponent<Wheel>(), axles.otherAxles[0].leftWheel);
		Assert.True(car.GetComponent<Arcader>().enabled);
		Assert.Same(car.transform, Play.Get<CarCameras>().target);
		// Mode defaults to the up layout here, so the car sits on start-up rather than start-down.
		Assert.True(car.transform.position == Play.Find("start-up").transform.position);
		Assert.Null(Play.Find("Trailer"));
		Assert.Equal(1.56f, Play.Find("body").transform.position.y, 4);
		Assert.Null(Play.Find("tuning4"));
		Assert.True(Shown("tuning5"));
		// Car 3 with body 5 gives 1500 round points; compare with car 4 in the tuning test, which
		// gives 1300 at body 0.
		Assert.Equal(1500, Main.GlobalScoreRound);
		Assert.False(AudioListener.pause);
		Assert.DoesNotContain("[exception]", o);
	}

	[Fact]
	public void DownModesStartAtTheTopWithStartAndFinishSwappedAndTrailerModesHitchOneCargo()
	{
		Play.Race(mode: 3);
		Transform car = Play.Find("NIVA").transform;
		// Mode 3 is a down mode, so the car starts at start-down and the start and finish gates
		// trade places, with start at z 490 and finish at z 10.
		Assert.True(car.position == Play.Find("start-down").transform.position);
		Assert.Equal(490, Play.Find("start").transform.position.z);
		Assert.Equal(10, Play.Find("finish").transform.position.z);
		CharacterJoint joint = car.GetComponent<CharacterJoint>();
		Assert.Same(Play.Find("Trailer").GetComponent<Rigidbody>(), joint.connectedBody);
		// The trailer hangs off a CharacterJoint on the car, anchored 0.5 up and 2.5 behind its
		// origin, and is placed on the pricep marker.
		Assert.True(joint.anchor == new Vector3(0, 0.5f, -2.5f));
		Assert.True(Play.Find("Trailer").transform.position == Play.Find("pricep").transform.position);
		// Exactly one of the three cargo objects is active in a trailer mode.
		Assert.Single(new[] { "gryz1", "gryz2", "gryz3" }, Shown);
		Play.Race(mode: 0);
		// Mode 0 has no trailer, so loading it after mode 3 must leave none behind.
		Assert.Null(Play.Find("Trailer"));
	}

	[Fact]
	public void AmountCheckKeepsNoneHalfOrAllSavePointsAndAnythingElseQuits()
	{
		// Indexed by the check setting: 0 keeps no save points, 1 keeps 2 and 2 keeps 4.
		int[] kept = { 0, 2, 4 };
		for (int check = 0; check <= 2; check++)
		{
			Play.Race(check: check);
			// Counts how many check0-i save points are active among the Scenes.Checks slots.
			Assert.Equal(kept[check], Enumerable.Range(0, Scenes.Checks).Count(i => Shown("check0-" + i)));
		}
		// Any check value outside 0 to 2, here 3, makes the level quit instead of loading.
		Assert.Contains("[quit]", Play.Race(check: 3));
	}

	[Fact]
	public void TuningFollowsBodyIdAndTheBonusNeedsTheTopTuning()
	{
		Play.Race(car: 4, body: 0);
		// For car 4, body 0 gives 1300 and body 5 gives 1900, so the top tuning adds 600 points.
		Assert.Equal(1300, Main.GlobalScoreRound);
		Play.Race(car: 4, body: 5);
		Assert.Equal(1900, Main.GlobalScoreRound);
		Play.Race(car: 11, body: 3);
		Assert.Null(Play.Find("kuzov"));
		// Car 11 with body 3 shows tuning1 and tuning3 only, and the kuzov part appears only at
		// body 5.
		Assert.Equal(new[] { true, false, true, false, false }, Enumerable.Range(1, 5).Select(j => Shown("tuning" + j)));
		Play.Race(car: 11, body: 5);
		Assert.True(Shown("kuzov"));
	}

	[Fact]
	public void HudShowsSpeedAndTimeAndTheButtonsDrive()
	{
		Play.Race();
		Drivetrain drive = Play.Get<Drivetrain>();
		Play.Run("set Drivetrain.velo -10", "frames 1");
		Assert.Equal("54 km/h", Play.Text("SpeedoText"));
		// The race clock stays at zero until the start trigger is entered; 70 frames later it
		// reads one second.
		Assert.Equal("0:0:0", Play.Text("RaceTimeText"));
		Play.Run("enter start", "frames 70");
		Assert.Equal("0:0:1", Play.Text("RaceTimeText"));
		Play.Run("call Main.Gear N");
		// Gear N maps to index 1; each R key press then steps the gear index, 1 to 2 and then 2 to
		// 0, and the buttons turn green for the active gear.
		Assert.Equal(1, drive.gear);
		Assert.Equal("N-green", Sprite("GearN"));
		Play.Run("key R", "frames 1");
		Assert.Equal(2, drive.gear);
		Play.Run("key R", "frames 1");
		Assert.Equal(0, drive.gear);
		Assert.Equal("R-green", Sprite("GearR"));
		Assert.Equal("D-gray", Sprite("GearD"));
		Play.Run("call Main.WD24");
		// WD24 toggles the drive: the first call gives RWD, the second gives AWD and the 4wd
		// sprite.
		Assert.Equal(Drivetrain.Transmissions.RWD, drive.transmission);
		Play.Run("call Main.WD24");
		Assert.Equal(Drivetrain.Transmissions.AWD, drive.transmission);
		Assert.Equal("4wd", Sprite("WD42Button"));
		Play.Run("call Main.HandbrakeStay", "frames 1");
		Assert.Equal(1, Play.Get<AxisCarController>().handbrake);
		Assert.Equal("handbrake-on", Sprite("HandbrakeButton"));
		// The second HandbrakeStay call releases the handbrake so it does not carry into the rest
		// of the test.
		Play.Run("call Main.HandbrakeStay");
		// The camera index is static and survives between tests, so it is reset before ChangeCam
		// moves it to 1.
		CarCamerasController.i = 0;
		Play.Run("call Main.ChangeCam");
		Assert.Equal("1", Play.Text("CameraText"));
		Assert.True(Shown("Camera1"));
		Play.Run("call Main.SoundSwitch");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		// Pausing shows a banner, stops time and opens the pause window; the second SoundSwitch
		// and Pause calls turn sound back on and resume.
		Assert.Contains("[banner]", Play.Run("call Main.Pause"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("PauseWindow"));
		Play.Run("call Main.SoundSwitch", "call Main.Pause");
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.Null(Play.Find("PauseWindow"));
	}

	[Fact]
	public void LowRangeTurnsOnAndOffOnlyOnceWhateverThePresses()
	{
		Play.Race();
		Drivetrain drive = Play.Get<Drivetrain>();
		Play.Run("call Main.DPlusMinus minus", "set Drivetrain.velo 2", "frames 1");
		// Pressing minus at low speed switches to the low range: power doubles to 240, the gearbox
		// goes manual and the third ratio becomes 4.
		Assert.Equal(240, drive.maxPower);
		Assert.False(drive.automatic);
		Assert.Equal(4, drive.gearRatios[2]);
		Play.Run("set Drivetrain.velo 5", "frames 1");
		// At speed 5 the third ratio reads 0.8 instead of 4, so the low range only holds while the
		// car is slow.
		Assert.Equal(0.8f, drive.gearRatios[2], 4);
		Play.Run("call Main.DPlusMinus plus", "call Main.DPlusMinus plus", "frames 1");
		Assert.Equal(4, drive.gearRatios[2]);
		// Two plus presses in a row act as one: the ratio goes back to 4, power drops to 120 and
		// D+ turns green.
		Assert.Equal(120, drive.maxPower);
		Assert.Equal("D+green", Sprite("DPlus"));
		Play.Run("call Main.DPlusMinus minus");
		// A single minus press switches the low range back on, giving 240 again.
		Assert.Equal(240, drive.maxPower);
	}

	[Fact]
	public void TheArrowLeadsThroughTheCheckpointsUpToTheFinish()
	{
		Play.Race(mode: 2);
		// In an up mode the arrow first points to check0.
		Assert.Equal("check0", Arrow.target.name);
		Play.Run("move NIVA 10 1 0", "frames 60");
		Transform arrow = Play.Find("Arrow").transform;
		Assert.True(arrow.position == Play.Find("NIVA").transform.position);
		Vector3 toTarget = (Arrow.target.transform.position - arrow.position).normalized, ahead = arrow.rotation * new Vector3(0, 0, 1);
		// The arrow sits on the car and its forward axis points at the current target within 0.01.
		Assert.True((ahead - toTarget).magnitude < 0.01f);
		Play.Run("enter start", "enter check1");
		Assert.True(Main.startTimeRound);
		// Entering check1 out of order does not advance the arrow; the target stays check0.
		Assert.Equal("check0", Arrow.target.name);
		// The finish refuses the round until all four checkpoints have been entered.
		Assert.Contains("You do not have collected all the checkpoints", Play.Run("enter finish"));
		Play.Run("enter check0", "enter check1", "enter check2", "enter check3");
		Assert.Equal("finish", Arrow.target.name);
		Play.Run("enter finish");
		Assert.True(Shown("EndRoundWindow"));
	}

	[Fact]
	public void DownModesRunTheCheckpointsBackwardsAndFreeRideHasNoArrow()
	{
		Play.Race(mode: 4);
		// Mode 4 runs the checkpoints in reverse, so the first target is check3 and the arrow
		// steps down to check0 before the finish.
		Assert.Equal("check3", Arrow.target.name);
		Play.Run("enter check3");
		Assert.Equal("check2", Arrow.target.name);
		Play.Run("enter check2", "enter check1", "enter check0");
		Assert.Equal("finish", Arrow.target.name);
		Play.Race(mode: 0);
		// Free ride, mode 0, has no arrow at all.
		Assert.Null(Play.Find("Arrow"));
	}

	[Fact]
	public void EndOfRoundShowsTimeAndScoreKeepsTheBestTimeAndCountsStars()
	{
		Play.Race(check: 1);
		PlayerPrefs.SetInt("score", 100);
		// A stored best time of 1 beats the two-second run below, so it must stay 1.
		PlayerPrefs.SetInt("RaceTime0", 1);
		Play.Run("enter start", "frames 130", "call Main.EndRound");
		Assert.Equal("0ч:0м:2с", Play.Text("EndTime"));
		Assert.Equal("1000 ед.", Play.Text("EndScore"));
		// The stored score 100 plus this round's 1000 gives 1100.
		Assert.Equal(1100, PlayerPrefs.GetInt("score"));
		Assert.Equal(1, PlayerPrefs.GetInt("RaceTime0"));
		// This run earns two of the three stars.
		Assert.Equal(new[] { true, true, false }, new[] { "StarImage1", "StarImage2", "StarImage3" }.Select(Shown));
		Assert.True(Shown("RestartButton"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Play.Race(check: 0, wheel: 5);
		PlayerPrefs.SetInt("RaceTime0", 100);
		PlayerPrefs.SetInt("GlobalScoreRound", 5000);
		Play.Run("call Main.EndRound");
		// The stored best time of 100 is beaten by the zero-time run, so 0 replaces it; this run
		// earns one star.
		Assert.Equal(0, PlayerPrefs.GetInt("RaceTime0"));
		Assert.Equal(new[] { true, false, false }, new[] { "StarImage1", "StarImage2", "StarImage3" }.Select(Shown));
		Play.Run("call Main.OpenPage restart", "frames 1");
		// Restart writes the current level id to loadlevel and goes through the LoadScene scene.
		Assert.Equal("0", PlayerPrefs.GetString("loadlevel"));
		Assert.Equal("LoadScene", Application.loadedLevelName);
	}

	[Fact]
	public void AFallEndsTheRoundWithNoScoreAndResettingPutsTheCarBack()
	{
		Play.Race(mode: 1);
		Play.Run("enter start", "move NIVA 0 -30 250", "enter Pit");
		Assert.Equal("You fell into a bottomless pit", Play.Text("EndTitle"));
		// A fall ends the round with zero score and offers Reset instead of Restart.
		Assert.Equal("0 ед.", Play.Text("EndScore"));
		Assert.True(Shown("ResetButton"));
		Assert.Null(Play.Find("RestartButton"));
		Assert.Equal(0, Time.timeScale);
		Play.Run("call Main.OpenPage resetting", "frames 1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.Null(Play.Find("EndRoundWindow"));
		Assert.True(Play.Find("NIVA").transform.position == Play.Find("start-up").transform.position);
		// Resetting puts the car and trailer back on their start markers, clears the round timer
		// flag and resumes time and audio.
		Assert.False(Main.startTimeRound);
		Assert.True(Play.Find("Trailer").transform.position == Play.Find("pricep").transform.position);
		// After the reset the car must hold exactly one live joint, so the trailer is not hitched
		// twice.
		Assert.Equal(1, Play.Find("NIVA").components.OfType<CharacterJoint>().Count(j => j != null));
	}

	[Fact]
	public void TheTrailerOnItsSideOrLostFailsTheRoundAfterItsTime()
	{
		Play.Race(mode: 1);
		Play.Run("turn Trailer 0 0 180", "frames 115");
		// An overturned trailer fails the round between 115 and 125 frames, not at once.
		Assert.Null(Play.Find("EndRoundWindow"));
		Play.Run("frames 10");
		Assert.Equal("You overturned cargo", Play.Text("EndTitle"));
		Play.Race(mode: 3);
		Play.Run("break", "frames 175");
		// A broken hitch fails the round with lost cargo between 175 and 185 frames.
		Assert.Null(Play.Find("EndRoundWindow"));
		Play.Run("frames 10");
		Assert.Equal("You lost cargo", Play.Text("EndTitle"));
	}

	[Fact]
	public void TheLostTrailerTimerStartsAgainAfterAReset()
	{
		Play.Race(mode: 1);
		Play.Run("break", "frames 120", "call Main.OpenPage resetting", "frames 1", "break", "frames 120");
		// Two 120-frame breaks split by a reset do not fail the round, so the reset restarts the
		// lost-cargo timer; 70 more frames then end it.
		Assert.Null(Play.Find("EndRoundWindow"));
		Play.Run("frames 70");
		Assert.True(Shown("EndRoundWindow"));
	}

	[Fact]
	public void SavePointsAndTheFlipButtonPutAToppledCarBack()
	{
		Play.Race();
		Play.Run("turn NIVA 0 30 0", "enter check0-1", "turn NIVA 0 0 0");
		// Entering check0-1 stores the save position and the car's 30-degree yaw at that moment.
		Assert.True(Main.LastSavePos == new Vector3(0, 8, 190));
		int[] tilt = { 60, 61, 299, 300 };
		// The flip button shows only for a roll strictly between 60 and 300 degrees: 60 and 300
		// keep it hidden, 61 and 299 show it.
		bool[] shown = { false, true, true, false };
		for (int i = 0; i < tilt.Length; i++)
		{
			Play.Run("turn NIVA 0 0 " + tilt[i], "frames 1");
			Assert.Equal(shown[i], Shown("FlipButton"));
		}
		Play.Run("call RessetingRotation.Resetting");
		// With the car upright, Resetting leaves it in place at height 1.
		Assert.Equal(1, Play.Find("NIVA").transform.position.y, 4);
		Play.Run("turn NIVA 0 0 90", "call RessetingRotation.Resetting");
		Transform car = Play.Find("NIVA").transform;
		Assert.True(car.position == Main.LastSavePos);
		// With the car on its side, Resetting moves it to the last save position with the saved
		// yaw of 30.
		Assert.True(car.localEulerAngles == new Vector3(0, 30, 0));
		Play.Run("frames 1");
		Assert.False(Shown("FlipButton"));
	}

	[Fact]
	public void TouchControlsFeedTheCarAndChangeControlCyclesTheLayouts()
	{
		Play.Race();
		AxisCarController input = Play.Get<AxisCarController>();
		Assert.True(Shown("Controls0"));
		Assert.Null(Play.Find("Controls1"));
		Play.Run("call Control.MoveWS W", "call Control.MoveAD D", "frames 30");
		Assert.Equal(1, input.throttle);
		// After 30 frames of D the steering has ramped into 0.5 to 0.99 rather than jumping to 1,
		// and after release it decays to 0.2 or below.
		Assert.InRange(input.steering, 0.5f, 0.99f);
		Play.Run("call Control.MoveUnsetWS W", "call Control.MoveUnsetAD D", "frames 60");
		Assert.Equal(0, input.throttle);
		Assert.InRange(input.steering, 0, 0.2f);
		Play.Run("call Control.ChangeControl");
		Assert.True(Shown("Controls1"));
		Play.Run("call Control.ChangeControl", "tilt 0.3", "frames 1");
		// Two ChangeControl calls reach layout 2, the accelerometer, which hides the touch
		// controls and uses the tilt value directly as steering.
		Assert.Equal(2, PlayerPrefs.GetInt("control"));
		Assert.Equal("Management accelerometer", Play.Text("FastMessageText"));
		Assert.Null(Play.Find("Controls1"));
		Assert.Equal(0.3f, input.steering);
		Play.Scene("0");
		Assert.Null(Play.Find("Controls0"));
		// The chosen layout is kept in a static field and survives loading another scene; one more
		// ChangeControl wraps it back to 0.
		Assert.Equal(2, AxisCarController.cotrol);
		Play.Run("call Control.ChangeControl");
		Assert.Equal(0, AxisCarController.cotrol);
		Assert.True(Shown("Controls0"));
	}

	[Fact]
	public void MudTurnsTheSpraysOnAndCutsThePowerUntilTheCarLeaves()
	{
		Play.Race();
		Drivetrain drive = Play.Get<Drivetrain>();
		Play.Run("set Drivetrain.rpm 1000", "move NIVA 0 0.5 150", "enter Mud", "frames 2");
		Assert.True(Play.Get<ParticleSystem>("SprayFL").enableEmission);
		// At rpm 1000 and height 0.5 in mud the sprays turn on and the power and torque peaks drop
		// to 800 and 400; leaving the mud restores 5000.
		Assert.Equal(800, drive.maxPowerRPM);
		Assert.Equal(400, drive.maxTorqueRPM);
		Vector3 wheel = Play.Find("WheelFL").transform.position;
		// Each spray follows its wheel, 0.4 below it.
		Assert.True(Play.Find("SprayFL").transform.position == wheel - new Vector3(0, 0.4f, 0));
		Assert.InRange(Play.Get<Renderer>("SprayFL").sharedMaterial.GetFloat("_Cutoff"), 0.001f, 0.05f);
		Play.Run("leave Mud", "frames 1");
		Assert.Equal(5000, drive.maxPowerRPM);
		Assert.False(Play.Get<ParticleSystem>("SprayFL").enableEmission);
	}

	[Fact]
	public void MudDepthBandsAndRpmDecideSprayAndPower()
	{
		Play.Race();
		Drivetrain drive = Play.Get<Drivetrain>();
		Play.Run("set Drivetrain.rpm 1000", "move NIVA 0 1 150", "enter Mud", "frames 2");
		Assert.False(Play.Get<ParticleSystem>("SprayFL").enableEmission);
		// At height 1 the car is above the mud, so there is no spray and no power cut.
		Assert.Equal(5000, drive.maxPowerRPM);
		Play.Run("move NIVA 0 0.2 150", "frames 1");
		Assert.Equal(700, drive.maxPowerRPM);
		Assert.Equal(300, drive.maxTorqueRPM);
		Play.Run("move NIVA 0 -0.2 150", "frames 1");
		// Lower heights give lower peaks: 0.2 gives 700 and 300, -0.2 gives 500, and -0.7 gives
		// 400 and 200.
		Assert.Equal(500, drive.maxPowerRPM);
		Play.Run("move NIVA 0 -0.7 150", "frames 1");
		Assert.Equal(400, drive.maxPowerRPM);
		Assert.Equal(200, drive.maxTorqueRPM);
		Play.Run("set Drivetrain.rpm 600", "frames 2");
		// At rpm 600 the spray turns off even in mud.
		Assert.False(Play.Get<ParticleSystem>("SprayFL").enableEmission);
		Play.Run("set Drivetrain.rpm 3500", "frames 120");
		// Holding 3500 rpm for 120 frames drains GryazPower to almost zero.
		Assert.InRange(GroundWheel.GryazPower, 0, 0.001f);
	}

	[Fact]
	public void RainFallsInItsWindowAroundTheCar()
	{
		Play.Race();
		Weather weather = Play.Get<Weather>();
		System.Reflection.BindingFlags own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		float[] starts = (float[])typeof(Weather).GetField("StartRain", own).GetValue(weather);
		Assert.InRange(starts.Length, 0, 9);
		// The random schedule has fewer than ten rain starts, each between 0 and 399.
		Assert.All(starts, s => Assert.InRange(s, 0, 399));
		// The private schedule is overwritten through reflection to get one rain start at 1
		// lasting 2, with the timers and rain index cleared.
		typeof(Weather).GetField("StartRain", own).SetValue(weather, new float[] { 1 });
		typeof(Weather).GetField("DurationRain", own).SetValue(weather, new float[] { 2 });
		typeof(Weather).GetField("RainId", own).SetValue(weather, -1);
		typeof(Weather).GetField("timer", own).SetValue(weather, 0f);
		typeof(Weather).GetField("timerDuration", own).SetValue(weather, 0f);
		EllipsoidParticleEmitter rain = Play.Get<EllipsoidParticleEmitter>();
		Play.Run("frames 20");
		Assert.False(rain.emit);
		Play.Run("frames 20");
		// Rain is off after 20 frames, on after 40, follows the car, and is off again 100 frames
		// later.
		Assert.True(rain.emit);
		Assert.True(rain.transform.position == Play.Find("NIVA").transform.position);
		Play.Run("frames 100");
		Assert.False(rain.emit);
	}

	[Fact]
	public void AirDragWorksAgainstTheVelocity()
	{
		Play.Race();
		Play.Run("set Rigidbody.velocity 0 0 20", "frames 1");
		// The drag equation with coefficient 0.3, area 1.858, air density 1.2041 and 20 squared,
		// about 134.2.
		float drag = 0.5f * 0.3f * 1.858f * 1.2041f * 400;
		Assert.Equal(drag, Play.Get<AerodynamicResistance>().dragForce, 2);
		// The expected speed after one frame is 20 minus drag divided by 1500 and by 60, about
		// 19.9985.
		Assert.Equal(20 - drag / 1500 / 60, Play.Get<Rigidbody>().velocity.z, 4);
		Play.Run("set Rigidbody.velocity 0 0 0.03", "frames 1");
		// At 0.03 speed the drag force is zero.
		Assert.Equal(0, Play.Get<AerodynamicResistance>().dragForce);
	}

	[Fact]
	public void AFastMessageFadesInThenOutThenHides()
	{
		Play.Race();
		FastMessage.Show("hello");
		int most = 0;
		for (int i = 0; i < 150; i++)
		{
			Play.Run("frames 1");
			Assert.Equal("hello", Play.Text("FastMessageText"));
			most = System.Math.Max(most, Mathf.RoundToInt(Play.Get<Text>("FastMessageText").color.a * 255));
		}
		// The alpha peaks at 250 out of 255 while the text stays set for 150 frames; ten more
		// frames hide it.
		Assert.Equal(250, most);
		Play.Run("frames 10");
		Assert.Null(Play.Find("FastMessageText"));
	}
}
