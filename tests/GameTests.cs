/*
 * Plays the example host's scenes with its own command strings and checks GUI text, component
 * fields, saved prefs and the captured console output. Load points Console at a new StringWriter
 * before each scene loads, so log holds only what that load and the later commands print, such as
 * the stubs' PlayOneShot, Instantiate and LoadLevel lines. Race also plays 151 frames, 3.02 s at
 * the stub's 0.02 s a frame, to get past the start countdown, which the first test places between
 * 140 and 161 frames. Engine state lives in static fields, so the tests rely on running one at a
 * time, as xUnit does within one class.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test loads a scene of the start (example/) and plays it with the start's own commands.
public class GameTests
{
	/// <summary>
	/// Replaced on each Load and read after commands to check what the stubs printed.
	/// </summary>
	static StringWriter log;

	static Scene Load(string scene, params string[] prefs){
		log=new StringWriter();
		Console.SetOut(log);
		return Scene.Load(scene, prefs);
	}

	static void Play(Scene s, params string[] steps){
		foreach(string step in steps) s.Run(step);
	}

	static T Get<T>(Scene s, string name) where T : Component{
		return s.Find(name).GetComponent<T>();
	}

	static string Text(Scene s, string name){
		return Get<GUIText>(s, name).text;
	}

	static Scene Race(params string[] prefs){
		Scene s=Load("race", prefs);
		s.Frames(151);
		return s;
	}

	[Fact]
	public void RaceHoldsStillUntilTheCountdownEnds(){
		Scene s=Load("race");
		// A speed set during the countdown does not hold: after 140 frames the body is at rest,
		// and neither Timer nor the Time text has started.
		Play(s, "speed 10", "frames 140");
		Assert.Equal(0, Get<Rigidbody>(s, "player").velocity.magnitude);
		Assert.Equal(0, PlayerCa.Timer);
		Assert.Equal("", Text(s, "Time"));
		// By frame 160 the countdown is over, so a speed set for the next frame stays at 10 and
		// Timer runs.
		Play(s, "frames 20", "speed 10", "frames 1");
		Assert.Equal(10, Get<Rigidbody>(s, "player").velocity.magnitude);
		Assert.True(PlayerCa.Timer>0);
	}

	[Fact]
	public void RaceSetsUpFromThePreferences(){
		// currentcar=2 shows only car2, sound=1 starts the engine sound, and simulation=1 hides
		// the race pedal; with no prefs the opposite holds.
		Scene s=Load("race", "sound=1", "currentcar=2", "simulation=1", "accelrometer=50");
		Assert.Contains("acceleroatementer   = 20", log.ToString());
		Assert.Equal(-1.5f, Get<Rigidbody>(s, "player").centerOfMass.y);
		Assert.True(s.Find("car2").active && !s.Find("car0").active);
		Assert.True(Get<AudioSource>(s, "player").isPlaying);
		Assert.False(s.Find("gui_race").active);
		s=Load("race");
		Assert.False(Get<AudioSource>(s, "player").isPlaying);
		Assert.True(s.Find("gui_race").active && s.Find("car0").active);
	}

	[Fact]
	public void ThrottleFollowsTheTouchedHalfAndPhaseInBothModes(){
		// The stub's Screen.width is 800, so x 600 is the right half and x 100 the left. A Moved
		// touch on the right gives torque 225, and Stationary on the left gives -225. Began gives
		// 0.75, and x 400, exactly half the width, leaves it there.
		Scene s=Race("android");
		WheelCollider wheel=Get<WheelCollider>(s, "FrontLeftWheel");
		Play(s, "touch 600 100 Moved", "frames 1");
		Assert.Equal(225, wheel.motorTorque);
		Assert.Equal("race_down", Get<GUITexture>(s, "gui_race").texture.name);
		Play(s, "touch 100 100 Stationary", "frames 1");
		Assert.Equal(-225, wheel.motorTorque);
		Assert.Equal("break_down", Get<GUITexture>(s, "gui_break").texture.name);
		Play(s, "touch 600 100 Began", "frames 1");
		Assert.Equal(0.75f, wheel.motorTorque, 4);
		Assert.Equal("race", Get<GUITexture>(s, "gui_race").texture.name);
		Play(s, "touch 400 100 Moved", "frames 1");
		Assert.Equal(0.75f, wheel.motorTorque, 4);
		s=Race("android", "simulation=1");
		wheel=Get<WheelCollider>(s, "FrontLeftWheel");
		// In simulation mode, a Began touch on the right already gives full torque.
		Play(s, "touch 600 100 Began", "frames 1");
		Assert.Equal(225, wheel.motorTorque);
		Play(s, "touch 100 100 Moved", "frames 1");
		Assert.Equal(-225, wheel.motorTorque);
	}

	[Fact]
	public void KeysDriveOnTheDesktopAndTiltSteersOnAndroid(){
		Scene s=Race();
		// Vertical 1 gives torque 150 and Horizontal 0.5 a steer of 5; on android, tilt 0.5 with
		// accelrometer=50 gives 2.
		Play(s, "axis Vertical 1", "axis Horizontal 0.5", "frames 1");
		Assert.Equal(150, Get<WheelCollider>(s, "FrontRightWheel").motorTorque);
		Assert.Equal(5, Get<WheelCollider>(s, "FrontRightWheel").steerAngle);
		s=Race("android", "accelrometer=50");
		Play(s, "tilt 0.5", "frames 1");
		Assert.Equal(2, Get<WheelCollider>(s, "FrontRightWheel").steerAngle, 4);
	}

	[Fact]
	public void HudShowsTimeAndSpeed(){
		Scene s=Race();
		// 3025 frames at 0.02 s are 60.5 s, shown as 01:00; a speed of 36.6 shows as 36.
		Play(s, "speed 36.6", "frames 3025");
		Assert.Equal("Time         : 01:00", Text(s, "Time"));
		Assert.Equal("Km/h        : 36", Text(s, "speed"));
	}

	[Fact]
	public void GearsShiftUpAndDownPitchIsClampedAndDragFollowsSpeed(){
		Scene s=Race();
		PlayerCa car=Get<PlayerCa>(s, "player");
		// rpm 800 at speed 50 is gear 1, with the pitch held at 2 and drag 0.2; rpm 300 drops to
		// gear 0 and pitch 1.3.
		Play(s, "rpm 800", "speed 50", "frames 1");
		Assert.Equal(1, car.CurrentGear);
		Assert.Equal(2, car.audio.pitch);
		Assert.Equal(0.2f, car.rigidbody.drag, 4);
		Play(s, "rpm 300", "frames 1");
		Assert.Equal(0, car.CurrentGear);
		Assert.Equal(1.3f, car.audio.pitch, 4);
	}

	[Fact]
	public void PauseShowsTheWindowAndStopsTheTimer(){
		Scene s=Race();
		// Escape sets timeScale to 0, so the stub's deltaTime is 0 and Timer stays put through 50
		// frames.
		Play(s, "key Escape", "frames 1");
		float timer=PlayerCa.Timer;
		Play(s, "frames 50");
		Assert.True(s.Find("window_Pause").active);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(timer, PlayerCa.Timer);
	}

	static string Alphas(Scene s){
		return string.Join(" ", Get<CarCheckpoint>(s, "player").checkPointArray.Select(t=>t.renderer.material.color.a));
	}

	[Fact]
	public void RaceRunsThroughCheckpointsAndLapsToTheResults(){
		Scene s=Race("total_laps_1=2");
		// The player passes 2 before 1 while enemy1 passes both in order, so the player runs
		// second and checkpoint 2 is the one lit at 0.8.
		Play(s, "pass player 2", "pass player 1", "pass enemy1 1", "pass enemy1 2", "frames 1");
		Assert.Equal("0.2 0.8 0.2 0.2", Alphas(s));
		Assert.Equal("2", Text(s, "position"));
		// Passing 2, 3 and 4 completes lap 1, lights checkpoint 1 again and puts the player first;
		// the results stay empty until the last lap.
		Play(s, "pass player 2", "pass player 3", "pass player 4", "frames 1");
		Assert.Equal("0.8 0.2 0.2 0.2", Alphas(s));
		Assert.Equal(1, CarCheckpoint.currentLap);
		Assert.Equal("1", Text(s, "position"));
		Assert.Equal("", Text(s, "name1"));
		// 500 frames later the second lap ends at 00:10 with a 1000 reward, saved in total_doller;
		// the enemy rows show a 0 reward.
		Play(s, "frames 500", "pass player 1", "pass player 2", "pass player 3", "pass player 4", "frames 1", "frames 1");
		Assert.Equal("1 Player", Text(s, "name1"));
		Assert.Equal("00:10    1000$", Text(s, "time1"));
		for(int i=2;i<=5;i++) Assert.Matches(i+" [A-Z][a-z]+ ?$", Text(s, "name"+i));
		Assert.Matches("^00:[1-5][0-9]    0$", Text(s, "time2"));
		Assert.Equal(1000, PlayerPrefs.GetInt("total_doller"));
	}

	[Fact]
	public void ResultsPutThePlayerLastBehindEveryEnemyThatKeptUp(){
		// Starting with 50 and finishing at 00:30, after 1525 frames or 30.5 s, behind all four
		// enemies, the player earns 200 for a total of 250.
		Scene s=Race("total_doller=50");
		Play(s, "frames 1525");
		for(int n=1;n<=4;n++){
			for(int e=1;e<=4;e++) Play(s, "pass enemy"+e+" "+n);
			Play(s, "pass player "+n);
		}
		Play(s, "frames 1");
		Assert.Equal("5 Player", Text(s, "name5"));
		Assert.Equal("00:30    200$", Text(s, "time5"));
		Assert.Matches("^00:(0[0-9]|1[0-9]|20)    0$", Text(s, "time1"));
		Assert.Equal(250, PlayerPrefs.GetInt("total_doller"));
	}

	[Fact]
	public void WrongWaySignShowsWhileTheTargetIsBehind(){
		Scene s=Race();
		Play(s, "frames 1");
		Assert.False(s.Find("Wrong_direction").active);
		// At heading 180 the car faces -z, so checkpoint 1 at z 25 lies behind it.
		Play(s, "move 0 0.5 0 180", "frames 1");
		Assert.True(s.Find("Wrong_direction").active);
	}

	[Fact]
	public void WheelsSitOnTheGroundHangInTheAirAndSkid(){
		Scene s=Race();
		Transform wheel=s.Find("wheelFL").transform;
		// On the ground the wheel sits at 0.4, the collider radius, and turns with rpm and
		// steering; slip 40 leaves no skid mark.
		Play(s, "rpm 100", "axis Horizontal 1", "slip 40", "frames 2");
		Assert.Equal(0.4f, wheel.position.y, 4);
		Assert.NotEqual(0, wheel.rotation.x);
		Assert.NotEqual(0, wheel.rotation.y);
		Assert.DoesNotContain("skid", log.ToString());
		// With the car lifted to y 5, the wheel hangs at 4.8, lower by the 0.2 suspension
		// distance, and slip 60 instantiates the skid prefab.
		Play(s, "slip 60", "move 0 5 0 0", "frames 1");
		Assert.Equal(4.8f, wheel.position.y, 4);
		Assert.Contains("Instantiate skid(Clone)", log.ToString());
	}

	[Fact]
	public void MusicAndEngineFollowThePreferencesAndButtons(){
		// Music=1 starts the music and sound=1 the engine; with no prefs the music stays off.
		Scene s=Load("race", "Music=1", "sound=1");
		AudioSource music=Get<AudioSource>(s, "music");
		Assert.True(music.isPlaying);
		Play(s, "send music musicoff");
		Assert.False(music.isPlaying);
		Play(s, "send music musicon", "send player stopengine");
		Assert.True(music.isPlaying);
		Assert.False(Get<AudioSource>(s, "player").isPlaying);
		Assert.False(Get<AudioSource>(Load("race"), "music").isPlaying);
	}

	[Fact]
	public void GizmosDrawTheCheckpointsInYellow(){
		Play(Load("race"), "gizmos");
		Assert.Equal(9, log.ToString().Split("sphere at").Length-1);
		// Checkpoint 4 at z 100 is drawn in yellow.
		Assert.Contains("sphere at (0, 0, 0) radius 1", log.ToString());
		Assert.Contains("sphere at (0, 0, 100) radius 1 RGBA(1, 1, 0, 1)", log.ToString());
	}

	[Fact]
	public void ShopBrowsesWithinTheCars(){
		Scene s=Load("cars");
		// back at the first car and next at the last do nothing; at car2, next hides and finalcar
		// holds 2.
		Play(s, "click back", "click next", "click next", "click next");
		Assert.Equal("car2", Get<GUITexture>(s, "car").texture.name);
		Assert.Equal("price2", Get<GUITexture>(s, "price").texture.name);
		Assert.True(!s.Find("next").active && s.Find("back").active);
		Assert.Equal(2, PlayerPrefs.GetInt("finalcar"));
		Play(s, "click back", "click back");
		Assert.True(s.Find("next").active && !s.Find("back").active);
		Assert.Equal("car0", Get<GUITexture>(s, "car").texture.name);
	}

	[Fact]
	public void AnOwnedCarBecomesCurrentAndALockedOneDoesNot(){
		// car1=1 marks car 1 as owned, so it becomes current with play shown; the locked car 2
		// shows lock, price and buy and leaves currentcar at 1.
		Scene s=Load("cars", "car1=1");
		Play(s, "click next");
		Assert.True(s.Find("play").active && !s.Find("lock").active && !s.Find("price").active && !s.Find("buy").active);
		Assert.Equal(1, PlayerPrefs.GetInt("currentcar"));
		Play(s, "click next");
		Assert.True(!s.Find("play").active && s.Find("lock").active && s.Find("price").active && s.Find("buy").active);
		Assert.Equal(1, PlayerPrefs.GetInt("currentcar"));
	}

	[Fact]
	public void ShopButtonsHighlightSoundAndActOnRelease(){
		Scene s=Load("cars");
		Play(s, "hover next");
		Assert.Equal("button_down", Get<GUITexture>(s, "next").texture.name);
		Play(s, "leave next");
		Assert.Equal("button", Get<GUITexture>(s, "next").texture.name);
		s=Load("cars", "sound=1", "android");
		// (650, 40) lies inside next's inset. On android the mouse click leaves portion_no alone;
		// a touch on the button highlights it and plays the click, and only its release there
		// advances portion_no.
		Play(s, "click next", "touch 650 40 Began", "frames 1");
		Assert.Equal("button_down", Get<GUITexture>(s, "next").texture.name);
		Assert.Contains("PlayOneShot click", log.ToString());
		Play(s, "touch 300 300 Ended", "frames 1");
		Assert.Equal(0, arrow_cars.portion_no);
		Play(s, "touch 650 40 Ended", "key Escape", "frames 1");
		Assert.Equal(1, arrow_cars.portion_no);
		Assert.Contains("LoadLevel mainmenu", log.ToString());
		// Without sound=1, no click is played.
		Play(Load("cars", "android"), "touch 650 40 Began", "frames 1");
		Assert.DoesNotContain("PlayOneShot", log.ToString());
	}

	[Fact]
	public void LapsStepBetweenOneAndFiveAndAreSaved(){
		Scene s=Load("settings");
		// Laps start at 1 and stop at 5, and the pref follows each step.
		Play(s, "click back_laps");
		Assert.Equal("1", Text(s, "laps"));
		for(int i=0;i<5;i++) Play(s, "click next_laps");
		Assert.Equal("5", Text(s, "laps"));
		Assert.Equal(5, PlayerPrefs.GetInt("total_laps_1"));
		Play(s, "click back_laps");
		Assert.Equal(4, PlayerPrefs.GetInt("total_laps_1"));
	}

	[Fact]
	public void DifficultyStepsThroughItsThreeNamesAndIsSaved(){
		Scene s=Load("settings");
		Play(s, "click back_difficulty");
		Assert.Equal("Normal", Text(s, "difficulty"));
		Play(s, "click next_difficulty");
		Assert.Equal("Medium", Text(s, "difficulty"));
		Play(s, "click next_difficulty", "click next_difficulty");
		Assert.Equal("Difficult", Text(s, "difficulty"));
		Assert.Equal(2, PlayerPrefs.GetInt("difficulty"));
		Play(s, "click back_difficulty");
		Assert.Equal(1, PlayerPrefs.GetInt("difficulty"));
	}

	[Fact]
	public void SettingsButtonsActOnMouseUpEverywhereButNotOnTouch(){
		Scene s=Load("settings", "sound=1", "android");
		// (150, 40) lies in next_laps's inset from 100 to 200: the touch only highlights the
		// button, and laps reached 2 from the mouse click alone.
		Play(s, "click next_laps", "touch 150 40 Began", "frames 1");
		Assert.Equal("2", Text(s, "laps"));
		Assert.Equal("button_down", Get<GUITexture>(s, "next_laps").texture.name);
		Assert.Contains("PlayOneShot click", log.ToString());
		Play(s, "touch 150 40 Ended", "key Escape", "frames 1");
		Assert.Equal("2", Text(s, "laps"));
		Assert.Equal("button", Get<GUITexture>(s, "next_laps").texture.name);
		Assert.Contains("LoadLevel mainmenu", log.ToString());
	}
}
