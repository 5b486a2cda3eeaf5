using UnityEngine;

/// <summary>
/// Chase camera for "Kart_Player". It runs in LateUpdate so it follows the kart's movement from the
/// same frame.
/// </summary>
public class SmoothFollow : MonoBehaviour {
	
	private Transform target;
	public Camera camMain;
	
	private Transform transform;
	
	public float distance = 0.2f;
	public float height = 0.08f;

	/// <summary>
	/// The lerp factor is damping * deltaTime. At 60 fps, 70 gives about 1.17, which Lerp clamps,
	/// so the height effectively snaps.
	/// </summary>
	public float heightDamping = 70f;
	public float rotationDamping  = 10f;
	
	// Use this for initialization
	void Start () {
		
		transform = gameObject.transform;
		target = GameObject.Find("Kart_Player").transform;
	}
	
	
	// Update is called once per frame
	void LateUpdate () {
		
		if (!target)
		{
			return;
		}
		

		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// The kart's x-z position is set first, so the later height change does not alter the
		// horizontal offset.
		transform.position -= currentRotation * Vector3.forward * distance;
			
		
        // Field of view widens with speed. vel clamped to 10..170 gives 72 to 104 degrees.
        camMain.fieldOfView = 70f + Mathf.Clamp(PlayerKart_Script.vel, 10f, 170f)/5;
        
		// Set the height of the camera
		Vector3 v3Temp = transform.position;
		v3Temp.y = currentHeight;
		transform.position = v3Temp;


		// Always look at the target
		transform.LookAt (target);
	}
}
