using IxlaVel.Gaming.Engine;
using UnityEngine;
using System.Diagnostics;
using System;

public class AIKart_Script : MonoBehaviour
{
	/// <summary>Gear Ratio</summary>
	public static float[] GearRatio = new float[] {2.9f, 2.71f, 1.88f, 1.43f, 1.13f, 0.93f};
	/// <summary>Gear Ratio Length</summary>
	private int lenGearRatio = GearRatio.Length;
	/// <summary>Player Layer Mask</summary>
	public const int maskPlayerLayer = 512;
	/// <summary>AI Layer Mask</summary>
	public const int maskAILayer = 1024;
	/// <summary>Engine Torque</summary>
	public float EngineTorque = 70f;
	/// <summary>Max Engine RPM</summary>
	public float MaxEngineRPM = 3000f;
	/// <summary>Min Engine RPM</summary>
	public float MinEngineRPM = 1000f;
	/// <summary>Max Velocity for steering</summary>
	public const float MaxVelocityForSteer = 50f;
	private const float maxSteerAnimTime = 1.3f;
	private const float minSteerAnimTime = 0.29999995f;
	/// <summary>Speed</summary>
	public float speed = 5f;
	/// <summary>Desired Movement direction</summary>
	[HideInInspector]
	public Vector3 movementDirection;
	/// <summary>Desired Movement Target</summary>
	[HideInInspector]
	public Vector3 movementTarget;
	/// <summary>Desired Facing Direction</summary>
	[HideInInspector]
	public Vector3 facingDirection;
	/// <summary>Front Left Wheel Collider</summary>
	public WheelCollider FrontLeftWheel;
	/// <summary>Front Right Wheel Collider</summary>
	public WheelCollider FrontRightWheel;
	/// <summary>Back Left Wheel Collider</summary>
	public WheelCollider BackLeftWheel;
	/// <summary>Back Right Wheel Collider</summary>
	public WheelCollider BackRightWheel;
	/// <summary>Rotation speed for AI Kart</summary>
	public float rotationSpeed = .5f;
	/// <summary>Accuracy</summary>
	public float accuracy = 2f;
	/// <summary>Front Left Wheel Transform</summary>
	public Transform trFrontLeftWheel;
	/// <summary>Front Right Wheel Transform</summary>
	public Transform trFrontRightWheel;
	/// <summary>Current Gear</summary>
	public int CurrentGear = 0;
	/// <summary>AI Orders</summary>
	public int aiNumber;
	/// <summary>Current RPM</summary>
	private float EngineRPM = 0f;
	/// <summary>Transform component</summary>
	private Transform transform;
	/// <summary>Rigidbody component</summary>
	private Rigidbody rigidbody;
	/// <summary>
	/// Counts how long the kart has been in the collision state; it is started, stopped and reset
	/// in Update.
	/// </summary>
	Stopwatch swCollide = new Stopwatch();
	/// <summary>Lap details</summary>
	public GS.Lap lap;
	/// <summary>zero</summary>
	public int currentWaypoint;
	/// <summary>currentWaypoint +4 checkpoints</summary>
	public int currentWaypointWithOffset;
	/// <summary>Offset from value of X </summary>
	private float currentWaypointWithOffset_x;
	/// <summary>Headlight of the Kart</summary>
	public Light lightKart;
	/// <summary>Ai Kart Steering</summary>
	private float inputSteer;
	public float maxEngineTorque = 60f;
	public float minEngineTorque = 50f;
	private bool isAIKartCollide;
	public double bestTime;
	public double totalTime;
	public bool blnLapsFinished;
	public bool timerStart;
	private int checkAIDir;
	private float fHitDistance = 20f;
	private float fHitSideDistance = 40f;
	private float angleRight = 90f;
	private float angleLeft= 90f;
	private bool detectedPlayer;
	public bool detectedAI;
	private Ray rayLeft ;                
	private Ray rayRight;
	private Vector3 v3Left = Vector3.zero;
	private Vector3 v3Right = Vector3.zero;
	private float rotation;
	private RaycastHit hitLeft ;                
	private RaycastHit hitRight;
	public Vector3 rayStart;
	public Vector3 rayStart2;
	public string strTest;
	RaycastHit hitPlayer;
	RaycastHit hitAI;
	float distanceLeft;
	float distanceRight;
	Renderer rndAIKart;
	public float yAIPos;
	public int elapsedSecond;
	public int elapsedSecondWtCollide;
	public static int pickWP;
	bool posDone ;
	bool posDone2;
	public AnimationState anim;
	public Transform trReplayFLWheel;
	public Transform trReplayFRWheel;
	public Transform trReplayBLWheel;
	public Transform trReplayBRWheel;
	float flickerGameEnd ;
	Renderer[] renderers;
	/// <summary>
	/// Timer for waypoint crossing, to reset the Kart position in given count.
	/// </summary>
	float wpCrossTime;
	/// <summary>
	/// Rigidbody set default situation set to true
	/// </summary>
	bool isKinematicOnce;
	/// <summary>
	/// Engine sounds 
	/// </summary>
	private AudioSource audio;
	private Collider colKartBody;
	public float MaxVelocity;
	public float tempMaxVelocity;
	public float curMaxVelocity;
	public float vel;

	private Transform tRayCastLeft;
	private Transform tRayCastRight;
	/// <summary>
	/// The int ai lap no.
	/// </summary>
	public int intAILapNo;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		transform = gameObject.transform;
		rigidbody = gameObject.rigidbody;
		
		#region ~~~ audio ~~~
		audio = gameObject.audio;
		#endregion ~~~~~~~~~~~~
		#region -=- animation -=-
		renderers = gameObject.GetComponentsInChildren<Renderer>();
		#endregion

		lap = new GS.Lap();
	}
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start()
	{
		if(GS.selectionStatus.playMode == GS.SelectionStatus.PlayMode.Network) return;
				
		// A lower centre of mass makes the kart harder to roll over.
		rigidbody.centerOfMass += new Vector3(0f, -1.5f, 0f);
		totalTime = 0;
		
		yAIPos = transform.position.y;
 		// The steering pose is set by moving this clip's time in Update, not by playing it.
 		anim = animation["Take 001"];
		#region ~~~ Wheel Collider objects ~~~
		FrontLeftWheel = transform.FindChild("WheelColliders/FrontLeftWheelCollider").GetComponent<WheelCollider>();
		FrontRightWheel = transform.FindChild("WheelColliders/FrontRightWheelCollider").GetComponent<WheelCollider>();
		BackLeftWheel = transform.FindChild("WheelColliders/BackLeftWheelCollider").GetComponent<WheelCollider>();
		BackRightWheel = transform.FindChild("WheelColliders/BackRightWheelCollider").GetComponent<WheelCollider>();
		
		trFrontLeftWheel = 	transform.FindChild("Wheels/FrontLeftWheel");
		trFrontRightWheel = transform.FindChild("Wheels/FrontRightWheel");
		#endregion ~~~~~~~~~~~~~~~~~~
		
		tRayCastLeft = transform.FindChild("LeftRayObj");
		tRayCastRight = transform.FindChild("RightRayObj");

		#region ~~~~~~~~~~~~ Adjust Sound Value ~~~~~~~~~~~
		audio.volume = GS.selectionStatus.soundValue;
		#endregion ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		
		#region ~~~ Difficluty Level Adjust ~~~~
		// On these two tracks AI karts run at 60 % of MaxVelocity, e.g. 50 becomes 30, and with
		// less torque.
		if(Application.loadedLevelName == "01_France" || Application.loadedLevelName == "05_Australia")
		{
			curMaxVelocity = MaxVelocity * 0.6f ;
			MaxVelocity = curMaxVelocity;
			EngineTorque = 60f;
		}
		// On other tracks curMaxVelocity keeps its Inspector value.
		tempMaxVelocity = curMaxVelocity;
		
		#endregion ~~~~~~~~~~~~~~~~~~~~~~~~~~~
		
		// Set default rigidbody settings. turn off affects of physics while racing
		rigidbody.isKinematic = true;
		// The kart stays kinematic and off until other code enables it at race start.
		this.enabled = false;
	}
	
	/// <summary>
	/// Update is called once per frame after collision and othre events has been calculated already
	/// </summary>
	void FixedUpdate()
	{
		vel = rigidbody.velocity.magnitude;
		
		// Turnning off default Physics for avoiding unnecessary behaviours
		if(rigidbody.isKinematic)
		{
			// Physics comes back on the second FixedUpdate after kinematic is set: the first only
			// sets the flag and the next clears isKinematic.
			if(isKinematicOnce)
			{
				rigidbody.isKinematic = false; 
			}
			if(!isKinematicOnce)	
			{
				isKinematicOnce = true;
			}
		}
	}

	/// <summary>
	///  Update is called once per frame
	/// </summary>
	void Update()
	{
		// function: increment time, wpCrossTime is reset as well.
		wpCrossTime += Time.deltaTime;
		// wpCrossTime is reset at each waypoint trigger, so this fires only when no waypoint is
		// passed for over 5 seconds.
		if(wpCrossTime > 5) // wait till 5 seconds then reset the kart to waypoint the beginning of the course, in case from any where to back...
		{
			PlayerKart_Script.KartReset(transform, rigidbody, currentWaypoint, ref isKinematicOnce);
			wpCrossTime = 0;
		}
		
		#region ~~~ GameEnd reached, do something ~~~
		if(blnLapsFinished && GS.lapStatus != GS.LapStatus.IsReplaying)
		{
			if( flickerGameEnd > 4f )
			{
				for (int i = 0; i < renderers.Length; i++) 
				{
					renderers[i].enabled = true;
				}
				gameObject.SetActiveRecursively(false);
			}
			else
			{
				flickerGameEnd += Time.deltaTime;
				for (int i = 0; i < renderers.Length; i++) 
				{
					// Makes the kart blink for 4 seconds after it finishes before it is switched
					// off; all renderers are turned on first so it comes back visible.
					renderers[i].enabled = Mathf.Floor(flickerGameEnd % 0.25f - 0.125f) < 0f ? false:true;
				}
			}
		}
		#endregion~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		
		// Finished karts still blink while paused because that block runs above this return.
		if(GS.playStatus == GS.PlayPause.Paused)return;
		
		#region ~~~ GameEnd reached, do something ~~~
		if(GS.lapStatus == GS.LapStatus.GameFinish && !renderers[0].gameObject.active)
		{
			for(int i = 0; i < renderers.Length; i++)
			{
				renderers[i].gameObject.active = true;
			}
		}
		#endregion~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		
		#region ~~~ GameReplay ~~~
		if( GS.lapStatus != GS.LapStatus.IsReplaying)
		{
			#region ~~~ AI Kart to be in control in collision ~~~
			if(isAIKartCollide)
			{
				swCollide.Start();
				bool isPickFound = false;
				
				// TimeSpan.Seconds is the seconds part, so this holds only during the ninth second
				// of each minute the stopwatch runs.
				if(swCollide.Elapsed.Seconds == 8)
				{
					if(vel < 5) //Fix AI stuck somewhere together Kart stuck on side barrier or corners
					{
						pickWP = currentWaypoint;
						pickWP ++;
						// isPickFound is a new local set false just above, so only the index bound
						// decides this branch.
						if(pickWP < GS.wp.Length && !isPickFound)
						{
							isPickFound = true;
							transform.position = new Vector3(GS.wp[pickWP].waypoint.x,GS.wp[pickWP].waypoint.y - 3, GS.wp[pickWP].waypoint.z);
							transform.rotation = Quaternion.LookRotation(GS.wp[pickWP].direction);
						}
						else
						{
							isPickFound = false;
							// Past the last waypoint the index moves back two, e.g. from Length to
							// Length-2.
							pickWP = pickWP - 2;
							transform.position = new Vector3(GS.wp[pickWP].waypoint.x,GS.wp[pickWP].waypoint.y - 3, GS.wp[pickWP].waypoint.z);
							transform.rotation = Quaternion.LookRotation(GS.wp[pickWP].direction);
						}
						// The kart is dropped 3 units below the waypoint height, then pushed along
						// its facing.
						transform.rigidbody.AddForce(transform.forward * 10000);
						swCollide.Stop();
						swCollide.Reset();
						posDone = true;
					}
					else // if kart does not stuck
					{
						swCollide.Stop();
						swCollide.Reset();
					}
				}
				if(posDone)
				{
					swCollide.Start();
					
					// Seconds part again: true only while the elapsed time shows 2 seconds, so the
					// collision state ends shortly after the reposition.
					if(swCollide.Elapsed.Seconds == 2) // after 2 seconds also Kart Not in control at higher speed than 5 then reset Kart
					{
						swCollide.Stop();
						swCollide.Reset();
						timerStart = false;
						posDone = false;
						isAIKartCollide = false;
					}
				}
			}
			#endregion ~~~~~~~~~~~~~~~~~~~~~~
			
			#region ~~~ Ray Cast emit from left and right wheels start transform ~~~
			rayStart = tRayCastLeft.position;
			rayStart2 = tRayCastRight.position;
			
			UnityEngine.Debug.DrawRay(rayStart,transform.forward * fHitDistance, Color.red);
			UnityEngine.Debug.DrawRay(rayStart2, transform.forward * fHitDistance, Color.red);
			
			// pass the ray
			if( Physics.Raycast(rayStart, transform.forward , out hitAI , fHitDistance, maskAILayer|maskPlayerLayer)	||
				Physics.Raycast(rayStart2, transform.forward, out hitAI,  fHitDistance, maskAILayer|maskPlayerLayer))
			{
				//Extract the only digit from the tag
				char tagDigit = hitAI.collider.gameObject.tag[0];
				// The first tag character marks the object type: '4' is an AI kart and '1' is the
				// player.
				switch(tagDigit)
				{
					case '4':
						detectedAI = true;
						break;
					case '1':
						detectedPlayer = true;
						break;
				}
			}
			else
			{
				detectedAI = false;
				detectedPlayer = false;
			}

			// evade the ray, when they try to hit each others, towards the same side
			if (Physics.Raycast (rayStart, -transform.right, out hitLeft, fHitSideDistance) && hitLeft.collider.gameObject.tag[0] == '1') 
			{
				transform.rigidbody.AddForce(transform.forward * 5000);
			}
			else if(Physics.Raycast (rayStart2, transform.right, out hitRight, fHitSideDistance) && hitRight.collider.gameObject.tag[0] == '1') 
			{
				transform.rigidbody.AddForce(transform.forward * 5000);
			}
			
			// if either AIKart or player detected in front of kart,
			// when detected player or AI Kart in front of it.
			if(detectedAI || detectedPlayer)
			{
				// These come from the side raycasts above and keep old values when those rays hit
				// nothing.
				distanceLeft = hitLeft.distance;
				distanceRight = hitRight.distance;
				
				if(distanceRight >= distanceLeft)
				{
					angleRight = Mathf.Min(angleRight + 5, 110);
					if(angleRight >= 110)
					{
						v3Right.y = angleRight;
						trFrontLeftWheel.eulerAngles = v3Right;
						trFrontRightWheel.eulerAngles = v3Right;
					}	
					else
					{
						// Returning here skips steering, gears and torque for this frame until the
						// wheel angle reaches its limit.
						return; // wait the angle reaches to max value set above, or then detected an roadblock between the way
					}
					
				}
				// if distance of left blocking route is greater then rotate right
				else if(distanceLeft > distanceRight)
				{
					angleLeft = Mathf.Max(angleLeft - 5, 85);
					if(angleLeft >= 85)
					{
						v3Left.y = angleLeft;
						trFrontLeftWheel.eulerAngles = v3Left;
						trFrontRightWheel.eulerAngles = v3Left;
					}
					else
					{
						return; // wait the angle reaches to max value set above, or then detected an roadblock between the way
					}
				}
			}
			#endregion ~~~~~~~~~~~~~~~~~~~~
			
			#region ~~~ User shortest route to check point by apeending the Vector3 ~~~
			Vector3  localTarget = transform.InverseTransformPoint(new Vector3(currentWaypointWithOffset_x, transform.position.y, GS.wp[currentWaypointWithOffset].waypoint.z));
			// Sideways part of the direction to the target, doubled, so it ranges -2 to 2; e.g. a
			// target 45° to the right gives about 1.41.
			inputSteer =  localTarget.x / localTarget.magnitude * 2f;
			#endregion ~~~~~~~~~~~~~~~~~~~~~~~
			
			#region ~~~~~~ set EngineRPM if greater then max limit reached then change accordingly ~~~~~~~
			// RPM is the back-wheel average times the gear ratio, e.g. 500 rpm in gear 0 gives
			// 1450.
			EngineRPM = (BackLeftWheel.rpm + BackRightWheel.rpm) / 2f * GearRatio[CurrentGear];
			if(EngineRPM >= MaxEngineRPM)
			{
				int nextGear = CurrentGear;
				// Picks the lowest gear, with the largest ratio, that keeps RPM under the maximum;
				// CurrentGear stays the same if none does.
				for (int i = 0; i < lenGearRatio; i++)
				{
					if (BackLeftWheel.rpm * GearRatio[i] < MaxEngineRPM)
					{
						nextGear = i;
						break;
					}
				}
				CurrentGear = nextGear;
			}
			else if(EngineRPM <= MinEngineRPM)
			{
				int nextGear = CurrentGear;
				// Picks the highest gear, with the smallest ratio, that keeps RPM over the
				// minimum; CurrentGear stays the same if none does.
				for (int i = lenGearRatio - 1; i >= 0; i--)
				{
					if (BackLeftWheel.rpm * GearRatio[i] > MinEngineRPM)
					{
						nextGear = i;
						break;
					}
				}
				CurrentGear = nextGear;
			}
	
			// Pitch goes from 1 at rest to 2 at max RPM and is capped there.
			audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1.0f;
			if(audio.pitch > 2.0f)
				audio.pitch = 2.0f;
			#endregion ~~~~~~~~~~~~~~~~~~~~~
				
			#region ~~~ Stop wheel rotationg if velocity reaches to max and apply motor torque until becomes 0 ~~~
			if(vel < curMaxVelocity)
			{
				// Torque is divided by the ratio, so lower gears with larger ratios give less
				// torque, e.g. 70/2.9 ≈ 24.
				BackRightWheel.motorTorque = BackLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear];
				rigidbody.drag = 0;
			}
			else
			{
				rigidbody.drag = 0.5f;
				BackRightWheel.motorTorque = BackLeftWheel.motorTorque = 0;
			}
			#endregion ~~~~~~~~~~~~~~~~ ~~~~~~~~~~~~~~~
			
			#region ~~~ Rotate the front wheels as per shortest route angles also trFrontLeftWheel angle is also updated to FrontLeftWheel without steer overwritten ~~~
			if(!detectedAI && !detectedPlayer)
			{
				// While an obstacle is ahead, steering is left as it was and only the wheel meshes
				// are turned above.
				FrontRightWheel.steerAngle = FrontLeftWheel.steerAngle = 10f * inputSteer;
			}
			#endregion ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
			
			#region ~~~ AI and current waypoint are not in same direction then first make current waypoint the same one ~~~
			// The dot product of two vectors is cast to int, so it equals -10 only when their
			// lengths multiply to about 10 or more.
			checkAIDir = (int)Vector3.Dot(GS.wp[currentWaypoint].direction, transform.forward);
			if(checkAIDir == -10)
			{
				transform.rotation = Quaternion.LookRotation(GS.wp[currentWaypoint].direction, Vector3.zero);
			}
			#endregion~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
			
			#region ~~~ Apply animation depends on steer input, if less zero then apply left one , if greater then zero apply right one ~~~
 			if(inputSteer < -0.05f)
			{
				// 0.7 is the centre pose; e.g. inputSteer 0.2 moves the time to 1.2 and -0.2 moves
				// it to 0.2.
				anim.time = (0.7f -Mathf.Abs(inputSteer/0.4f));
			}
			else if(inputSteer > 0.05f)
			{
				anim.time = (0.7f +Mathf.Abs(inputSteer/0.4f));
			}
			else
			{
				anim.time = (0.7f);
			}
 			// Keeps the pose inside 0.2 to 1.4 of the clip.
 			anim.time = Mathf.Clamp(anim.time, 0.2f, 1.4f);
			#endregion ~~~~~~~~~~~~~~~~~~~~~~~~~~~
		}
		#endregion ~~~~~~~~~~~~~~~~~~~~~~~~~~~~
	}

	/// <summary>
	/// Raises the collision enter event.
	/// </summary>
	void OnCollisionEnter( Collision collision )
	{
		//Extract the only digit from the tag
		char tagDigit = collision.gameObject.tag[0];
		switch(tagDigit)
		{
			case '0':
			case '1':
			case '3':
				// Tags starting '0', '1' or '3' start the stuck-kart check in Update.
				isAIKartCollide = true;
				break;
		}
	}
	
	/// <summary>
	/// Raises the trigger stay event.
	/// </summary>
	/// <param name='other'>
	/// Other.
	/// </param>
	void OnTriggerStay(Collider other)
	{
		//Extract the only digit from the tag
		char tagDigit = other.tag[0];
		switch(tagDigit)
		{
			case '7'://seek for light trigger, by touch light would be off.
			/* Light Trigger */
				lightKart.enabled = false;
				break;
			default :
				/* Untagged */
				break;
		}

	}
	
	/// <summary>
	/// Raises the trigger exit event.
	/// </summary>
	/// <param name='other'>
	/// Other.
	/// </param>
	void OnTriggerExit(Collider other)
	{
		#region -------------------- to evaluate the results after game end, by finishing laps ------------------------
		//Extract the only digit from the tag
		char tagDigit = other.tag[0];
		switch(tagDigit)
		{
			// seek for light trigger, by touch light would be on.
			case '7':
			/* Light Trigger */
				lightKart.enabled = true;
				break;
			default :
			/* Untagged */
				break;
		}
		
		if(blnLapsFinished)	return; // after race has been finished of this object, then dont do further function
		#endregion ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		
		//Extract the only digit from the tag
		tagDigit = other.tag[0];
		switch(tagDigit)
		{
		/* Waypointers */
			case '2':
			{
				// reset the time wait counter for kart, to skip the roadblocks
				wpCrossTime = 0;
				// Laps count only when the kart reaches lap checkpoints in order, so it cannot
				// skip part of the track.
				if(currentWaypoint == GS.lapCheckPoints[lap.nextCheckPoint])
				{
					// last waypoint in the scene.
					if(currentWaypoint == GS.startWayPoint)
					{
						// Time since the last lap ended; the first crossing is the start line and
						// only starts the count.
						double thisTime = GS.stopWatch.Elapsed.TotalMilliseconds - totalTime;

						if(lap.currentLap != 0)
						{
							totalTime = GS.stopWatch.Elapsed.TotalMilliseconds;
							
							// check best time from all previous laps complete.
							if(bestTime > thisTime || Mathf.CeilToInt((float)bestTime) == 0)
							{
								bestTime = thisTime;
							}
						}
						
						lap.currentLap++;

						// currentLap goes past totalLaps only after the last lap, which ends this
						// kart's race.
						if(lap.currentLap > GS.selectionStatus.totalLaps)
						{
							blnLapsFinished = true;
							return;
						}
					}
					lap.nextCheckPoint = (lap.nextCheckPoint+1) % GS.lapCheckPoints.Length;
				}
				// Waypoint triggers are named by their index, so a name that is not a number
				// throws here; the index wraps to 0 after the last waypoint.
				currentWaypoint = (int.Parse(other.name) + 1) % GS.wp.Length;
				currentWaypointWithOffset = (currentWaypoint + 4) % GS.wp.Length;
				// Aims four waypoints ahead, moved up to 4 units sideways on x, so karts do not
				// all follow one line.
				currentWaypointWithOffset_x = GS.wp[currentWaypointWithOffset].waypoint.x + UnityEngine.Random.Range(-4f,4f);
			}
				break;		
		}
	}
}
