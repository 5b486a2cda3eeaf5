using System;
using UnityEngine;

/// <summary>
/// Creates each scene's objects with their inspector values, as the Unity editor's scene files
/// would (the scenes themselves are not written).
/// </summary>
public static class Scenes
{
	/// <summary>The first scene the player opens.</summary>
	public const string First = "Splash";

	/// <summary>
	/// Sets the engine up for a new run of the game and opens the first scene; each scene loaded
	/// is also handed to the watcher, if any.
	/// </summary>
	public static void Start (string dataPath, bool online = false, Action<string> watcher = null)
	{
		Host.Reset ();
		PluginCallbacks.Reset ();
		Application.persistentDataPath = dataPath;
		Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		Screen.SetResolution (1024, 768, true);
		Application.levelNames = new[] { "Splash", "Init", "VideoPlay", "LoginUI", "MainMenu" };
		Host.SceneLoader = name => {
			if (watcher != null) {
				watcher (name);
			}
			Build (name);
		};
		Application.LoadLevel (First);
		Host.Frame ();
	}

	public static void Build (string name)
	{
		Console.WriteLine ("scene: " + name);
		switch (name) {
		case "Splash":
			MainCamera ();
			FadeSplash splash = new GameObject ("Splash").AddComponent<FadeSplash> ();
			splash.levelToLoad = "Init";
			splash.splashType = FadeSplash.SplashType.FadeOutThenLoadNextLevel;
			splash.iPadSplash = splash.iPhoneSplash = splash.iPhone5Splash = new Texture2D (1024, 768);
			break;
		case "Init":
			Camera camera = MainCamera ();
			GameObject pgsObject = new GameObject ("PGS");
			pgsObject.SetActive (false);
			PGS pgs = pgsObject.AddComponent<PGS> ();
			pgs.Cam = camera;
			pgs.m = new Material (Shader.Find ("Diffuse"));
			pgs.ReviewPopUp = Host.Asset (new GameObject ("ReviewPopUp"));
			pgs.IsShowPromo = true;
			pgs.NextScene = "MainMenu";
			pgs.ClickSoundClipNo = 0;
			pgs.TouchSoundClipNo = 1;
			GameObject progress = new GameObject ("ProgressIndicator");
			progress.transform.parent = pgsObject.transform;
			GameObject processing = new GameObject ("Processing");
			processing.transform.parent = progress.transform;
			processing.AddComponent<Animation> ();
			pgsObject.SetActive (true);
			break;
		case "VideoPlay":
			MainCamera ();
			new GameObject ("VideoPlay").AddComponent<VideoPlay> ();
			break;
		case "MainMenu":
			MainMenuScene.Build ();
			break;
		}
	}

	public static Camera MainCamera ()
	{
		GameObject go = new GameObject ("Main Camera");
		go.tag = "MainCamera";
		Camera camera = go.AddComponent<Camera> ();
		go.AddComponent<AudioListener> ();
		go.AddComponent<GUILayer> ();
		return camera;
	}
}
