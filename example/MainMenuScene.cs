using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The main menu scene, reduced to what MainMenuUI's Awake, Start and Update reach: every
/// inspector reference gets an object named after its field, the objects the menu finds by name
/// or by child path are created, and the controls the player taps are laid out on a 1024x768
/// screen seen by an orthographic main camera (placed in screen units: x -13.3..13.3, y -10..10,
/// each two world units, so that the lap selector's seven slots fit). A page's tabs sit under
/// it and are shown and hidden with it. Everything else sits off screen.
/// </summary>
public static class MainMenuScene
{
	/// <summary>World units of the main camera per screen unit.</summary>
	const float unit = 2f;

	static int offScreen;
	static Camera camMain;

	/// <summary>The menu, whose Settings &gt; Profile tab is the given profile panel.</summary>
	public static MainMenuUI Build (ProfileMainMenu panel)
	{
		offScreen = 0;
		GameObject menuObject = new GameObject ("MainMenuUI");
		menuObject.SetActive (false);
		MainMenuUI menu = menuObject.AddComponent<MainMenuUI> ();
		menu.IsFranceOnlyForPractice = false;
		foreach (FieldInfo f in typeof(MainMenuUI).GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			object value = Make (f.FieldType, f.Name, Count (f.Name));
			if (value != null) {
				f.SetValue (menu, value);
			}
		}

		menu.goProfile = panel.Profile;
		menu.goSubProfile_EditProfile = panel.GroupEditProfileInfo;
		menu.profileDialogBox = panel.ProfileDialogBox;
		menu.goEditProfile = panel.ButtonEditProfile;
		menu.goChangeProfile = panel.ButtonChangeProfile;
		menu.goSignUp = panel.ButtonSignUp;
		menu.goLogin = panel.ButtonLogin;

		camMain = menu.camMain;
		camMain.gameObject.tag = "MainCamera";
		camMain.orthographicSize = 10f * unit;
		Place (menu.goMain.transform, 0, 0, 26.7f, 20f);
		// The carousels (Selectables) in view of the selection camera, away from the main one.
		menu.camSelection.rect = new Rect (0f, 0.3f, 1f, 0.4f);
		menu.camSelection.transform.position = new Vector3 (0f, 500f, 0f);
		menu.camStore.transform.position = menu.camHelp.transform.position = new Vector3 (0, -300, 0);
		menu.camStore.orthographicSize = menu.camHelp.orthographicSize = 40f;

		// Page buttons along the bottom, section tabs along the top.
		GameObject[] pages = { menu.goQuickRace, menu.goCareerMode, menu.goSettings, menu.goRecords, menu.goHelp, menu.goStore };
		for (int i = 0; i < pages.Length; i++) {
			Place (pages[i].transform, -11f + i * 4.4f, -8.5f, 4f, 2f);
		}
		foreach (GameObject tab in new[] { menu.goAudio, panel.Profile }) {
			Under (tab.transform, menu.goSettings.transform);
		}
		foreach (GameObject tab in new[] { menu.goAbout, menu.goManual, menu.goCredits }) {
			Under (tab.transform, menu.goHelp.transform);
		}
		Place (Child (New ("Bg").transform, "Title"), 0, 8.5f, 26.7f, 2f);
		Place (Child (New ("Records").transform, "TitleLower"), 0, 6f, 26.7f, 1.5f);
		Place (New ("StartRace").transform, 10f, -5.5f, 4f, 2f);
		Place (menu.tContinue, 0, -4f, 4f, 1.5f);
		menu.tContinue.parent = New ("ContinuePage").transform;
		Transform[] tokens = { menu.tISDiffBeginner, menu.tISDiffIntermediate, menu.tISDiffExpert, menu.tDiffBeginner, menu.tDiffIntermediate, menu.tDiffExpert };
		for (int i = 0; i < tokens.Length; i++) {
			Place (tokens[i], i < 3 ? -5f : 5f, 3f - (i % 3) * 2.5f, 3f, 1.5f);
		}
		Place (New ("SoundSwitchSFX").transform, -6f, 0, 3f, 1.5f);
		Place (New ("SoundSwitchBG").transform, -6f, -2.5f, 3f, 1.5f);
		Place (New ("KphMph").transform, -6f, 3f, 3f, 1.5f);
		Knob (New ("BgTrack").transform, 6f, 0f);
		Knob (New ("SoundFx").transform, 6f, -3f);
		// The vibration switch that Settings > Audio raycasts for, its selector inside it.
		GameObject vibration = New ("VibrationBtn");
		vibration.AddComponent<BoxCollider> ();
		Place (vibration.transform, -6f, -5f, 3f, 1.5f);
		Under (vibration.transform, menu.goAudio.transform);
		menu.VibrationSelector.parent = vibration.transform;
		menu.VibrationSelector.localPosition = Vector3.zero;
		// Quick race: the lap selector's slot for 2 laps; the others follow it to the right.
		Place (menu.tLapSelector, -11f, -6f, 2f, 1f);
		Place (menu.tResetSettings, -5f, 3f, 4f, 1.5f);
		Place (menu.tResetCareer, 5f, 3f, 4f, 1.5f);
		Child (menu.tResetSettings, "Logo");
		Child (menu.tResetCareer, "Logo");
		Child (menu.tResetCareer, "txtDescr").gameObject.AddComponent<TextMesh> ();
		Place (menu.tDlgResetTitle.transform, 0f, -1.5f, 8f, 1.5f);
		Place (menu.tDlgResetMsg.transform, 0f, -3f, 12f, 1.5f);
		Place (menu.tDlgResetOkYes, -3f, -5f, 3f, 1.5f);
		Place (menu.tDlgResetCancelNo, 3f, -5f, 3f, 1.5f);
		menu.tDlgResetOkYes.parent = menu.tDlgResetCancelNo.parent = menu.tDlgReset;
		menu.tDlgResetTitle.transform.parent = menu.tDlgResetMsg.transform.parent = menu.tDlgReset;

		// Objects the menu finds by name.
		foreach (string name in new[] { "asClickSound", "asMenuBgSound", "asSwapSound" }) {
			New (name).AddComponent<AudioSource> ();
		}
		New ("txtTrackNM").AddComponent<TextMesh> ();
		New ("MainMenu");
		Place (New ("BgStore").transform, 0, 0, 20f, 12f);
		menu.tLapSelector.parent = New ("LapSelection").transform;
		// The in-app dialog: the store brings its "Box" in front of the store camera, with the
		// title, the message and Ok in it.
		menu.tDlgBox.parent = New ("DialogBoxInApp").transform;
		Transform box = Child (menu.tDlgBox, "Box");
		menu.tDlgBoxOkYes.parent = menu.tDlgBoxTitle.transform.parent = menu.tDlgBoxMsg.transform.parent = box;
		menu.tDlgBoxTitle.transform.localPosition = new Vector3 (0f, 10f, 0f);
		menu.tDlgBoxMsg.transform.localPosition = new Vector3 (0f, 4f, 0f);
		menu.tDlgBoxOkYes.localPosition = new Vector3 (0f, -8f, 0f);
		menu.tDlgBoxOkYes.localScale = new Vector3 (10f, 5f, 1f);
		Transform store = menu.goStore.transform;
		Poster ("_RemoveAdsBtnBuy", "PurchaseRemoveAds", store, 10f, 6f, 3f, 1.5f);
		Place (menu.trRestorePurchase, -11.5f, -6.6f, 2.5f, 1f);
		Under (menu.trRestorePurchase, store);
		menu.tmWait.text = string.Empty;

		// Carousels: each item needs its selection frame, and circuits their round titles.
		Group ("Karts", menu.tKarts, "Selection");
		Group ("Circuits", menu.tCircuits, "Selection", "Title_Qualifier", "Title_Knockout", "Title_ChampionShipRound", "LockedScreen");
		Group ("RecordsLocal", menu.tRecordsLocal);
		Group ("RecordsGlobal", menu.tRecordsGlobal);
		// A locked circuit's screen (in the carousel band, clear of the km/h switch) posts
		// "LockedEvent"; the pop-up's close button ends it.
		foreach (Transform circuit in menu.tCircuits) {
			Transform locked = circuit.FindChild ("LockedScreen");
			locked.localScale = new Vector3 (0.4f, 0.4f, 1f);
			Scenes.EventButton (locked.gameObject, menu.camSelection, "LockedEvent", "Base");
		}
		Place (menu.LockedPopUp.transform, 0f, 5.5f, 12f, 2.5f);
		Poster ("LockedClose", "LockedEventFinish", menu.LockedPopUp.transform, 4.5f, 5.5f, 2.5f, 1.5f);
		// The note on France, shown with the career's France lock when France is for practice.
		menu.LockedFrance.SetActive (false);
		Place (menu.DialogBoxFrance.transform, 0f, 5.5f, 12f, 2.5f);
		Under (menu.DialogBoxFrance.transform, menu.LockedFrance.transform);
		Poster ("FranceClose", "CloseDialogFrance", menu.DialogBoxFrance.transform, 4.5f, 5.5f, 2.5f, 1.5f);
		foreach (Transform[] boards in new[] { menu.tRecordsLocal, menu.tRecordsGlobal }) {
			foreach (Transform board in boards) {
				Transform plate = Child (board, "TitlePlate");
				for (int k = 0; k < MainMenuUI.topRowsOfRecords; k++) {
					Transform row = Child (plate, k.ToString ());
					Child (row, "txtBestPoints").gameObject.AddComponent<TextMesh> ();
					Child (row, "txtBestLap").gameObject.AddComponent<TextMesh> ();
				}
			}
		}
		// Store items: child 2 holds the buy button (0) and the unlocked mark (1), in a column
		// under the store camera. The unlocked marks start hidden: the store shows those it sets.
		for (int i = 0; i < menu.tStoreUI.Length; i++) {
			Transform item = menu.tStoreUI[i];
			item.position = new Vector3 (0, -280f - i * 3f, 10f);
			Child (item, "Icon");
			Child (item, "Name");
			Transform buttons = Child (item, "Buttons");
			Child (buttons, "Buy");
			Child (buttons, "Unlocked").gameObject.SetActive (false);
		}
		// Help: the back button, the manual's four topics (the pages of each in view of the help
		// camera) and the About page's link and buttons.
		Place (menu.goHelpBack.transform, -11f, 6f, 3f, 1.5f);
		Transform[] topics = { menu.tManualRacingFormat, menu.tManualControlSettings, menu.tManualSocial, menu.tManualSupport };
		for (int i = 0; i < topics.Length; i++) {
			Place (topics[i], i % 2 == 0 ? -5f : 5f, i < 2 ? 3f : -1f, 8f, 2f);
			Under (topics[i], menu.goManual.transform);
		}
		foreach (Transform t in new[] { menu.tManualRacingFormat, menu.tManualControlSettings, menu.tManualSocial }) {
			Child (t, "Logo");
		}
		foreach (Transform[] manual in new[] { menu.tHelpManualRaceFormat, menu.tHelpManualControlSettings, menu.tHelpManualSocial }) {
			Transform topic = New ("Pages").transform;
			for (int i = 0; i < manual.Length; i++) {
				manual[i].parent = topic;
				manual[i].position = new Vector3 (0f, -300f - 30f * i, 10f);
				manual[i].localScale = new Vector3 (60f, 30f, 1f);
			}
		}
		Transform about = menu.goAbout.transform;
		Place (menu.trGarviZoLink, 0f, -1f, 8f, 1.5f);
		Under (menu.trGarviZoLink, about);
		Poster ("ReviewPage", "OpenReviewPage", about, -7f, 3f, 5f, 1.5f);
		Poster ("PublisherPage", "OpenGarviZo", about, 0f, 3f, 5f, 1.5f);
		Poster ("Share", "OpenSharePop", about, 7f, 3f, 5f, 1.5f);
		Child (menu.tHelpCredits[0], "txtCreditsHeadings").gameObject.AddComponent<TextMesh> ();
		Child (menu.tHelpCredits[1], "txtCreditsNames").gameObject.AddComponent<TextMesh> ();

		menuObject.SetActive (true);
		return menu;
	}

	/// <summary>Array sizes: one per kart, circuit, store item, control pad...</summary>
	static int Count (string field)
	{
		switch (field) {
		case "tKarts":
		case "tKartsPagination":
			return 4;
		case "tCircuits":
		case "tCircuitsPagination":
		case "tRecordsLocal":
		case "tRecordsLocalPagination":
		case "tRecordsGlobal":
		case "tRecordsGlobalPagination":
		case "LockedText":
			return Enum.GetNames (typeof(GS.SelectionStatus.Tracks)).Length;
		case "tStoreUI":
			return 13;
		case "tControlPads":
		case "tPageControls":
			return 5;
		case "ControlZoomscripts":
			return 0;
		}
		return 2;
	}

	static object Make (Type type, string name, int count)
	{
		if (type.IsArray) {
			Type element = type.GetElementType ();
			if (!typeof(UnityEngine.Object).IsAssignableFrom (element)) {
				return null;
			}
			Array array = Array.CreateInstance (element, count);
			for (int i = 0; i < count; i++) {
				array.SetValue (Make (element, name + i, 0), i);
			}
			return array;
		}
		if (type == typeof(Material)) {
			return new Material (Shader.Find ("Diffuse"));
		}
		if (type == typeof(Texture)) {
			return new Texture2D (2, 2);
		}
		if (type == typeof(GameObject)) {
			return New (name);
		}
		if (type == typeof(Transform)) {
			return New (name).transform;
		}
		if (type == typeof(Camera)) {
			Camera camera = New (name).AddComponent<Camera> ();
			camera.transform.position = Vector3.zero;
			camera.orthographic = true;
			camera.orthographicSize = 10f;
			return camera;
		}
		if (type == typeof(Renderer)) {
			return New (name).renderer;
		}
		if (type == typeof(TextMesh)) {
			return New (name).AddComponent<TextMesh> ();
		}
		if (type == typeof(SelZoom)) {
			return New (name).AddComponent<SelZoom> ();
		}
		return null;
	}

	/// <summary>A scene object with a renderer, off screen until placed.</summary>
	static GameObject New (string name)
	{
		GameObject go = new GameObject (name);
		go.AddComponent<MeshRenderer> ().sharedMaterial = new Material (Shader.Find ("Diffuse"));
		go.transform.position = new Vector3 (1000f + 10f * offScreen++, 1000f, 10f);
		return go;
	}

	static Transform Child (Transform parent, string name)
	{
		Transform t = New (name).transform;
		t.parent = parent;
		t.localPosition = Vector3.zero;
		return t;
	}

	/// <summary>
	/// Places an object (its parents unscaled, if any) in screen units, in front of the main camera.
	/// </summary>
	static void Place (Transform t, float x, float y, float width, float height)
	{
		t.position = new Vector3 (x * unit, y * unit, 10f);
		t.localScale = new Vector3 (width * unit, height * unit, 1f);
	}

	/// <summary>Puts a root object under the parent where it is, keeping its size.</summary>
	static void Under (Transform t, Transform parent)
	{
		Vector3 scale = t.localScale;
		t.parent = parent;
		for (Transform p = parent; p != null; p = p.parent) {
			scale = new Vector3 (scale.x / p.localScale.x, scale.y / p.localScale.y, scale.z / p.localScale.z);
		}
		t.localScale = scale;
	}

	/// <summary>A button of the main camera, placed under the parent; its click posts the function.</summary>
	static void Poster (string name, string function, Transform parent, float x, float y, float width, float height)
	{
		GameObject go = New (name);
		Place (go.transform, x, y, width, height);
		Under (go.transform, parent);
		Scenes.EventButton (go, camMain, function, "Base");
	}

	/// <summary>A knob with its ring, twice its size, and its pointer.</summary>
	static void Knob (Transform knob, float x, float y)
	{
		Place (knob, x, y, 1f, 1f);
		Child (knob, "Ring").localScale = new Vector3 (2f, 2f, 1f);
		Child (knob, "Pointer");
	}

	/// <summary>
	/// The carousel "Selectables/name" (in view of the selection camera) holding the items, each
	/// with a SelZoom and the given children.
	/// </summary>
	static void Group (string name, Transform[] items, params string[] children)
	{
		Transform selectables = GameObject.Find ("Selectables") ? GameObject.Find ("Selectables").transform : New ("Selectables").transform;
		selectables.position = new Vector3 (0f, 500f, 10f);
		Transform group = Child (selectables, name);
		foreach (Transform item in items) {
			item.parent = group;
			item.localPosition = Vector3.zero;
			item.gameObject.AddComponent<SelZoom> ();
			foreach (string child in children) {
				Child (item, child);
			}
		}
	}
}
