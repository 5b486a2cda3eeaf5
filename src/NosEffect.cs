/*
 * Makes an effect pulse and spin: its x and y scale swing between a fixed top size and a
 * randomised middle size while it turns around its up axis, and its renderer follows the
 * component's enabled state.
 */
using UnityEngine;

public class NosEffect : MonoBehaviour
{
    public Transform transform;
    private Renderer rnd;
    private enum ScaleState { Mid, Top }
    private Vector3 vScaleMid;
    private Vector3 vScaleTop;
    private ScaleState scaleState;
    private float smooth = 58;

	// Use this for initialization
	void Start ()
	{
        transform = gameObject.transform;
        rnd = transform.renderer;

        vScaleMid = vScaleTop = new Vector3(1f,1f,1f);
        vScaleMid.x = vScaleMid.y = 1.3f;
        vScaleTop.x = vScaleTop.y = 1.7f;
    }

    void Update()
    {
        float dt = Time.deltaTime;

        switch (scaleState)
        {
            case ScaleState.Mid:
                // Lerp clamps its factor, so at 60 frames per second dt times 58 is about 0.97 and
                // the scale almost reaches its target in a single frame.
                transform.localScale = Vector3.Lerp(transform.localScale, vScaleTop, dt * smooth);
                if (Mathf.Abs(transform.localScale.x - vScaleTop.x) < 0.0001)
                {
                    scaleState = ScaleState.Top;
                    vScaleMid.x = Random.Range(1.1f, 1.3f);
                }
                break;
            case ScaleState.Top:
                transform.localScale = Vector3.Lerp(transform.localScale, vScaleMid, dt * smooth);
                if (Mathf.Abs(transform.localScale.x - vScaleMid.x) < 0.0001)
                {
                    scaleState = ScaleState.Mid;
                    vScaleMid.x = Random.Range(1.3f, 1.5f);
                }
                break;
        }

        transform.RotateAround(transform.up, 50 * dt);
    }

   //führt immer dann etwas aus, wenn ein Kart wieder aktiviert wird
    void OnEnable()
    {
        // transform is only set in Start, which runs after the first OnEnable, so this check skips
        // that first enable.
        if (transform)
        {
            transform.localScale = vScaleMid;
            rnd.enabled = true;
            scaleState = ScaleState.Mid;
        }
    }

    void OnDisable()
    {
        
        if (rnd)
            rnd.enabled = false;
    }
	
}
