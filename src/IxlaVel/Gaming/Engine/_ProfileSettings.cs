/*
 * Runs an Android login and sign-up screen. Start localizes the labels, then either enters the
 * game at once with the stored profile or shows the login or sign-up panel. Update raycasts each
 * press through ProfileCam and picks an action by the name of the object it hits. E-mail sign-up
 * and login check the static CreateProfile fields, call _WebServiceManagerBase for a reply code
 * and pass through EnterLogin into EnterTheGame, while Facebook login goes through FacebookManager
 * events, a Graph request and CompletionHandler. Native alert buttons come back through
 * AlertButtonClickd, which acts on flags set earlier, and statusCode and message are static and
 * reused at every step.
 */
namespace IxlaVel.Gaming.Engine
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Text.RegularExpressions;

	using IxlaVel.Gaming.Engine.GoKart;

	using Prime31;

	using UnityEngine;

	/// <summary>
	/// Unity cannot attach an abstract class, so a concrete subclass must sit in the scene for
	/// Awake, Start, Update and the event handlers to run; no abstract members are declared here.
	/// </summary>
	public abstract class _ProfileSettings : MonoBehaviour
	{
		/// <summary>
		/// Update turns the mouse position into a ray through this camera without a null check, so
		/// it must be assigned.
		/// </summary>
		public Camera ProfileCam;
		/// <summary>
		/// LoginParent and SignUpParent are shown one at a time. ScreenLayout is scaled to zero on
		/// x and y to hide the UI when Start enters the game directly. All three are dereferenced
		/// without null checks.
		/// </summary>
		public GameObject LoginParent, SignUpParent, ScreenLayout;
		/// <summary>
		/// When false, the close button of whichever panel is opened is deactivated each time a
		/// panel is shown, so the player cannot leave as a guest that way.
		/// </summary>
		public bool IsCloseButton;
		/// <summary>
		/// Optional; every use is guarded by Unity's implicit bool check, so an unassigned or
		/// destroyed object is skipped.
		/// </summary>
		public GameObject CloseLogin, CloseCreateProfile;
		/// <summary>
		/// Login-panel labels. Each is optional; when multilingual mode is on, Start copies text,
		/// font and material into it from the matching _PGS entry.
		/// </summary>
		public TextMesh MLLoginTitle, MLEMailLIHeading, MLPasswordLIHeading, MLForgetLink, MLLoginButton, MLORText, MLRegisterLaterButton, MLNoteText, MLFreeSignupLink;
		/// <summary>
		/// Sign-up-panel labels. The e-mail and password headings reuse the same _PGS entries as
		/// the login headings.
		/// </summary>
		public TextMesh MLSignupTitle, MLFirstNameHeading, MLLastNameHeading, MLEMailSUHeading, MLPasswordSUHeading, MLRetypePasswordSUHeading, MLBackButton, MLSubmitButton;

		#region Private fields and Methods and Varibles

		/// <summary>
		/// Filled by LoginUser through ref. EnterLogin reads the keys UserID, EmailID, Firstname,
		/// Lastname, datetime and Verified, and any missing key throws KeyNotFoundException.
		/// </summary>
		IDictionary<string, string> data;
		/// <summary>
		/// Set to "Facebook" by the Facebook button and to "EMail" after an e-mail login;
		/// CompletionHandler parses a Graph reply only while it holds "Facebook".
		/// </summary>
		string regType = string.Empty;

		#region Delegate Events
		/// <summary>
		/// Static, so any subscriber hears it; raised before guest entry from either close button,
		/// and the null check covers the case with no subscribers.
		/// </summary>
		public static event Action CloseButtonCall;
		#endregion

		/// <summary>
		/// Five to fifteen characters, none of them a space. "abc12" passes, "abcd" fails on
		/// length, and "ab cd1" fails on the space. Other whitespace such as a tab is not excluded.
		/// </summary>
		public static Regex RGXPassword = new Regex(@"^[^\ ]{5,15}$");
		public static Regex RGXEMail = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,3})+)$"); //Only allow EMailAddress

		/// <summary>
		/// Static and shared by all instances; each service reply code and its localized text is
		/// written here in turn and read right after.
		/// </summary>
		static int statusCode;
		static string message;

		/// <summary>
		/// Reused on every press, not kept between frames for any other purpose.
		/// </summary>
		Ray ray;
		RaycastHit hit;

		#region FaceBook Variables
		/// <summary>
		/// Filled from the flattened Graph reply in CompletionHandler, then copied into
		/// _PGS.CurrentProfile.
		/// </summary>
		string firstName, lastName, email, photoURL;
		string photoPath;
		/// <summary>
		/// isFacebook ties the next session-opened event to the button press. isSignup suppresses
		/// the welcome alert right after registration. isResendVerification makes the next OK-type
		/// alert click ask for a new verification mail. isFreshLogin marks a successful e-mail
		/// login.
		/// </summary>
		bool isFacebook, isSignup, isResendVerification, isFreshLogin;
		#endregion

		/// <summary>
		/// While either flag is true, Update adds each frame's Time.deltaTime to the matching _PGS
		/// timer. This runs before the UI-access check, so timing goes on while input is blocked.
		/// </summary>
		public static bool isFbLoginStart = false;
		public static bool isEmailStart = false;
		/// <summary>
		/// Set when the forgot-password confirmation alert is shown; AlertButtonClickd reads it to
		/// decide whether an "Ok" click requests a new password.
		/// </summary>
		bool isForgotPasswordClicked = false;

		/// <summary>
		/// Facebook events are subscribed here and removed in OnDestroy, so a destroyed instance
		/// keeps no handler.
		/// </summary>
		void Awake()
		{
			// Hides any native progress dialog still on screen when this component wakes.
			EtceteraAndroid.hideProgressDialog();
			FacebookManager.sessionOpenedEvent += FacebookLogInSuccessfull;
			FacebookManager.loginFailedEvent += FacebookLogInFail;
		}

		/// <summary>
		/// The label setup runs first, then the auto-entry decision, then the choice of panel. When
		/// the game is entered directly, LoadLevel inside EnterTheGame is requested before the
		/// panel code runs.
		/// </summary>
		void Start()
		{
			#region Multilingual Set up

			// Each label is skipped when unassigned. Text, font and the renderer's material are
			// all replaced so that glyphs and material match the chosen language.
			if (_PGS.IsMultilingual)
			{
				if (MLLoginTitle)
				{
					MLLoginTitle.text = _PGS.MLDorvaTorLoginTitle.Message;
					MLLoginTitle.font = _PGS.MLDorvaTorLoginTitle.LanguageFont;
					MLLoginTitle.renderer.material = _PGS.MLDorvaTorLoginTitle.FontMaterial;
				}
				if (MLEMailLIHeading)
				{
					MLEMailLIHeading.text = _PGS.MLEMailHeading.Message;
					MLEMailLIHeading.font = _PGS.MLEMailHeading.LanguageFont;
					MLEMailLIHeading.renderer.material = _PGS.MLEMailHeading.FontMaterial;
				}
				if (MLPasswordLIHeading)
				{
					MLPasswordLIHeading.text = _PGS.MLPasswordHeading.Message;
					MLPasswordLIHeading.font = _PGS.MLPasswordHeading.LanguageFont;
					MLPasswordLIHeading.renderer.material = _PGS.MLPasswordHeading.FontMaterial;
				}
				if (MLForgetLink)
				{
					MLForgetLink.text = _PGS.MLForgetPasswordLink.Message;
					MLForgetLink.font = _PGS.MLForgetPasswordLink.LanguageFont;
					MLForgetLink.renderer.material = _PGS.MLForgetPasswordLink.FontMaterial;
				}
				if (MLLoginButton)
				{
					MLLoginButton.text = _PGS.MLLoginButton.Message;
					MLLoginButton.font = _PGS.MLLoginButton.LanguageFont;
					MLLoginButton.renderer.material = _PGS.MLLoginButton.FontMaterial;
				}
				if (MLORText)
				{
					MLORText.text = _PGS.MLORText.Message;
					MLORText.font = _PGS.MLORText.LanguageFont;
					MLORText.renderer.material = _PGS.MLORText.FontMaterial;
				}
				if (MLRegisterLaterButton)
				{
					MLRegisterLaterButton.text = _PGS.MLRegisterLaterButton.Message;
					MLRegisterLaterButton.font = _PGS.MLRegisterLaterButton.LanguageFont;
					MLRegisterLaterButton.renderer.material = _PGS.MLRegisterLaterButton.FontMaterial;
				}
				if (MLNoteText)
				{
					MLNoteText.text = _PGS.MLGarviZoPlayerText.Message;
					MLNoteText.font = _PGS.MLGarviZoPlayerText.LanguageFont;
					MLNoteText.renderer.material = _PGS.MLGarviZoPlayerText.FontMaterial;
				}
				if (MLFreeSignupLink)
				{
					MLFreeSignupLink.text = _PGS.MLSignUp4FreeText.Message;
					MLFreeSignupLink.font = _PGS.MLSignUp4FreeText.LanguageFont;
					MLFreeSignupLink.renderer.material = _PGS.MLSignUp4FreeText.FontMaterial;
				}
				if (MLSignupTitle)
				{
					MLSignupTitle.text = _PGS.MLCreateProfieTitle.Message;
					MLSignupTitle.font = _PGS.MLCreateProfieTitle.LanguageFont;
					MLSignupTitle.renderer.material = _PGS.MLCreateProfieTitle.FontMaterial;
				}
				if (MLFirstNameHeading)
				{
					MLFirstNameHeading.text = _PGS.MLFirstNameHeading.Message;
					MLFirstNameHeading.font = _PGS.MLFirstNameHeading.LanguageFont;
					MLFirstNameHeading.renderer.material = _PGS.MLFirstNameHeading.FontMaterial;
				}
				if (MLLastNameHeading)
				{
					MLLastNameHeading.text = _PGS.MLLastNameHeading.Message;
					MLLastNameHeading.font = _PGS.MLLastNameHeading.LanguageFont;
					MLLastNameHeading.renderer.material = _PGS.MLLastNameHeading.FontMaterial;
				}
				if (MLEMailSUHeading)
				{
					MLEMailSUHeading.text = _PGS.MLEMailHeading.Message;
					MLEMailSUHeading.font = _PGS.MLEMailHeading.LanguageFont;
					MLEMailSUHeading.renderer.material = _PGS.MLEMailHeading.FontMaterial;
				}
				if (MLPasswordSUHeading)
				{
					MLPasswordSUHeading.text = _PGS.MLPasswordHeading.Message;
					MLPasswordSUHeading.font = _PGS.MLPasswordHeading.LanguageFont;
					MLPasswordSUHeading.renderer.material = _PGS.MLPasswordHeading.FontMaterial;
				}
				if (MLRetypePasswordSUHeading)
				{
					MLRetypePasswordSUHeading.text = _PGS.MLRetypePasswordHeading.Message;
					MLRetypePasswordSUHeading.font = _PGS.MLRetypePasswordHeading.LanguageFont;
					MLRetypePasswordSUHeading.renderer.material = _PGS.MLRetypePasswordHeading.FontMaterial;
				}
				if (MLBackButton)
				{
					MLBackButton.text = _PGS.MLBackButton.Message;
					MLBackButton.font = _PGS.MLBackButton.LanguageFont;
					MLBackButton.renderer.material = _PGS.MLBackButton.FontMaterial;
				}
				if (MLSubmitButton)
				{
					MLSubmitButton.text = _PGS.MLSubmitButton.Message;
					MLSubmitButton.font = _PGS.MLSubmitButton.LanguageFont;
					MLSubmitButton.renderer.material = _PGS.MLSubmitButton.FontMaterial;
				}
			}

			#endregion

			// A saved game that is loading outside a profile change skips the screen: the layout
			// is hidden and the stored profile is passed straight to EnterTheGame. A stored
			// Facebook profile sets IsFBLoaded, so a later Graph reply returns early in
			// CompletionHandler.
			if (_PGS.IsLoadGame && !_PGS.IsProfileChangeCall)
			{
				ScreenLayout.transform.localScale = new Vector3(0, 0, 1f);
				if (_PGS.CurrentProfile.RegType == "Facebook")
				{
					_PGS.IsFBLoaded = true;
				}
				// For a guest profile the stored EMailID is "Guest", so EnterTheGame takes its
				// guest branch.
				EnterTheGame(_PGS.CurrentProfile.FirstName + " " + _PGS.CurrentProfile.LastName, _PGS.CurrentProfile.EMailID);
			}
			else
			{
				ScreenLayout.transform.localScale = new Vector3(1f, 1f, 1f);
			}
			// IsLoginForScreen false opens the login panel and true opens the sign-up panel; the
			// other panel is deactivated with all its children.
			if (!_PGS.IsLoginForScreen)
			{
				LoginParent.SetActiveRecursively(true);
				SignUpParent.SetActiveRecursively(false);
				if (!IsCloseButton)
				{
					if (CloseLogin)
					{
						CloseLogin.SetActiveRecursively(false);
					}
				}
			}
			else
			{
				LoginParent.SetActiveRecursively(false);
				SignUpParent.SetActiveRecursively(true);
				if (!IsCloseButton)
				{
					if (CloseCreateProfile)
					{
						CloseCreateProfile.SetActiveRecursively(false);
					}
				}
			}
			Debug.Log(" Profile Page Loaded in time ---- " + _PGS.timer + " seconds");
		}

		/// <summary>
		/// Each frame, the start timers run first. Then, only while _PGS.IsUIAccess is true, a
		/// left-button press is raycast up to 1000 units, and the name of the hit collider's
		/// GameObject selects the action.
		/// </summary>
		void Update()
		{
			if(isFbLoginStart)
			_PGS.FbLoginTimer += Time.deltaTime;
			if(isEmailStart)
			_PGS.EmailLoginTimer += Time.deltaTime;
			if (!_PGS.IsUIAccess)
			{
				return;
			}
			if (Input.GetMouseButtonDown(0))
			{
				ray = ProfileCam.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit, 1000))
				{
					switch (hit.collider.gameObject.name)
					{
						// Goes back from sign-up to login. It stops the screen movement and hides
						// the on-screen keyboard first, so none of it stays over the login panel.
						case "08_Back":
							_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
							CreateProfile.IsMoveScreen = false;
                            // keyboard is null until a keyboard has been opened, so it is checked
                            // before hiding.
                            if (CreateProfile.keyboard != null)
                            {
                              CreateProfile.keyboard.active=false;
                            }
							SignUpParent.SetActiveRecursively(false);
							LoginParent.SetActiveRecursively(true);
							if (!IsCloseButton)
							{
								if (CloseLogin)
								{
									CloseLogin.SetActiveRecursively(false);
								}
							}
							break;
						// Opens the sign-up panel and records an analytics event. The table is
						// cleared after RegisterEvent, so it is not kept for reuse.
						case "02_Note":
							_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
							LoginParent.SetActiveRecursively(false);
							SignUpParent.SetActiveRecursively(true);
							Hashtable hashtable = new Hashtable();
							hashtable.Add("SignUp", "Page Opened");
							FuseAPI.RegisterEvent("GarviZo Authentication", hashtable);
							hashtable.Clear();
							if (!IsCloseButton)
							{
								if (CloseCreateProfile)
								{
									CloseCreateProfile.SetActiveRecursively(false);
								}
							}
							break;
						// Both close buttons raise CloseButtonCall and then enter the game as a
						// guest.
						case "10_CloseButton":
						case "15_CloseButton":
							_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
							CreateProfile.IsMoveScreen = false;
                            if (CreateProfile.keyboard != null)
                            {
                              CreateProfile.keyboard.active=false;
                            }
							if (CloseButtonCall != null)
							{
								CloseButtonCall();
							}
							EnterTheGame("Guest", "Guest");
							break;
						// Sign-up submit. It cleans the fields, checks them in a fixed order and
						// stops at the first failure with its localized alert; only then does it
						// contact the server.
						case "09_Submit":
							_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
							CreateProfile.IsMoveScreen = false;
                            if (CreateProfile.keyboard != null)
                            {
                              CreateProfile.keyboard.active=false;
                            }
							// Without a connection, the "300" text is shown and nothing else
							// happens.
							if (!GameEngine.IsInternetConnection())
							{
								message = MultilingualManager.GetRegionalText("300", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								return;
							}

							CreateProfile.EMailID = CreateProfile.EMailID.Replace(" ", string.Empty);

							// Removes every character above code 255. After a removal, i-- keeps
							// the index in place, because the next character shifts into it. In
							// "aΩb", Ω (937) at index 1 is removed and the loop then checks 'b' at
							// index 1.
							for (int i = 0; i < CreateProfile.EMailID.Length; i++)
							{
								if (Convert.ToInt32(CreateProfile.EMailID.ToCharArray()[i]).CompareTo(255) > 0)
								{
									CreateProfile.EMailID = CreateProfile.EMailID.Remove(i--, 1);
								}
							}

							for (int i = 0; i < CreateProfile.Password.Length; i++)
							{
								if (Convert.ToInt32(CreateProfile.Password.ToCharArray()[i]).CompareTo(255) > 0)
								{
									CreateProfile.Password = CreateProfile.Password.Remove(i--, 1);
								}
							}

							for (int i = 0; i < CreateProfile.RetypePassword.Length; i++)
							{
								if (Convert.ToInt32(CreateProfile.RetypePassword.ToCharArray()[i]).CompareTo(255) > 0)
								{
									CreateProfile.RetypePassword = CreateProfile.RetypePassword.Remove(i--, 1);
								}
							}

							// Empty checks use the trimmed value, so a first name of only spaces
							// counts as empty and shows the "205" text.
							if (string.IsNullOrEmpty(CreateProfile.FirstName.Trim()))
							{
								message = MultilingualManager.GetRegionalText("205", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								return;
							}

							if (string.IsNullOrEmpty(CreateProfile.LastName.Trim()))
							{
								message = MultilingualManager.GetRegionalText("206", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								return;
							}

							if (string.IsNullOrEmpty(CreateProfile.EMailID.Trim()))
							{
								message = MultilingualManager.GetRegionalText("202", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								return;
							}

							if (string.IsNullOrEmpty(CreateProfile.Password.Trim()))
							{
								message = MultilingualManager.GetRegionalText("203", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								return;
							}

							// Length is measured after trimming: a 15-character name passes and a
							// 16-character one fails.
							if (CreateProfile.FirstName.Trim().Length > 15)
							{
								message = MultilingualManager.GetRegionalText("213", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								return;
							}

							if (CreateProfile.LastName.Trim().Length > 15)
							{
								message = MultilingualManager.GetRegionalText("214", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								return;
							}

							// The typed address and the system language go to the log, and the
							// player sees the localized invalid-address message.
							if (!RGXEMail.IsMatch(CreateProfile.EMailID))
							{
								Debug.Log(CreateProfile.EMailID + "   " + _PGS.SysLanguage);
								message = MultilingualManager.GetRegionalText("215", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								return;
							}

							// The pattern forbids spaces, so a password with leading or trailing
							// spaces is rejected here, before the trimmed copy is sent.
							if (!RGXPassword.IsMatch(CreateProfile.Password))
							{
								message = MultilingualManager.GetRegionalText("216", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								return;
							}

							// An exact, case-sensitive comparison of the two already-stripped
							// values.
							if (CreateProfile.Password != CreateProfile.RetypePassword)
							{
								message = MultilingualManager.GetRegionalText("217", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								return;
							}

							// The service calls return their codes directly, so the whole exchange
							// runs within this frame. The progress indicator and the e-mail timer
							// are switched on first.
							_PGS.ProgressIndicator(true);
							isEmailStart = true;
							statusCode = _WebServiceManagerBase.IsUserExists(CreateProfile.EMailID.Trim());
							// The localized text for the existence code is used by the 207 and
							// default alerts.
							message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
							switch (statusCode)
							{
								// On 204 the profile is created with registration type "EMail". A
								// result of 101 shows the success text, sets isSignup and logs in
								// with the same credentials through EnterLogin; any other result
								// only shows its own text.
								case 204:
									int result = _WebServiceManagerBase.CreateProfile(CreateProfile.FirstName.Trim(), CreateProfile.LastName.Trim(), CreateProfile.EMailID.Trim(), CreateProfile.Password.Trim(), "EMail");
									_PGS.ProgressIndicator(false);
									message = MultilingualManager.GetRegionalText(result.ToString(), _PGS.Language).Message;
									if (result == 101)
									{
										Hashtable hashtable1 = new Hashtable();
										hashtable1.Add("Registration", "By Email");
										FuseAPI.RegisterEvent("GarviZo Authentication", hashtable1);
										hashtable1.Clear();
										EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
										isSignup = true;
										// isSignup is set before this call, so EnterTheGame skips
										// the welcome alert after a fresh registration.
										EnterLogin(CreateProfile.EMailID.Trim(), CreateProfile.Password.Trim());
										break;
									}
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									break;
								case 207:
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									_PGS.ProgressIndicator(false);
									break;
								default:
									EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
									_PGS.ProgressIndicator(false);
									break;
							}
							break;
						// E-mail login strips characters above 255 from all five form fields, the
						// names included. Unlike submit, it does not remove spaces from the
						// address, so an address containing a space fails the pattern check.
						case "06_Log In":
							_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
							CreateProfile.IsMoveScreen = false;
                            if (CreateProfile.keyboard != null)
                            {
                              CreateProfile.keyboard.active=false;
                            }
							for (int i = 0; i < CreateProfile.EMailID.Length; i++)
							{
								if (Convert.ToInt32(CreateProfile.EMailID.ToCharArray()[i]).CompareTo(255) > 0)
								{
									CreateProfile.EMailID = CreateProfile.EMailID.Remove(i--, 1);
								}
							}

							for (int i = 0; i < CreateProfile.Password.Length; i++)
							{
								if (Convert.ToInt32(CreateProfile.Password.ToCharArray()[i]).CompareTo(255) > 0)
								{
									CreateProfile.Password = CreateProfile.Password.Remove(i--, 1);
								}
							}

							for (int i = 0; i < CreateProfile.RetypePassword.Length; i++)
							{
								if (Convert.ToInt32(CreateProfile.RetypePassword.ToCharArray()[i]).CompareTo(255) > 0)
								{
									CreateProfile.RetypePassword = CreateProfile.RetypePassword.Remove(i--, 1);
								}
							}

							for (int i = 0; i < CreateProfile.FirstName.Length; i++)
							{
								if (Convert.ToInt32(CreateProfile.FirstName.ToCharArray()[i]).CompareTo(255) > 0)
								{
									CreateProfile.FirstName = CreateProfile.FirstName.Remove(i--, 1);
								}
							}

							for (int i = 0; i < CreateProfile.LastName.Length; i++)
							{
								if (Convert.ToInt32(CreateProfile.LastName.ToCharArray()[i]).CompareTo(255) > 0)
								{
									CreateProfile.LastName = CreateProfile.LastName.Remove(i--, 1);
								}
							}


							if (!GameEngine.IsInternetConnection())
							{
								message = MultilingualManager.GetRegionalText("300", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								return;
							}

							if (string.IsNullOrEmpty(CreateProfile.EMailID.Trim()))
							{
								message = MultilingualManager.GetRegionalText("202", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								return;
							}

							if (string.IsNullOrEmpty(CreateProfile.Password.Trim()))
							{
								message = MultilingualManager.GetRegionalText("203", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								return;
							}

							if (!RGXEMail.IsMatch(CreateProfile.EMailID))
							{
								message = MultilingualManager.GetRegionalText("215", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								return;
							}

							if (!RGXPassword.IsMatch(CreateProfile.Password))
							{
								message = MultilingualManager.GetRegionalText("216", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								return;
							}

							// The native progress dialog shown here is hidden at the end of
							// EnterLogin, whichever branch runs.
							EtceteraAndroid.showProgressDialog(string.Empty, string.Empty);
							EnterLogin(CreateProfile.EMailID.Trim(), CreateProfile.Password.Trim());
							break;
						// Facebook login sets the flags that CompletionHandler checks, marks the
						// photo as not downloaded and saves. It logs out any existing session
						// before asking for the "email" read permission, so a new login takes
						// place. The outcome arrives through sessionOpenedEvent or
						// loginFailedEvent.
						case "10_FacebookLogin":
							_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
							CreateProfile.IsMoveScreen = false;
                            if (CreateProfile.keyboard != null)
                            {
                              CreateProfile.keyboard.active=false;
                            }
							if (!GameEngine.IsInternetConnection())
							{
								message = MultilingualManager.GetRegionalText("300", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								return;
							}
							isFacebook = true;
							regType = "Facebook";
							_PGS.CurrentProfile.IsPhotoDownloaded = false;
							String[] readPermissions = { "email" };
							_PGS.SavePlayerPrefabs();
							_PGS.ProgressIndicator(true);
							FacebookAndroid.logout();
							FacebookAndroid.loginWithReadPermissions(readPermissions);
							isFbLoginStart = true;
							break;
						// Enters the game as a guest without any checks or server calls.
						case "11_RegisterLetter":
							_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
							CreateProfile.IsMoveScreen = false;
                            if (CreateProfile.keyboard != null)
                            {
                              CreateProfile.keyboard.active=false;
                            }
							EnterTheGame("Guest", "Guest");
							break;

						// Forgot password works on whatever address is in the form, which must
						// match RGXEMail. A 207 reply shows a two-button confirmation whose answer
						// is handled in AlertButtonClickd. A 204 reply shows its text, and any
						// other code sends the player to the login panel with the resend flag set.
						case "ForgetPassword":
						case "05_ForgetPassword":
							_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
							if (!GameEngine.IsInternetConnection())
							{
								message = MultilingualManager.GetRegionalText("300", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								return;
							}

							if (!RGXEMail.IsMatch(CreateProfile.EMailID))
							{
								message = MultilingualManager.GetRegionalText("215", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								return;
							}
							data = new Dictionary<string, string>();
							_PGS.ProgressIndicator(true);
							if (GameEngine.IsInternetConnection())
							{
								statusCode = _WebServiceManagerBase.IsUserExists(CreateProfile.EMailID.Trim());
							}
							message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
							if (statusCode == 207)
							{
								// The second button's label is "Ok", which must match the exact
								// comparison in AlertButtonClickd; the progress indicator stays on
								// until that click arrives.
								EtceteraAndroid.showAlert("Forgot Password !","Do you want us to resend a new password to your Mail","Cancel","Ok");
								isForgotPasswordClicked = true;
							}
							else if (statusCode == 204)
							{
								_PGS.ProgressIndicator(false);
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
							}
							else
							{
								// Marks the profile as logged out and saves. The resend flag makes
								// the next OK-type alert click ask the server for a new
								// verification mail.
								_PGS.CurrentProfile.Status = "LOGOUT";
								SignUpParent.SetActiveRecursively(false);
								LoginParent.SetActiveRecursively(true);
								if (!IsCloseButton)
								{
									if (CloseLogin)
									{
										CloseLogin.SetActiveRecursively(false);
									}
								}
								isResendVerification = true;
								_PGS.ProgressIndicator(false);
								_PGS.SavePlayerPrefabs();
							}
							break;
						// Opens the web page in the device's browser.
						case "14_GarviZoLogo":
							_SFXController.AudioPlaySFX(_PGS.ClickClipNo);
							Application.OpenURL("http://www.garvizo.com");
							break;
					}
				}
			}
		}

		#region Facebook Event Trigger
		/// <summary>
		/// Acts only while isFacebook is set, so a session opened without pressing the button here
		/// is ignored. Clearing the flag limits each press to one Graph request.
		/// </summary>
		private void FacebookLogInSuccessfull()
		{
			if (isFacebook)
			{
				GetCustomInfo(HTTPVerb.GET, "id,name,email,first_name,last_name,gender,picture.type(large),languages,work,age_range,birthday");
				isFacebook = false;
			}
		}

		/// <summary>
		/// Hides the indicator and shows the "306" text; the Facebook flags are left as they are.
		/// </summary>
		private void FacebookLogInFail(P31Error error)
		{
			_PGS.ProgressIndicator(false);
			message = MultilingualManager.GetRegionalText("306", _PGS.Language).Message;
			EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK");
		}

		/// <summary>
		/// Graph request callback. GetCustomInfo clears IsFBLoaded before sending, so an early
		/// return here means a reply has already been handled or a stored Facebook profile was
		/// loaded.
		/// </summary>
		private void CompletionHandler(string error, object result)
		{
			if (_PGS.IsFBLoaded)
			{
				_PGS.ProgressIndicator(false);
				return;
			}
			if (error != null)
			{
				_PGS.ProgressIndicator(false);
				message = MultilingualManager.GetRegionalText("306", _PGS.Language).Message;
				EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK");
				Debug.LogError("FB Graph Eroor:" + error);
			}
			else
			{
				if (!_PGS.IsFBLoaded && regType == "Facebook")
				{
					// ReGenHashTableData flattens the nested reply, and the result is read with
					// colon-joined keys such as "picture:data:url". A missing key, for example
					// when no e-mail was granted, throws KeyNotFoundException.
					Dictionary<string, object> hashtable = result as Dictionary<string, object>;
					Dictionary<string, object> RehashTable = new Dictionary<string, object>();
					GameEngine.ReGenHashTableData(hashtable, ref RehashTable, string.Empty);
					firstName = RehashTable["first_name"].ToString();
					lastName = RehashTable["last_name"].ToString();
					email = RehashTable["email"].ToString();
					photoURL = RehashTable["picture:data:url"].ToString();
					// The profile is filled in, marked verified and logged in, and saved before
					// the server is contacted.
					_PGS.CurrentProfile.EMailID = email;
					_PGS.CurrentProfile.FirstName = firstName;
					_PGS.CurrentProfile.LastName = lastName;
					_PGS.CurrentProfile.IsVerified = "Yes";
					_PGS.CurrentProfile.OS = "Android";
					_PGS.CurrentProfile.RegType = "Facebook";
					_PGS.CurrentProfile.UniqueIDs = new List<string>();
					_PGS.CurrentProfile.Status = "Login";
					_PGS.CurrentProfile.PhotoUrl = photoURL;
					_PGS.SavePlayerPrefabs();
					if (GameEngine.IsInternetConnection())
					{
						statusCode = _WebServiceManagerBase.IsUserExists(email);
					}
					// On 204 an account is created with an empty password and type "Facebook". On
					// 101 the creation time is stamped in UTC as day, short month name, four-digit
					// year and 24-hour time.
					switch (statusCode)
					{
						case 204:
							statusCode = _WebServiceManagerBase.CreateProfile(firstName, lastName, email, string.Empty, "Facebook");
							message = statusCode.ToString();
							if (statusCode == 101)
							{
								_PGS.CurrentProfile.CreateTime = String.Format("{0:dd-MMM-yyyy HH:mm:ss}", DateTime.UtcNow);
								Hashtable hashtable1 = new Hashtable();
								hashtable1.Add("Registration", "By Facebook");
								FuseAPI.RegisterEvent("GarviZo Authentication", hashtable1);
								hashtable1.Clear();
								_PGS.SavePlayerPrefabs();
							}
							// 101 and 207 both set IsFBLoaded, show the "106" text and enter the
							// game with the Facebook name and address.
							if (statusCode == 101 || statusCode == 207)
							{
								_PGS.IsFBLoaded = true;
								_PGS.ProgressIndicator(false);
								message = MultilingualManager.GetRegionalText("106", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
								EnterTheGame(firstName + " " + lastName, email);
							}
							else
							{
								message = statusCode.ToString();
								message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
							}
							break;
						// 207 from the existence check enters the game directly, without creating
						// an account.
						case 207:
							_PGS.ProgressIndicator(false);
							message = MultilingualManager.GetRegionalText("106", _PGS.Language).Message;
							EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
							EnterTheGame(firstName + " " + lastName, email);
							break;
						// Any other code logs the profile out, shows the login panel and sets the
						// resend flag; no alert is shown here.
						default:
							_PGS.CurrentProfile.Status = "LOGOUT";
							SignUpParent.SetActiveRecursively(false);
							LoginParent.SetActiveRecursively(true);
							if (!IsCloseButton)
							{
								if (CloseLogin)
								{
									CloseLogin.SetActiveRecursively(false);
								}
							}
							isResendVerification = true;
							_PGS.ProgressIndicator(false);
							_PGS.SavePlayerPrefabs();
							break;
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Called by the Log In button and after a successful sign-up, both times with the trimmed
		/// CreateProfile address. That is the same value the existence check below reads.
		/// </summary>
		private void EnterLogin(string email, string password)
		{
			data = new Dictionary<string, string>();
			_PGS.ProgressIndicator(true);
			if (GameEngine.IsInternetConnection())
			{
				statusCode = _WebServiceManagerBase.IsUserExists(CreateProfile.EMailID.Trim());
			}
			message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
			switch (statusCode)
			{
				// On 207 the credentials are sent. 100 copies the server's fields into the profile
				// and enters the game, 201 shows its text, and any other result shows nothing
				// before the progress dialog is hidden.
				case 207:
					int result = _WebServiceManagerBase.LoginUser(email, password, ref data);
					message = MultilingualManager.GetRegionalText(result.ToString(), _PGS.Language).Message;
					if (result == 100)
					{
						// Dictionary keys are case-sensitive, so "Firstname" and "EmailID" must
						// match the reply exactly.
						_PGS.CurrentProfile.UserID = data["UserID"];
						_PGS.CurrentProfile.EMailID = data["EmailID"];
						_PGS.CurrentProfile.FirstName = data["Firstname"];
						_PGS.CurrentProfile.LastName = data["Lastname"];
						_PGS.CurrentProfile.CreateTime = data["datetime"];
						_PGS.CurrentProfile.IsVerified = data["Verified"];
						_PGS.CurrentProfile.OS = "Android";
						_PGS.CurrentProfile.RegType = "EMail";
						_PGS.CurrentProfile.Status = "Login";
						_PGS.CurrentProfile.UniqueIDs = new List<string>();
						regType = "EMail";
						isFreshLogin = true;
						_PGS.SavePlayerPrefabs();
						// After a sign-up isSignup is still true here, so EnterTheGame skips the
						// welcome alert; it is cleared afterwards so a plain login shows it.
						EnterTheGame(data["Firstname"] + " " + data["Lastname"], data["EmailID"]);
						isSignup = false;
						break;
					}
					if (result == 201)
					{
						isFreshLogin = false;
						_PGS.ProgressIndicator(false);
						EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
						break;
					}
					break;
				// 204 only shows the text for that code.
				case 204:
					_PGS.ProgressIndicator(false);
					EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
					break;
				// Any status other than 207 or 204 logs the user out, shows its message and sets the
				// resend-verification flag, so "OK" on that alert asks the server to resend the
				// mail.
				default:
					_PGS.CurrentProfile.Status = "LOGOUT";
					SignUpParent.SetActiveRecursively(false);
					LoginParent.SetActiveRecursively(true);
					if (!IsCloseButton)
					{
						if (CloseLogin)
						{
							CloseLogin.SetActiveRecursively(false);
						}
					}
					isResendVerification = true;
					_PGS.ProgressIndicator(false);
					_PGS.SavePlayerPrefabs();
					EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
					break;
			}
			// Runs after every branch, closing the native dialog opened by the Log In button;
			// _PGS.ProgressIndicator is switched separately.
			EtceteraAndroid.hideProgressDialog();
		}

		/// <summary>
		/// Shared exit into the game, used by Start, the buttons, CompletionHandler and EnterLogin.
		/// Each "@" in the id becomes "+" before the id names the scores file. A guest gets
		/// "Scores_Guest.txt" in the persistent data folder.
		/// </summary>
		public void EnterTheGame(string displayName, string id)
		{
			id = id.Replace("@", "+");
			GS.UserInfo.displayName = displayName;
			GS.UserInfo.id = id;
			GS.dirScores = Application.persistentDataPath;
			GS.fileScores = GS.dirScores + "/Scores_" + id + ".txt";
			DirectoryInfo dataDir = new DirectoryInfo(Application.persistentDataPath);
			// The folder is listed before the branch, but the list is only used for a signed-in
			// id.
			FileInfo[] files = dataDir.GetFiles();
			if (id != "Guest")
			{
				foreach (FileInfo file in files)
				{
					// For a signed-in user every file in the persistent data folder is deleted
					// except the guest files, the profile photo, files ending in this id plus
					// ".txt" (case ignored), and files starting with "GarviZoDetail". Another
					// signed-in user's scores file is therefore removed when a different id signs
					// in here.
					if (file.Name != "Guest.txt" && file.Name != "Scores_Guest.txt" && file.Name != "ProfilePhoto.jpg" && !file.Name.ToLower().EndsWith(id + ".txt", StringComparison.OrdinalIgnoreCase) && !file.Name.StartsWith("GarviZoDetail", StringComparison.OrdinalIgnoreCase))
					{
						File.Delete(file.FullName);
					}
				}

				// Saves, then registers the device when online; the returned code goes into
				// statusCode.
				_PGS.SavePlayerPrefabs();
				if (GameEngine.IsInternetConnection())
				{
					statusCode = _WebServiceManagerBase.RegisterDevice(_PGS.CurrentProfile.EMailID, _PGS.BUNDLE_IDENTIFIER, _PGS.DeviceToken, _PGS.MACAddress, _PGS.IPAddress, _PGS.Country, _PGS.Language);
				}
				// E-mail accounts are checked for verification, and being offline counts as status
				// 1. A 220 reply whose TimeExceed is not "No" logs out, offers a resend and
				// returns before the scene loads. Status 1 also logs out and sets the resend flag,
				// but it does not return, so the scene still loads.
				if (_PGS.CurrentProfile.RegType == "EMail")
				{
					int verifiedStatus;
					IDictionary<string, string> verifyReply = new Dictionary<string, string>();
					if (GameEngine.IsInternetConnection())
					{
						verifiedStatus = _WebServiceManagerBase.IsUserVerified(_PGS.CurrentProfile.EMailID, ref verifyReply);
					}
					else
					{
						verifiedStatus = 1;
					}
					switch (verifiedStatus)
					{
						case 220:
							// TimeExceed is read only for a 220 reply; a reply without that key
							// throws KeyNotFoundException.
							if (verifyReply["TimeExceed"] != "No")
							{
								message = MultilingualManager.GetRegionalText("220", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "Cancel", "OK");
								_PGS.CurrentProfile.Status = "LOGOUT";
								SignUpParent.SetActiveRecursively(false);
								LoginParent.SetActiveRecursively(true);
								if (!IsCloseButton)
								{
									if (CloseLogin)
									{
										CloseLogin.SetActiveRecursively(false);
									}
								}
								isResendVerification = true;
								_PGS.ProgressIndicator(false);
								_PGS.SavePlayerPrefabs();
								return;
							}
							break;
						case 1:
							_PGS.CurrentProfile.Status = "LOGOUT";
							SignUpParent.SetActiveRecursively(false);
							LoginParent.SetActiveRecursively(true);
							if (!IsCloseButton)
							{
								if (CloseLogin)
								{
									CloseLogin.SetActiveRecursively(false);
								}
							}
							isResendVerification = true;
							_PGS.ProgressIndicator(false);
							_PGS.SavePlayerPrefabs();
							break;
						default:
							break;
					}
				}
			}
			else
			{
				// A guest gets a fixed profile marked "LOGOUT" with registration type "Guest".
				_PGS.CurrentProfile.EMailID = "Guest";
				_PGS.CurrentProfile.FirstName = "Guest";
				_PGS.CurrentProfile.LastName = string.Empty;
				_PGS.CurrentProfile.Status = "LOGOUT";
				_PGS.CurrentProfile.RegType = "Guest";
			}
			// The "100" welcome alert appears only for an e-mail account still logged in after a
			// fresh login that was not a sign-up.
			if (_PGS.CurrentProfile.RegType == "EMail")
			{
				if (_PGS.CurrentProfile.Status.ToLower() != "logout")
				{
					if (isFreshLogin && !isSignup)
					{
						EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, MultilingualManager.GetRegionalText("100", _PGS.Language).Message, "OK!");
					}
				}
			}
			// Clears the static form fields so the next visit starts empty, then saves and resets
			// the profile-screen flags.
			CreateProfile.FirstName = string.Empty;
			CreateProfile.LastName = string.Empty;
			CreateProfile.EMailID = string.Empty;
			CreateProfile.Password = string.Empty;
			CreateProfile.RetypePassword = string.Empty;
			_PGS.SavePlayerPrefabs();
			_PGS.IsProfileChangeCall = false;
			_PGS.IsProfileOn = false;
			_PGS.ProgressIndicator(false);
			// On the first non-guest entry, isFirstLogin is set and saved, the reward alert is
			// shown and the registration type is recorded. Every other entry, a repeat sign-in
			// included, is recorded as "Guest".
			if (!_PGS.CurrentProfile.isFirstLogin && id != "Guest")
			{
				_PGS.CurrentProfile.isFirstLogin = true;
				_PGS.SavePlayerPrefabs();
				EtceteraAndroid.showAlert("Congratulations","You have been rewarded with one free track...!","OK");
				Hashtable hashtable = new Hashtable();
				hashtable.Add("Login By", _PGS.CurrentProfile.RegType);
				FuseAPI.RegisterEvent("Log-In", hashtable);
				hashtable.Clear();
			}
			else
			{
				Hashtable hashtable = new Hashtable();
				hashtable.Add("Login By","Guest");
				FuseAPI.RegisterEvent("Log-In", hashtable);
				hashtable.Clear();
			}
			// Loads the configured scene. Unless this object is kept across loads it is destroyed,
			// and OnDestroy removes the Facebook handlers.
			Application.LoadLevel(_PGS.SceneToLoad);
		}

		#region FaceBook SDK CallBacks here we need
		/// <summary>
		/// Builds a Graph path such as "me?fields=id,name,..." and clears IsFBLoaded, so
		/// CompletionHandler processes the reply instead of returning early.
		/// </summary>
		private void GetCustomInfo(HTTPVerb type, string requireData)
		{
			string query = "me?fields=" + requireData;
			_PGS.IsFBLoaded = false;
			Facebook.instance.graphRequest(query, type, CompletionHandler);
		}
		#endregion

		/// <summary>
		/// Alert clicks are heard only while the component is enabled. The Facebook handlers last
		/// from Awake to OnDestroy.
		/// </summary>
		private void OnEnable()
		{
			EtceteraAndroidManager.alertButtonClickedEvent += AlertButtonClickd;
		}

		private void OnDisable()
		{
			EtceteraAndroidManager.alertButtonClickedEvent -= AlertButtonClickd;
		}

		void OnDestroy()
		{
			FacebookManager.sessionOpenedEvent -= FacebookLogInSuccessfull;
			FacebookManager.loginFailedEvent -= FacebookLogInFail;
		}

		/// <summary>
		/// Receives the label of the clicked native button. It handles the forgot-password answer
		/// first, then a pending resend, and always hides the progress indicator at the end.
		/// </summary>
		private void AlertButtonClickd(string text)
		{
			if(isForgotPasswordClicked)
			{
				// Only the exact label "Ok" sends the request; "Cancel" falls through to the final
				// indicator reset.
				if(text == "Ok")
				{
					statusCode = _WebServiceManagerBase.ForgetPassword(CreateProfile.EMailID.Trim());
					message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
					_PGS.ProgressIndicator(false);
					EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
				}
			}
			// Any of four OK spellings asks for a new verification mail for the current profile's
			// address. 109 and 309 show their text and the login panel; any other code clears the
			// form.
			if (isResendVerification)
			{
				if (text == "OK" || text == "OK!" || text == "ok!" || text == "ok")
				{

					if (!string.IsNullOrEmpty(_PGS.CurrentProfile.EMailID))
					{

						int result = _WebServiceManagerBase.ResendVerification(_PGS.CurrentProfile.EMailID);
						switch (result)
						{
							case 109:
								message = MultilingualManager.GetRegionalText("109", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK");
								_PGS.CurrentProfile.Status = "LOGOUT";
								SignUpParent.SetActiveRecursively(false);
								LoginParent.SetActiveRecursively(true);
								if (!IsCloseButton)
								{
									if (CloseLogin)
									{
										CloseLogin.SetActiveRecursively(false);
									}
								}
								_PGS.ProgressIndicator(false);
								_PGS.SavePlayerPrefabs();
								isResendVerification = false;
								break;
							case 309:
								message = MultilingualManager.GetRegionalText("309", _PGS.Language).Message;
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK");
								_PGS.CurrentProfile.Status = "LOGOUT";
								SignUpParent.SetActiveRecursively(false);
								LoginParent.SetActiveRecursively(true);
								if (!IsCloseButton)
								{
									if (CloseLogin)
									{
										CloseLogin.SetActiveRecursively(false);
									}
								}
								_PGS.ProgressIndicator(false);
								_PGS.SavePlayerPrefabs();
								isResendVerification = false;
								break;
							default:
								CreateProfile.FirstName = string.Empty;
								CreateProfile.LastName = string.Empty;
								CreateProfile.EMailID = string.Empty;
								CreateProfile.Password = string.Empty;
								CreateProfile.RetypePassword = string.Empty;
								_PGS.SavePlayerPrefabs();
								_PGS.IsProfileChangeCall = false;
								_PGS.IsProfileOn = false;
								isResendVerification = false;
								_PGS.ProgressIndicator(false);
								break;
						}
					}
				}
				// Runs for any click while the resend flag is set, Cancel included, so a resend is
				// offered once per alert. The flag is cleared before the 109 or 309 alert's own OK
				// arrives, so that click does not resend again.
				CreateProfile.FirstName = string.Empty;
				CreateProfile.LastName = string.Empty;
				CreateProfile.EMailID = string.Empty;
				CreateProfile.Password = string.Empty;
				CreateProfile.RetypePassword = string.Empty;
				_PGS.SavePlayerPrefabs();
				_PGS.IsProfileChangeCall = false;
				_PGS.IsProfileOn = false;
				isResendVerification = false;
				_PGS.ProgressIndicator(false);
			}
			// Every alert click ends with the progress indicator hidden, whatever branch ran.
			_PGS.ProgressIndicator(false);
		}
	}
	#endregion
}
