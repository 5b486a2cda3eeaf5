/*
 * Runs the main menu's start-up: registers notification observers, applies stored ad-removal and
 * profile state, then measures the screen rectangle of each tappable menu element with
 * GS.getBoundingRect against camMain (camControls for the control pads) so later touch code can
 * hit-test them. From those rectangles it lays out pagination dots, section pointers, lap-selector
 * slots, swipe columns and background slide positions, and it builds the SelectionGroup carousels,
 * knobs and dialog boxes. Audio, unlock and selection state is read from PlayerPrefs and GS along
 * the way. goMain is switched off recursively only after most of its rectangles have been
 * measured. The method ends by choosing the opening level_0 from guest and career status and, when
 * the profile counters match, starting the review prompt coroutine.
 */
using UnityEngine;
using System;
using IxlaVel.Gaming.Engine;

public partial class MainMenuUI : MonoBehaviour
{
	/// <summary>
	/// Unity calls this once before the first Update. It fills the rect*, pos* and v* layout fields
	/// and resets the selection state, so a new hit-test rectangle belongs here, before goMain is
	/// deactivated.
	/// </summary>
	public void Start()
	{

		// The locked pop-up starts hidden. The four names registered next are the notifications
		// this component observes.
		LockedPopUp.SetActive(false);
		// Each notification name gets its own AddObserver call with this component as the
		// observer.
		NotificationCentre.AddObserver(this, "LockedEvent");
		NotificationCentre.AddObserver(this, "LockedEventFinish");
		NotificationCentre.AddObserver(this, "PurchaseRemoveAds");
		NotificationCentre.AddObserver(this, "CloseDialogFrance");
		TiltSensitivityObject.SetActive(false);
		// Seeds RemoveAds with 0 on the first run. A stored 1 destroys the buy button object
		// outright rather than hiding it.
		if (!PlayerPrefs.HasKey("RemoveAds"))
		{
			PlayerPrefs.SetInt("RemoveAds", 0);
		}

		if (PlayerPrefs.GetInt("RemoveAds") == 1)
		{
			Destroy(GameObject.Find("_RemoveAdsBtnBuy"));
		}

		// Only Facebook-registered profiles fetch a photo, asynchronously through the GetPhoto
		// coroutine. Every other registration type gets DefaultProfilePic set on the material's
		// _MainTex at once.
		if (_PGS.CurrentProfile.RegType == "Facebook")
		{
			StartCoroutine(GetPhoto(_PGS.CurrentProfile.PhotoUrl));
		}
		else
		{
			ProfilePic.SetTexture("_MainTex", DefaultProfilePic);
		}

		StartCoroutine(BGZoomEffect());
		#region Init
		Transform g;
		int i, k;

		Rect r;

		// midPos is the horizontal midpoint between the change-profile and edit-profile buttons,
		// keeping the change-profile button's y and z.
		midPos = new Vector3((goChangeProfile.transform.position.x + goEditProfile.transform.position.x) / 2, goChangeProfile.transform.position.y, goChangeProfile.transform.position.z);

		trckName = GameObject.Find("txtTrackNM").GetComponent<TextMesh>();

		selzoom.enabled = false;

		// There is one slot per control pad. Slot 0 is Controls' current local position, and slot
		// i sits 40 units further right per index. For example, with Controls at x = 10, slot 2 is
		// at x = 90.
		lerpPosControls = new Vector3[tControlPads.Length];
		lerpPosControls[0] = Controls.localPosition;

		for (i = 1; i < tControlPads.Length; ++i)
		{
			lerpPosControls[i] = new Vector3((40 * i) + (Controls).transform.localPosition.x, Controls.localPosition.y, Controls.localPosition.z);
		}
		curIndexControls = 0;

		// Puts the vibration knob on one of two fixed local x values, chosen by the profile's
		// isVibrationOff. Only x changes.
		if (!_PGS.CurrentProfile.isVibrationOff)
		{
			VibrationSelector.transform.localPosition = new Vector3(-0.239427f, VibrationSelector.transform.localPosition.y, VibrationSelector.transform.localPosition.z);
		}
		else
		{
			VibrationSelector.transform.localPosition = new Vector3(0.2412304f, VibrationSelector.transform.localPosition.y, VibrationSelector.transform.localPosition.z);
		}
		// Selection defaults are reset here, before the stored and profile values are copied back
		// into GS.selectionStatus further down.
		GS.selectionStatus.SetDefaults();

		//select current pointsScore
		GS.pointsScore = new GS.PointsTrack();

		//compute the entire rect used for camMain
		Rect rMain = GS.getBoundingRect(goMain.transform, camMain);

		// rMove is the extra Rect argument passed to getBoundingRect for most tappable items.
		// Calls that omit it, such as the start-race button and the pagination dot, use the plain
		// bounding box.
		Rect rMove = new Rect(5f, 5f, 5f, 5f);

		// vInvalid is a sentinel far outside any screen coordinate.
		vInvalid = new Vector2(-99999f, -99999f);

		#region compute a bounding box of two cameras

		//camSelection
		rectCamSelection = camSelection.pixelRect;
		// A camera's pixelRect counts y from the bottom. Setting y to Screen.height - yMax flips
		// it to a top-down origin, and the rect is then stretched to the full screen width. For
		// example, with a screen height of 640 and a camera y of 100 and height of 200, yMax is
		// 300 and y becomes 340.
		rectCamSelection.y = Screen.height - rectCamSelection.yMax;
		rectCamSelection.xMin = 0;
		rectCamSelection.xMax = Screen.width;

		//camControls
		rectCamControls = camControls.pixelRect;
		rectCamControls.y = Screen.height - rectCamControls.yMax;
		rectCamControls.xMin = 0;
		rectCamControls.xMax = Screen.width;

		#endregion compute a bounding box of two cameras

		#region compute camHelp(Rect and ExtentCamera)
		// The help viewport fills rMain below the help back button. Its top starts 5 pixels under
		// the button's bottom edge, and 2 pixels are trimmed from each remaining side.
		rectHelpBack = GS.getBoundingRect(goHelpBack.transform, camMain);

		rectCamHelp = rMain;
		rectCamHelp.yMin = rectHelpBack.yMax + 5f;

		rectCamHelp.yMax -= 2f;
		rectCamHelp.xMin += 2f;
		rectCamHelp.xMax -= 2f;

		//by ExtentCamera
		r = rectCamHelp;
		// The rect is flipped back to bottom-origin pixels before it is assigned to
		// camHelp.pixelRect, reversing the flip used for the other camera rects.
		r.y = Screen.height - r.yMax;
		camHelp.pixelRect = r;
		#endregion compute camHelp(Rect and ExtentCamera)

		//camHelp
		SetScrollingBounds(tHelpManualRaceFormat, ref vManualRaceFormat_Top, ref vManualRaceFormat_Btm, 21f, 21f);
		// Each help page gets its own scroll top and bottom limits from SetScrollingBounds. The
		// two numeric arguments differ per page, and the credits page passes a negative first
		// value.
		SetScrollingBounds(tHelpManualControlSettings, ref vManualControlSettings_Top, ref vManualControlSettings_Btm, 22.259290f, 22.259290f);
		SetScrollingBounds(tHelpManualSocial, ref vManualSocial_Top, ref vManualSocial_Btm, 21f, 21f);
		SetScrollingBounds(tHelpCredits, ref vManualCredits_Top, ref vManualCredits_Btm, -22.259290f, 22.259290f);

		#region compute objects

		// At aspect ratios of 1.5 or more, only each tile's 0_LogoText child is measured, and four
		// of those children are cached in the goLogoText* fields. Narrower screens measure the
		// whole tile and leave those fields unassigned here.
		if (camMain.camera.aspect >= 1.5f /* 16:9 */)
		{
			rectQuickRace = GS.getBoundingRect(goQuickRace.transform.FindChild("0_LogoText").transform, camMain, rMove);
			rectCareerMode = GS.getBoundingRect(goCareerMode.transform.FindChild("0_LogoText").transform, camMain, rMove);

			rectSettings = GS.getBoundingRect(goSettings.transform.FindChild("0_LogoText").transform, camMain, rMove);
			rectRecords = GS.getBoundingRect(goRecords.transform.FindChild("0_LogoText").transform, camMain, rMove);

			rectHelp = GS.getBoundingRect(goHelp.transform.FindChild("0_LogoText").transform, camMain, rMove);
			rectStore = GS.getBoundingRect(goStore.transform.FindChild("0_LogoText").transform, camMain, rMove);

			goLogoTextStore = goStore.transform.FindChild("0_LogoText").gameObject;
			goLogoText = goSettings.transform.FindChild("0_LogoText").gameObject;
			goLogoTextRecords = goRecords.transform.FindChild("0_LogoText").gameObject;
			goLogoTextHelp = goHelp.transform.FindChild("0_LogoText").gameObject;
		}
		else
		{
			rectQuickRace = GS.getBoundingRect(goQuickRace.transform, camMain, rMove);
			rectCareerMode = GS.getBoundingRect(goCareerMode.transform, camMain, rMove);

			rectSettings = GS.getBoundingRect(goSettings.transform, camMain, rMove);
			rectRecords = GS.getBoundingRect(goRecords.transform, camMain, rMove);


			rectHelp = GS.getBoundingRect(goHelp.transform, camMain, rMove);
			rectStore = GS.getBoundingRect(goStore.transform, camMain, rMove);
		}

		// Loads the stored selections into GS before the sound switches and the lap and pagination
		// selectors read GS.selectionStatus below.
		GS.GetPlayerPrefsData();
		//Start Race
		trStartRace = GameObject.Find("StartRace").transform;
		// After measuring, yMin moves down by a fifth of the height. For example, y 100 and height
		// 50 become y 110 and height 40, so the upper fifth is not part of the tap area.
		rectStartRace = GS.getBoundingRect(trStartRace, camMain);//run in idle modede, so no have require rMove;
		rectStartRace.yMin += rectStartRace.height * 0.2f;

		//KphMph
		GS.selectionStatus.kph = _PGS.CurrentProfile.isKph;
		// The same pattern repeats for the kph/mph switch and both sound switches: measure the
		// whole switch, then place its selector knob on one of two preset x values.
		g = GameObject.Find("KphMph").transform;
		rectKphMph = GS.getBoundingRect(g, camMain, rMove);
		posKphMphSelector = tKphMphSelector.localPosition;
		// The kph flag comes from the current profile, not from PlayerPrefs, and is written into
		// selectionStatus first.
		posKphMphSelector.x = (GS.selectionStatus.kph) ? xKph : xMph;
		tKphMphSelector.localPosition = posKphMphSelector;

		//SoundSwitchSFX
		g = GameObject.Find("SoundSwitchSFX").transform;
		rectSoundSwitch = GS.getBoundingRect(g, camMain, rMove);
		posSoundSwitchSelector = tSoundSwitchSelector.localPosition;
		posSoundSwitchSelector.x = (GS.selectionStatus.blnSounds) ? xSoundOn : xSoundOff;
		tSoundSwitchSelector.localPosition = posSoundSwitchSelector;

		//SoundSwitchBG
		g = GameObject.Find("SoundSwitchBG").transform;
		rectSoundSwitchBG = GS.getBoundingRect(g, camMain, rMove);
		posSoundSwitchSelectorBG = tSoundSwitchSelectorBG.localPosition;
		posSoundSwitchSelectorBG.x = (GS.selectionStatus.blnSoundsBG) ? xSoundOn : xSoundOff;
		tSoundSwitchSelectorBG.localPosition = posSoundSwitchSelectorBG;

		//LapSelector
		posLapSelector = new Vector3[7];
		// There are seven lap slots, spaced 5.53 world units apart along x from the selector's
		// starting position.
		rectLapSelector = new Rect[7];

		posLapSelector[0] = tLapSelector.position;
		rectLapSelector[0] = GS.getBoundingRect(tLapSelector, camMain, rMove);

		for (i = 1; i < posLapSelector.Length; ++i)
		{
			posLapSelector[i] = posLapSelector[0];
			posLapSelector[i].x += i * 5.53f;
		}

		// The selector is moved to slot 1 only so it can be measured on screen. The x difference
		// between the slot 0 and slot 1 rects gives the per-slot screen spacing, stored in r.width
		// as scratch. For example, x values of 100 and 130 give 30, so slot 4 starts at 220. The
		// selector is left at slot 1.
		tLapSelector.position = posLapSelector[1];
		rectLapSelector[1] = GS.getBoundingRect(tLapSelector, camMain, rMove);

		r.width = rectLapSelector[1].x - rectLapSelector[0].x;
		for (i = 2; i < rectLapSelector.Length; ++i)
		{
			rectLapSelector[i] = rectLapSelector[0];
			rectLapSelector[i].x += i * r.width;
		}
		goLapSelection = tLapSelector.parent.gameObject;

		//Pagination Active Point
		//Circuits Selector
		r = GS.getBoundingRect(tPaginationActive, camMain);
		// Centres the pagination dot horizontally in rMain. Its vertical position is kept from the
		// measured rect.
		r.x = rMain.x + ((rMain.width - r.width) / 2);

		//range-0~tCircuitsPagination.Length
		tPaginationActive.position = camMain.ScreenToWorldPoint(new Vector3(r.x + (r.width / 2), Screen.height - (r.y + (r.height / 2)), camMain.WorldToScreenPoint(tPaginationActive.position).z));

		//range-0~tCircuitsPagination.Length
		float step = 2.2f;
		Vector3 v, vLeft, vRight;

		v = tCircuitsPagination[0].position;
		// The row of dots is centred on that point. The first dot starts (count / 2) * step to the
		// left, using integer division, and the active dot is offset by circuitNumber steps. For
		// example, 5 dots start 4.4 units left of centre.
		v.x = tPaginationActive.position.x - ((tCircuitsPagination.Length / 2) * step);//x axis
		tPaginationActive.position = new Vector3(v.x + (((int)GS.selectionStatus.circuitNumber) * step), tPaginationActive.position.y, tPaginationActive.position.z);//select initial position

		vPaginationActive = tPaginationActive.position;
		// Every dot is then laid out at step spacing from that first x.
		for (i = 0; i < tCircuitsPagination.Length; ++i)
		{
			tCircuitsPagination[i].position = v;
			v.x += step;
		}

		//Karts Selector
		r.x = rMain.x + ((rMain.width - r.width) / 2);
		// Karts, local records and global records repeat the same centring, reusing r and moving
		// the single tPaginationActive dot each time. The later blocks overwrite
		// vPaginationActive, so it ends up holding the global-records position.
		tPaginationActive.position = camMain.ScreenToWorldPoint(new Vector3(r.x + (r.width / 2), Screen.height - (r.y + (r.height / 2)), camMain.WorldToScreenPoint(tPaginationActive.position).z));

		v = tKartsPagination[0].position;
		v.x = tPaginationActive.position.x - ((tKartsPagination.Length / 2) * step);//x axis
		tPaginationActive.position = new Vector3(v.x + (GS.selectionStatus.kartNumber * step), tPaginationActive.position.y, tPaginationActive.position.z);//select initial position

		vPaginationActive = tPaginationActive.position;
		for (i = 0; i < tKartsPagination.Length; ++i)
		{
			tKartsPagination[i].position = v;
			v.x += step;
		}

		{
			// Only the currently selected kart and circuit selector objects are switched on.
			// prevKartSelection and prevCircuitSelection record which ones those are.
			goKartsSelector[GS.selectionStatus.kartNumber].active = true;
			prevKartSelection = GS.selectionStatus.kartNumber;

			i = (int)GS.selectionStatus.circuitNumber;
			goCircuitsSelector[i].active = true;
			prevCircuitSelection = i;
		}

		//Records Selector
		r.x = rMain.x + ((rMain.width - r.width) / 2);
		tPaginationActive.position = camMain.ScreenToWorldPoint(new Vector3(r.x + (r.width / 2), Screen.height - (r.y + (r.height / 2)), camMain.WorldToScreenPoint(tPaginationActive.position).z));

		v = tRecordsLocalPagination[0].position;
		v.x = tPaginationActive.position.x - ((tRecordsLocalPagination.Length / 2) * step);//x axis
		tPaginationActive.position = new Vector3(v.x + (GS.selectionStatus.kartNumber * step), tPaginationActive.position.y, tPaginationActive.position.z);//select initial position

		vPaginationActive = tPaginationActive.position;//temporary
		for (i = 0; i < tRecordsLocalPagination.Length; ++i)
		{
			tRecordsLocalPagination[i].position = v;
			v.x += step;
		}

		//Global Records Selector
		r.x = rMain.x + ((rMain.width - r.width) / 2);
		tPaginationActive.position = camMain.ScreenToWorldPoint(new Vector3(r.x + (r.width / 2), Screen.height - (r.y + (r.height / 2)), camMain.WorldToScreenPoint(tPaginationActive.position).z));

		v = tRecordsGlobalPagination[0].position;
		v.x = tPaginationActive.position.x - ((tRecordsGlobalPagination.Length / 2) * step);//x axis
		tPaginationActive.position = new Vector3(v.x + (GS.selectionStatus.kartNumber * step), tPaginationActive.position.y, tPaginationActive.position.z);//select initial position

		vPaginationActive = tPaginationActive.position;//temporary
		for (i = 0; i < tRecordsGlobalPagination.Length; ++i)
		{
			tRecordsGlobalPagination[i].position = v;
			v.x += step;
		}
		#endregion compute objects

		#region Fetch RecordsLocal(READ-ONLY)
		//Get Text
		tmRecordsLocal = new TextMesh[tRecordsLocal.Length, topRowsOfRecords, nLocalScoreTypes];
		// The global table holds two text meshes per row, for points and lap. The local table is
		// sized by nLocalScoreTypes, but only indices 0 and 1 are filled here.
		tmRecordsGlobal = new TextMesh[tRecordsGlobal.Length, topRowsOfRecords, 2];

		// tRecordsGlobal is indexed with the same i as tRecordsLocal, so it needs at least as many
		// entries.
		for (i = 0; i < tRecordsLocal.Length; ++i)
		{
			for (k = 0; k < topRowsOfRecords; ++k)
			{
				// Child paths are built from the row number. For example, row 2 gives
				// "TitlePlate/2/txtBestPoints".
				tmRecordsLocal[i, k, 0] = tRecordsLocal[i].FindChild(string.Format("TitlePlate/{0}/txtBestPoints", k)).GetComponent<TextMesh>();
				tmRecordsLocal[i, k, 1] = tRecordsLocal[i].FindChild(string.Format("TitlePlate/{0}/txtBestLap", k)).GetComponent<TextMesh>();
			}

			for (k = 0; k < topRowsOfRecords; ++k)
			{
				tmRecordsGlobal[i, k, 0] = tRecordsGlobal[i].FindChild(string.Format("TitlePlate/{0}/txtBestPoints", k)).GetComponent<TextMesh>();
				tmRecordsGlobal[i, k, 1] = tRecordsGlobal[i].FindChild(string.Format("TitlePlate/{0}/txtBestLap", k)).GetComponent<TextMesh>();
			}
		}
		#endregion Fetch RecordsLocal(READ-ONLY)

		#region Store UI
		//6_Store

		rndTextStore.sharedMaterial = matFont_OpenSans_Bold_Yellow;//text
		#endregion Store UI

		#region SelectionGroup(Translate one of areas in same kind to the same position)



		#region members - Priority

		rectWorldRankGC = GS.getBoundingRect(trWorldRankGC, camMain, rMove);

		#endregion members - Priority

		// Static SelectionGroup state is set before any group is constructed. lastGroupYPos starts
		// far below any real position, and camView starts on Circuits.
		SelectionGroup.lastGroupYPos = -1e9f;
		SelectionGroup.camView = SelectionGroup.cameraView.Circuits;//the default value on the first run. Those are under line..

		// Karts and circuits share the selection camera's orthographic size and viewport. camPosY
		// stores a camera height per view.
		sgKart = new SelectionGroup(GameObject.Find("Selectables/Karts").transform, tKarts, tKartsPagination, 41f, camSelection.orthographicSize, camSelection.rect);

		SelectionGroup.camPosY[0] = camSelection.transform.position.y;

		sgCircuit = new SelectionGroup(GameObject.Find("Selectables/Circuits").transform, tCircuits, tCircuitsPagination, 41f, camSelection.orthographicSize, camSelection.rect);

		// Each view sits 50 above the previous one, with records shifted by an extra -4.3066. For
		// example, a camera at y 0 gives circuits 50, records 95.6934 and index 4 145.6934. Index
		// 3 is not set here.
		SelectionGroup.camPosY[1] = SelectionGroup.camPosY[0] + 50f;

		//ปรับcameraเมนูrecords


		if (camMain.camera.aspect == 1.885639f || Screen.width == 960)
		{
			// An exact float match on the aspect ratio, or a 960-pixel-wide screen, selects a
			// narrower records viewport. Everything else uses the wider one.
			sgRecordsLocal = new SelectionGroup(GameObject.Find("Selectables/RecordsLocal").transform, tRecordsLocal, tRecordsLocalPagination, 75f, 13.36f, new Rect(0.141f, 0.4357466f, 0.6f, 0.3467486f));
			sgRecordsGlobal = new SelectionGroup(GameObject.Find("Selectables/RecordsGlobal").transform, tRecordsGlobal, tRecordsGlobalPagination, 75f, 13.36f, new Rect(0.141f, 0.4357466f, 0.6f, 0.3467486f));
		}
		else
		{
			sgRecordsLocal = new SelectionGroup(GameObject.Find("Selectables/RecordsLocal").transform, tRecordsLocal, tRecordsLocalPagination, 75f, 13.36f, new Rect(0.1511003f, 0.4357466f, 0.6983857f, 0.3467486f));
			sgRecordsGlobal = new SelectionGroup(GameObject.Find("Selectables/RecordsGlobal").transform, tRecordsGlobal, tRecordsGlobalPagination, 75f, 13.36f, new Rect(0.1511003f, 0.4357466f, 0.6983857f, 0.3467486f));
		}
		SelectionGroup.camPosY[2] = SelectionGroup.camPosY[1] + 50f - 4.3066f;
		SelectionGroup.camPosY[4] = SelectionGroup.camPosY[2] + 50f;


		//init chase each circuits
		for (k = 1, i = 0; i < tCircuits.Length; ++i)
		{
			// k is never changed inside the loop, so every circuit script receives intGroup 1. The
			// records scripts below all receive 100 the same way.
			sgCircuit.scripts[i].intGroup = k;//check circuit status
		}


		//initialize Records Local

		for (k = 100, i = 0; i < tRecordsLocal.Length; ++i)
		{
			sgRecordsLocal.scripts[i].intGroup = k;//check records Sticker status
		}

		for (k = 100, i = 0; i < tRecordsGlobal.Length; ++i)
		{
			sgRecordsGlobal.scripts[i].intGroup = k;//check records Sticker status
		}
		#endregion SelectionGroup

		// SetSelections runs once the groups, pagination dots and selector objects above are in
		// place.
		SetSelections();

		//BGTrack & SoundFx Slider Bar
		knobBgTrack = new MainMenuUI.Knob(GameObject.Find("BgTrack/Pointer").transform, "Ring", camMain);
		// Both knobs are bound to camMain. The static touchMoveArea covering the full screen
		// applies to both, and their initial values come from selectionStatus.
		knobSoundFx = new MainMenuUI.Knob(GameObject.Find("SoundFx/Pointer").transform, "Ring", camMain);
		MainMenuUI.Knob.touchMoveArea = new Rect(0f, 0f, Screen.width, Screen.height);

		knobBgTrack.SetValue(GS.selectionStatus.musicValue, 1f);
		knobSoundFx.SetValue(GS.selectionStatus.soundValue, 1f);

		#region levels[swipe controll area]
		//[swipe controll area]
		rectSection2 = new Rect[2];
		// The swipe rows share the Bg/Title rect's y and height, and rMain's width is split into
		// 2, 5 or 3 adjacent columns. For example, with rMain x 0 and width 1000, the five columns
		// start at 0, 200, 400, 600 and 800.
		rectSection2[0].width = rectSection2[1].width = rMain.width / 2;
		r = GS.getBoundingRect(GameObject.Find("Bg/Title").transform, camMain);
		rectSection2[0].height = rectSection2[1].height = r.height;
		rectSection2[0].y = rectSection2[1].y = r.y;

		rectSection2[0].x = rMain.x;
		rectSection2[1].x = rectSection2[0].xMax;

		rectSection4 = new Rect[5];
		rectSection4[0].width = rectSection4[4].width = rectSection4[3].width = rectSection4[2].width = rectSection4[1].width = rMain.width / 5;
		rectSection4[0].height = rectSection4[4].height = rectSection4[3].height = rectSection4[2].height = rectSection4[1].height = r.height;
		rectSection4[0].y = rectSection4[4].y = rectSection4[3].y = rectSection4[2].y = rectSection4[1].y = r.y;

		rectSection4[0].x = rMain.x;
		rectSection4[1].x = rectSection4[0].xMax;
		rectSection4[2].x = rectSection4[1].xMax;
		rectSection4[3].x = rectSection4[2].xMax;
		rectSection4[4].x = rectSection4[3].xMax;

		rectSection3 = new Rect[3];
		rectSection3[0].width = rectSection3[2].width = rectSection3[1].width = rMain.width / 3;
		rectSection3[0].height = rectSection3[2].height = rectSection3[1].height = r.height;
		rectSection3[0].y = rectSection3[2].y = rectSection3[1].y = r.y;

		rectSection3[0].x = rMain.x;
		rectSection3[1].x = rectSection3[0].xMax;
		rectSection3[2].x = rectSection3[1].xMax;

		//records_board_extended part1
		rectRecordsLocalGlobal = new Rect[2];

		r = GS.getBoundingRect(GameObject.Find("Records/TitleLower").transform, camMain);
		// The Records/TitleLower rect is split into two equal halves, left for local and right for
		// global.
		rectRecordsLocalGlobal[0].width = rectRecordsLocalGlobal[1].width = r.width / 2;
		rectRecordsLocalGlobal[0].height = rectRecordsLocalGlobal[1].height = r.height;
		rectRecordsLocalGlobal[0].y = rectRecordsLocalGlobal[1].y = r.y;

		rectRecordsLocalGlobal[0].x = r.x;
		rectRecordsLocalGlobal[1].x = rectRecordsLocalGlobal[0].xMax;

		#endregion levels[swipe controll area]

		vSectionPointer2 = new Vector3[2];
		r = GS.getBoundingRect(tSectionPointer, camMain);
		// The two-section pointer x values are computed in screen space at one quarter and three
		// quarters of rMain, then converted back to world space at the pointer's own depth. For
		// example, rMain x 0 and width 800 give 200 and 600. The pointer is left on the first one.
		r.x = rMain.x + (rMain.width / 4) - (r.width / 2);
		vSectionPointer2[0] = camMain.WorldToScreenPoint(tSectionPointer.position);//convert to screenSpace
		vSectionPointer2[0].x = r.x + (r.width / 2);
		vSectionPointer2[0] = camMain.ScreenToWorldPoint(vSectionPointer2[0]);
		tSectionPointer.position = vSectionPointer2[0];

		r.x = rMain.x + (rMain.width * 3 / 4) - (r.width / 2);
		vSectionPointer2[1] = camMain.WorldToScreenPoint(tSectionPointer.position);//convert to screenSpace
		vSectionPointer2[1].x = r.x + (r.width / 2);
		vSectionPointer2[1] = camMain.ScreenToWorldPoint(vSectionPointer2[1]);

		g = rndTextKarts.transform;
		// The karts label takes the first pointer's x and the circuits label the second. Only the
		// karts label gets the yellow material here.
		g.renderer.sharedMaterial = matFont_OpenSans_Bold_Yellow;
		v = g.position;
		v.x = vSectionPointer2[0].x;
		g.position = v;

		v = rndTextCircuits.transform.position;
		v.x = vSectionPointer2[1].x;
		rndTextCircuits.transform.position = v;

		#region Section Pointers
		//left and right edge of the main area in world space
		v = camMain.WorldToScreenPoint(tSectionPointer.position);
		// vLeft and vRight are rMain's left and right edges in world space, at the pointer's
		// screen depth.
		v.x = rMain.x;
		vLeft = camMain.ScreenToWorldPoint(v);
		v.x = rMain.xMax;
		vRight = camMain.ScreenToWorldPoint(v);

		//5 sections
		vSectionPointer4 = new Vector3[5];
		// Section centres start half a step from the left edge, then advance a full step each. For
		// example, with vLeft 0 and vRight 10, five sections give a step of 1 and centres at 1, 3,
		// 5, 7 and 9.
		step = (vRight.x - vLeft.x) / (vSectionPointer4.Length * 2);
		vSectionPointer4[0] = tSectionPointer.position;
		vSectionPointer4[0].x = vLeft.x + step;
		step *= 2f;
		for (i = 1; i < vSectionPointer4.Length; ++i)
		{
			vSectionPointer4[i] = tSectionPointer.position;
			vSectionPointer4[i].x = vSectionPointer4[i - 1].x + step;
		}

		v = vSectionPointer4[0];
		// Each settings label takes its section's x and the pointer's z but keeps its own y.
		v.y = rndTextProfile.transform.position.y;
		rndTextProfile.transform.position = v;

		v = vSectionPointer4[1];
		v.y = rndTextDifficulty.transform.position.y;
		rndTextDifficulty.transform.position = v;

		v = vSectionPointer4[2];
		v.y = rndTextAudio.transform.position.y;
		rndTextAudio.transform.position = v;

		v = vSectionPointer4[3];
		v.y = rndTextControls.transform.position.y;
		rndTextControls.transform.position = v;

		v = vSectionPointer4[4];
		v.y = rndTextData.transform.position.y;
		rndTextData.transform.position = v;

		//3 sections
		vSectionPointer3 = new Vector3[3];
		// Same spacing for three sections. For example, with edges 0 and 9, the centres are 1.5,
		// 4.5 and 7.5.
		step = (vRight.x - vLeft.x) / (vSectionPointer3.Length * 2);
		vSectionPointer3[0] = tSectionPointer.position;
		vSectionPointer3[0].x = vLeft.x + step;
		step *= 2f;
		for (i = 1; i < vSectionPointer3.Length; ++i)
		{
			vSectionPointer3[i] = tSectionPointer.position;
			vSectionPointer3[i].x = vSectionPointer3[i - 1].x + step;
		}

		//Expert
		v = vSectionPointer3[2];
		// The records difficulty labels use the three section centres, while the About, Manual and
		// Credits labels get fixed local positions instead.
		v.y = rndRecordsExpert.transform.position.y;
		rndRecordsExpert.transform.position = v;
		//About
		rndTextAbout.transform.localPosition = new Vector3(24f, 8f, 8f);

		//Beginner
		v = vSectionPointer3[0];
		v.y = rndRecordsBeginner.transform.position.y;
		rndRecordsBeginner.transform.position = v;
		//Manual
		rndTextManual.transform.localPosition = new Vector3(-24f, 8f, 46f);

		//Intermediate
		v = vSectionPointer3[1];
		v.y = rndRecordsIntermediate.transform.position.y;
		rndRecordsIntermediate.transform.position = v;
		//Credits
		rndTextCredits.transform.localPosition = new Vector3(0f, 8f, 46f);
		#endregion Section Pointers

		#region 3_Section Records
		vRecordSectionPointer2 = new Vector3[2];
		// The records pointer reuses the two-section x values at its own y. The local and global
		// labels keep their own y and z.
		vRecordSectionPointer2[0] = vSectionPointer2[0];
		vRecordSectionPointer2[1] = vSectionPointer2[1];
		vRecordSectionPointer2[0].y = vRecordSectionPointer2[1].y = tRecordsSectionPointer.position.y;
		tRecordsSectionPointer.position = vRecordSectionPointer2[0];

		v = vRecordSectionPointer2[0];
		v.y = rndRecordsLocal.transform.position.y;
		v.z = rndRecordsLocal.transform.position.z;
		rndRecordsLocal.transform.position = v;

		v = vRecordSectionPointer2[1];
		v.y = rndRecordsGlobal.transform.position.y;
		v.z = rndRecordsGlobal.transform.position.z;
		rndRecordsGlobal.transform.position = v;
		#endregion 3_Section Records

		#region 3_Help
		//center_ManualDetails/FI_RacingFormatText
		rectRacingFormat = GS.getBoundingRect(tManualRacingFormat, camMain);
		// Each manual entry's rect has one side replaced by its Logo child's edge: xMin for racing
		// format and social, xMax for control settings. The support rect keeps its plain bounds.
		rectRacingFormat.xMin = GS.getBoundingRect(tManualRacingFormat.FindChild("Logo"), camMain).xMin;

		//center_ManualDetails/FI_ControlSettingsText
		rectControlSettings = GS.getBoundingRect(tManualControlSettings, camMain);
		rectControlSettings.xMax = GS.getBoundingRect(tManualControlSettings.FindChild("Logo"), camMain).xMax;

		//center_ManualDetails/FI_SocialText
		rectSocial = GS.getBoundingRect(tManualSocial, camMain);
		rectSocial.xMin = GS.getBoundingRect(tManualSocial.FindChild("Logo"), camMain).xMin;

		//center_ManualDetails/FI_SupportText
		rectSupport = GS.getBoundingRect(tManualSupport, camMain);
		#endregion 3_Help

		#region Diff:...
		// The two sets of difficulty rects are all measured with rMove.
		rectDiffBeginner = GS.getBoundingRect(tDiffBeginner, camMain, rMove);
		rectDiffIntermediate = GS.getBoundingRect(tDiffIntermediate, camMain, rMove);
		rectDiffExpert = GS.getBoundingRect(tDiffExpert, camMain, rMove);

		rectISDiffBeginner = GS.getBoundingRect(tISDiffBeginner, camMain, rMove);
		rectISDiffIntermediate = GS.getBoundingRect(tISDiffIntermediate, camMain, rMove);
		rectISDiffExpert = GS.getBoundingRect(tISDiffExpert, camMain, rMove);
		#endregion Diff:...

		#region Controls

		// The control pads are measured against camControls rather than camMain, because they are
		// drawn by that camera.
		rectControlPads = new Rect[tControlPads.Length];
		for (i = 0; i < tControlPads.Length; ++i)
		{
			rectControlPads[i] = GS.getBoundingRect(tControlPads[i], camControls, rMove);
		}

		//center_SettingsDetails/Reset
		rectResetSettings = GS.getBoundingRect(tResetSettings, camMain);
		// The settings reset rect takes its left edge from the Logo child's x, and the career
		// reset rect takes its right edge from its Logo child's xMax.
		rectResetSettings.xMin = GS.getBoundingRect(tResetSettings.FindChild("Logo"), camMain).x;

		//center_CareerDetails/Reset
		rectResetCareer = GS.getBoundingRect(tResetCareer, camMain);
		rectResetCareer.xMax = GS.getBoundingRect(tResetCareer.FindChild("Logo"), camMain).xMax;
		tmResetCareerDescr = tResetCareer.FindChild("txtDescr").GetComponent<TextMesh>();
		// The reset confirmation dialog is built with both an OK and a cancel transform, the
		// "RESET" title and the "Are you sure?" message.
		dlgResetConfirm = new GS.DialogBox(camMain, tDlgReset, tDlgResetTitle.GetComponent<TextMesh>(), tDlgResetMsg.GetComponent<TextMesh>(), tDlgResetOkYes, tDlgResetCancelNo, rndDisabledBg, "RESET", "Are you sure?");
		#endregion Controls

		// goMain and its children are deactivated only after the rects above have been taken from
		// them.
		goMain.SetActiveRecursively(false);

		#region Audio
		//Get Component
		asClickSound = GameObject.Find("asClickSound").GetComponent<AudioSource>();
		asMenuBgSound = GameObject.Find("asMenuBgSound").GetComponent<AudioSource>();
		asSwapSound = GameObject.Find("asSwapSound").GetComponent<AudioSource>();

		//startSound
		if (PlayerPrefs.HasKey("MusicValue"))
		{
			GS.GetPlayerPrefsData();

			asMenuBgSound.mute = !GS.selectionStatus.blnSoundsBG;

			asSwapSound.mute = asClickSound.mute = !GS.selectionStatus.blnSounds;
		}
		else
		{
			GS.SetPlayerPrefsData();
		}

		//Start the sound
		asMenuBgSound.Play();

		#endregion Audio

		#endregion Init
		//==========================
		SyncUIControls();
		//==========================

		if (GS.blnFirstTimePlay)
		{
			// On the first play, only the Continue rect is measured, all three levels are None,
			// and both the main menu and the Continue group stay hidden. Otherwise the Continue
			// group is destroyed, level_0 becomes QuickRace and the six tiles are deactivated.
			rectContinue = GS.getBoundingRect(tContinue, camMain, rMove);

			level_0 = Level0.None;
			level_1 = Level1.None;
			level_2 = Level2.None;

			//Active false, wait for the click on the Continue
			goMainMenu.active = false;
			tContinue.parent.gameObject.SetActiveRecursively(false);
		}
		else
		{
			//Destroy the unused game object and go to the standard gate
			Destroy(tContinue.parent.gameObject);
			level_0 = Level0.QuickRace;
			goQuickRace.SetActiveRecursively(false);
			goCareerMode.SetActiveRecursively(false);
			goSettings.SetActiveRecursively(false);
			goRecords.SetActiveRecursively(false);
			goHelp.SetActiveRecursively(false);
			goStore.SetActiveRecursively(false);
		}
		// There is one background x per Level0 value, minus one for None. Slot 0 is shifted right
		// by 5.74 * (count / 2), and each later slot moves 5.74 further left. For example, 6 slots
		// run from +17.22 to -11.48 relative to the image's start.
		vBgPosX = new Vector3[System.Enum.GetValues(typeof(Level0)).Length - 1];//except None
		vBgPosX[0] = tBgImage.position;
		vBgPosX[0].x = tBgImage.position.x + (5.74f * (vBgPosX.Length / 2));

		for (i = 1; i < vBgPosX.Length; ++i)
		{
			vBgPosX[i] = tBgImage.position;
			vBgPosX[i].x = vBgPosX[i - 1].x - 5.74f;
		}
		tBgImage.position = vBgPosX[0];


		// For each store item, the Buy and Unlocked transforms are cached from the first and
		// second children of child 2.
		tStoreBuy = new Transform[tStoreUI.Length];
		tStoreUnlocked = new Transform[tStoreUI.Length];


		goStoreBg = GameObject.Find("BgStore");
		rectStoreBg = GS.getBoundingRect(goStoreBg.transform, camMain);
		// At aspect 1.5 or more, the store uses the full background rect with scroll value 15.
		// Narrower screens trim 2 pixels per side, assign camStore.pixelRect with the y flipped
		// back, and use 17.7.
		if (camMain.camera.aspect >= 1.5f  /* 16:9 */)
		{
			rectCamStore = rectStoreBg;

			SetScrollingBounds(tStoreUI, ref vStoreUI_Top, ref vStoreUI_Btm, 15f, 15f);
		}
		else
		{
			rectCamStore = rectStoreBg;
			rectCamStore.xMin += 2f;
			rectCamStore.xMax -= 2f;
			r = rectCamStore;
			r.y = Screen.height - r.yMax;
			camStore.pixelRect = r;

			SetScrollingBounds(tStoreUI, ref vStoreUI_Top, ref vStoreUI_Btm, 17.7f, 17.7f);
		}

		for (i = 0; i < tStoreUI.Length; i++)
		{
			tStoreBuy[i] = tStoreUI[i].GetChild(2).transform.GetChild(0).transform;
			tStoreUnlocked[i] = tStoreUI[i].GetChild(2).transform.GetChild(1).transform;
		}


		// The four GS.unlockData rows are split on commas into the beginner, intermediate, expert
		// and purchase arrays, and CheckLockUnlock runs right after they are filled.
		strFilePath = file.GetFileName();
		tempReadDataBeginner = GS.unlockData[0].Split(',');
		tempReadDataIntermediate = GS.unlockData[1].Split(',');
		tempReadDataExpert = GS.unlockData[2].Split(',');
		tempReadDataPurchase = GS.unlockData[3].Split(',');
		CheckLockUnlock();

		rectRestorePurchase = GS.getBoundingRect(trRestorePurchase, camMain);

		// The Game Center dialog uses camSelection and a single OK transform. The confirmation and
		// social-network dialogs use camMain.
		dlgBoxGameCenter = new GS.DialogBox(camSelection, tDlgGameCenter, tDlgTitleGameCenter.GetComponent<TextMesh>(), tDlgMsgGameCenter.GetComponent<TextMesh>(), tDlgOkYesGameCenter, rndDisabledBg, string.Empty, string.Empty);
		dlgConfirmation = new GS.DialogBox(camMain, tDlgConfirmation, tDlgConfirmationTitle.GetComponent<TextMesh>(), tDlgConfirmationMsg.GetComponent<TextMesh>(), tDlgConfirmationOkYes, tDlgConfirmationCancelNo, rndDisabledBg, string.Empty, string.Empty);
		dlgBoxSocialNetwork = new GS.DialogBox(camMain, tDlgSocialNetwork, tDlgTitleSocialNetwork.GetComponent<TextMesh>(), tDlgMsgSocialNetwork.GetComponent<TextMesh>(), tDlgOkYesSocialNetwork, rndDisabledBg, string.Empty, string.Empty);


		goControls.transform.position = posControls;


		// For any user other than "Guest", circuit data is unlocked with 2 or 1 depending on
		// IsFranceOnlyForPractice, then the difficulty and round settings and the career stickers
		// are applied.
		if (GS.UserInfo.displayName != "Guest")
		{
			if (IsFranceOnlyForPractice)
			{
				UnLockCircuitData(2);
			}
			else
			{
				UnLockCircuitData(1);
			}

			Set_Diff_GameRound();
			level_0 = Level0.QuickRace;



			SetCareerStickers();
		}


        // This runs for every user after the branch above, so a non-guest with
        // IsFranceOnlyForPractice gets UnLockCircuitData(2) followed by UnLockCircuitData(1).
        if (IsFranceOnlyForPractice)
        {
            UnLockCircuitData(1);
        }
		trckName.text = GS.selectionStatus.circuitNumber.ToString();
        // This is the final level_0 choice and overrides the assignments above. Set_Diff_GameRound
        // runs in both branches, and the career branch shows LockedFrance when France is
        // practice-only.
        if (!_PGS.isCareerMode)
        {
            Set_Diff_GameRound();
            level_0 = Level0.QuickRace;
            SetCareerStickers();
        }
        else
        {
            Set_Diff_GameRound();
            level_0 = Level0.CareerMode;
            if (IsFranceOnlyForPractice)
            {
                LockedFrance.SetActiveRecursively(true);
            }
        }

        // && binds tighter than ||, so the prompt starts when OpenTime is 4 and both counters are
        // negative, or when either counter equals OpenTime. Both counters are then set to -1 and
        // the profile is saved in the same call that starts the coroutine.
        if (IxlaVel.Gaming.Engine._PGS.CurrentProfile.OpenTime == 4 && IxlaVel.Gaming.Engine._PGS.CurrentProfile.NoThanksCount < 0 && IxlaVel.Gaming.Engine._PGS.CurrentProfile.RemindLaterCount < 0
            || (IxlaVel.Gaming.Engine._PGS.CurrentProfile.NoThanksCount == IxlaVel.Gaming.Engine._PGS.CurrentProfile.OpenTime
            || IxlaVel.Gaming.Engine._PGS.CurrentProfile.RemindLaterCount == IxlaVel.Gaming.Engine._PGS.CurrentProfile.OpenTime)
            )
        {
            IxlaVel.Gaming.Engine._PGS.CurrentProfile.NoThanksCount = -1;
            IxlaVel.Gaming.Engine._PGS.CurrentProfile.RemindLaterCount = -1;
           StartCoroutine(OpenReview());
            IxlaVel.Gaming.Engine._PGS.SavePlayerPrefabs();
        }
    }
}
