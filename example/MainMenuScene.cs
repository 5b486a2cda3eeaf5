using System;
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The main menu scene, reduced to what MainMenuUI's Awake, Start and Update reach: every
/// inspector reference gets an object named after its field, the objects the menu finds by name
/// or by child path are created, and the controls the player taps are laid out on a 1024x768
/// screen seen by an orthographic main camera (world x -13.3..13.3, y -10..10). Everything else
/// sits off screen.
/// </summary>
public static class MainMenuScene
{
	static int offScreen;

	public static MainMenuUI Build ()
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

		Camera camMain = menu.camMain;
		camMain.gameObject.tag = "MainCamera";
		Place (menu.goMain.transform, 0, 0, 26.7f, 20f);
		menu.camSelection.rect = new Rect (0f, 0.3f, 1f, 0.4f);
		menu.camStore.transform.position = menu.camHelp.transform.position = new Vector3 (0, -300, 0);
		menu.camStore.orthographicSize = menu.camHelp.orthographicSize = 40f;

		// Page buttons along the bottom, section tabs along the top.
		GameObject[] pages = { menu.goQuickRace, menu.goCareerMode, menu.goSettings, menu.goRecords, menu.goHelp, menu.goStore };
		for (int i = 0; i < pages.Length; i++) {
			Place (pages[i].transform, -11f + i * 4.4f, -8.5f, 4f, 2f);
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
		Place (menu.tResetSettings, -5f, 3f, 4f, 1.5f);
		Place (menu.tResetCareer, 5f, 3f, 4f, 1.5f);
		Child (menu.tResetSettings, "Logo");
		Child (menu.tResetCareer, "Logo");
		Child (menu.tResetCareer, "txtDescr").gameObject.AddComponent<TextMesh> ();
		Place (menu.tDlgResetOkYes, -3f, -5f, 3f, 1.5f);
		Place (menu.tDlgResetCancelNo, 3f, -5f, 3f, 1.5f);
		menu.tDlgResetOkYes.parent = menu.tDlgResetCancelNo.parent = menu.tDlgReset;

		// Objects the menu finds by name.
		foreach (string name in new[] { "asClickSound", "asMenuBgSound", "asSwapSound" }) {
			New (name).AddComponent<AudioSource> ();
		}
		New ("txtTrackNM").AddComponent<TextMesh> ();
		New ("MainMenu");
		Place (New ("BgStore").transform, 0, 0, 20f, 12f);
		menu.tLapSelector.parent = New ("LapSelection").transform;
		menu.tDlgBox.parent = New ("DialogBoxInApp").transform;
		Child (menu.tDlgBox, "Box");
		menu.tDlgBoxOkYes.parent = menu.tDlgBoxTitle.transform.parent = menu.tDlgBoxMsg.transform.parent = menu.tDlgBox;
		RemoveAdsButton (menu.camMain);
		menu.tmWait.text = string.Empty;

		// Carousels: each item needs its selection frame, and circuits their round titles.
		Group ("Karts", menu.tKarts, "Selection");
		Group ("Circuits", menu.tCircuits, "Selection", "Title_Qualifier", "Title_Knockout", "Title_ChampionShipRound", "LockedScreen");
		Group ("RecordsLocal", menu.tRecordsLocal);
		Group ("RecordsGlobal", menu.tRecordsGlobal);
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
		// under the store camera.
		for (int i = 0; i < menu.tStoreUI.Length; i++) {
			Transform item = menu.tStoreUI[i];
			Place (item, 0, -280f - i * 3f, 1f, 1f);
			Child (item, "Icon");
			Child (item, "Name");
			Transform buttons = Child (item, "Buttons");
			Child (buttons, "Buy");
			Child (buttons, "Unlocked");
		}
		foreach (Transform t in new[] { menu.tManualRacingFormat, menu.tManualControlSettings, menu.tManualSocial }) {
			Child (t, "Logo");
		}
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

	static void Place (Transform t, float x, float y, float width, float height)
	{
		t.position = new Vector3 (x, y, 10f);
		t.localScale = new Vector3 (width, height, 1f);
	}

	/// <summary>The store's remove-ads button: its click posts "PurchaseRemoveAds".</summary>
	static void RemoveAdsButton (Camera camMain)
	{
		GameObject go = New ("_RemoveAdsBtnBuy");
		Place (go.transform, 10f, 6f, 3f, 1.5f);
		go.SetActive (false);
		Button button = go.AddComponent<Button> ();
		button.camMain = camMain;
		button.ChildObjects = new GameObject[0];
		button.DownEvent = new List<ButtonEvents> ();
		button.PressEvent = new List<ButtonEvents> ();
		button.UpEvent = new List<ButtonEvents> ();
		button.ClickCancel = new List<ButtonEvents> ();
		button.DisableClick = new List<ButtonEvents> ();
		button.DoubleClick = new List<ButtonEvents> ();
		button.GotFocus = new List<ButtonEvents> ();
		button.LostFocus = new List<ButtonEvents> ();
		button.Click = new List<ButtonEvents> { new ButtonEvents { Function = "PurchaseRemoveAds", EventData = new ButtonEventArgs (), IsSound = true, SFXClipNo = 0 } };
		go.SetActive (true);
	}

	static void Knob (Transform knob, float x, float y)
	{
		Place (knob, x, y, 1f, 1f);
		Place (Child (knob, "Ring"), x, y, 2f, 2f);
		Child (knob, "Pointer");
	}

	/// <summary>The carousel "Selectables/name" holding the items, each with a SelZoom and the given children.</summary>
	static void Group (string name, Transform[] items, params string[] children)
	{
		Transform selectables = GameObject.Find ("Selectables") ? GameObject.Find ("Selectables").transform : New ("Selectables").transform;
		Transform group = Child (selectables, name);
		foreach (Transform item in items) {
			item.parent = group;
			item.gameObject.AddComponent<SelZoom> ();
			foreach (string child in children) {
				Child (item, child);
			}
		}
	}
}
