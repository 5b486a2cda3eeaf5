using System;
using UnityEngine;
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

	/// <summary>The last race's result, shared with a post.</summary>
	public static string GameScore = string.Empty;
	public static string GameBestTime = string.Empty;
	public static string GameCurrentTrack = string.Empty;

	#region Career
	/// <summary>
	/// The career difficulty; its number is the row of the career file and of the scores file block.
	/// </summary>
	public enum DiffLevel { Beginner, Intermediate, Expert }
	public static DiffLevel diffLevel = DiffLevel.Beginner;

	/// <summary>Number of circuits and of difficulty levels.</summary>
	public static int nTracks = Enum.GetNames (typeof(SelectionStatus.Tracks)).Length;
	public static int nDifficulty = Enum.GetNames (typeof(DiffLevel)).Length;

	/// <summary>
	/// The career file's lines (see FileIO.GetProfile): one comma list per difficulty ("-1" locked,
	/// otherwise the career round reached), the purchase flags, and the difficulty digit last.
	/// </summary>
	public static string[] unlockData;

	/// <summary>Set by the menu when the player has no scores file yet.</summary>
	public static bool blnFirstTimePlay = false;

	/// <summary>The points of the track about to be raced, started afresh for each race set-up.</summary>
	public class PointsTrack
	{
	}
	public static PointsTrack pointsScore = new PointsTrack ();
	#endregion

	#region Selection
	/// <summary>
	/// What the player chose in the menu: kart, circuit, laps, mode, controls and audio.
	/// </summary>
	public class SelectionStatus
	{
		public enum PlayMode { QuickRace, QualifyRound, KnockOutRound, ChampionShipRound, Network }
		/// <summary>The circuits in menu order; the race scene of each is "NN_Name" (01_France, ...).</summary>
		public enum Tracks { France, Florida, Poland, Instanbul, Australia, Japan, Bahrain, Austria, California, China, India }
		/// <summary>The control pads in menu order; the first three steer by tilt.</summary>
		public enum ControlPad { Tilt1, Tilt2, Tilt3, Touch1, Touch2 }

		public int kartNumber;
		public Tracks circuitNumber;
		public int totalLaps;
		public PlayMode playMode;
		public ControlPad controlPad;
		public bool kph;
		public bool blnSounds, blnSoundsBG;
		public float musicValue, soundValue;

		public void SetDefaults ()
		{
			kartNumber = 0;
			circuitNumber = Tracks.France;
			totalLaps = 2;
			playMode = PlayMode.QuickRace;
			controlPad = ControlPad.Tilt1;
			kph = false;
			blnSounds = blnSoundsBG = true;
			musicValue = soundValue = 1f;
		}
	}

	public static SelectionStatus selectionStatus = new SelectionStatus ();

	/// <summary>
	/// Reads the selections and audio settings saved by SetPlayerPrefsData; a value never saved
	/// keeps its default.
	/// </summary>
	public static void GetPlayerPrefsData ()
	{
		SelectionStatus d = new SelectionStatus ();
		d.SetDefaults ();
		selectionStatus.musicValue = PlayerPrefs.GetFloat ("MusicValue", d.musicValue);
		selectionStatus.soundValue = PlayerPrefs.GetFloat ("SoundValue", d.soundValue);
		selectionStatus.blnSoundsBG = PlayerPrefs.GetInt ("SoundsBG", d.blnSoundsBG ? 1 : 0) == 1;
		selectionStatus.blnSounds = PlayerPrefs.GetInt ("Sounds", d.blnSounds ? 1 : 0) == 1;
		selectionStatus.controlPad = (SelectionStatus.ControlPad)PlayerPrefs.GetInt ("ControlPad", (int)d.controlPad);
		selectionStatus.kartNumber = PlayerPrefs.GetInt ("KartNumber", d.kartNumber);
		selectionStatus.circuitNumber = (SelectionStatus.Tracks)PlayerPrefs.GetInt ("CircuitNumber", (int)d.circuitNumber);
	}

	/// <summary>
	/// Saves the selections and audio settings; the "MusicValue" key marks that settings were saved.
	/// </summary>
	public static void SetPlayerPrefsData ()
	{
		PlayerPrefs.SetFloat ("MusicValue", selectionStatus.musicValue);
		PlayerPrefs.SetFloat ("SoundValue", selectionStatus.soundValue);
		PlayerPrefs.SetInt ("SoundsBG", selectionStatus.blnSoundsBG ? 1 : 0);
		PlayerPrefs.SetInt ("Sounds", selectionStatus.blnSounds ? 1 : 0);
		PlayerPrefs.SetInt ("ControlPad", (int)selectionStatus.controlPad);
		PlayerPrefs.SetInt ("KartNumber", selectionStatus.kartNumber);
		PlayerPrefs.SetInt ("CircuitNumber", (int)selectionStatus.circuitNumber);
		PlayerPrefs.Save ();
	}
	#endregion

	#region Helpers
	public static Rect getBoundingRect (Transform transform, Camera camera)
	{
		return GameEngine.GetBoundingRect (transform, camera, new Rect (0, 0, 0, 0));
	}

	public static Rect getBoundingRect (Transform transform, Camera camera, Rect buffer)
	{
		return GameEngine.GetBoundingRect (transform, camera, buffer);
	}

	public static bool CheckInternetConnection ()
	{
		return GameEngine.IsInternetConnection ();
	}
	#endregion

	#region DialogBox
	/// <summary>
	/// A menu dialog made of scene objects: a box with a title, a message, an Ok/Yes button and
	/// optionally a Cancel/No button, over a dimmed background. The menu reads the taps and sets
	/// dlgState; the caller that opened it (dlgContext) acts on the answer and closes it.
	/// </summary>
	public class DialogBox
	{
		/// <summary>Closed: not shown. None: shown and not answered yet.</summary>
		public enum DialogState { Closed, None, OkYes, CancelNo }
		public enum DialogContext { None, ResetSettings, ResetCareer, InApp, GameCenter, SocialNetwork, Confirmation }

		public DialogState dlgState = DialogState.Closed;
		public DialogContext dlgContext = DialogContext.None;
		/// <summary>Screen rects of the buttons (top-left origin), measured when the dialog is made.</summary>
		public Rect rectOkYes, rectCancelNo;
		public TextMesh tmTitle, tmMsg;

		Transform tDlg;
		Renderer rndDisabledBg;

		public DialogBox (Camera cam, Transform dlg, TextMesh title, TextMesh msg, Transform okYes, Transform cancelNo, Renderer disabledBg, string strTitle, string strMsg)
		{
			tDlg = dlg;
			tmTitle = title;
			tmMsg = msg;
			rndDisabledBg = disabledBg;
			rectOkYes = getBoundingRect (okYes, cam);
			if (cancelNo != null)
				rectCancelNo = getBoundingRect (cancelNo, cam);
			if (strTitle != null)
				tmTitle.text = strTitle;
			if (strMsg != null)
				tmMsg.text = strMsg;
			Close ();
		}

		public DialogBox (Camera cam, Transform dlg, TextMesh title, TextMesh msg, Transform okYes, Renderer disabledBg, string strTitle, string strMsg)
			: this (cam, dlg, title, msg, okYes, null, disabledBg, strTitle, strMsg)
		{
		}

		/// <summary>Keeps the texts the dialog already shows.</summary>
		public DialogBox (Camera cam, Transform dlg, TextMesh title, TextMesh msg, Transform okYes, Renderer disabledBg)
			: this (cam, dlg, title, msg, okYes, null, disabledBg, null, null)
		{
		}

		public void Open (DialogContext context, string title, string msg)
		{
			tmTitle.text = title;
			tmMsg.text = msg;
			tDlg.gameObject.SetActiveRecursively (true);
			rndDisabledBg.enabled = true;
			dlgContext = context;
			dlgState = DialogState.None;
		}

		public void Close ()
		{
			tDlg.gameObject.SetActiveRecursively (false);
			rndDisabledBg.enabled = false;
			dlgContext = DialogContext.None;
			dlgState = DialogState.Closed;
		}
	}
	#endregion

	// ======================== The race ========================
	// Filled by the race scene (PlayerKart_Script.Awake) and read by the race scripts.

	/// <summary>
	/// A waypoint of the track: where it is and the way the karts go there.
	/// </summary>
	public struct WayPoint
	{
		public Vector3 waypoint;
		public Vector3 direction;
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
}
