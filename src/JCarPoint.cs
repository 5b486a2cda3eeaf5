/*
 * Groups one car snapshot's vectors, quaternions, floats and gear number into a value type with no
 * behavior.
 */
using UnityEngine;

public struct JCarPoint {	
	public Vector3 pos;
	public Quaternion rot;
	public Vector3 vel;
	public float accel;
	public float steer;
	public int gear;
	public Quaternion rotWheel;
	public Quaternion rotBLWheel;
	public float animTime;	 
}
