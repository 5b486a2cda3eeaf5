/*
 * Menu controller for the kart game's main menu, declared partial; this part holds its scene
 * references, layout rects, touch-tracking state and shared static data, plus startup in Awake and
 * the rewarded-video callbacks. Awake registers the video callbacks, fits camera viewports and the
 * UI texture to the screen aspect ratio, fills the leaderboard and store identifier arrays, and
 * loads the saved profile into GS to pick the difficulty. It then caches the per-kart and
 * per-circuit selection markers and round-title objects that other parts of the class toggle. A
 * finished, unskipped video sets FromAd and starts a race directly; a skipped one only shows an
 * alert.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;

public partial class MainMenuUI : MonoBehaviour 
{
	const string HelpManualPath = "UI Images Mainmenu/Help/";
	/// <summary>
	/// Separator characters and placeholder text for serialized score data; public so other classes
	/// can build and split the same format.
	/// </summary>
	public const char ScoreDelimiter = ',';
	public const char ScoreTypeDelimiter = '|';
	public const string Filler = "--";
	/// <summary>
	/// Record-table sizes: ten rows per table and two local score types.
	/// </summary>
	public const int topRowsOfRecords = 10;
	public const int nLocalScoreTypes = 2;
	const float touchRange = 8f;
	const float touchedSpeed = 2f;
	float smooth = 5.0f;
	public Renderer[] LockedText;
	public Material ProfilePic;
	public GameObject TiltSensitivityObject;

	float xKph = -2.235579f, xMph = 2.359022f;
	float xSoundOn = -2.924647f, xSoundOff = 2.9f;
	/// <summary>
	/// Sentinel meaning "no previous pointer position recorded"; the previous-position fields below
	/// start at this value until a first sample replaces them.
	/// </summary>
	const float mPosInvalid = -9999999f;
	bool isAdjustControl = true;

	
	// if France is available only practice users
	public bool IsFranceOnlyForPractice;

	public GameObject LockedFrance;

	//camera references
	public Camera camMain;
	public Camera camRecordsScrollLocal;	//orthograhic camera
	public Camera camRecordsScrollGlobal;	//orthograhic camera
	public Camera camSelection;				//orthograhic camera
	public Texture DefaultProfilePic;
	public Transform VibrationSelector;
	Rect rectCamSelection;
	
	public Camera camHelp;					//orthographic camera
	Rect rectCamHelp;
	
	public Transform tBgImage;							//referenced image of background (do not seen in the scene)
	Vector3[] vBgPosX;									// stores the x-Axis pos of the previous cameras
	
	Touch tch;
	public Transform[] tPageControls = new Transform[6];//the individual page controls
	Vector2 posTch, posTchBegan, posTchDown, posTchUp, vInvalid;//to remember the posTouch of each frame
	bool isTouchUp = true;
	float mPrev = mPosInvalid;					// to Store the x-position of the mouse in the previous frame
	float mPrevY = mPosInvalid;
	float mPrevRecordsY = mPosInvalid;
	Rect rectNext, rectPrev;

	/// <summary>
	/// Static level references, shared by every instance of this class and kept across scene loads.
	/// </summary>
	static Level0 level_0;
	static Level1 level_1;
	static Level2 level_2;

	private Rect rectGarviZoLink;
	public Renderer rndTextStore, rndTextKarts, rndTextCircuits, rndTextAudio, rndTextDifficulty, rndTextControls, rndTextProfile, rndTextData, rndSeparator1;
	public Renderer rndTextAbout, rndTextManual, rndTextCredits;
	public Renderer rndRecordsLocal, rndRecordsGlobal;
	public Material matFont_OpenSans_Bold_White, matFont_OpenSans_Bold_Yellow;

	public Renderer rndRecordsBeginner, rndRecordsIntermediate, rndRecordsExpert;
	public Transform[] tHelpManualRaceFormat;
	public Transform[] tHelpManualControlSettings;
	public Transform[] tHelpManualSocial;
	public Transform[] tHelpCredits;
	Vector3[] vSectionPointer4, vSectionPointer3;
	public TextMesh tmContent_Manual;
	//postiions for Manual
	public Vector3 vManualRaceFormat_Top, vManualRaceFormat_Btm;
	public Vector3 vManualControlSettings_Top, vManualControlSettings_Btm;
	public Vector3 vManualSocial_Top, vManualSocial_Btm;

	//For Help Menu pos
	bool isKphMphSliding = false;
	
	//positions
	Vector3 posKphMphSelector;
	Rect rectKphMph;
	
	//game objects
	public GameObject goMain, goPageCircuits;
	public Transform tKphMphSelector;
	
	AudioSource asClickSound, asMenuBgSound, asSwapSound;
	
	bool isSoundSwitchSliding = false;
	
	Vector3 posSoundSwitchSelector;	//positions
	Rect rectSoundSwitch;		//rectangle sizes
	
	//game objects
	public Transform tSoundSwitchSelector; 
	public Transform tSoundSwitchSelectorBG,  tLapSelector;
	
	//param
	bool isSoundSwitchSlidingBG = false;
	
	Vector3 posSoundSwitchSelectorBG;	//positions
	Rect rectSoundSwitchBG;		//rectangle sizes
	//On/Off for laps Sound
	public GameObject  goTextLapSelection;
	public TextMesh tmLapNumbers;
	GameObject goLapSelection;
	Vector3[] posLapSelector;
	Rect[] rectLapSelector;

	public GameObject goPageKarts, goPageRecordsLocal, goRecordsGlobal, goQuickRace, goCareerMode, goSettings, goRecords, goHelp, goStore;
	Rect rectQuickRace, rectCareerMode, rectSettings, rectRecords, rectHelp, rectStore;
	GameObject goLogoTextStore;
	GameObject goLogoText;
	GameObject goLogoTextRecords;
	GameObject goLogoTextHelp;
	
	//help
	public GameObject goAbout, goManual, goCredits;
	public Transform tManualControlSettings, tManualRacingFormat, tManualSocial, tManualSupport;
	Rect rectRacingFormat, rectControlSettings, rectSocial, rectSupport;
	public GameObject goHelpBack;
	Rect rectHelpBack;
	bool blnManualTypeSelected = false;
	//ManualTitle Types
	public GameObject goManualTitle_RaceFormat;
	public GameObject goManualTitle_ControlSettings;
	public GameObject goManualTitle_Social;
	
	public Vector3 vManualCredits_Top, vManualCredits_Btm;
	//Settings Page and Data & Profile Popup
	
	public Camera camControls;					//orthographic camera
	Rect rectCamControls;
	
	public Transform Controls, trGarviZoLink;
	
	//game objects
	public GameObject goAudio, goDifficulty, goControls, goData, goProfile;
	public GameObject goSubProfile_EditProfile, profileDialogBox;
	public GameObject goEditProfile, goChangeProfile, goSignUp, goLogin;
	
	//mid list positiont for the click of objects
	Vector3 midPos;
	
	private Rect rectStartRace;//used for the start race button pressing
	private Transform trStartRace;
	
	//Circuits and Kart selection variables
	//circuits
	public Transform[] tCircuits;
	public Transform[] tCircuitsPagination;
	GameObject[] goCircuitsSelector;
	int prevCircuitSelection;

	//karts
	public Transform[] tKarts;
	public Transform[] tKartsPagination;
	GameObject[] goKartsSelector;
	int prevKartSelection;
	
	/// <summary>
	/// One row per circuit with four columns, filled in Awake: qualifier, knockout and championship
	/// round titles, then the locked-screen overlay.
	/// </summary>
	GameObject[,] goSetCktRound;
	
	//records
	public Transform trRecordsSeparator1;
	public Transform trRecordsSeparator2;
	public Transform[] tRecordsLocal;
	public Transform[] tRecordsLocalPagination;
	public Transform[] tRecordsGlobal;
	public Transform[] tRecordsGlobalPagination;
	/// <summary>
	/// Three-dimensional grids of text cells for the local and global record tables.
	/// </summary>
	TextMesh[,,] tmRecordsLocal;
	TextMesh[,,] tmRecordsGlobal;

	string[] strScoresLocal;
	// Pagination Activated
	public Transform tPaginationActiveControls;
	public Transform tPaginationActive;
	Vector3 vPaginationActive;
	
	//Controls
	public GameObject goPageControls;
	
	SelectionGroup sgKart;
	SelectionGroup sgCircuit;
	SelectionGroup sgRecordsLocal;
	SelectionGroup sgRecordsGlobal;
	
	//section selection pointer
	public Transform tSectionPointer;		//wall pointre 3d game object
	Vector3[] vSectionPointer2;					//important vector3 positions
	Rect[] rectSection2;
	Rect[] rectSection4;
	Rect[] rectSection3;
	
	//Records section pointer
	public Transform tRecordsSectionPointer;//pointer on the records
	Vector3[] vRecordSectionPointer2;			//important vector3 positions
	
	//positions & rects of records
	Rect[] rectRecordsLocalGlobal; 
	public Material uiMatTex;
	public Texture[] uiTex = new Texture[2];
	//Diff Level
	
	public Transform tDiffBeginner;
	Rect rectDiffBeginner;
	
	public Transform tDiffIntermediate;
	Rect rectDiffIntermediate;
	
	public Transform tDiffExpert;
	Rect rectDiffExpert;
	
	public Transform tDiffSelection; //DiffToken
	Vector3 v3DiffSelection;
	
	//Diff Level
	
	public Transform tISDiffBeginner;
	Rect rectISDiffBeginner;
	
	public Transform tISDiffIntermediate;
	Rect rectISDiffIntermediate;
	
	public Transform tISDiffExpert;
	Rect rectISDiffExpert;
	
	public Transform tISDiffSelection;//ISDiffToken
	Vector3 v3ISDiffSelection;
	
	// Control Settings
	public Transform[] tControlPads;
	Rect[] rectControlPads;
	public Transform tControlPadSelection;
	
	//world rank trophy
	public Transform trWorldRankGC;
	Rect rectWorldRankGC; 
	
	//global records bg
	GameObject goGlobalRecordsBg;
	Rect rectGlobalRecordsBg;
	Rect rectCamGlobalRecords;
	Vector3 vTop_GlobalRec, vBottom_GlobalRec;
	
	
	//ResetSettings
	public Transform tResetSettings;
	Rect rectResetSettings;
	public Transform tResetCareer;
	Rect rectResetCareer;
	TextMesh tmResetCareerDescr;

	
	//Dialog Box Reset
	public Transform tDlgReset;
	public TextMesh tDlgResetTitle;
	public TextMesh tDlgResetMsg;
	public Transform tDlgResetOkYes;//YesButton
	public Transform tDlgResetCancelNo;//NoButton
	public Renderer rndDisabledBg;
	GS.DialogBox dlgResetConfirm;
	
	public Knob knobBgTrack;
	public Knob knobSoundFx;
	
	
	// Continue... to show full career progression
	public Transform tContinue;
	Rect rectContinue;
	
	// Wait for http call
	public TextMesh tmWait;
	// Profile Name
	public TextMesh tmInputScreenProfileName;
	public TextMesh tmRecordsProfileName;
	public TextMesh tmGlobalRecordsProfileName;
	
	// UI for IAP
	public Transform[] tStoreUI;
	public Vector3 vStoreUI_Top, vStoreUI_Btm;
	
	// Store' camera selection
	public Camera camStore;
	Rect rectCamStore;
	Rect rectBuyFrance, rectBuyFlorida, rectBuyPoland, rectBuyInstanbul, rectBuyAustralia, rectBuyJapan, rectBuyBaharin, rectBuyAustria, rectBuyCalifornia, rectBuyChina, rectBuyIndia, rectBuyBundle1, rectBuyBundle2, rectBuyAllTrackBundle;
	GameObject goStoreBg;
	Rect rectStoreBg;
	// Store' UI handler
	Transform[] tStoreBuy;
	Transform[] tStoreUnlocked;
	string[] tempReadDataBeginner;
	string[] tempReadDataIntermediate;
	string[] tempReadDataExpert;
	string[] tempReadDataPurchase;
	
	// Screenshot Name
	public static string screenshotFilename = "globalRecords.png";
	
	
	//ScrollBar
	public Transform trScrollbar;
	public Transform trScrollbar_help;
	
	string strFilePath;
	
	//DialogBox for IAB
	public Transform tDlgBox;
	public TextMesh tDlgBoxTitle;
	public TextMesh tDlgBoxMsg;
	public Transform tDlgBoxOkYes;//YesButton

	GS.DialogBox dlgBoxInApp;
	
	Vector3 posControls;
	string pathToImage;
	/// <summary>
	/// Store product ids, filled in Awake; static so other classes can read them without a
	/// reference to this menu.
	/// </summary>
	public static string[] productIdentifiers;

	public Renderer rndBgImage;

	GameObject goMainMenu;
	
	// Restore Purchase
	public Transform trRestorePurchase;
	Rect rectRestorePurchase;
	
	//Defined for Social Network
	public Transform tDlgSocialNetwork;
	public TextMesh tDlgTitleSocialNetwork;
	public TextMesh tDlgMsgSocialNetwork;
	
	public Transform tDlgOkYesSocialNetwork;
	
	GS.DialogBox dlgBoxSocialNetwork;
	
	// Defined other variable in Social Network
	bool isRestorePurchase = false;
	
	// Post data on Game Center
	string[] arrPostGCTime;

	/// <summary>
	/// Leaderboard ids for points per track, filled in Awake in the same track order as
	/// arrPostGCTime; only this one is static and public.
	/// </summary>
	public static string[] arrPostGCPoints;
	
	// Defined for GameCenter
	
	public Transform tDlgGameCenter;
	public TextMesh tDlgTitleGameCenter;
	public TextMesh tDlgMsgGameCenter;
	
	public Transform tDlgOkYesGameCenter;
	
	GS.DialogBox dlgBoxGameCenter;
	
	// Defined for ConfirmPopup
	public Transform tDlgConfirmation;
	public TextMesh tDlgConfirmationTitle;
	public TextMesh tDlgConfirmationMsg;
	
	public Transform tDlgConfirmationOkYes;
	public Transform tDlgConfirmationCancelNo;
	
	// Dialog Box Confirmation 'Start'
	GS.DialogBox dlgConfirmation;
	// Dialog Box Confirmation 'End'
	
	GameObject goMainMenuBottom;
	
	public Vector3[] lerpPosControls;
	private int curIndexControls = 0;
	Rect rectOK;
	
	public SelZoom selzoom;
	public SelZoom[] ControlZoomscripts;
	
	bool isTouchActivate = false;
	private int indexGameRound = 0;
	private string[] profileGameData;
	int[] _statusCktNum;
	TextMesh trckName;
	
/// <summary>
/// One FileIO shared through a static field; Awake creates it only when it is still null, so later
/// loads of the menu reuse the same object.
/// </summary>
public static FileIO file;

	bool isWaitForHelp;
	public GameObject DialogBoxFrance;
	int PurchaseTrack = 1;

	/// <summary>
	/// These statics outlive the scene, so their values carry over between menu visits unless code
	/// resets them, as Awake does for FromAd.
	/// </summary>
	public static bool isStoreReady = false;
	public static int SelTrack = 0;
	public static bool FromAd = false;
	/// <summary>
	/// World-rank points keyed by a string id; a single static dictionary shared by all instances.
	/// </summary>
	public static Dictionary<string, long> WorldRankPoints = new Dictionary<string, long>();
	
	public void Awake()
	{
		// Cleared on every menu load so a completed video from an earlier visit does not mark the
		// next race as ad-started.
		FromAd = false;
		ApplifierImpactMobile.setCampaignsAvailableDelegate(ApplifierImpactCampaignsAvailable);
		ApplifierImpactMobile.setCloseDelegate(ApplifierImpactClose);
		ApplifierImpactMobile.setOpenDelegate(ApplifierImpactOpen);
		ApplifierImpactMobile.setCampaignsFetchFailedDelegate(ApplifierImpactCampaignsFetchFailed);
		ApplifierImpactMobile.setVideoCompletedDelegate(ApplifierImpactVideoCompleted);
		ApplifierImpactMobile.setVideoStartedDelegate(ApplifierImpactVideoStarted);
		// The locked-content popup starts hidden; posControls records the controls panel's
		// starting position before anything moves it.
		LockedPopUp.SetActive (false);
		posControls = goControls.transform.position;
		
		// Layout depends on aspect ratio: ratios from 1.5 up to but not including 1.6, such as 3:2
		// at 1.5, use the first branch; 1.6 and above, such as 16:9 at about 1.78, use the second;
		// narrower screens like 4:3 at 1.33 only get the default UI texture.
		if(camMain.camera.aspect>=1.5f && camMain.camera.aspect<1.6f)
		{
			uiMatTex.mainTexture = uiTex[1];
			goMainMenuBottom = GameObject.Find ("MainMenu_Bottom");
			camSelection.rect = new Rect(0.139f,0.4f, 0.72f, 0.4900196f);
			camSelection.camera.orthographicSize =  16.7f;
			camControls.rect = new Rect(0.133f,0.4f, 0.735f, 0.4900196f);
			camControls.camera.orthographicSize =  22.4f;
			
			// On these wider screens the bottom menu bar is switched off together with all its
			// children.
			goMainMenuBottom.SetActiveRecursively(false);
		}else if(camMain.camera.aspect>=1.6f){
			uiMatTex.mainTexture = uiTex[1];
			goMainMenuBottom = GameObject.Find ("MainMenu_Bottom");
			// Unlike the other branch, this viewport keeps the camera's current height and only
			// changes position and width.
			camSelection.rect = new Rect(0.2f,0.4f, 0.6f, camSelection.rect.height);
			camSelection.camera.orthographicSize =  16.7f;
			camControls.rect = new Rect(0.19f,0.4f, 0.62f, 0.4900196f);
			camControls.camera.orthographicSize =  22.4f;
			
			goMainMenuBottom.SetActiveRecursively(false);
		}else{
			uiMatTex.mainTexture = uiTex[0];
		}

		// Keeps the device screen awake while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Eleven leaderboard ids for best lap times, one per track in a fixed track order.
		arrPostGCTime = new string[] {"france.besttime"
			, "florida.besttime"
			, "poland.besttime"
				, "instanbul.besttime"
				, "australia.besttime"
				, "japan.besttime"
				, "bahrain.besttime"
				, "austria.besttime"
				, "california.besttime"
				, "china.besttime"
				, "india.besttime"
				
		};
		
		arrPostGCPoints = new string[] {"france.points"
			, "florida.points"
			, "poland.points"
				, "instanbul.points"
				, "australia.points"
				, "japan.points"
				, "bahrain.points"
				, "austria.points"
				, "california.points"
				, "china.points"
				, "india.points"
				
		};
		
		// Fourteen products: ten single tracks starting from the second track in the leaderboard
		// order, so the first track has no product id, then two bundles, an all-track pack and an
		// ad-removal item.
		productIdentifiers = new string[] { "track.florida"
		,"track.poland"
		,"track.instanbul"
		,"track.australia"
		,"track.japan"
		,"track.bahrain"
		,"track.austria"
		,"track.california"
		,"track.china"
		,"track.india"
		,"track.bundle1"
		, "track.bundle2"
		, "track.megapack"
		, "gk.removeads"
		};
	
		// Billing is initialised only while the static isStoreReady flag is false.
		if(!isStoreReady)
		{
			GoogleIAB.init( "YOUR_GOOGLE_PLAY_PUBLIC_KEY" );
		}

		Resources.UnloadUnusedAssets ();
		// The player's display name is upper-cased once and copied into three text meshes: the
		// input screen and both record screens.
		tmGlobalRecordsProfileName.text = GS.UserInfo.displayName.ToUpper ();
		string namedis = GS.UserInfo.displayName.ToUpper ();
		tmRecordsProfileName.text = namedis;
		tmInputScreenProfileName.text = namedis;
		
		// A missing scores file marks a first-time player; local records are fetched for the
		// current difficulty before that flag is set.
		if(!File.Exists(GS.fileScores))
		{
			FetchLocalRecords(GS.diffLevel, false);
			GS.blnFirstTimePlay = true;
		}else{
			GS.blnFirstTimePlay = false;
		}

		if(file==null){
			file = new FileIO();
		}
		
		// The profile's last entry chooses difficulty from its first character: '0' Beginner, '1'
		// Intermediate, '2' Expert. Any other character leaves GS.diffLevel as it was. The profile
		// needs at least one entry and that entry needs at least one character, or the indexing
		// throws.
		GS.unlockData = file.GetProfile ();
		switch(GS.unlockData[GS.unlockData.Length-1][0]){
		
		case '0':
			GS.diffLevel = GS.DiffLevel.Beginner ;
			break;
		case '1':
			GS.diffLevel = GS.DiffLevel.Intermediate;
			break;
		case '2':
			GS.diffLevel = GS.DiffLevel.Expert ;
			break;
		}
		
		// Each kart and each circuit must have a child named "Selection"; the marker is cached and
		// hidden so no item looks selected when the menu opens.
		goKartsSelector = new GameObject[tKarts.Length];
		for(int i = 0; i < tKarts.Length; i++)
		{
			goKartsSelector[i] = tKarts[i].FindChild("Selection").gameObject;
			goKartsSelector[i].active = false;
		}		
		
		goCircuitsSelector = new GameObject[tCircuits.Length];
		for(int i = 0; i < tCircuits.Length; i++)
		{
			goCircuitsSelector[i] = tCircuits[i].FindChild("Selection").gameObject;
			goCircuitsSelector[i].active = false;
		}
		
		// Children are looked up by name for each circuit; if one is missing, FindChild yields
		// null and the .gameObject access throws.
		goSetCktRound = new GameObject[tCircuits.Length, 4];
		int iTotCkts = goSetCktRound.GetLength(0);
		for(int i = 0; i < iTotCkts; i++)
		{
			goSetCktRound[i, 0] = tCircuits[i].FindChild("Title_Qualifier").gameObject;
			goSetCktRound[i, 1] = tCircuits[i].FindChild("Title_Knockout").gameObject;
			goSetCktRound[i, 2] = tCircuits[i].FindChild("Title_ChampionShipRound").gameObject;
			goSetCktRound[i, 3] = tCircuits[i].FindChild("LockedScreen").gameObject;
		}
		
		// Called only after the selection markers and goSetCktRound are filled in.
		Set_Diff_GameRound();
		
		// In practice-only mode the first circuit's three round titles are hidden; its
		// locked-screen overlay in column 3 is left unchanged.
		if(IsFranceOnlyForPractice){
			goSetCktRound[0, 0].renderer.enabled = false;
			goSetCktRound[0, 1].renderer.enabled = false ;
			goSetCktRound[0, 2].renderer.enabled = false ;
		}
		
		goMainMenu = GameObject.Find("MainMenu");

	}


	/// <summary>
	/// Video callback registered in Awake; it records that ad campaigns can be shown.
	/// </summary>
	public void ApplifierImpactCampaignsAvailable()
	{
		_campaignsAvailable = true;
	}

	public void ApplifierImpactCampaignsFetchFailed()
	{}

	public void ApplifierImpactOpen()
	{}

	public void ApplifierImpactClose()
	{}

	/// <summary>
	/// Runs only while the loaded scene name contains "mainmenu", compared in lower case. An
	/// unskipped video sets FromAd and starts the race at once; a skipped one shows an alert and
	/// starts nothing.
	/// </summary>
	public void ApplifierImpactVideoCompleted(string rewardItemKey, bool skipped) 
	{
		if (!Application.loadedLevelName.ToLower ().Contains ("mainmenu"))
			return;
		if (!skipped) {
			FromAd = true;
			StartRace ();
		}else{
			
			EtceteraAndroid.showAlert("Go Karts","You have to watch a complete video.","Ok");
		}
	}

	public void ApplifierImpactVideoStarted()
	{}
	bool _campaignsAvailable = false;
	bool isSwipe;

	public GameObject LockedPopUp;
	private bool isInEtcPopUp = false;
	
	bool isTempTouchupLocal = false;
	bool isTempTouchupGlobal = false;
	float dragLength;
	private bool isMoving = false;
	
	/// <summary>
	/// Touch movement measured from the touch's start and from the previous frame, plus the speed
	/// derived from them, used by the swipe and scroll handling.
	/// </summary>
	float tchXDeltaFromStart, tchYDeltaFromStart;
	float tchYDelta, tchXDelta;
	float tchMoveSpeed;
	
	bool isLocalRecordsPageChanged = false;
	bool isGlobalRecordsPageChanged = false;
	/// <summary>
	/// Y position the records camera is moved toward during scrolling.
	/// </summary>
	float recordsCamTargetY = 0;
	public Transform ScrollBarRecordsLocal;
	public Transform ScrollBarRecordsGlobal;
	float swipeTimer;
	float recordsScrollBarX;
	float recordsScrollBarY;
	private bool isRecordChange = false;
	private bool isPurchaseSuccessful = false;
	private bool isRestoreClick = false;
	private bool isSocialPost = false;
}
