using IxlaVel.Gaming.Engine;
using UnityEngine;
using System;
using System.Collections.Generic;
using PlayMode = GS.SelectionStatus.PlayMode;

/// <summary>
/// The player's kart ("Kart_Player"). It is kinematic and disabled until StartingScenario
/// releases it. On waking it reads the race tables (GS.wp, GS.lapCheckPoints, GS.startWayPoint,
/// GS.goKartAI) from the scene: the waypoint triggers under "WayPoints", named by their index, and
/// the AI karts. From the release on the chosen control pad steers it, it counts its laps, keeps
/// the HUD, pauses on a tap on goPlayPause, and after the last lap shows the results under camGUI
/// and keeps the race in the scores file and the career file.
/// </summary>
public class PlayerKart_Script : MonoBehaviour {

	/// <summary>Tag of the waypoint triggers that are lap checkpoints.</summary>
	private const string strTagLapCheckPoint = "2_LapCheckPoint";

	/// <summary>The kart's speed, read by the chase camera.</summary>
	public static float vel;
	/// <summary>The overlay that darkens the view during the intro.</summary>
	public static Renderer rndDisabled;
	/// <summary>The camera of the race HUD.</summary>
	public static Camera camGUI;
	/// <summary>The top scores shown until the start.</summary>
	public static GameObject goTopScore;

	/// <summary>The kart's steering pose; its time is the pose.</summary>
	[HideInInspector]
	public AnimationState anim;
	public TextMesh tmQualifyTime;
	public GameObject goPosTitle;
	public GameObject goLapTitle;
	public GameObject goBestTimeTitle;
	public GameObject goTimeTitle;
	public GameObject goScoreTitle;
	public GameObject goPlayPause;

	/// <summary>Engine Torque, as an AI kart's.</summary>
	private const float EngineTorque = 70f;
	/// <summary>Above this speed the engine gives no torque and the kart drags.</summary>
	private const float MaxVelocity = 50f;
	private WheelCollider FrontLeftWheel;
	private WheelCollider FrontRightWheel;
	private WheelCollider BackLeftWheel;
	private WheelCollider BackRightWheel;
	private TextMesh tmPos, tmLap, tmBestTime, tmTime, tmScore;
	/// <summary>The results under camGUI, shown when the race ends.</summary>
	private Transform trResults;
	private GS.Lap lap = new GS.Lap();
	/// <summary>The waypoint after the one last left, as an AI kart's currentWaypoint.</summary>
	private int currentWaypoint;
	/// <summary>Best lap and the race time when the current lap began, in milliseconds.</summary>
	private double bestTime, lapStartTime;

	void Awake ()
	{
		anim = animation["Take 001"];
		rndDisabled = GameObject.Find("Disabled").renderer;
		camGUI = GameObject.Find("camGUI").camera;
		goTopScore = GameObject.Find("TopScore");

		Transform trWayPoints = GameObject.Find("WayPoints").transform;
		List<int> lapCheckPoints = new List<int>();
		GS.wp = new GS.WayPoint[trWayPoints.childCount];
		for (int i = 0; i < GS.wp.Length; i++)
		{
			Transform trWayPoint = trWayPoints.FindChild(i.ToString());
			GS.wp[i].waypoint = trWayPoint.position;
			GS.wp[i].direction = trWayPoint.forward;
			if (trWayPoint.tag == strTagLapCheckPoint)
				lapCheckPoints.Add(i);
		}
		GS.lapCheckPoints = lapCheckPoints.ToArray();
		GS.startWayPoint = GS.lapCheckPoints[0];

		AIKart_Script[] scriptsAI = FindObjectsOfType(typeof(AIKart_Script)) as AIKart_Script[];
		GS.goKartAI = new GS.KartAI[scriptsAI.Length];
		for (int i = 0; i < scriptsAI.Length; i++)
			GS.goKartAI[i].script = scriptsAI[i];

		GS.stopWatch.Reset();
		GS.lapStatus = GS.LapStatus.Racing;
		GS.playStatus = GS.PlayPause.Play;
		ShareOnFB.isRaceFinish = false;

		FrontLeftWheel = transform.FindChild("WheelColliders/FrontLeftWheelCollider").GetComponent<WheelCollider>();
		FrontRightWheel = transform.FindChild("WheelColliders/FrontRightWheelCollider").GetComponent<WheelCollider>();
		BackLeftWheel = transform.FindChild("WheelColliders/BackLeftWheelCollider").GetComponent<WheelCollider>();
		BackRightWheel = transform.FindChild("WheelColliders/BackRightWheelCollider").GetComponent<WheelCollider>();
		tmPos = Value(goPosTitle);
		tmLap = Value(goLapTitle);
		tmBestTime = Value(goBestTimeTitle);
		tmTime = Value(goTimeTitle);
		tmScore = Value(goScoreTitle);
		trResults = camGUI.transform.FindChild("Results");
		trResults.gameObject.SetActiveRecursively(false);
	}

	/// <summary>The HUD text of a title: its first child.</summary>
	static TextMesh Value (GameObject goTitle)
	{
		return goTitle.transform.GetChild(0).GetComponent<TextMesh>();
	}

	void FixedUpdate ()
	{
		vel = rigidbody.velocity.magnitude;
	}

	void Update ()
	{
		GameObject goTapped = Tapped();
		if (GS.lapStatus == GS.LapStatus.GameFinish)
		{
			// While the share menu is open its own buttons take the taps.
			if (goTapped == trResults.gameObject && !_SocialShare.isShareOn)
				Application.LoadLevel("MainMenu");
			return;
		}
		if (goTapped == goPlayPause)
			PlayPause();
		if (GS.playStatus == GS.PlayPause.Paused) return;

		Drive();
		double now = GS.stopWatch.Elapsed.TotalMilliseconds;
		tmQualifyTime.text = tmTime.text = TimeText(now);
		tmLap.text = Mathf.Clamp(lap.currentLap, 1, GS.selectionStatus.totalLaps) + "/" + GS.selectionStatus.totalLaps;
		tmBestTime.text = (bestTime == 0) ? MainMenuUI.Filler : TimeText(bestTime);
		int position = Position();
		tmPos.text = position + "/" + (GS.goKartAI.Length + 1);
		tmScore.text = Points(position).ToString();
	}

	/// <summary>
	/// The points for a position: 10 for the first, 2 fewer for each place behind, none below 0.
	/// It gives the HUD score and the score that the results share.
	/// </summary>
	static int Points (int position)
	{
		return Mathf.Max(10 - 2 * (position - 1), 0);
	}

	/// <summary>What a tap on the HUD hits this frame, if anything.</summary>
	GameObject Tapped ()
	{
		RaycastHit hit;
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(camGUI.ScreenPointToRay(Input.mousePosition), out hit))
			return hit.collider.gameObject;
		return null;
	}

	/// <summary>
	/// Tilt pads steer by the device's sideways tilt, full lock at twice the profile's
	/// TiltSensitivity; touch pads steer full left or right while the left or right half of the
	/// screen is touched. The engine drives the back wheels as an AI kart's does.
	/// </summary>
	void Drive ()
	{
		float inputSteer = 0f;
		if (GS.selectionStatus.controlPad <= GS.SelectionStatus.ControlPad.Tilt3)
			inputSteer = Input.acceleration.x / _PGS.CurrentProfile.TiltSensitivity;
		else if (Input.GetMouseButton(0))
			inputSteer = (Input.mousePosition.x < Screen.width / 2f) ? -2f : 2f;
		inputSteer = Mathf.Clamp(inputSteer, -2f, 2f);
		FrontRightWheel.steerAngle = FrontLeftWheel.steerAngle = 10f * inputSteer;
		anim.time = Mathf.Clamp(0.7f + inputSteer / 0.4f, 0.2f, 1.4f);

		if (vel < MaxVelocity)
		{
			BackRightWheel.motorTorque = BackLeftWheel.motorTorque = EngineTorque;
			rigidbody.drag = 0;
		}
		else
		{
			rigidbody.drag = 0.5f;
			BackRightWheel.motorTorque = BackLeftWheel.motorTorque = 0;
		}
	}

	/// <summary>A tap on goPlayPause pauses the race; the next resumes it.</summary>
	void PlayPause ()
	{
		if (GS.playStatus == GS.PlayPause.Play)
		{
			GS.playStatus = GS.PlayPause.Paused;
			GS.stopWatch.Stop();
			GameEngine.PauseGame();
			SoundController.allSoundStop();
		}
		else
		{
			SoundController.allSoundPlay();
			GameEngine.UnPauseGame();
			GS.stopWatch.Start();
			GS.playStatus = GS.PlayPause.Play;
		}
	}

	/// <summary>
	/// Counts a lap when the kart leaves the start line after the other lap checkpoints, left in
	/// order; the last lap ends the race.
	/// </summary>
	void OnTriggerExit (Collider other)
	{
		if (other.tag[0] != '2' || GS.lapStatus == GS.LapStatus.GameFinish) return;
		int waypoint = int.Parse(other.name);
		currentWaypoint = (waypoint + 1) % GS.wp.Length;
		if (waypoint != GS.lapCheckPoints[lap.nextCheckPoint]) return;
		lap.nextCheckPoint = (lap.nextCheckPoint + 1) % GS.lapCheckPoints.Length;
		if (waypoint != GS.startWayPoint) return;

		double now = GS.stopWatch.Elapsed.TotalMilliseconds;
		if (lap.currentLap != 0 && (bestTime == 0 || now - lapStartTime < bestTime))
			bestTime = now - lapStartTime;
		lapStartTime = now;
		lap.currentLap++;
		if (lap.currentLap > GS.selectionStatus.totalLaps)
			RaceFinish(now);
	}

	/// <summary>
	/// The kart's place, 1 for the leader: an AI kart is ahead when it has finished, or has more
	/// laps, or as many and more waypoints passed.
	/// </summary>
	int Position ()
	{
		int position = 1;
		for (int i = 0; i < GS.goKartAI.Length; i++)
		{
			AIKart_Script ai = GS.goKartAI[i].script;
			if (ai.blnLapsFinished || Progress(ai.lap, ai.currentWaypoint) > Progress(lap, currentWaypoint))
				position++;
		}
		return position;
	}

	/// <summary>Waypoints passed since the race began, counted from the start line.</summary>
	static int Progress (GS.Lap lap, int nextWaypoint)
	{
		int n = GS.wp.Length;
		return lap.currentLap * n + (nextWaypoint - 1 - GS.startWayPoint + 2 * n) % n;
	}

	static string TimeText (double milliseconds)
	{
		return TimeSpan.FromMilliseconds(milliseconds).ToString(@"mm\:ss\.ff");
	}

	/// <summary>
	/// The end: the result is kept for the share button and shown, the race time goes into the
	/// records, and a won career round advances the career.
	/// </summary>
	void RaceFinish (double raceTime)
	{
		GS.lapStatus = GS.LapStatus.GameFinish;
		GS.stopWatch.Stop();
		int position = Position();
		GS.GameScore = Points(position).ToString();
		GS.GameBestTime = TimeText(bestTime);
		// ShareOnFB puts the track straight after " in".
		GS.GameCurrentTrack = " " + GS.selectionStatus.circuitNumber;
		ShareOnFB.isRaceFinish = true;

		trResults.gameObject.SetActiveRecursively(true);
		trResults.FindChild("txtPosition").GetComponent<TextMesh>().text = position.ToString();
		trResults.FindChild("txtTime").GetComponent<TextMesh>().text = TimeText(raceTime);
		trResults.FindChild("txtBestTime").GetComponent<TextMesh>().text = GS.GameBestTime;
		trResults.FindChild("txtScore").GetComponent<TextMesh>().text = GS.GameScore;

		SaveRecord(TimeText(raceTime));
		// The qualifier is won by completing its laps, the knockout and the championship by
		// finishing first.
		PlayMode mode = GS.selectionStatus.playMode;
		if (mode == PlayMode.QualifyRound || (mode != PlayMode.QuickRace && position == 1))
			AdvanceCareer(mode);
	}

	/// <summary>
	/// Puts the race time and its laps into the scores file row of this difficulty and track
	/// ("times|laps|", comma lists of MainMenuUI.topRowsOfRecords entries, fastest first).
	/// </summary>
	void SaveRecord (string raceTime)
	{
		string[] rows = _PGS.ReadDataFromFile(GS.fileScores);
		int row = (int)GS.diffLevel * GS.nTracks + (int)GS.selectionStatus.circuitNumber;
		string[] parts = rows[row].Split('|');
		List<string> times = new List<string>(parts[0].Split(','));
		List<string> laps = new List<string>(parts[1].Split(','));
		int i = 0;
		// Times of the same width sort as text.
		while (i < MainMenuUI.topRowsOfRecords && times[i] != string.Empty && string.CompareOrdinal(times[i], raceTime) <= 0)
			i++;
		if (i == MainMenuUI.topRowsOfRecords) return;
		times.Insert(i, raceTime);
		laps.Insert(i, GS.selectionStatus.totalLaps.ToString());
		times.RemoveAt(MainMenuUI.topRowsOfRecords);
		laps.RemoveAt(MainMenuUI.topRowsOfRecords);
		parts[0] = string.Join(",", times.ToArray());
		parts[1] = string.Join(",", laps.ToArray());
		rows[row] = string.Join("|", parts);
		_PGS.SaveDataToFile(GS.fileScores, rows);
	}

	/// <summary>
	/// The circuit's round at this difficulty in the career file becomes the one after the round
	/// won (0 qualifier, 1 knockout, 2 championship, 3 all won); a won championship opens the next
	/// circuit.
	/// </summary>
	void AdvanceCareer (PlayMode mode)
	{
		FileIO file = new FileIO();
		GS.unlockData = file.GetProfile();
		string[] row = GS.unlockData[(int)GS.diffLevel].Split(',');
		int circuit = (int)GS.selectionStatus.circuitNumber;
		row[circuit] = (mode - PlayMode.QualifyRound + 1).ToString();
		if (mode == PlayMode.ChampionShipRound && circuit + 1 < row.Length && row[circuit + 1] == "-1")
			row[circuit + 1] = "0";
		GS.unlockData[(int)GS.diffLevel] = string.Join(",", row);
		_PGS.SaveDataToFile(file.GetFileName(), GS.unlockData);
	}

	/// <summary>
	/// Puts a kart back on the waypoint, facing along it, and makes it kinematic; the kart's own
	/// FixedUpdate brings physics back once isKinematicOnce is set again.
	/// </summary>
	public static void KartReset (Transform tr, Rigidbody rb, int waypoint, ref bool isKinematicOnce)
	{
		tr.position = GS.wp[waypoint].waypoint;
		tr.rotation = Quaternion.LookRotation(GS.wp[waypoint].direction);
		rb.velocity = Vector3.zero;
		rb.isKinematic = true;
		isKinematicOnce = false;
	}
}
