/*
 * Component with empty Start and Update, so attaching it has no effect.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class SceneLoad : MonoBehaviour
{		
	void Start ()
	{
	}

	void Update ()
	{
	}
}
