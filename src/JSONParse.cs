/*
 * On Start, gets a string dictionary from ServiceResult.GetData for a web service URL and logs
 * every entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using JsonServiceParser;

public class JSONParse : MonoBehaviour 
{
	
		
	
	
	void Start()
	{
        IDictionary<string, string> dicResults = ServiceResult.GetData("http://dev.gamestudio.example/webservices/api.php?key=YOUR_API_KEY&action=check_user&email=test.user%40mail.example"); // call server & parse json into dictionary

        foreach (KeyValuePair<string, string> kvp in dicResults)
        {
            // Each entry is logged as its key, five spaces, then its value.
            Debug.Log(kvp.Key + "     " + kvp.Value);
        }
	}
}
