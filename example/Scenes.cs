using System;
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;
using UnityEngine;

/// <summary>
/// Creates each scene's objects with their inspector values, as the Unity editor's scene files
/// would (the scenes themselves are not written).
/// </summary>
public static class Scenes
{
	/// <summary>The first scene the player opens.</summary>
	public const string First = "Splash";

	/// <summary>The account web service the game is pointed at (WebServiceManager.BasicServiceURL).</summary>
	public static string ServiceURL = "http://127.0.0.1:8080/api.php";

	/// <summary>
	/// Sets the engine up for a new run of the game and opens the first scene; each scene loaded
	/// is also handed to the watcher, if any.
	/// </summary>
	public static void Start (string dataPath, Action<string> watcher = null)
	{
		Host.Reset ();
		PluginCallbacks.Reset ();
		Application.persistentDataPath = dataPath;
		// Offline: online, the boot asks fixed internet hosts for this machine's address and country.
		Application.internetReachability = NetworkReachability.NotReachable;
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
			pgs.ReviewPopUp = ReviewPopUp ();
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
		case "LoginUI":
			LoginUI ();
			break;
		case "01_France":
			Race ();
			break;
		case "MainMenu":
			SoundEffects ();
			MainMenuScene.Build (ProfilePanel ());
			ShareMenu ("SYNONORShare");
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
	/// The review prompt (a prefab): its own camera and the three answers, buttons of the "Review"
	/// input layer named after the notification each posts.
	/// </summary>
	static GameObject ReviewPopUp ()
	{
		GameObject popUp = Host.Asset (new GameObject ("ReviewPopUp"));
		popUp.transform.position = new Vector3 (0f, 2000f, 0f);
		Camera cam = UICamera ("ReviewCam", 0f);
		cam.transform.parent = popUp.transform;
		cam.transform.localPosition = Vector3.zero;
		string[] answers = { "ClickReviewButton", "ClickRemindMeLater", "ClickNoThanks" };
		for (int i = 0; i < answers.Length; i++) {
			GameObject answer = Child (answers [i], popUp.transform, 0f, 2f - 2f * i);
			answer.transform.localScale = new Vector3 (4f, 1.5f, 1f);
			EventButton (answer, cam, answers [i], "Review");
		}
		return popUp;
	}

	/// <summary>
	/// Makes the object a button seen by the camera on that input layer: its click posts the
	/// notification and plays the click sound (clip 0).
	/// </summary>
	public static void EventButton (GameObject go, Camera cam, string function, string layer)
	{
		bool active = go.activeSelf;
		go.SetActive (false);
		if (!go.renderer) {
			go.AddComponent<MeshRenderer> ().sharedMaterial = new Material (Shader.Find ("Diffuse"));
		}
		Button button = go.AddComponent<Button> ();
		button.camMain = cam;
		button.Layer = new List<string> { layer };
		button.ChildObjects = new GameObject[0];
		button.DownEvent = new List<ButtonEvents> ();
		button.PressEvent = new List<ButtonEvents> ();
		button.UpEvent = new List<ButtonEvents> ();
		button.ClickCancel = new List<ButtonEvents> ();
		button.DisableClick = new List<ButtonEvents> ();
		button.DoubleClick = new List<ButtonEvents> ();
		button.GotFocus = new List<ButtonEvents> ();
		button.LostFocus = new List<ButtonEvents> ();
		button.Click = new List<ButtonEvents> { new ButtonEvents { Function = function, EventData = new ButtonEventArgs (), IsSound = true, SFXClipNo = 0 } };
		go.SetActive (active);
	}

	/// <summary>
	/// A share menu (SocialShare) of that name: a camera tagged Sharecam and, below the screen, the
	/// menu with one collider per button tagged by its action.
	/// </summary>
	public static SocialShare ShareMenu (string name)
	{
		GameObject camera = new GameObject ("ShareCamera");
		camera.tag = "Sharecam";
		camera.transform.position = new Vector3 (0f, 0f, -10f);
		camera.AddComponent<Camera> ().orthographic = true;
		GameObject menu = new GameObject ("ShareMenu");
		menu.transform.position = new Vector3 (0f, -150f, 0f);
		string[] tags = { "Facebook", "Twitter", "Mail", "Back" };
		for (int i = 0; i < tags.Length; i++) {
			GameObject button = new GameObject ("btn" + tags [i]);
			button.tag = tags [i];
			button.AddComponent<BoxCollider> ();
			button.transform.parent = menu.transform;
			button.transform.localPosition = new Vector3 (2f * i - 3f, 0f, 0f);
		}
		SocialShare share = new GameObject (name).AddComponent<SocialShare> ();
		share.ShareObject = menu;
		share.FBTint = new GameObject ("FBTint");
		share.TweetTint = new GameObject ("TweetTint");
		share.FBBut = new GameObject ("FBBut").AddComponent<BoxCollider> ();
		share.TweetBut = new GameObject ("TweetBut").AddComponent<BoxCollider> ();
		return share;
	}

	/// <summary>
	/// A race track: twelve waypoint triggers on a ring (every fourth a lap checkpoint, 0 the start
	/// line), a light trigger, three AI karts and the player's kart on the grid before the line, the
	/// intro cameras, the chase camera, the race sounds, the HUD that camGUI shows, the results under
	/// camGUI with their share button, and the share menu INICShare.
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
		// The HUD camera looks at the HUD and the results, far above the track.
		GameObject gui = Part ("camGUI", null, new Vector3 (0, 1000, -10), typeof(Camera));
		gui.camera.orthographic = true;
		gui.camera.enabled = false;
		Part ("TopScore", null, Vector3.zero, null);
		Part ("camGUI_Start", null, Vector3.zero, null);
		Part ("CamSwitch", null, Vector3.zero, null);
		Part ("321_Go", null, Vector3.zero, typeof(Animation));
		GameObject hud = Part ("HUD", null, new Vector3 (0, 1000, 0), null);
		GameObject results = Part ("Results", gui, new Vector3 (0, 1000, 0), typeof(BoxCollider));
		((BoxCollider)results.collider).size = new Vector3 (12, 8, 1);
		foreach (string name in new[] { "txtPosition", "txtTime", "txtBestTime", "txtScore" }) {
			Part (name, results, new Vector3 (0, 1000, 0), typeof(TextMesh));
		}
		Part ("btnShareOnFB", results, new Vector3 (0, 997, -1), typeof(BoxCollider)).AddComponent<ShareOnFB> ();
		ShareMenu ();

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
		// Its inspector values are set before it wakes.
		player.SetActive (false);
		PlayerKart_Script playerKart = player.AddComponent<PlayerKart_Script> ();
		playerKart.enabled = false;
		playerKart.tmQualifyTime = Part ("QualifyTime", hud, new Vector3 (0, 1004, 0), typeof(TextMesh)).GetComponent<TextMesh> ();
		playerKart.goPosTitle = Title ("PosTitle", hud, "txtPos");
		playerKart.goLapTitle = Title ("LapTitle", hud, "txtLap");
		playerKart.goBestTimeTitle = Title ("BestTimeTitle", hud, "txtBestTime");
		playerKart.goTimeTitle = Title ("TimeTitle", hud, "txtTime");
		playerKart.goScoreTitle = Title ("ScoreTitle", hud, "txtScore");
		playerKart.goPlayPause = Part ("PlayPause", hud, new Vector3 (6, 1004, 0), typeof(BoxCollider));
		foreach (GameObject title in new[] { playerKart.goPosTitle, playerKart.goLapTitle, playerKart.goBestTimeTitle, playerKart.goTimeTitle, playerKart.goScoreTitle, playerKart.goPlayPause }) {
			title.SetActive (false);
		}
		player.SetActive (true);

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

	/// <summary>A HUD title along the top of the screen, with its value text as its child.</summary>
	static GameObject Title (string name, GameObject hud, string text)
	{
		GameObject title = Part (name, hud, new Vector3 (-6 + 2 * hud.transform.childCount, 1004, 0), null);
		Part (text, title, title.transform.position + new Vector3 (0, -0.5f, 0), typeof(TextMesh));
		return title;
	}

	/// <summary>
	/// The share menu "INICShare" with its own camera, tagged Sharecam, away from the track: its
	/// buttons, tagged by their action, wait below that camera's view until the menu slides up.
	/// </summary>
	static void ShareMenu ()
	{
		GameObject cam = Part ("ShareCamera", null, new Vector3 (-1000, 0, -10), typeof(Camera));
		cam.tag = "Sharecam";
		cam.camera.orthographic = true;
		GameObject menu = Part ("ShareMenu", null, new Vector3 (-1000, -150, 0), null);
		string[] tags = { "Facebook", "Twitter", "Mail", "Back" };
		BoxCollider[] buttons = new BoxCollider[tags.Length];
		for (int i = 0; i < tags.Length; i++) {
			GameObject button = Part ("btn" + tags [i], menu, new Vector3 (-1003 + 2 * i, -150, 0), typeof(BoxCollider));
			button.tag = tags [i];
			buttons [i] = (BoxCollider)button.collider;
		}
		SocialShare share = Part ("INICShare", null, Vector3.zero, null).AddComponent<SocialShare> ();
		share.ShareObject = menu;
		share.FBTint = Part ("FBTint", menu, Vector3.zero, null);
		share.TweetTint = Part ("TweetTint", menu, Vector3.zero, null);
		share.FBBut = buttons [0];
		share.TweetBut = buttons [1];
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

	/// <summary>The menus' sound effects player (clicks, touches), unless one is there.</summary>
	static void SoundEffects ()
	{
		if (UnityEngine.Object.FindObjectsOfType (typeof (SFXController)).Length == 0) {
			GameObject sfx = new GameObject ("SFX");
			sfx.AddComponent<AudioSource> ();
			sfx.AddComponent<SFXController> ().SFXSounds = new[] { new AudioClip (), new AudioClip () };
		}
	}

	/// <summary>
	/// The login scene: the service settings, the profile camera (which the keyboard shifts), the
	/// log-in and sign-up panels with their named field and button colliders.
	/// </summary>
	static void LoginUI ()
	{
		WebServiceManager service = new GameObject ("WebServiceManager").AddComponent<WebServiceManager> ();
		service.BasicServiceURL = ServiceURL;
		service.ServiceKey = "APPWEBSERVICE";
		SoundEffects ();
		GameObject loginObject = new GameObject ("LoginUI");
		loginObject.SetActive (false);
		ProfileSettings settings = loginObject.AddComponent<ProfileSettings> ();
		// Created after the login script so that a tap reaches its buttons before the keyboard
		// form shifts the camera in the same frame.
		Camera cam = UICamera ("ProfileCam", 0f);
		Material[] fontMat = { new Material (Shader.Find ("Font")), new Material (Shader.Find ("Font")) };
		GameObject layout = new GameObject ("ScreenLayout");
		GameObject login = Child ("LoginParent", layout.transform, 0f, 0f);
		GameObject signUp = Child ("SignUpParent", layout.transform, 0f, 0f);
		settings.ProfileCam = cam;
		settings.ScreenLayout = layout;
		settings.LoginParent = login;
		settings.SignUpParent = signUp;
		settings.IsCloseButton = true;
		settings.MLLoginTitle = Text ("LoginTitle", login.transform, -3f, 4f, "LOG IN");
		CreateProfile form = cam.gameObject.AddComponent<CreateProfile> ();
		form.ProfileCam = cam;
		form.FontMat = fontMat;
		form.EMailIDLI = Field ("BGEMailLI", login.transform, -3f, 3f, "VALID EMAIL ID");
		form.PasswordLI = Field ("BGPasswordLI", login.transform, -3f, 2f, "********");
		Buttons (login.transform, -3f, 1f, "06_Log In", "05_ForgetPassword", "10_FacebookLogin", "11_RegisterLetter", "02_Note");
		settings.CloseLogin = Button ("10_CloseButton", login.transform, 5f, 4f);
		form.FirstNameSU = Field ("BGFName", signUp.transform, 3f, 3f, "FIRST NAME");
		form.LastNameSU = Field ("BGLName", signUp.transform, 3f, 2f, "LAST NAME");
		form.EMailIDSU = Field ("BGEMail", signUp.transform, 3f, 1f, "VALID EMAIL ID");
		form.PasswordSU = Field ("BGPassword", signUp.transform, 3f, 0f, "********");
		form.RetypePasswordSU = Field ("BGRetypePassword", signUp.transform, 3f, -1f, "********");
		Buttons (signUp.transform, 3f, -2f, "09_Submit", "08_Back");
		settings.CloseCreateProfile = Button ("15_CloseButton", signUp.transform, 5f, 4f);
		loginObject.SetActive (true);
	}

	/// <summary>
	/// The profile panel of the main menu (Settings &gt; Profile) with its own camera, the info and
	/// edit groups, the change-profile dialog and their named colliders; the panel starts hidden.
	/// </summary>
	public static ProfileMainMenu ProfilePanel ()
	{
		Camera cam = UICamera ("ProfileCam", 0.9f);
		// The panel's close buttons show below the menu's title bar.
		cam.orthographicSize = 6f;
		GameObject profile = new GameObject ("Profile");
		profile.transform.position = new Vector3 (0f, 0.9f, 0f);
		GameObject panelObject = new GameObject ("ProfileMainMenu");
		panelObject.SetActive (false);
		ProfileMainMenu panel = panelObject.AddComponent<ProfileMainMenu> ();
		panel.ProfileCam = cam;
		panel.Profile = profile;
		panel.IsCloseButton = true;
		panel.FontMat = new[] { new Material (Shader.Find ("Font")), new Material (Shader.Find ("Font")) };
		panel.ProfilePictureMat = new Material (Shader.Find ("Diffuse"));
		panel.DefaultProfilePic = new Texture2D (128, 128);
		GameObject info = Child ("GroupProfileInfo", profile.transform, 0f, 0f);
		panel.GroupProfileInfo = info;
		panel.TMProfileName = Text ("ProfileName", info.transform, -3f, 3f, string.Empty);
		panel.TMProfileEmailId = Text ("ProfileEmailId", info.transform, -3f, 2f, string.Empty);
		panel.ButtonEditProfile = Button ("04_EditProfile", info.transform, -3f, 1f);
		panel.ButtonChangeProfile = Button ("05_ChangeProfile", info.transform, -3f, 0f);
		panel.ButtonSignUp = Button ("06_Sign Up", info.transform, -3f, -1f);
		panel.ButtonLogin = Button ("07_Log In", info.transform, -3f, -2f);
		panel.PInfoCloseButton = Button ("08_CloseButton", info.transform, 5f, 4f);
		GameObject edit = Child ("GroupEditProfileInfo", profile.transform, 0f, 0f);
		panel.GroupEditProfileInfo = edit;
		// The buttons sit above the fields: a field's keyboard lowers the camera before the
		// finger is lifted, and the lift counts as a tap on what is then under it.
		Buttons (edit.transform, 3f, 3f, "10_Confirm", "11_Cancel");
		panel.TMFirstName = Field ("BGFName", edit.transform, 3f, 1f, string.Empty);
		panel.TMLastName = Field ("BGLName", edit.transform, 3f, 0f, string.Empty);
		panel.TMOldPassword = Field ("BGOPassword", edit.transform, 3f, -1f, "********");
		panel.TMNewPassword = Field ("BGNPassword", edit.transform, 3f, -2f, "********");
		panel.TMRetypePassword = Field ("BGRTNPassword", edit.transform, 3f, -3f, "********");
		panel.PInfoEditCloseButton = Button ("12_CloseButton", edit.transform, 5f, 4f);
		GameObject dialog = Child ("ProfileDialogBox", profile.transform, 0f, 0f);
		panel.ProfileDialogBox = dialog;
		panel.TMDialogBoxText = Text ("DialogBoxText", dialog.transform, 0f, 2f, string.Empty);
		Buttons (dialog.transform, 0f, 1f, "05_Proceed", "04_Back");
		edit.SetActiveRecursively (false);
		panelObject.SetActive (true);
		profile.SetActiveRecursively (false);
		return panel;
	}

	/// <summary>
	/// Taps the named collider where the profile camera shows it, once the view has come to rest
	/// (the keyboard shifts the view while it is open).
	/// </summary>
	public static void Tap (string name)
	{
		Transform target = GameObject.Find (name).transform;
		Camera cam = GameObject.Find ("ProfileCam").GetComponent<Camera> ();
		Vector3 point = cam.WorldToScreenPoint (target.position);
		for (int i = 0; i < 300; i++) {
			Host.Frame ();
			Vector3 next = cam.WorldToScreenPoint (target.position);
			if ((next - point).magnitude < 0.5f) {
				break;
			}
			point = next;
		}
		Host.Tap (new Vector2 (point.x, point.y));
	}

	/// <summary>Taps the named field and types the text on the keyboard it opens.</summary>
	public static void Type (string field, string text)
	{
		Tap (field);
		TouchScreenKeyboard.LastOpened.text = text;
		Host.Frame ();
		TouchScreenKeyboard.LastOpened.done = true;
		Host.Frame ();
	}

	static Camera UICamera (string name, float y)
	{
		GameObject go = new GameObject (name);
		go.transform.position = new Vector3 (0f, y, 0f);
		Camera camera = go.AddComponent<Camera> ();
		camera.orthographic = true;
		return camera;
	}

	static GameObject Child (string name, Transform parent, float x, float y)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3 (x, y, 10f);
		return go;
	}

	static TextMesh Text (string name, Transform parent, float x, float y, string text)
	{
		GameObject go = Child (name, parent, x, y);
		go.AddComponent<MeshRenderer> ();
		TextMesh mesh = go.AddComponent<TextMesh> ();
		mesh.text = text;
		return mesh;
	}

	static GameObject Button (string name, Transform parent, float x, float y)
	{
		GameObject go = Child (name, parent, x, y);
		go.transform.localScale = new Vector3 (2.5f, 0.8f, 1f);
		go.AddComponent<BoxCollider> ();
		return go;
	}

	/// <summary>Buttons one under the other.</summary>
	static void Buttons (Transform parent, float x, float y, params string[] names)
	{
		foreach (string name in names) {
			Button (name, parent, x, y--);
		}
	}

	/// <summary>A named field collider with its text.</summary>
	static TextMesh Field (string name, Transform parent, float x, float y, string placeholder)
	{
		return Text (name + "Text", Button (name, parent, x, y).transform, 0f, 0f, placeholder);
	}
}
