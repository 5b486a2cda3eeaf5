/*
 * Exercises the "01_France" race scene and the menu path into it. It covers the intro camera tour
 * and countdown, AI waypoint following, lap counting, gears and recovery, sounds, cameras, scene
 * effects, controls, HUD, pause, results and career progress. Race sets the static GS selection
 * and status directly and loads the level; FromMenu and StartRace reach the race through boot and
 * taps instead. Waypoint triggers are sent by hand through Pass, so lap, position and recovery
 * logic can be checked one waypoint at a time. GS and _PGS hold static state shared by all
 * scripts, so every race starts from a new data folder, a new Profile and SetDefaults.
 */
using System;
using System.IO;
using System.Threading;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;
using PlayMode = GS.SelectionStatus.PlayMode;

public class RaceTests
{
	/// <summary>Opens the race scene "01_France" in that mode, on a fresh install.</summary>
	static void Race (PlayMode mode, int totalLaps = 2)
	{
		Scenes.Start (Game.NewDataFolder ());
		// Static state from an earlier test is replaced: a new profile, then the defaults, and
		// only then the mode and lap count.
		_PGS.CurrentProfile = new Profile ();
		GS.selectionStatus.SetDefaults ();
		GS.selectionStatus.playMode = mode;
		GS.selectionStatus.totalLaps = totalLaps;
		// Racing and Play let the scene start as a running, unpaused race.
		GS.lapStatus = GS.LapStatus.Racing;
		GS.playStatus = GS.PlayPause.Play;
		Application.LoadLevel ("01_France");
		// One frame runs the scene's startup before the caller asserts.
		Host.Frame ();
	}

	/// <summary>Runs the intro and the countdown of a quick race, until the karts are released.</summary>
	static AIKart_Script Released ()
	{
		Race (PlayMode.QuickRace);
		// StartingScenario goes away once the countdown ends; the first AI kart is returned
		// already released.
		Assert.True (Host.RunUntil (() => !GameObject.Find ("StartingScenario"), 10f));
		return GS.goKartAI [0].script;
	}

	static GameObject Find (string name) => GameObject.Find (name);

	/// <summary>The kart leaves waypoint trigger i, as the physics engine would tell it.</summary>
	static void Pass (Component kart, params int[] waypoints)
	{
		foreach (int i in waypoints) {
			// Waypoints are children of WayPoints named by index; they are passed in the order
			// given.
			kart.SendMessage ("OnTriggerExit", Find ("WayPoints/" + i).collider);
		}
	}

	/// <summary>A lap from the start line round to it again.</summary>
	static readonly int[] fullLap = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 0 };

	static PlayerKart_Script Player ()
	{
		return Find ("Kart_Player").GetComponent<PlayerKart_Script> ();
	}

	static WheelCollider Wheel (string name)
	{
		return Find ("Kart_Player/WheelColliders/" + name + "Collider").GetComponent<WheelCollider> ();
	}

	static TextMesh Text (string path)
	{
		return Find (path).GetComponent<TextMesh> ();
	}

	/// <summary>Taps the middle of an object as the camera shows it.</summary>
	static void Tap (Transform t, Camera cam)
	{
		Rect r = GS.getBoundingRect (t, cam);
		// The rect's y is flipped against the screen height before the tap; for example, a centre
		// at 100 on a screen 768 high becomes a tap at 668.
		Host.Tap (new Vector2 (r.center.x, Screen.height - r.center.y));
		Host.Frame ();
	}

	/// <summary>
	/// A fresh install boots, a guest enters, continues past the first-launch page and starts
	/// France from the menu: in Career Mode or as a quick race.
	/// </summary>
	static PlayerKart_Script FromMenu (bool career)
	{
		Game.Boot (Game.NewDataFolder ());
		// A fresh install stops at the login scene; 11_RegisterLetter enters as a guest.
		Scenes.Tap ("11_RegisterLetter");
		Assert.True (Host.RunUntil (() => Application.loadedLevelName == "MainMenu", 10f));
		Host.Run (0.5f);
		MainMenuUI menu = Find ("MainMenuUI").GetComponent<MainMenuUI> ();
		Tap (menu.tContinue, menu.camMain);
		// Without Career Mode, Start Race begins a quick race.
		if (career) {
			Tap (menu.goCareerMode.transform, menu.camMain);
		}
		return StartRace ();
	}

	/// <summary>Taps Start Race in the menu and runs until the karts are released.</summary>
	static PlayerKart_Script StartRace ()
	{
		Tap (Find ("StartRace").transform, Find ("MainMenuUI").GetComponent<MainMenuUI> ().camMain);
		// The level must already be loaded on the frame of the tap; the countdown then has up to
		// 15 s to finish.
		Assert.Equal ("01_France", Application.loadedLevelName);
		Assert.True (Host.RunUntil (() => !Find ("StartingScenario"), 15f));
		return Player ();
	}

	/// <summary>The player's kart crosses the start line and runs every lap of the race.</summary>
	static void RunTheRace (PlayerKart_Script player)
	{
		// The start line is crossed once before the laps, so each following full lap counts; after
		// totalLaps of them the race must be over.
		Pass (player, 0);
		for (int i = 0; i < GS.selectionStatus.totalLaps; i++) {
			Pass (player, fullLap);
		}
		Assert.Equal (GS.LapStatus.GameFinish, GS.lapStatus);
	}

	/// <summary>A tap on the results goes back to the menu.</summary>
	static MainMenuUI BackToMenu ()
	{
		// The results panel is tapped through the GUI camera; half a second then lets the menu
		// settle.
		Tap (Find ("camGUI/Results").transform, PlayerKart_Script.camGUI);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Host.Run (0.5f);
		return Find ("MainMenuUI").GetComponent<MainMenuUI> ();
	}

	[Fact]
	public void ChampionshipIntroToursTheCamerasThenCountsDownAndReleasesTheKarts ()
	{
		Race (PlayMode.ChampionShipRound);
		PlayerKart_Script player = Find ("Kart_Player").GetComponent<PlayerKart_Script> ();
		// The track has 12 waypoints, checkpoints 0, 4 and 8, and three AI karts.
		Assert.Equal (new[] { 0, 4, 8 }, GS.lapCheckPoints);
		Assert.Equal (12, GS.wp.Length);
		Assert.Equal (3, GS.goKartAI.Length);
		Host.Frame ();
		Assert.True (Find ("StartingCam1").activeSelf);
		Assert.Equal (0.8f, player.anim.time);
		// Each camera lasts 2 s, and the previous one is destroyed: cameras 1 to 5 appear at 0, 2,
		// 4, 6 and 8 s.
		for (int cam = 2; cam <= 5; cam++) {
			Host.Run (2f);
			Assert.True (Find ("StartingCam" + cam).activeSelf);
			Assert.False (Find ("StartingCam" + (cam - 1)));
		}
		Assert.False (Find ("Main Camera"));
		// The player's audio listener stays off while the tour cameras are shown.
		Assert.False (player.GetComponent<AudioListener> ().enabled);

		// At about 10 s the main camera returns and the countdown begins: the karts are still held
		// kinematic, and the AI is disabled.
		Host.Run (2f);
		Assert.True (Find ("Main Camera"));
		Assert.False (Find ("camGUI_Start"));
		Assert.True (Find ("TrafficLight1") && Find ("321_Go"));
		Assert.True (SoundController.audioSourceSignalLight1.isPlaying);
		Assert.False (SoundController.audioSourceSignalLight2.isPlaying);
		Assert.True (player.rigidbody.isKinematic);
		Assert.False (GS.goKartAI [0].script.enabled);
		// The second light sounds by 12.2 s, but the stopwatch has not started yet.
		Host.Run (2.2f);
		Assert.True (SoundController.audioSourceSignalLight2.isPlaying);
		Assert.False (GS.stopWatch.IsRunning);

		// By 13 s the karts are released, the stopwatch runs, and the HUD appears.
		Host.Run (0.8f);
		Assert.False (Find ("StartingScenario"));
		Assert.False (Find ("321_Go"));
		Assert.False (Find ("TopScore"));
		Assert.True (player.enabled && !player.rigidbody.isKinematic && player.audio.isPlaying);
		Assert.All (GS.goKartAI, ai => Assert.True (ai.script.enabled && !ai.script.rigidbody.isKinematic));
		Assert.True (GS.stopWatch.IsRunning);
		Assert.True (Find ("HUD/LapTitle") && Find ("HUD/PlayPause") && Find ("CamSwitch"));
		Assert.True (PlayerKart_Script.camGUI.enabled);
	}

	[Fact]
	public void ATapSkipsTheTourAndOtherModesShowOnlyTheLastCamera ()
	{
		Race (PlayMode.ChampionShipRound);
		Host.Run (3f);
		// A tap at 3 s skips the rest of the tour and starts the countdown at once.
		Host.Tap (new Vector2 (500, 400));
		Assert.True (Find ("Main Camera"));
		Assert.False (Find ("StartingCam2"));
		Assert.True (SoundController.audioSourceSignalLight1.isPlaying);

		// Other modes start on the last camera only, then follow the same countdown.
		Race (PlayMode.QualifyRound);
		Host.Frame ();
		Assert.True (Find ("StartingCam5"));
		Assert.False (Find ("StartingCam1"));
		Assert.True (Host.RunUntil (() => Find ("Main Camera"), 4.1f));
		Assert.True (Host.RunUntil (() => !Find ("StartingScenario"), 3f));
		Assert.True (Find ("Kart_Player").GetComponent<PlayerKart_Script> ().enabled);
		// A qualifying round shows the qualifying time instead of laps and leaves the AI karts
		// disabled.
		Assert.True (Find ("HUD/QualifyTime"));
		Assert.False (Find ("HUD/LapTitle"));
		Assert.All (GS.goKartAI, ai => Assert.False (ai.script.enabled));
	}

	[Fact]
	public void ATapDuringTheCountdownDoesNotStartItAgain ()
	{
		Race (PlayMode.ChampionShipRound);
		Host.Run (3f);
		Host.Tap (new Vector2 (500, 400));
		Host.Run (2.2f);
		// The third beep is over and the second light has beeped.
		SoundController.audioSourceSignalLight1.Stop ();
		Host.Tap (new Vector2 (500, 400));
		Assert.False (SoundController.audioSourceSignalLight1.isPlaying);
	}

	[Fact]
	public void AIKartSteersFourWaypointsAheadAndTurnsItsLightInLightTriggers ()
	{
		AIKart_Script ai = Released ();
		// Leaving waypoint 0 makes waypoint 1 current, and the kart aims at 1 + 4 = 5.
		Pass (ai, 0);
		Assert.Equal (1, ai.currentWaypoint);
		Assert.Equal (5, ai.currentWaypointWithOffset);
		Host.Frame ();
		// Waypoint 5 is ahead on the right of the grid.
		Assert.True (ai.FrontLeftWheel.steerAngle > 5f && ai.FrontRightWheel.steerAngle == ai.FrontLeftWheel.steerAngle);
		// The steering animation time follows the steer angle.
		Assert.True (ai.anim.time > 0.7f);

		Collider lightTrigger = Find ("LightTrigger").collider;
		// Staying in a light trigger switches the kart's light off; leaving it switches the light
		// back on.
		ai.SendMessage ("OnTriggerStay", lightTrigger);
		Assert.False (ai.lightKart.enabled);
		ai.SendMessage ("OnTriggerExit", lightTrigger);
		Assert.True (ai.lightKart.enabled);
	}

	[Fact]
	public void LapsCountOnlyThroughTheCheckpointsInOrderKeepTheBestTimeAndEndTheRace ()
	{
		AIKart_Script ai = Released ();
		// Three laps, set after release, so the race does not end before the checks.
		GS.selectionStatus.totalLaps = 3;
		Pass (ai, 0);
		Assert.Equal (1, ai.lap.currentLap);
		// A shortcut past checkpoints 4 and 8 does not count.
		Pass (ai, 1, 9, 10, 11, 0);
		Assert.Equal (1, ai.lap.currentLap);
		Assert.Equal (0, ai.bestTime);

		// The 150 ms sleep makes this first counted lap last at least 150 ms, so the best time is
		// at least 150.
		Thread.Sleep (150);
		Pass (ai, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 0);
		Assert.Equal (2, ai.lap.currentLap);
		double firstLap = ai.bestTime;
		Assert.True (firstLap >= 150);
		// A lap run at once is faster and replaces the best time.
		Pass (ai, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 0);
		double fastLap = ai.bestTime;
		Assert.True (fastLap < firstLap);
		Thread.Sleep (150);
		// Without crossing waypoint 0 the last lap is not complete; crossing it finishes lap 3 of
		// 3, and the slower lap leaves the best time unchanged.
		Pass (ai, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11);
		Assert.False (ai.blnLapsFinished);
		Pass (ai, 0);
		Assert.Equal (fastLap, ai.bestTime);
		Assert.True (ai.blnLapsFinished);

		// It blinks for four seconds, then goes.
		Renderer shell = ai.transform.FindChild ("Shell").renderer;
		// The shell starts blinking within a second; about 4 s later the kart is deactivated with
		// its shell visible again, while the other karts race on.
		Assert.True (Host.RunUntil (() => !shell.enabled, 1f));
		Host.Run (3.9f);
		Assert.True (ai.gameObject.activeSelf);
		Host.Run (0.2f);
		Assert.False (ai.gameObject.activeSelf);
		Assert.True (shell.enabled);
		Assert.True (GS.goKartAI [1].script.gameObject.activeSelf);
	}

	[Fact]
	public void AIKartShiftsToTheGearThatKeepsTheEngineInItsRange ()
	{
		AIKart_Script ai = Released ();
		// Both back wheels at 1500 rpm call for second gear; at 400 rpm the kart drops to first.
		ai.BackLeftWheel.rpm = ai.BackRightWheel.rpm = 1500f;
		Host.Frame ();
		Assert.Equal (2, ai.CurrentGear);
		ai.BackLeftWheel.rpm = ai.BackRightWheel.rpm = 400f;
		Host.Frame ();
		Assert.Equal (1, ai.CurrentGear);
		// No gear brings 50 rpm over the minimum: the gear stays.
		ai.BackLeftWheel.rpm = ai.BackRightWheel.rpm = 50f;
		Host.Frame ();
		Assert.Equal (1, ai.CurrentGear);
		// The motor torque is 60 divided by the current gear's ratio.
		Assert.Equal (60f / AIKart_Script.GearRatio [1], ai.BackLeftWheel.motorTorque, 3);
	}

	[Fact]
	public void AIKartWithTheWayBlockedAheadAndRoomOnItsLeftKeepsShifting ()
	{
		AIKart_Script ai = Released ();
		// The player is placed 10 units along z from the kart, and another AI kart 10 units along
		// -x and 2 along z; two frames let the kart react before the gear check.
		Player ().transform.position = ai.transform.position + new Vector3 (0, 0, 10);
		GS.goKartAI [1].script.transform.position = ai.transform.position + new Vector3 (-10, 0, 2);
		Host.Frame ();
		Host.Frame ();
		ai.BackLeftWheel.rpm = ai.BackRightWheel.rpm = 1500f;
		Host.Frame ();
		Assert.Equal (2, ai.CurrentGear);
	}

	[Fact]
	public void AIKartThatPassesNoWaypointForFiveSecondsIsPutBackOnItsWaypoint ()
	{
		AIKart_Script ai = Released ();
		Pass (ai, 0);
		// The kart is moved far from any waypoint after passing waypoint 0.
		ai.transform.position = new Vector3 (500, 0, 500);
		// At 4.8 s it has not moved; within the next 0.5 s it is put on its current waypoint,
		// facing that waypoint's direction.
		Host.Run (4.8f);
		Assert.Equal (new Vector3 (500, 0, 500), ai.transform.position);
		Assert.True (Host.RunUntil (() => ai.transform.position == GS.wp [1].waypoint, 0.5f));
		Assert.True (ai.transform.forward == GS.wp [1].direction);
		// The kart is held kinematic for two frames after being put back, then released.
		Assert.True (ai.rigidbody.isKinematic);
		Host.Frame ();
		Host.Frame ();
		Assert.False (ai.rigidbody.isKinematic);
	}

	[Fact]
	public void RaceSoundsTakeATrackNotYetPlayedAndTheSavedSettings ()
	{
		Race (PlayMode.QuickRace);
		// The list is filled before the first frame, so track 1 is the only one not yet played.
		_PGS.CurrentProfile.UsedAudio.AddRange (new[] { 0, 2, 3 });
		Host.Frame ();
		AudioSource music = SoundController.audioSourceBg;
		Assert.Same (Find ("Sounds").GetComponent<SoundController> ().goBgSound [1], music.clip);
		Assert.True (music.isPlaying && music.loop);
		_PGS.CurrentProfile = new Profile ();
		Assert.True (_PGS.LoadPlayerPrefabs ());
		// The chosen track is added to the list and saved with the profile.
		Assert.Equal (new[] { 0, 2, 3, 1 }, _PGS.CurrentProfile.UsedAudio);
		// First run: the defaults are written.
		Assert.True (PlayerPrefs.HasKey ("MusicValue"));

		// All four tracks used: the list starts over. Sound effects off, music at 0.3 saved.
		GS.selectionStatus.blnSounds = false;
		GS.selectionStatus.musicValue = 0.3f;
		GS.selectionStatus.soundValue = 0.6f;
		GS.SetPlayerPrefsData ();
		// SetDefaults resets the selection, so the volumes and mute state seen after reloading
		// must come from the saved prefs.
		GS.selectionStatus.SetDefaults ();
		Application.LoadLevel ("01_France");
		Host.Frame ();
		Host.Frame ();
		music = SoundController.audioSourceBg;
		// All four tracks were used, so the list restarts with only the new track.
		Assert.Single (_PGS.CurrentProfile.UsedAudio);
		Assert.False (music.mute);
		Assert.Equal (0.3f, music.volume);
		// Sound effects off mutes the effects and the audience but not the music.
		Assert.True (SoundController.audioSourceSkid.mute && SoundController.audioSourceClick.mute);
		Assert.Equal (0.6f, SoundController.audioSourceSkid.volume);
		Assert.True (Find ("Static_Sound/Audience1").audio.mute);
	}

	[Fact]
	public void PauseStopsTheRaceSoundsAndResumeRestartsThemButTheCountdown ()
	{
		Released ();
		AudioSource music = SoundController.audioSourceBg, audience = Find ("Static_Sound/Audience1").audio;
		AudioSource kart = Find ("Kart_Player").audio, collide = SoundController.audioSourceCollideWithAIKart;
		audience.Play ();
		collide.Play ();
		// allSoundStop also stops sources started by hand, such as the audience and the collision
		// sound.
		SoundController.allSoundStop ();
		Assert.False (music.isPlaying || audience.isPlaying || kart.isPlaying || collide.isPlaying);
		SoundController.allSoundPlay ();
		Assert.True (music.isPlaying && audience.isPlaying);
		// Resuming restarts the music and the audience, but not the countdown lights.
		Assert.False (SoundController.audioSourceSignalLight1.isPlaying || SoundController.audioSourceSignalLight2.isPlaying);

		// With sound effects off, neither touches anything.
		GS.selectionStatus.blnSounds = false;
		SoundController.allSoundStop ();
		Assert.True (music.isPlaying);
	}

	[Fact]
	public void ChaseCameraAndMapMarkerFollowThePlayer ()
	{
		Released ();
		GameObject player = Find ("Kart_Player");
		Camera camera = Find ("Main Camera").camera;
		// Layer 13 is culled beyond 5 units; layer 12 keeps the camera's default distance.
		Assert.Equal (5f, camera.layerCullDistances [13]);
		Assert.Equal (0f, camera.layerCullDistances [12]);
		player.rigidbody.velocity = new Vector3 (0, 0, 100);
		player.transform.position = new Vector3 (5, 0, 20);
		Host.Frame ();
		// At a speed of 100 the field of view is 90; at rest it is 72.
		Assert.Equal (90f, camera.fieldOfView, 3);
		// The camera sits 0.08 above and 0.2 behind the kart along z, and the map marker is on the
		// kart.
		Assert.True (camera.transform.position == new Vector3 (5, 0.08f, 19.8f));
		Assert.True (Find ("MapMarker").transform.position == player.transform.position);
		player.rigidbody.velocity = Vector3.zero;
		Host.Frame ();
		Assert.Equal (72f, camera.fieldOfView, 3);

		UnityEngine.Object.Destroy (player);
		Host.Frame ();
		// After the player is destroyed, two frames are enough for the marker to be removed too.
		Host.Frame ();
		Assert.False (Find ("MapMarker"));
	}

	[Fact]
	public void SceneEffectsRunOnTheirFirstFrames ()
	{
		Race (PlayMode.QuickRace);
		StringWriter log = new StringWriter ();
		TextWriter stdout = Console.Out;
		// Console output is captured for one frame, and the finally block restores it even if the
		// frame throws.
		Console.SetOut (log);
		try {
			Host.Frame ();
		} finally {
			Console.SetOut (stdout);
		}
		// checkMat_Tex_Shader lists each object's materials once.
		Assert.Contains ("\nShell,<Material>,Kart,<Shader>,Diffuse,<TextureMain>,-", log.ToString ());
		Assert.Contains ("\nKart_Player,<Material>,-,<Shader>,-,<TextureMain>,-", log.ToString ());

		// MeshMerger: the body's parts become one skinned mesh, a bone per part.
		GameObject body = Find ("Kart_Player/Body");
		SkinnedMeshRenderer skin = body.GetComponent<SkinnedMeshRenderer> ();
		// Two parts of three vertices each merge into one mesh: the first three vertices follow
		// bone 0 and the last three follow bone 1, and the original parts are hidden.
		Assert.Equal (new[] { 0, 1, 2, 3, 4, 5 }, skin.sharedMesh.triangles);
		Assert.Equal (new[] { 0, 0, 0, 1, 1, 1 }, Array.ConvertAll (skin.sharedMesh.boneWeights, w => w.boneIndex0));
		Assert.Equal (new[] { "Part0", "Part1" }, Array.ConvertAll (skin.bones, t => t.name));
		Assert.Equal ("Kart", skin.sharedMaterial.name);
		Assert.False (skin.bones [0].gameObject.activeSelf);

		// NosEffect: the flame pulses between its two scales and spins; it hides when switched off.
		Transform nos = Find ("Kart_AI1/Nos").transform;
		// Two frames give both ends of the pulse: the larger scale is 1.7 and the smaller lies
		// between 1.1 and 1.5.
		float first = nos.localScale.x;
		Host.Frame ();
		Assert.Equal (1.7f, Math.Max (first, nos.localScale.x), 3);
		Assert.InRange (Math.Min (first, nos.localScale.x), 1.1f, 1.5f);
		Assert.True (nos.rotation != Quaternion.identity);
		nos.gameObject.SetActive (false);
		Assert.False (nos.renderer.enabled);
		// Re-enabling the flame shows it again and resets its y scale to 1.3.
		nos.gameObject.SetActive (true);
		Assert.True (nos.renderer.enabled);
		Assert.Equal (1.3f, nos.localScale.y);

		// PatrolPoint keeps where it woke.
		Find ("PatrolPoint").transform.position = Vector3.zero;
		// Moving the object afterwards does not change the position PatrolPoint stored when it
		// woke.
		Assert.True (Find ("PatrolPoint").GetComponent<PatrolPoint> ().position == new Vector3 (100, 0, 100));
	}

	[Fact]
	public void TheChosenPadSteersTheFrontWheelsAndTheEngineDrivesTheBackWheels ()
	{
		Released ();
		// Tilt pad: full lock (20°) at twice the profile's tilt sensitivity.
		Input.acceleration = new Vector3 (_PGS.CurrentProfile.TiltSensitivity / 2f, 0f, 0f);
		Host.Frame ();
		Assert.Equal (5f, Wheel ("FrontLeftWheel").steerAngle, 3);
		Assert.Equal (5f, Wheel ("FrontRightWheel").steerAngle, 3);
		// The engine gives each back wheel 70 torque.
		Assert.Equal (70f, Wheel ("BackLeftWheel").motorTorque);
		Assert.Equal (70f, Wheel ("BackRightWheel").motorTorque);
		// A tilt past full lock is clamped to -20°.
		Input.acceleration = new Vector3 (-1f, 0f, 0f);
		Host.Frame ();
		Assert.Equal (-20f, Wheel ("FrontLeftWheel").steerAngle);
		Assert.Equal (0.2f, Player ().anim.time, 3);

		// Touch pad: the tilt is not read; a touch on the right half steers right.
		GS.selectionStatus.controlPad = GS.SelectionStatus.ControlPad.Touch1;
		// A touch at x 900 counts as the right half; releasing it centres the wheels.
		Input.SetMouse (new Vector3 (900f, 384f), true);
		Host.Frame ();
		Assert.Equal (20f, Wheel ("FrontRightWheel").steerAngle);
		Input.SetMouse (new Vector3 (900f, 384f), false);
		Host.Frame ();
		Assert.Equal (0f, Wheel ("FrontRightWheel").steerAngle);

		// At top speed the engine lets go and the kart drags.
		Player ().rigidbody.velocity = new Vector3 (0f, 0f, 60f);
		Host.Frame ();
		Assert.Equal (0f, Wheel ("BackLeftWheel").motorTorque);
		Assert.Equal (0.5f, Player ().rigidbody.drag);
	}

	[Fact]
	public void PlayerLapsCountOnlyThroughTheCheckpointsInOrderAndTheHUDShowsTheRace ()
	{
		Released ();
		PlayerKart_Script player = Player ();
		TextMesh lap = Text ("HUD/LapTitle/txtLap"), best = Text ("HUD/BestTimeTitle/txtBestTime");
		TextMesh time = Text ("HUD/TimeTitle/txtTime"), position = Text ("HUD/PosTitle/txtPos");
		Pass (player, 0);
		Host.Frame ();
		Assert.Equal ("1/2", lap.text);
		Assert.Equal (MainMenuUI.Filler, best.text);
		// Four karts race: the player and three AI.
		Assert.Equal ("1/4", position.text);
		Assert.Equal ("10", Text ("HUD/ScoreTitle/txtScore").text);

		// An AI kart that has passed more waypoints is ahead.
		Pass (GS.goKartAI [0].script, 0, 1, 2);
		Host.Frame ();
		Assert.Equal ("2/4", position.text);
		Assert.Equal ("8", Text ("HUD/ScoreTitle/txtScore").text);

		// A shortcut past checkpoints 4 and 8 does not count.
		Thread.Sleep (150);
		Pass (player, 1, 9, 10, 11, 0);
		Host.Frame ();
		Assert.Equal ("1/2", lap.text);
		Assert.Equal (MainMenuUI.Filler, best.text);
		Pass (player, fullLap);
		Host.Frame ();
		Assert.Equal ("2/2", lap.text);
		Assert.Equal ("1/4", position.text);
		// Time text in mm:ss.ff form sorts the same as the time, so an ordinal compare shows that
		// the best lap is at least the 150 ms slept.
		Assert.True (string.CompareOrdinal (best.text, "00:00.15") >= 0);
		Assert.True (string.CompareOrdinal (time.text, best.text) >= 0);
		// Still racing: the second lap has not been finished.
		Assert.Equal (GS.LapStatus.Racing, GS.lapStatus);
	}

	[Fact]
	public void ATapOnPlayPausePausesTheRaceAndTheNextResumesIt ()
	{
		Released ();
		Transform playPause = Find ("HUD/PlayPause").transform;
		Tap (playPause, PlayerKart_Script.camGUI);
		Assert.Equal (GS.PlayPause.Paused, GS.playStatus);
		Assert.Equal (0f, Time.timeScale);
		// Pausing stops the music and the stopwatch and sets the time scale to 0, but leaves the
		// AI scripts enabled.
		Assert.False (SoundController.audioSourceBg.isPlaying || GS.stopWatch.IsRunning);
		Assert.True (GS.goKartAI [0].script.enabled);
		Input.acceleration = new Vector3 (1f, 0f, 0f);
		Host.Frame ();
		// While paused, a full tilt does not steer.
		Assert.Equal (0f, Wheel ("FrontLeftWheel").steerAngle);

		Tap (playPause, PlayerKart_Script.camGUI);
		Assert.Equal (GS.PlayPause.Play, GS.playStatus);
		Assert.Equal (1f, Time.timeScale);
		Assert.True (SoundController.audioSourceBg.isPlaying && GS.stopWatch.IsRunning);
		// On resume, the held tilt steers to full lock on the first frame.
		Assert.Equal (20f, Wheel ("FrontLeftWheel").steerAngle);
	}

	[Fact]
	public void AFinishedQuickRaceIsKeptInTheRecordsSharedAndLeadsBackToTheMenu ()
	{
		PlayerKart_Script player = FromMenu (false);
		Pass (player, 0);
		Pass (player, fullLap);
		// The results appear only when the race is finished.
		Assert.False (Find ("camGUI/Results"));
		Pass (player, fullLap);
		Assert.Equal (GS.LapStatus.GameFinish, GS.lapStatus);
		Assert.False (GS.stopWatch.IsRunning);
		string raceTime = Text ("camGUI/Results/txtTime").text;
		Assert.Equal ("1", Text ("camGUI/Results/txtPosition").text);
		Assert.Equal ("10", Text ("camGUI/Results/txtScore").text);
		// The scores file's first line keeps this race's time and its two laps.
		Assert.Equal (raceTime + ",,,,,,,,,,|2,,,,,,,,,,|", _PGS.ReadDataFromFile (GS.fileScores) [0]);

		// The share button shares this race through INICShare.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Tap (Find ("camGUI/Results/btnShareOnFB").transform, PlayerKart_Script.camGUI);
		Host.Run (1.1f);
		Assert.Equal ("Social", GameEngine.CurrentLayer);
		Camera shareCam = GameObject.FindWithTag ("Sharecam").camera;
		Tap (GameObject.FindWithTag ("Facebook").transform, shareCam);
		// The caption carries the score, the best time and the circuit.
		Assert.StartsWith ("Hey! I have Scored 10 Points & with Best Time: " + GS.GameBestTime + " in France in ", (string)FacebookAndroid.LastShareDialog ["caption"]);
		Tap (GameObject.FindWithTag ("Back").transform, shareCam);
		Host.Run (0.5f);
		// Back from the share page returns to the race scene, where the results are still shown.
		Assert.Equal ("01_France", Application.loadedLevelName);

		MainMenuUI menu = BackToMenu ();
		Tap (menu.goRecords.transform, menu.camMain);
		Transform plate = Find ("tRecordsLocal0").transform.FindChild ("TitlePlate");
		// The records page shows the same time and lap count as the results.
		Assert.Equal (raceTime, plate.FindChild ("0/txtBestPoints").GetComponent<TextMesh> ().text);
		Assert.Equal ("2", plate.FindChild ("0/txtBestLap").GetComponent<TextMesh> ().text);
	}

	[Fact]
	public void CareerRoundsAdvanceOnlyWhenWonAndTheChampionshipOpensTheNextCircuit ()
	{
		PlayerKart_Script player = FromMenu (true);
		string[] titles = { "Title_Qualifier", "Title_Knockout", "Title_ChampionShipRound" };
		for (int round = 0; round < 3; round++) {
			// The rounds follow the enum order after QualifyRound: qualifier, knockout,
			// championship.
			Assert.Equal (PlayMode.QualifyRound + round, GS.selectionStatus.playMode);
			if (round == 1) {
				// Second in the knockout, behind an AI kart that finished: the round stays.
				Pass (GS.goKartAI [0].script, 0);
				for (int i = 0; i < GS.selectionStatus.totalLaps; i++) {
					Pass (GS.goKartAI [0].script, fullLap);
				}
				RunTheRace (player);
				Assert.Equal ("2", Text ("camGUI/Results/txtPosition").text);
				BackToMenu ();
				// A lost round leaves the progress at 1, and the same round is raced again.
				Assert.Equal ("1", _PGS.ReadDataFromFile (new FileIO ().GetFileName ()) [0].Split (',') [0]);
				player = StartRace ();
			}
			RunTheRace (player);
			MainMenuUI menu = BackToMenu ();
			// Each won round raises the first progress value, and the first circuit shows the next
			// round's title; the championship title stays after the last round.
			Assert.Equal ((round + 1).ToString (), _PGS.ReadDataFromFile (new FileIO ().GetFileName ()) [0].Split (',') [0]);
			Assert.True (menu.tCircuits [0].FindChild (titles [Math.Min (round + 1, 2)]).gameObject.active);
			if (round < 2) {
				// The second circuit stays locked until the championship is won.
				Assert.False (menu.tCircuits [1].FindChild ("Title_Qualifier").gameObject.active);
				player = StartRace ();
			}
		}
		// After the championship, the first circuit's entry is 3 and the second circuit's becomes
		// 0, so its qualifier opens.
		Assert.Equal ("3,0,-1,-1,-1,-1,-1,-1,-1,-1,-1", _PGS.ReadDataFromFile (new FileIO ().GetFileName ()) [0]);
		Assert.True (Find ("MainMenuUI").GetComponent<MainMenuUI> ().tCircuits [1].FindChild ("Title_Qualifier").gameObject.active);
	}
}
