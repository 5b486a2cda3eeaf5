/*
 * Eases this object's localScale toward one of two targets chosen by intGroup: the "up" size while
 * blnZoom is true, otherwise the "down" size. Once x is within Tolerance of the target, the
 * component disables itself. Another script must set blnZoom and re-enable the component to start
 * a new zoom. Group 100 never animates and switches itself off.
 */
using UnityEngine;

public class SelZoom : MonoBehaviour {
	
	private const float smooth = 5.0f;
	private const float Tolerance = 0.0001f;
	
	public bool blnZoom = false;
	/// <summary>
	/// Cached in Awake; this field hides the inherited transform property.
	/// </summary>
	private Transform transform;
	private Vector3 v3Temp = new Vector3(); //avoid GC
	public int intGroup = 0;
	
	private Vector3 vScaleUpSelection;
	private Vector3 vScaleDnSelection;
	
	void Awake()
	{
		transform = this.gameObject.transform;
		
	}
	
	// Use this for initialization
	void Start () {
		vScaleUpSelection.z = 1.0f;
		vScaleDnSelection.z = 1.0f;
		// The targets depend on the group; group 1, for example, zooms between 36.17 x 27.87 and
		// 43.89 x 33.82. Groups 0 and 1 first reset both vectors to (0,0,1). Any group other than
		// 0, 1, 3 and 100 keeps zero x and y targets with z at 1.
		switch(intGroup)
		{
			case 0: //setting
				vScaleUpSelection = vScaleDnSelection = Vector3.forward;
				
				vScaleUpSelection.x = 43.89f;
				vScaleUpSelection.y = 29.64f;
				
				vScaleDnSelection.x = 36.16524f;
				vScaleDnSelection.y = 24.423279f;
				break;	
			case 1: //record board
				vScaleUpSelection = vScaleDnSelection = Vector3.forward;
				
				vScaleUpSelection.x = 43.89f;
				vScaleUpSelection.y = 33.82f;
				
				vScaleDnSelection.x = 36.16524f;
				vScaleDnSelection.y = 27.86758f;
				break;
			case 3: //selection button
				vScaleUpSelection.x = 31.76f;
				vScaleUpSelection.y = 39.16f;
							
				vScaleDnSelection.x = 31.6f;
				vScaleDnSelection.y = 35.6f;
				
				break;
			case 100:
				this.enabled = false;
				return;
		}
			
	}
	
	// Update is called once per frame
	void Update () {
		// Group 100 turns itself off again on any frame it gets re-enabled.
		switch(intGroup)
		{
			case 100:
				this.enabled = false;
				return;
		}
		
		// The lerp uses t = deltaTime x 5, which at 60 fps closes about 8% of the remaining gap
		// each frame, so the scale approaches the target geometrically. Only x is compared against
		// Tolerance.
		if(Time.timeScale > 0)
		{
			if(blnZoom == true)
			{
				if(Mathf.Abs(transform.localScale.x - vScaleUpSelection.x) > Tolerance)
				{
					transform.localScale = Vector3.Lerp( transform.localScale, vScaleUpSelection, Time.deltaTime * smooth);
				}
				else
				{
					this.enabled = false;
				}
			}
			else if(blnZoom == false)
			{
				if(Mathf.Abs(transform.localScale.x - vScaleDnSelection.x) > Tolerance)
				{
					transform.localScale = Vector3.Lerp( transform.localScale, vScaleDnSelection, Time.deltaTime * smooth);
				}
				else
				{
					this.enabled = false;
				}
			}
		}
		else
		{
			// When timeScale is 0, Time.deltaTime does not advance, so this branch takes its step
			// from ControlSelectionFirstTime.delTaTime instead.
			if(blnZoom == true)
			{
				if(Mathf.Abs(transform.localScale.x - vScaleUpSelection.x) > Tolerance)
				{
					transform.localScale = Vector3.Lerp( transform.localScale, vScaleUpSelection, (ControlSelectionFirstTime.delTaTime * smooth));
				}
				else
				{
					this.enabled = false;
				}
			}
			else if(blnZoom == false)
			{
				if(Mathf.Abs(transform.localScale.x - vScaleDnSelection.x) > Tolerance)
				{
					transform.localScale = Vector3.Lerp( transform.localScale, vScaleDnSelection, (ControlSelectionFirstTime.delTaTime * smooth));
				}
				else
				{
					this.enabled = false;
				}
			}
		}
	}
}
