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
		case "01_France":
			Race ();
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

	/// <summary>
	/// A race track: twelve waypoint triggers on a ring (every fourth a lap checkpoint, 0 the start
	/// line), a light trigger, three AI karts and the player's kart on the grid before the line, the
	/// intro cameras, the chase camera, the HUD and the race sounds.
	/// </summary>
	static void Race ()
	{
		Material material = new Material (Shader.Find ("Diffuse")) { name = "Kart" };
		GameObject wayPoints = new GameObject ("WayPoints");
		for (int i = 0; i < 12; i++) {
			float angle = i * 30f;
			GameObject wp = Part (i.ToString (), wayPoints, Quaternion.Euler (0, angle, 0) * new Vector3 (-100, 0, 0) + new Vector3 (100, 0, 0), null);
			wp.transform.rotation = Quaternion.Euler (0, angle, 0);
			wp.AddComponent<BoxCollider> ().size = new Vector3 (30, 10, 1);
			wp.tag = i % 4 == 0 ? "2_LapCheckPoint" : "2_WayPoint";
		}
		Part ("LightTrigger", null, new Vector3 (200, 0, 10), typeof(BoxCollider)).tag = "7_LightTrigger";
		GameObject sounds = Part ("Sounds", null, Vector3.zero, typeof(AudioSource));
		SoundController soundController = sounds.AddComponent<SoundController> ();
		soundController.goBgSound = new[] { new AudioClip (), new AudioClip (), new AudioClip (), new AudioClip () };
		foreach (string name in new[] { "clickSoundT", "skidSoundT", "collideWithWallT", "collideWithAIcarT", "WrongWay", "BrakeSound" }) {
			Part (name, sounds, Vector3.zero, typeof(AudioSource));
		}
		GameObject staticSound = Part ("Static_Sound", null, Vector3.zero, null);
		foreach (string name in new[] { "signalLight1", "signalLight2", "Audience1", "Audience2" }) {
			Part (name, staticSound, Vector3.zero, typeof(AudioSource));
		}

		Part ("Disabled", null, Vector3.zero, typeof(MeshRenderer)).renderer.sharedMaterial = new Material (material);
		Part ("camGUI", null, Vector3.zero, typeof(Camera)).camera.enabled = false;
		Part ("TopScore", null, Vector3.zero, null);
		Part ("camGUI_Start", null, Vector3.zero, null);
		Part ("CamSwitch", null, Vector3.zero, null);
		Part ("321_Go", null, Vector3.zero, typeof(Animation));
		GameObject hud = Part ("HUD", null, Vector3.zero, null);

		for (int i = 1; i <= 3; i++) {
			GameObject kart = Kart ("Kart_AI" + i, new Vector3 (-6 * i, 0, -10 - 6 * i), material);
			kart.tag = "4_AIKart";
			kart.layer = 10;
			GameObject headlight = Part ("Headlight", kart, Vector3.zero, typeof(Light));
			Part ("Nos", kart, new Vector3 (0, 0, -1), typeof(MeshRenderer)).AddComponent<NosEffect> ();
			AIKart_Script ai = kart.AddComponent<AIKart_Script> ();
			ai.lightKart = headlight.light;
			ai.MaxVelocity = ai.curMaxVelocity = 50f;
		}

		GameObject player = Kart ("Kart_Player", new Vector3 (0, 0, -10), material);
		player.tag = "1_Player";
		player.layer = 9;
		player.rigidbody.isKinematic = true;
		player.AddComponent<AudioListener> ();
		GameObject body = Part ("Body", player, Vector3.zero, null);
		for (int i = 0; i < 2; i++) {
			GameObject part = Part ("Part" + i, body, new Vector3 (0, i, 0), typeof(MeshRenderer));
			part.renderer.sharedMaterial = material;
			part.AddComponent<MeshFilter> ().sharedMesh = new Mesh {
				vertices = new[] { Vector3.zero, Vector3.right, Vector3.forward },
				normals = new[] { Vector3.up, Vector3.up, Vector3.up },
				uv = new[] { Vector2.zero, new Vector2 (1, 0), new Vector2 (0, 1) },
				triangles = new[] { 0, 1, 2 }
			};
		}
		body.AddComponent<MeshMerger> ();
		PlayerKart_Script playerKart = player.AddComponent<PlayerKart_Script> ();
		playerKart.enabled = false;
		playerKart.tmQualifyTime = Part ("QualifyTime", hud, Vector3.zero, typeof(TextMesh)).GetComponent<TextMesh> ();
		playerKart.goPosTitle = Part ("PosTitle", hud, Vector3.zero, null);
		playerKart.goLapTitle = Part ("LapTitle", hud, Vector3.zero, null);
		playerKart.goBestTimeTitle = Part ("BestTimeTitle", hud, Vector3.zero, null);
		playerKart.goTimeTitle = Part ("TimeTitle", hud, Vector3.zero, null);
		playerKart.goScoreTitle = Part ("ScoreTitle", hud, Vector3.zero, null);
		playerKart.goPlayPause = Part ("PlayPause", hud, Vector3.zero, null);
		foreach (GameObject title in new[] { playerKart.goPosTitle, playerKart.goLapTitle, playerKart.goBestTimeTitle, playerKart.goTimeTitle, playerKart.goScoreTitle, playerKart.goPlayPause }) {
			title.SetActive (false);
		}

		Camera mainCamera = MainCamera ();
		mainCamera.gameObject.AddComponent<SmoothFollow> ().camMain = mainCamera;
		mainCamera.gameObject.AddComponent<SetupCullingDistances> ();
		mainCamera.gameObject.SetActive (false);
		Part ("MapMarker", null, Vector3.zero, null).AddComponent<MapScript> ().trPlayer = player.transform;
		Part ("PatrolPoint", null, new Vector3 (100, 0, 100), null).AddComponent<PatrolPoint> ();
		Part ("MaterialCheck", null, Vector3.zero, null).AddComponent<checkMat_Tex_Shader> ();

		GameObject startObject = new GameObject ("StartingScenario");
		startObject.SetActive (false);
		StartingScenario start = startObject.AddComponent<StartingScenario> ();
		start.mainCam = mainCamera.gameObject;
		start.StartingCam1 = Part ("StartingCam1", null, new Vector3 (0, 20, -50), typeof(Camera));
		start.StartingCam2 = Part ("StartingCam2", null, new Vector3 (50, 20, 0), typeof(Camera));
		start.StartingCam3 = Part ("StartingCam3", null, new Vector3 (0, 20, 50), typeof(Camera));
		start.StartingCam4 = Part ("StartingCam4", null, new Vector3 (-50, 20, 0), typeof(Camera));
		start.StartingCam5 = Part ("StartingCam5", null, new Vector3 (0, 5, -20), typeof(Camera));
		start.signalLight1 = Part ("TrafficLight1", null, new Vector3 (-10, 5, 0), null);
		start.signalLight2 = Part ("TrafficLight2", null, new Vector3 (10, 5, 0), null);
		start.signalLight1.SetActive (false);
		start.signalLight2.SetActive (false);
		startObject.SetActive (true);
	}

	/// <summary>A kart: body collider, rigidbody, engine sound, steering clip, wheels and ray starts.</summary>
	static GameObject Kart (string name, Vector3 position, Material material)
	{
		GameObject kart = Part (name, null, position, typeof(AudioSource));
		kart.AddComponent<Rigidbody> ();
		kart.AddComponent<Animation> ();
		kart.AddComponent<BoxCollider> ().size = new Vector3 (2, 1, 3);
		Part ("Shell", kart, position, typeof(MeshRenderer)).renderer.sharedMaterial = material;
		GameObject colliders = Part ("WheelColliders", kart, position, null);
		GameObject wheels = Part ("Wheels", kart, position, null);
		foreach (string wheel in new[] { "FrontLeftWheel", "FrontRightWheel", "BackLeftWheel", "BackRightWheel" }) {
			Part (wheel + "Collider", colliders, position, typeof(WheelCollider));
			Part (wheel, wheels, position, null);
		}
		Part ("LeftRayObj", kart, position + new Vector3 (-1, 0, 2), null);
		Part ("RightRayObj", kart, position + new Vector3 (1, 0, 2), null);
		return kart;
	}

	static GameObject Part (string name, GameObject parent, Vector3 position, Type component)
	{
		GameObject go = new GameObject (name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		go.transform.position = position;
		if (component != null) {
			go.AddComponent (component);
		}
		if (go.audio) {
			go.audio.clip = new AudioClip ();
		}
		return go;
	}
}
