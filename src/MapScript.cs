/*
 * Keeps this object on the player's position each frame and destroys itself once the player is
 * gone.
 */
using UnityEngine;

public class MapScript : MonoBehaviour
{
	Transform tr;
	public Transform trPlayer;
	// Use this for initialization
	void Start ()
	{
		tr = transform;
	}
	
	void LateUpdate ()
	{
		if (trPlayer) 
			tr.position=trPlayer.position;
		else
			Destroy (gameObject);
	}
	

}
