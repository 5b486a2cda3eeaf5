using UnityEngine;

/// <summary>
/// Sets the screen sleep timeout once when the scene starts. Update does nothing.
/// </summary>
public class ScreenTime : MonoBehaviour {

		// Use this for initialization
		void Start () {

			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
	
		// Update is called once per frame
		void Update () {
	
		}
	}
