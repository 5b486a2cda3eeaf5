/*
 * Acts as a start-up object that persists across scenes and holds shared static state, chiefly the
 * player's Profile. Awake registers notification observers and starts a coroutine that retries SDK
 * start-up every five seconds until online. Start sets the background and the keyboard camera
 * offsets from the aspect ratio, then loads the encrypted saved profile and counts this launch. It
 * then gathers device details in order: MAC address, language, IP address, then country through a
 * coroutine. It ends in GotoGame, which loads UI strings, records analytics events and opens the
 * first scene. The review pop-up handlers share the static CurrentProfile and save it after
 * changing it.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using UnityEngine;

using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Plugins;

/// <summary>
/// Empty concrete subclass, needed because Unity cannot add the abstract _PGS as a component.
/// </summary>
public class PGS : _PGS
{
	
}
namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Profile game specification.
	/// </summary>
	public abstract class _PGS: MonoBehaviour
	{
		#region Constants
		public const float CURSOR_SPEED = 0.8f;

		public const string BUNDLE_IDENTIFIER = "com.garvizo.gokarts";
		#endregion
		#region Variables
		public GameObject ReviewPopUp;
		
		public bool IsShowPromo = false;
		public Camera Cam;
		public static ProfileSettings PSettings;
		public UnityEngine.Material m;
		public string NextScene = string.Empty;
		public string CursorChar = "|";
		/// <summary>
		/// Set in Start to the first character of CursorChar, so an empty CursorChar would throw
		/// there.
		/// </summary>
		public static char Cursor;
		/// <summary>
		/// Inspector values, with -1 as the default; Start copies them into the static ClickClipNo
		/// and TouchClipNo so static code can read them.
		/// </summary>
		public int ClickSoundClipNo = -1;
		public int TouchSoundClipNo = -1;
		public static int ClickClipNo;
		public static int TouchClipNo;
		/// <summary>
		/// Assigned in Start from the camera aspect ratio.
		/// </summary>
		public static float CamYOffsetKeyboard, CamYKeyboard;
		/// <summary>
		/// Found by name in Start; ProgressIndicator dereferences both, so it needs Start to have
		/// run and both objects to exist.
		/// </summary>
		static GameObject progressBar;
		static GameObject progressIndicator;
		/// <summary>
		/// Static copy of the inspector ReviewPopUp, so the static OpenReviewPopUp can instantiate
		/// it.
		/// </summary>
		public static GameObject ReviewPopUpStatic;
		
		/// <summary>
		/// Used for every encrypt and decrypt below, so saved player data and files can only be
		/// read back with the key they were written with.
		/// </summary>
		public static string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
		/// <summary>
		/// Starts as a default Profile and is replaced only when LoadPlayerPrefabs deserializes a
		/// non-null profile.
		/// </summary>
		public static Profile CurrentProfile = new Profile();
		public static string SceneToLoad = string.Empty;
		/// <summary>
		/// Filled from the device in GetDeviceDetails only while empty, but GotoGame then sets it
		/// to English before using it.
		/// </summary>
		public static string Language = string.Empty;
		public static string SysLanguage = string.Empty;
		public static string IPAddress = string.Empty;
		public static string MACAddress = string.Empty;
		public static string Country = string.Empty;
		public static string DeviceToken = string.Empty;
		/// <summary>
		/// When false, GotoGame skips every string lookup and the ML fields below stay null.
		/// </summary>
		public static bool IsMultilingual = false;
		public static string MLProfileMessageBoxTitle;
		
		public static LanguageData MLDorvaTorLoginTitle;
		public static LanguageData MLEMailHeading;
		public static LanguageData MLPasswordHeading;
		public static LanguageData MLForgetPasswordLink;
		public static LanguageData MLLoginButton;
		public static LanguageData MLRegisterLaterButton;
		public static LanguageData MLGarviZoPlayerText;
		public static LanguageData MLSignUp4FreeText;
		public static LanguageData MLORText;
		public static LanguageData MLCreateProfieTitle;
		public static LanguageData MLFirstNameHeading;
		public static LanguageData MLLastNameHeading;
		public static LanguageData MLCurrentPassword;
		public static LanguageData MLNewPassword;
		public static LanguageData MLRetypePasswordHeading;
		public static LanguageData MLBackButton;
		public static LanguageData MLSubmitButton;
		public static LanguageData MLSignUpButton;
		public static LanguageData MLChangeProfileButton;
		public static LanguageData MLEditProfileButton;
		public static LanguageData MLCancelButton;
		public static LanguageData MLConfirmButton;
		public static LanguageData MLProceedButton;
		
		/// <summary>
		/// Only the 16:9 landscape branches set this to 7; otherwise it keeps its earlier value, 0
		/// by default.
		/// </summary>
		public static float CamYOffsetKeyboardIPhone5 = 0f;
		/// <summary>
		/// Per-launch count of promo video plays; int.MaxValue when the promo is off, so the "at
		/// most 3" test in GotoGame fails.
		/// </summary>
		int videoLoad;
		public static bool IsFBLoaded = false;
		/// <summary>
		/// Cleared while the progress indicator is shown and restored when it is hidden.
		/// </summary>
		public static bool IsUIAccess = true;
		public static bool IsLoginForScreen = false;
		public static bool IsProfileChangeCall = false;
		
		public static bool IsLoadGame = false;
		public static bool IsProfileOn = false;
		public static string SceneName = string.Empty;
		public static bool IsLandscape = false;
		/// <summary>
		/// Holds the encrypted, then decrypted, profile text during LoadPlayerPrefabs, and is
		/// emptied after a successful load.
		/// </summary>
		private static string currentPlayerPrefabs = string.Empty;
		private static bool isPlayerDataFound = false;
		
		public static bool isCareerMode = false;

		/// <summary>
		/// Added to every frame in Update and never reset here, so it counts seconds since this
		/// object first ran.
		/// </summary>
		public static float timer = 0f;
		public static float FbLoginTimer = 0f;
		public static float EmailLoginTimer = 0f;
		public static bool IsCountry = true;

		/// <summary>
		/// Set once the SDK sessions start; it ends the retry loop in InitializeAPIs.
		/// </summary>
		bool isAPIInitialized = false;
		static GameObject reviewPop;
		int count;

		private string FuseBoxxId = "FUSE_APP_ID_PLACEHOLDER";

		#endregion
		
		/// <summary>
		/// Ad setup runs only if the device is online at this moment. The observer names match the
		/// handler methods below. DontDestroyOnLoad keeps this object and its coroutines alive
		/// across scene loads.
		/// </summary>
		void Awake (){ 
			EtceteraAndroid.showProgressDialog (string.Empty, string.Empty);
			if (GameEngine.IsInternetConnection()) {
				AdColony.Configure ("1.7","ADCOLONY_APP_ID_PLACEHOLDER",new string[] {"ADCOLONY_ZONE_ID_PLACEHOLDER"});
			}
			
			NotificationCentre.AddObserver(this, "ClickReviewButton");
			NotificationCentre.AddObserver(this, "ClickRemindMeLater");
			NotificationCentre.AddObserver(this, "ClickNoThanks");
			NotificationCentre.AddObserver(this, "OpenGarviZo");
			NotificationCentre.AddObserver(this, "OpenReviewPage");
			NotificationCentre.AddObserver(this, "OpenSharePop");

			ReviewPopUpStatic = ReviewPopUp;
			
			StartCoroutine(InitializeAPIs());

            DontDestroyOnLoad(gameObject);
			SceneName = "LoginUI";
			SceneToLoad = NextScene;
		}

		//Created a Coroutine instead of Update to avoid iterating every frame
		IEnumerator InitializeAPIs ()
		{
			// Polls every five seconds until a connection exists, then starts the sessions once
			// and stops.
			while (true) {

				if (isAPIInitialized) {
					yield break;		
				}

				if (GameEngine.IsInternetConnection()) {
					FuseAPI.StartSession (FuseBoxxId);
					FacebookAndroid.init (true);
					isAPIInitialized = true;
				}

				yield return new WaitForSeconds (5);
			}
		}
		

		
		// Use this for initialization
		void Start ()
		{
			// Random.Range with integer bounds excludes the upper bound, so this picks Bg_1 to
			// Bg_4.
			m.mainTexture = Resources.Load ("UI Images Mainmenu/Bg_" + UnityEngine.Random.Range (1, 5)) as Texture;
			Cursor = CursorChar.ToCharArray ()[0];

			ClickClipNo = ClickSoundClipNo;
			TouchClipNo = TouchSoundClipNo;

			// Rounds to three decimals so case labels can match, e.g. 2/3 = 0.6667 becomes "0.667"
			// and 4:3 becomes "1.333". An unlisted portrait aspect matches no case and leaves the
			// static values as they were.
			float aspect = (float)System.Math.Round (Cam.aspect, 3);
			switch (aspect.ToString ()) {
				case "0.562":
				case "0.563":
					IsLandscape = false;
					CamYKeyboard 		= -4.4f;
					CamYOffsetKeyboard 	= -1.6f;
					break;
			
				case "0.667":
					IsLandscape = false;
					CamYKeyboard 		= -4.4f;
					CamYOffsetKeyboard 	= 1.9f;
					break;
			
				case "0.75":
					IsLandscape = false;
					CamYKeyboard 		= -4.4f;
					CamYOffsetKeyboard 	= 0f;
					break;
			
				case "1.775":
					IsLandscape = true;
					CamYKeyboard 		= -13.5f;
					CamYOffsetKeyboard 	= 8.5f;
					CamYOffsetKeyboardIPhone5 = 7f;
					break;
			
				case "1.5":
					IsLandscape = true;
					CamYKeyboard 		= -13.5f;
					CamYOffsetKeyboard 	= 8.5f;
					break;
			
				case "1.333":
					IsLandscape = true;
					CamYKeyboard 		= -12f;
					CamYOffsetKeyboard 	= 2f;
					break;
			}


			// Thresholds on the rounded landscape aspect. 16:9 (1.778) takes the first branch, the
			// only one setting the iPhone5 offset to 7. 3:2 (1.5) takes the second, and 4:3 (1.333)
			// or anything above 1 and at or below 1.4 the last. A portrait aspect keeps the switch's
			// values.
			if (aspect >= 1.6f) {
				IsLandscape = true;
				CamYKeyboard 		= -13.5f;
				CamYOffsetKeyboard 	= 8.5f;
				CamYOffsetKeyboardIPhone5 = 7f;
			} else if (aspect < 1.6f && aspect > 1.4f) {
				IsLandscape = true;
				CamYKeyboard 		= -13.5f;
				CamYOffsetKeyboard 	= 8.5f;
			}  else if (aspect > 1f) {
				IsLandscape = true;
				CamYKeyboard 		= -12f;
				CamYOffsetKeyboard 	= 2f;
			}


			// Both objects are looked up by name; the progress bar is hidden only if found.
			progressBar = GameObject.Find ("ProgressIndicator");
			progressIndicator = GameObject.Find ("Processing");
			
			if (progressBar) {
				progressBar.SetActive (false);
			}
			
			// The profile must be loaded before its Status, RegType and OpenTime are read below.
			LoadPlayerPrefabs ();
			
			// Status is compared case-insensitively; a default profile holds "LOGOUT" and skips
			// this.
			if (CurrentProfile.Status.ToUpper () == "LOGIN") {
				if (CurrentProfile.RegType == "Facebook") {
					IsFBLoaded = true;
				}
				IsLoadGame = true;
			}
			GameEngine.CurrentLayer = "Base";
			
			// Counted in memory only; it is saved the next time SavePlayerPrefabs runs, e.g. on
			// the first Download event or a review choice.
			CurrentProfile.OpenTime++;
			Debug.Log ("check : android ");
			// Leads to GotoGame, either directly when offline or at the end of the GetCountry
			// coroutine.
			GetDeviceDetails ();
		}
		
		private void Update ()
		{
			timer += Time.deltaTime;
		}
		
		/// <summary>
		/// The final start-up step; it must run after Language and Country are settled because it
		/// reports them to analytics.
		/// </summary>
		void GotoGame ()
		{
			
			Language = "English";
			if (IsMultilingual) {
				// Each lookup reloads and reparses the whole content XML for its key, so this
				// block does one parse per string.
				MLProfileMessageBoxTitle = MultilingualManager.GetRegionalText ("PROFILE_MESSAGE_BOX_TITLE", Language).Message;
				MLDorvaTorLoginTitle = MultilingualManager.GetRegionalText ("DORVATOR_LOGIN_TITLE", Language);
				MLEMailHeading = MultilingualManager.GetRegionalText ("EMAIL_HEADING", Language);
				MLPasswordHeading = MultilingualManager.GetRegionalText ("PASSWORD_HEADING", Language);
				MLForgetPasswordLink = MultilingualManager.GetRegionalText ("FORGET_PASSWORD_LINK", Language);
				MLLoginButton = MultilingualManager.GetRegionalText ("SIGNIN_BUTTON", Language);
				MLRegisterLaterButton = MultilingualManager.GetRegionalText ("REGISTER_LATER_BUTTON", Language);
				MLGarviZoPlayerText = MultilingualManager.GetRegionalText ("GARVIZO_PLAYER_TEXT", Language);
				MLSignUp4FreeText = MultilingualManager.GetRegionalText ("SIGNUP_4_FREE_TEXT", Language);
				MLORText = MultilingualManager.GetRegionalText ("OR_TEXT", Language);
				MLCreateProfieTitle = MultilingualManager.GetRegionalText ("CREATE_PROFIE_TITLE", Language);
				MLFirstNameHeading = MultilingualManager.GetRegionalText ("FIRSTNAME_HEADING", Language);
				MLLastNameHeading = MultilingualManager.GetRegionalText ("LASTNAME_HEADING", Language);
				MLNewPassword = MultilingualManager.GetRegionalText ("NEW_PASSWORD", Language);
				MLCurrentPassword = MultilingualManager.GetRegionalText ("CURRENT_PASSWORD", Language);
				MLRetypePasswordHeading = MultilingualManager.GetRegionalText ("RETYPE_PASSWORD", Language);
				MLBackButton = MultilingualManager.GetRegionalText ("BACK_BUTTON", Language);
				MLSubmitButton = MultilingualManager.GetRegionalText ("SUBMIT_BUTTON", Language);
				MLSignUpButton = MultilingualManager.GetRegionalText ("SIGNUP_BUTTON", Language);
				MLChangeProfileButton = MultilingualManager.GetRegionalText ("CHANGE_PROFILE_BUTTON", Language);
				MLEditProfileButton = MultilingualManager.GetRegionalText ("EDIT_PROFILE", Language);
				MLCancelButton = MultilingualManager.GetRegionalText ("CANCEL_BUTTON", Language);
				MLConfirmButton = MultilingualManager.GetRegionalText ("CONFIRM_BUTTON", Language);
				MLProceedButton = MultilingualManager.GetRegionalText ("PROCEED_BUTTON", Language);
				
			}
			if (IsShowPromo) {
				// The play count is stored across launches: a stored 2 becomes 3 and still plays
				// the video, while a stored 3 becomes 4 and goes to SceneName.
				videoLoad = PlayerPrefs.GetInt ("VideoPlay", 0);
				videoLoad = videoLoad + 1;
				PlayerPrefs.SetInt ("VideoPlay", videoLoad);
			} else {
				videoLoad = int.MaxValue;
			}
			
			// One table serves Download and GameLaunch, then is cleared and reused for the Day
			// event.
			System.Collections.Hashtable fuseParams = new System.Collections.Hashtable ();
			fuseParams.Add ("Country", Country);
			fuseParams.Add ("Language", Language);
			fuseParams.Add ("Device", SystemInfo.deviceModel);
			
			// The Download event is sent once per profile; the flag is saved at once so later
			// launches skip it.
			if (!CurrentProfile.isDownloaded) {
				FuseAPI.RegisterEvent ("Download", fuseParams);
				CurrentProfile.isDownloaded = true;
				SavePlayerPrefabs ();
			}
			
			
			FuseAPI.RegisterEvent ("GameLaunch", fuseParams);
			
			fuseParams.Clear ();
			
			fuseParams.Add ("Day", DateTime.Now.DayOfWeek.ToString ());
			FuseAPI.RegisterEvent ("Day", fuseParams);
			
			if (videoLoad <= 3) {
				Debug.Log ("VideoPlay");
				Application.LoadLevel ("VideoPlay");
			} else {
				Application.LoadLevel (SceneName);
			}
		}
		
		
		/// <summary>
		/// Shows or hides the spinner and blocks UI access while it is shown.
		/// </summary>
		public static void ProgressIndicator (bool onOff)
		{
			progressBar.SetActive (onOff);
			if (onOff) {
				IsUIAccess = false;
				progressIndicator.animation.Play ("RotateProgressIndicator");
			} else {
				IsUIAccess = true;
			}
		}
		
		#region SAVE & LOAD PLAYER PREFABS
		/// <summary>
		/// Serializes the profile as XML, encrypts it and stores it. Any exception is logged and
		/// the application is asked to quit.
		/// </summary>
		public static bool SavePlayerPrefabs ()
		{
			bool isSaved = false;
			
			try {
				string serialData = string.Empty;
				serialData = GameEngine.Serialize (typeof(Profile), CurrentProfile, SerializationType.XML);
				
				serialData = Encryption.Encrypt (serialData, EncryptionKey);
				isSaved = GameEngine.SavePlayerData ("GarviZoDetail", serialData);
			} catch (Exception ex) {
				isSaved = false;
				Debug.Log (ex.Message + '\n' + ex.Data);
				Application.Quit ();
			}
			
			return isSaved;
		}
		
		/// <summary>
		/// Decrypts and deserializes the stored profile. CurrentProfile is replaced only on a
		/// non-null result, and exceptions are swallowed, leaving the current profile in place.
		/// </summary>
		public static bool LoadPlayerPrefabs ()
		{
			bool isSuccess = false;
			try {
				isPlayerDataFound = GameEngine.LoadPlayerData ("GarviZoDetail", ref currentPlayerPrefabs);
				
				if (isPlayerDataFound) {
					currentPlayerPrefabs = Encryption.Decrypt (currentPlayerPrefabs, EncryptionKey);
					
					Profile profile = new Profile ();
					profile = (Profile)GameEngine.Deserialize (typeof(Profile), currentPlayerPrefabs, SerializationType.XML);
					if (profile != null) {
						CurrentProfile = profile;
						currentPlayerPrefabs = string.Empty;
						isSuccess = true;
					}
				}
				isSuccess = true;
			} catch {
				isSuccess = false;
			}
			
			return isSuccess;
		}
		#endregion
		
		#region SAVE & LOAD FILES
		/// <summary>
		/// Lines are joined with "\n" and ReadDataFromFile splits on '\n', so {"a","b"}
		/// round-trips. An element that itself holds a newline comes back as several elements.
		/// </summary>
		public static void SaveDataToFile (string path, string[] contents)
		{
			string storedText = string.Join ("\n", contents);

			storedText = Encryption.Encrypt (storedText, EncryptionKey);
			
			File.WriteAllText (path, storedText);
		}
		
		/// <summary>
		/// Writing a single string; reading it back with ReadDataFromFile returns it split into
		/// lines.
		/// </summary>
		public static void SaveDataToFile (string path, string contents)
		{
			string storedText = contents;

			storedText = Encryption.Encrypt (storedText, EncryptionKey);
			
			File.WriteAllText (path, storedText);
		}
		
		/// <summary>
		/// Replaces the caller's array with the decrypted lines.
		/// </summary>
		public static void ReadDataFromFile (string path, ref string[] contents)
		{
			string storedText = File.ReadAllText (path);

			storedText = Encryption.Decrypt (storedText, EncryptionKey);
			
			contents = storedText.Split ('\n');
		}
		
		public static string[] ReadDataFromFile (string path)
		{
			string storedText = File.ReadAllText (path);

			storedText = Encryption.Decrypt (storedText, EncryptionKey);
			return storedText.Split ('\n');
		}
		#endregion


		private void OnApplicationPause (bool pauseStatus){
		}

		/// <summary>
		/// Offline, the game starts straight away with whatever Language and Country hold. Online,
		/// it fills the MAC address, the language (if unset, mapped between ISO 639 forms), the IP
		/// address, and then the country asynchronously.
		/// </summary>
		private void GetDeviceDetails ()
		{
			if (!GameEngine.IsInternetConnection ()) {
				GotoGame ();
				return;
			}
			
			Debug.Log ("check : GetdeviceDetail");
			
			
			MACAddress = DeviceDetailAndroid.getMacAddress ();
			Debug.Log ("check : macaddress" + MACAddress);
			
			if (string.IsNullOrEmpty (Language)) {
				Language = DeviceDetailAndroid.getLanguageCode ();
				Language = GetDataFromXML.GetLanguageInfo (Language, LanguageISO.ISO639_2, LanguageISO.ISO639_2_1);
			}
	
			// GetIpAddress uses blocking WebClient calls, so this step waits on the network before
			// the country coroutine starts.
			IPAddress = GetIpAddress ();
			StartCoroutine (GetCountry ());
		}
		
		/// <summary>
		/// Country fallbacks run in order: telephony country code mapped between ISO 3166 forms,
		/// then location lookup if the user enabled location services, then the web service. Only a
		/// WebException is caught there. GotoGame runs at the end on every path.
		/// </summary>
		private IEnumerator GetCountry ()
		{
			
			Debug.Log ("check : GetCountry1");
			Country = DeviceDetailAndroid.getCountryCodeByTelephone ();
			Debug.Log ("yes1------------------------------------------------");
			
			Country = GetDataFromXML.GetCountryInfo (Country, CountryISO.ISO3166_1_2, CountryISO.ISO3166_1_2_1);
			Debug.Log ("yes2------------------------------------------------");
			
			if (GameEngine.IsInternetConnection ()) {
				if (string.IsNullOrEmpty (Country)) {
					if (UnityEngine.Input.location.isEnabledByUser) {
						// Waits for the region lookup coroutine to finish before reading its
						// result.
						yield return StartCoroutine (IxlaVel.Gaming.Engine.Map.RegionData.GetCountry ());
						Country = IxlaVel.Gaming.Engine.Map.RegionData.CountryData.CountryCode;
						
						Country = GetDataFromXML.GetCountryInfo (Country, CountryISO.ISO3166_1_2, CountryISO.ISO3166_1_2_1);
					}
					
					if (string.IsNullOrEmpty (Country)) {
						try {
							Country = IxlaVel.Gaming.Engine.GoKart._WebServiceManagerBase.IPAddressFromURL ("http://api.publisher.example/api.php?Key=APPWEBSERVICE&Action=ip2details", "country");
						} catch (System.Net.WebException ex) {
							Country = string.Empty;
							Debug.Log (ex.Message);
						}
					}
				}
				Debug.Log ("yes3------------------------------------------------");
			}

			GotoGame ();
		}
		
		/// <summary>
		/// Tries three sources in turn, moving on when one throws a WebException or returns empty.
		/// Returns an empty string when offline or when all fail.
		/// </summary>
		private string GetIpAddress ()
		{
			string ip = string.Empty;
			System.Net.WebClient webClient = new System.Net.WebClient ();

			if (GameEngine.IsInternetConnection ()) {
				try {
					ip = webClient.DownloadString ("http://icanhazip.com/");
				} catch (System.Net.WebException) {
					ip = string.Empty;
				}
			
				if (string.IsNullOrEmpty (ip)) {
					try {
						ip = webClient.DownloadString ("http://ifconfig.me/ip");
					} catch (System.Net.WebException) {
						ip = string.Empty;
					}
				}
			
				if (string.IsNullOrEmpty (ip)) {
					try {
						ip = IxlaVel.Gaming.Engine.GoKart._WebServiceManagerBase.IPAddressFromURL ("http://api.publisher.example/api.php?Key=APPWEBSERVICE&Action=ip2details", "ip");
					} catch (System.Net.WebException) {
						ip = string.Empty;
					}
				}
			}

			webClient.Dispose ();
			Debug.Log ("check : GetIpAddress");
			return ip;
		}



		#region "Toaster popup"
		/// <summary>
		/// The alert handler is subscribed while enabled and removed when disabled, so no handler
		/// stays registered on the static event.
		/// </summary>
		private void OnEnable (){
			EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClicked;
		}

		private void OnDisable (){
			EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClicked;
		}

		void alertButtonClicked( string text ){
		}
		#endregion

		/// <summary>
		/// Does nothing once the profile is marked reviewed. Scale follows the main camera aspect:
		/// 4:3 (1.333) gives 1.33, exactly 1.5 gives 1.7, and 16:9 gives 1.8. The layer becomes
		/// "Review" until a button handler sets it back to "Base".
		/// </summary>
		public static void OpenReviewPopUp(){
			if(!CurrentProfile.IsReviewed){
				reviewPop = Instantiate(ReviewPopUpStatic) as GameObject;
				
					//Based on Aspect Ration We are Scaling Review PopUp 
				if(Camera.main.aspect < 1.5f){
					reviewPop.transform.localScale = new Vector3(1.33f,1.33f,1f);
				}else if(Camera.main.aspect == 1.5f){
					reviewPop.transform.localScale = new Vector3(1.7f,1.7f,1f);
				}else{
					reviewPop.transform.localScale = new Vector3(1.8f,1.8f,1f);
				}
				
				
				GameEngine.CurrentLayer = "Review";
			}
		}
		
		/// <summary>
		/// Marks the profile reviewed and saves it, so OpenReviewPopUp will not show the pop-up
		/// again.
		/// </summary>
		void ClickReviewButton(){
			Destroy(reviewPop);
			Hashtable table = new Hashtable();
			table.Add("ReviewPage","Opened");
			FuseAPI.RegisterEvent("Review",table);
			EtceteraAndroid.showWebView(GS.Game_Url);
			CurrentProfile.IsReviewed = true;
			SavePlayerPrefabs();
			GameEngine.CurrentLayer = "Base";
		}
		
		void ClickRemindMeLater(){
			Destroy(reviewPop);
			GameEngine.CurrentLayer = "Base";
			// Sets the counter to five launches ahead, e.g. OpenTime 12 gives 17, and sets the No
			// Thanks counter back to its -1 default.
			CurrentProfile.RemindLaterCount = CurrentProfile.OpenTime + 5;
			CurrentProfile.NoThanksCount = -1;
			SavePlayerPrefabs();
		}
		
		void ClickNoThanks(){
			Destroy(reviewPop);
			GameEngine.CurrentLayer = "Base";
			// Same as remind-later but ten launches ahead, e.g. OpenTime 12 gives 22, and it
			// clears the remind-later counter.
			CurrentProfile.NoThanksCount = CurrentProfile.OpenTime + 10;
			CurrentProfile.RemindLaterCount = -1;
			SavePlayerPrefabs();
		}
		
		void OpenGarviZo(){

				
			EtceteraAndroid.showWebView("http://www.publisher.example");
		}

		void OpenSharePop(){
			// A scene object named SYNONORShare with a SocialShare component must exist, or this
			// throws.
			SocialShare sharePop =  GameObject.Find("SYNONORShare").GetComponent<SocialShare>();
			sharePop.Share("Joy of driving a go kart and thrill of a racing circuit, Go Karts is a perfect combo of both. Check it out!", GS.Game_Url);
		}
	
		
		/// <summary>
		/// Same as ClickReviewButton but leaves any pop-up and the current layer as they are.
		/// </summary>
		void OpenReviewPage(){
			
			Hashtable table = new Hashtable();
			table.Add("ReviewPage","Opened");
			FuseAPI.RegisterEvent("Review",table);
			EtceteraAndroid.showWebView(GS.Game_Url);
			CurrentProfile.IsReviewed = true;
			SavePlayerPrefabs();
		}

		static Dictionary<string, int> ap;

	}
}
	
/// <summary>
/// The player record that SavePlayerPrefabs serializes to XML and encrypts; its public fields are
/// what gets stored.
/// </summary>
[System.Serializable]
public class Profile
{
	public string UserID;
	public string FirstName;
	public string LastName;
	public string Gender;
	public string EMailID;
	public string CreateTime;
	public string LastPlayTime;
	public string LastLoginTime;
	public string RegType;
	public string IsVerified;
	public string OS;
	public string Status;
	public string PhotoPath;
	public string PhotoUrl;
	public List<string> UniqueIDs;
	public bool IsPhotoDownloaded;
	public int PlayedLevels;
	public bool IsReviewed;
	public bool isFirstLogin;
	public bool isDownloaded;
	public bool isKph;
	public bool isVibrationOff;
	public bool isCarrierPlayed;
	public string CarrierTrack;
	public bool isNotFirstTimePlay;
	public bool isFirstWinned;
	public int OpenTime;
	public int NoThanksCount;
	public int RemindLaterCount;

	public List<int> UsedAudio;
	public float TiltSensitivity;

	public Profile ()
	{
		// Every new Profile, including the one LoadPlayerPrefabs creates, starts from these
		// defaults.
		SetDefault ();
	}
	
	private void SetDefault ()
	{
		UserID = string.Empty;
		FirstName = string.Empty;
		LastName = string.Empty;
		Gender = string.Empty;
		EMailID = string.Empty;
		// Creation time in UTC, written as a two-digit day, abbreviated month, four-digit year and
		// 24-hour time.
		CreateTime = string.Format ("{0:dd-MMM-yyyy HH:mm:ss}", DateTime.UtcNow);
		LastPlayTime = string.Empty;
		RegType = string.Empty;
		IsVerified = "No";
		OS = "iOS";
		Status = "LOGOUT";
		PhotoPath = string.Empty;
		PhotoUrl = string.Empty;
		UniqueIDs = new List<string> ();
		IsPhotoDownloaded = false;
		PlayedLevels = 0;
		IsReviewed = false;
		isFirstLogin = false;
		isDownloaded = false;
		isKph = false;
		isVibrationOff = false;
		isCarrierPlayed = false;
		CarrierTrack = string.Empty;
		isNotFirstTimePlay = false;
		isFirstWinned = false;

		OpenTime = 0;
		// -1 means unset; the review handlers set one counter and reset the other to -1.
		NoThanksCount = -1;
		RemindLaterCount = -1;

		UsedAudio = new List<int> ();
		TiltSensitivity = 0.275f;
	}
}
