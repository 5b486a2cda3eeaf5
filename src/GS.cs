using System;
using IxlaVel.Gaming.Engine;

/// <summary>
/// The game's global state, shared by the menus and the race.
/// </summary>
public static class GS
{
	/// <summary>
	/// The player who entered the game: the display name and the id that names their files.
	/// </summary>
	public class PlayerInfo
	{
		public string displayName = string.Empty;
		public string id = string.Empty;
	}

	public static PlayerInfo UserInfo = new PlayerInfo ();

	/// <summary>The folder and file of the player's local records (set on entering the game).</summary>
	public static string dirScores = string.Empty;
	public static string fileScores = string.Empty;

	/// <summary>The game's store page, opened for reviews and shared with posts.</summary>
	public static string Game_Url = "market://details?id=" + _PGS.BUNDLE_IDENTIFIER;

	// ======================== The race ========================
	// Filled by the race scene (PlayerKart_Script.Awake) and read by the race scripts.

	/// <summary>
	/// A waypoint of the track: where it is and the way the karts go there.
	/// </summary>
	public struct WayPoint
	{
		public UnityEngine.Vector3 waypoint;
		public UnityEngine.Vector3 direction;
	}

	/// <summary>The track's waypoints, by the index their triggers are named with.</summary>
	public static WayPoint[] wp;
	/// <summary>The waypoints a lap must pass, in order; the first is the start line.</summary>
	public static int[] lapCheckPoints;
	/// <summary>The waypoint where laps are counted.</summary>
	public static int startWayPoint;
	/// <summary>Race time; started when the karts are released.</summary>
	public static System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch ();

	public enum LapStatus { Racing, GameFinish, IsReplaying }
	public static LapStatus lapStatus;

	public enum PlayPause { Play, Paused }
	public static PlayPause playStatus;

	/// <summary>
	/// A kart's progress: the laps begun and the lap checkpoint it must reach next.
	/// </summary>
	public class Lap
	{
		public int currentLap;
		public int nextCheckPoint;
	}

	/// <summary>An AI kart of the race.</summary>
	public struct KartAI
	{
		public AIKart_Script script;
	}
	/// <summary>The race's AI karts, released together at the start.</summary>
	public static KartAI[] goKartAI;

	// ---------------- (merge: taken from the main menu's SelectionStatus) ----------------
	public class SelectionStatus
	{
		public enum PlayMode { QuickRace, ChampionShipRound, KnockOutRound, QualifyRound, Network }
		public PlayMode playMode;
		public int totalLaps = 2;
		public bool blnSounds = true;
		public bool blnSoundsBG = true;
		public float musicValue = 1f;
		public float soundValue = 1f;
	}
	public static SelectionStatus selectionStatus = new SelectionStatus ();

	/// <summary>Reads the sound settings saved by SetPlayerPrefsData.</summary>
	public static void GetPlayerPrefsData ()
	{
		selectionStatus.musicValue = UnityEngine.PlayerPrefs.GetFloat ("MusicValue");
		selectionStatus.soundValue = UnityEngine.PlayerPrefs.GetFloat ("SoundValue");
		selectionStatus.blnSoundsBG = UnityEngine.PlayerPrefs.GetInt ("SoundsBG") == 1;
		selectionStatus.blnSounds = UnityEngine.PlayerPrefs.GetInt ("Sounds") == 1;
	}

	/// <summary>Saves the sound settings.</summary>
	public static void SetPlayerPrefsData ()
	{
		UnityEngine.PlayerPrefs.SetFloat ("MusicValue", selectionStatus.musicValue);
		UnityEngine.PlayerPrefs.SetFloat ("SoundValue", selectionStatus.soundValue);
		UnityEngine.PlayerPrefs.SetInt ("SoundsBG", selectionStatus.blnSoundsBG ? 1 : 0);
		UnityEngine.PlayerPrefs.SetInt ("Sounds", selectionStatus.blnSounds ? 1 : 0);
	}
	// ---------------- (end of the part taken from the main menu) ----------------
}
