/*
 * Runs the pre-race intro once per scene. In championship rounds, CamChange steps through five
 * intro cameras every 2 s, while Update fades an overlay after each cut and lets a click skip
 * ahead. Other modes show only camera 5 before the main camera. Either path ends in CamViewDone,
 * which switches to the main camera and starts ReadySteadyGo. That coroutine plays the start
 * lights, releases the karts and HUD, starts the stopwatch and destroys this object.
 * raceStartingCamera is a static flag telling other code whether the intro cameras are still
 * showing.
 */
using UnityEngine;
using System.Collections;

public class StartingScenario : MonoBehaviour {

	private const string strAnim_ReadySteady = "StartGame_ReadySteady";
	private const string strAnim_Go = "StartGame_ReadySteady for go";
	
	public float duration = 0.1f;
	public GameObject StartingCam1;
	public GameObject StartingCam2;
	public GameObject StartingCam3;
	public GameObject StartingCam4;
	public GameObject StartingCam5;
	public GameObject mainCam;
	public GameObject signalLight1;
	public GameObject signalLight2;
	int cktNos = 5;
	int camStep = 0;
	bool blnChange = false;
	
	private GameObject camGUI_Start;
	private PlayerKart_Script scriptPlayerKart;
	
	private GameObject goTopScore;
	
	public static bool raceStartingCamera = false;
	
	private Color clrDisabled;
	
	private bool blnReadySteadyGo = false;
	private TextMesh tmGameStartCount;
	private Animation animGameStartCount;
	private GameObject goCamSwitch;
	private GameObject goStartCount;
	
	void Awake()
	{
		clrDisabled = new Color(0,0,0,0);
		
		if(GS.selectionStatus.playMode == GS.SelectionStatus.PlayMode.ChampionShipRound)
		{
			camStep = 0;
		}else{
			// In other modes, CamChange reaches step 4 at 2 s (camera 4 off, camera 5 on) and step
			// 5 at 4 s, which calls CamViewDone.
			camStep = 3;
			
			StartingCam1.active = StartingCam4.active = StartingCam3.active = StartingCam2.active = false;
		}
		
		// The first call is at 2 seconds and then every 2 seconds. In a championship round, camStep
		// runs 1..5, so CamViewDone comes at 10 seconds.
		InvokeRepeating("CamChange", 2f, 2f);
		
		// The countdown stays hidden until ReadySteadyGo shows it and plays it.
		goStartCount = GameObject.Find("321_Go");
		goStartCount.SetActiveRecursively(false);
		
		raceStartingCamera = true;
	}
	
	// Use this for initialization
	void Start () {
		scriptPlayerKart = GameObject.Find("Kart_Player").GetComponent<PlayerKart_Script>();
		
		scriptPlayerKart.audio.Stop();
		scriptPlayerKart.gameObject.GetComponent<AudioListener>().enabled = false;
		scriptPlayerKart.animation.Play();
		
		camGUI_Start = GameObject.Find("camGUI_Start");
		camGUI_Start.active = true;
		
		StartingCam1.active = true;
		StartingCam2.active = false;
		StartingCam3.active = false;
		StartingCam4.active = false;
		StartingCam5.active = false;
		
		goCamSwitch = GameObject.Find("CamSwitch");
		
		// The overlay starts fully opaque. Championship rounds fade it after each cut, while the
		// other modes switch it off in Update.
		PlayerKart_Script.rndDisabled.enabled = true;
		clrDisabled.a = 1;
	}

	// Update is called once per frame
	void Update () {
		
			// This is repeated every frame until ReadySteadyGo destroys this object at the end of
			// the intro.
			scriptPlayerKart.anim.time = 0.8f;
		
		switch(GS.selectionStatus.playMode)
		{
			case GS.SelectionStatus.PlayMode.QualifyRound://falls through
			case GS.SelectionStatus.PlayMode.KnockOutRound:
			case GS.SelectionStatus.PlayMode.QuickRace:
				PlayerKart_Script.rndDisabled.enabled = false;
				StartingCam1.active = StartingCam4.active = StartingCam3.active = StartingCam2.active = false;
				// timer stops growing at 4 s. Until then camera 5 stays on; after that, mainCam is
				// forced on, which CamViewDone also does at about the same moment.
				if(timer < 4)
				{
					timer += Time.deltaTime;
					StartingCam5.active = true;
				}
				else
				{
					mainCam.active = true;
				}
				break;
			case GS.SelectionStatus.PlayMode.ChampionShipRound:
				// CamViewDone clears raceStartingCamera, so only the first click skips.
				if(raceStartingCamera && Input.GetMouseButtonDown(0))//skip
				{
					CancelInvoke("CamChange");
					StartingCam1.active = StartingCam4.active = StartingCam3.active = StartingCam2.active = false;
					PlayerKart_Script.rndDisabled.enabled = false;
					CamViewDone();
				}
				if(blnChange == false)
				{
					// At 60 fps, each frame keeps about 92% of the alpha, so it drops below 0.001
					// after roughly 80 frames (1.3 s). The alpha is then written as 0 and reset to
					// 1, and the next CamChange clears blnChange to fade again.
					clrDisabled.a = Mathf.Lerp(clrDisabled.a, 0, Time.deltaTime * 5);
					PlayerKart_Script.rndDisabled.sharedMaterial.color = clrDisabled;
					if(clrDisabled.a < 0.001f)
					{
						blnChange = true;
						clrDisabled.a = 0;
						PlayerKart_Script.rndDisabled.sharedMaterial.color = clrDisabled;
						clrDisabled.a = 1f;
					}
				}
				break;
		}
	}
	
	void CamChange()
	{
		// The counter is pre-incremented, so the first call moves camStep from 0 to 1 and switches
		// from camera 1 to camera 2.
		switch(++camStep)
		{
			case 1:
				StartingCam1.active = false;
				StartingCam2.active = true;
				blnChange = false;
				break;
			case 2:
				StartingCam2.active = false;
				StartingCam3.active = true;
				blnChange = false;
				break;
			case 3:
				StartingCam3.active = false;
				StartingCam4.active = true;
				blnChange = false;
				break;
			case 4:
				StartingCam4.active = false;
				StartingCam5.active = true;
				blnChange = false;
				break;
			case 5:
				CancelInvoke("CamChange");
				CamViewDone();
				break;
		}
	}
	
	/// <summary>
	/// Reached either from CamChange step 5 or from a skip click. It clears the intro state and
	/// hands over to the countdown.
	/// </summary>
	void CamViewDone()
	{
		mainCam.active = true;
		camGUI_Start.active = false;
		raceStartingCamera = false;
		
		StartingCam5.active = false;
		signalLight1.gameObject.active = true;
		signalLight2.gameObject.active = true;
		scriptPlayerKart.gameObject.GetComponent<AudioListener>().enabled = true;
		
		if(GS.selectionStatus.playMode == GS.SelectionStatus.PlayMode.ChampionShipRound)
		{
			camStep = 0;
		}
		
		clrDisabled.a = 0.25f;
		PlayerKart_Script.rndDisabled.sharedMaterial.color = clrDisabled;
		PlayerKart_Script.rndDisabled.enabled = false;
		
		StartCoroutine(ReadySteadyGo());
	}
	/// <summary>
	/// Seconds spent on the camera-5 shot in non-championship modes.
	/// </summary>
	float timer = 0;
	
	/// <summary>
	/// Light 1 beeps three times and light 2 once, 0.7 s apart, so the karts are released about 2.9
	/// s after the countdown starts.
	/// </summary>
	IEnumerator ReadySteadyGo()
	{
		goStartCount.SetActiveRecursively(true);
		goStartCount.animation.Play();
		PlayerKart_Script.camGUI.enabled = true;
		scriptPlayerKart.tmQualifyTime.gameObject.active = false;
		
		SoundController.audioSourceSignalLight1.Play();
		yield return new WaitForSeconds(0.7f);
		SoundController.audioSourceSignalLight1.Play();
		yield return new WaitForSeconds(0.7f);
		SoundController.audioSourceSignalLight1.Play();
		yield return new WaitForSeconds(0.7f);
		SoundController.audioSourceSignalLight2.Play();
		yield return new WaitForSeconds(0.7f);
		
		PlayerKart_Script.goTopScore.SetActiveRecursively(false);
		
		PlayerKart_Script.rndDisabled.enabled = false;
		// 142/255 is about 0.56 alpha. The renderer stays disabled, so this only sets the colour
		// it will show once it is enabled again.
		clrDisabled.a = 142.0f/255.0f;
		PlayerKart_Script.rndDisabled.sharedMaterial.color = clrDisabled;
		
		scriptPlayerKart.gameObject.GetComponent<AudioSource>().audio.Play();
		scriptPlayerKart.gameObject.GetComponent<Animation>().Play();
		
		yield return new WaitForSeconds(0.1f);
		
		Destroy(goStartCount);
		
		// Clearing isKinematic lets physics move the player kart. The AI karts are released the
		// same way below, in every mode except qualifying.
		scriptPlayerKart.rigidbody.isKinematic = false;
		scriptPlayerKart.enabled = true;
		
		switch(GS.selectionStatus.playMode)
		{
		case GS.SelectionStatus.PlayMode.QualifyRound:
			scriptPlayerKart.tmQualifyTime.gameObject.active = true;
			break;
		case GS.SelectionStatus.PlayMode.QuickRace:
			scriptPlayerKart.goPosTitle.SetActiveRecursively(true);
			scriptPlayerKart.goLapTitle.SetActiveRecursively(true);
			scriptPlayerKart.goBestTimeTitle.SetActiveRecursively(true);
			scriptPlayerKart.goTimeTitle.SetActiveRecursively(true);
			scriptPlayerKart.goScoreTitle.SetActiveRecursively(true);
			
			for(short i = 0; i < GS.goKartAI.Length; i++)
			{
				GS.goKartAI[i].script.rigidbody.isKinematic = false;
				GS.goKartAI[i].script.enabled = true;;
			}
			break;
		case GS.SelectionStatus.PlayMode.KnockOutRound:
			scriptPlayerKart.goPosTitle.SetActiveRecursively(true);
			scriptPlayerKart.goLapTitle.SetActiveRecursively(true);
			scriptPlayerKart.goBestTimeTitle.SetActiveRecursively(true);
			scriptPlayerKart.goTimeTitle.SetActiveRecursively(true);
			scriptPlayerKart.goScoreTitle.SetActiveRecursively(true);
			
			for(short i = 0; i < GS.goKartAI.Length; i++)
			{
				GS.goKartAI[i].script.rigidbody.isKinematic = false;
				GS.goKartAI[i].script.enabled = true;
			}
			break;
		case GS.SelectionStatus.PlayMode.ChampionShipRound:
			scriptPlayerKart.goPosTitle.SetActiveRecursively(true);
			scriptPlayerKart.goLapTitle.SetActiveRecursively(true);
			scriptPlayerKart.goBestTimeTitle.SetActiveRecursively(true);
			scriptPlayerKart.goTimeTitle.SetActiveRecursively(true);
			scriptPlayerKart.goScoreTitle.SetActiveRecursively(true);
			
			for(short i = 0; i < GS.goKartAI.Length; i++)
			{
				GS.goKartAI[i].script.rigidbody.isKinematic = false;
				GS.goKartAI[i].script.enabled = true;
			}
			break;
		}

		// The race clock starts only after the karts are live.
		GS.stopWatch.Start();
		
		scriptPlayerKart.goPlayPause.active = true;
		goCamSwitch.active = true;

        // Destroying this object also ends its Update, so the intro cannot run again from it.
        Destroy(this.gameObject);

	}
}
