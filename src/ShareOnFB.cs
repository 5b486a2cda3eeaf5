/*
 * Watches for a click on the share button after a race and posts a score message through the
 * SocialShare component on the object named INICShare. It subscribes to FacebookManager session
 * and reauthorization events while enabled and removes them when disabled; those handlers do
 * nothing.
 */
using UnityEngine;
using Prime31;

public class ShareOnFB : MonoBehaviour
{	
	Camera camGUI;
	public static bool isRaceFinish = false;
	Vector3 tempMidPos, originalPos;

	void Start ()
	{
		// A scene object named camGUI carrying a Camera is required; without it Find returns null
		// and this line throws.
		camGUI = GameObject.Find ("camGUI").GetComponent<Camera> ();
	}

	void Update ()
	{
		// Clicks count only while the static isRaceFinish is true; the ray is cast from camGUI, so
		// the button's collider must be hit through that camera.
		if (isRaceFinish) {
			if (Input.GetMouseButtonDown (0)) {
				Ray ray = camGUI.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit)) {					
					switch (hit.collider.name) {
					case "btnShareOnFB":
						FBShare ();
						break;
					}
				}
			}
		}
	}

	public void FBShare()
	{
		SocialShare ScoreShare = GameObject.Find ("INICShare").GetComponent<SocialShare>();
		ScoreShare.Share ("Hey! I have Scored " + GS.GameScore + " Points & with Best Time: " + GS.GameBestTime + " in" + GS.GameCurrentTrack + " in Go Karts..!! Can you beat my Score..!! ", GS.Game_Url);
	}

	void OnEnable ()
	{
		FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
		FacebookManager.loginFailedEvent += loginFailedEvent;
		FacebookManager.reauthorizationFailedEvent += reauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent += reauthorizationSucceededEvent;
	}

	void OnDisable ()
	{
		// remove event handlers
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
		FacebookManager.loginFailedEvent -= loginFailedEvent;
		FacebookManager.reauthorizationFailedEvent -= reauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent -= reauthorizationSucceededEvent;
	}
	
	void PostImage ()
	{
	}
	
	public void ProgressIndicatorGame (bool onOff)
	{
	}
	
	void completionHandler (string error, object result)
	{
	}
	
	
	#region Facebook Events
	
	void sessionOpenedEvent ()
	{		
	}
	
	void loginFailedEvent (P31Error error)
	{
	}	
	
	void reauthorizationSucceededEvent ()
	{
	}
	
	void reauthorizationFailedEvent (P31Error error)
	{		
	}	
	
	#endregion	
}
