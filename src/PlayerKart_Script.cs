using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's kart ("Kart_Player"). It is kinematic and disabled until StartingScenario
/// releases it. On waking it reads the race tables (GS.wp, GS.lapCheckPoints, GS.startWayPoint,
/// GS.goKartAI) from the scene: the waypoint triggers under "WayPoints", named by their index, and
/// the AI karts.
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
	}

	void FixedUpdate ()
	{
		vel = rigidbody.velocity.magnitude;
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
