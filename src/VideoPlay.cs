/*
 * Hides a progress dialog on wake, then after one second plays a promo movie full screen and loads
 * the LoginUI scene.
 */
using UnityEngine;
using System.Collections;

public class VideoPlay : MonoBehaviour {
	
	void  Awake (){
		EtceteraAndroid.hideProgressDialog ();
	}
	
	void  Start (){
		StartCoroutine(Wait());
	}
	
	void  OnDisable (){
	}
	
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(1);
		Debug.Log("4---------");
		// Unity pauses during this playback, so the flag reset and scene load below run only after
		// the movie ends or a tap cancels it.
		Handheld.PlayFullScreenMovie ("Promo.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		DummyScene.sceneChange=false;
		Application.LoadLevel("LoginUI");
	}
}
