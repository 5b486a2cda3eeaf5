/**
 * Used to verify editor custom material creation/assignment
 */

using UnityEngine;

public class checkMat_Tex_Shader: MonoBehaviour
{
	private bool blnDetailsLogged;

	void Update ()
	{
		// The flag limits the scan to the first Update, so it runs once per component instance.
		if (!blnDetailsLogged)
		{
			FindDetails();
			blnDetailsLogged = true;
		}
	}
	
	public void FindDetails()
	{
		Renderer rnd;
		string strMatOut = string.Empty;
		string strMatLn = string.Empty;
		string TempStr = string.Empty;

		
		GameObject[] myObj = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		int	j = 0;
        
        foreach (GameObject g in myObj)
		{
			strMatOut = "\n" + g.name;
			
			// This assignment doubles as the test; objects without a Renderer get the dash-filled
			// row.
			if (rnd = g.GetComponent<Renderer>())
			{
				if (rnd.sharedMaterial)
				{
					strMatLn = strMatOut;
					// Each material after the first starts a new line that repeats the object
					// name. Two materials give two rows; an empty slot gives none.
					for (int i = 0; i < rnd.sharedMaterials.Length; i++)
	
						if (rnd.sharedMaterials[i])
							strMatOut += (i != 0 ? strMatLn : string.Empty) + 
							",<Material>," + rnd.sharedMaterials[i].name + 
							",<Shader>," + rnd.sharedMaterials[i].shader.name + 
							",<TextureMain>," + 
							(rnd.sharedMaterials[i].mainTexture ? rnd.sharedMaterials[i].mainTexture.name : "-");

				}

			}

			else
			{
				strMatOut += ",<Material>,-,<Shader>,-,<TextureMain>,-";
			}
			
			TempStr += strMatOut;
			
			// After every 51 objects the gathered text is logged and cleared and the count restarts.
			if (++j == 51)
			{
				Debug.Log(TempStr);
				TempStr = string.Empty;;
				j = 0;
			}
			
		}
		Debug.Log(TempStr);
	}
}
