/*
 * Culls layer 13 beyond small; the other 31 entries stay zero, so those layers use the far clip
 * plane.
 */
using UnityEngine;

public class SetupCullingDistances : MonoBehaviour {

	public float small = 5.0f;
	public float medium = 13.0f;
	public float far = 13.0f;

	// Use this for initialization
	void Start () {
        float[] clds = new float[32];
        clds[13] = small;

        camera.layerCullDistances = clds;
	}
}
