/*
 * Caches this object's world position once, on Awake, in a public field.
 */
using UnityEngine;

public class PatrolPoint : MonoBehaviour
{
    public Vector3 position;
	
	void Awake()
    {
        position = transform.position;
    }
}
