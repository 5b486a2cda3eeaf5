/*
 * Runs the profile screen: it shows the current player's name, e-mail and photo, lets the player
 * edit the first and last name or change the password with the on-screen keyboard, and offers log
 * in, sign up and profile change actions. Update routes taps by the name of the collider hit under
 * the profile camera: a press focuses a text field and opens a keyboard, and a release triggers a
 * button. The static name and password strings hold pending edits between frames until Confirm
 * sends them to the web service or Cancel clears them. Each frame Update also slides the camera
 * towards a target height and redraws the focused field with a blinking cursor. OnProfile and
 * OffProfile show and hide the whole panel, and OffProfile raises CloseButtonCall.
 */
using System;
using System.Collections;
using System.IO;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Engine.GoKart;
using UnityEngine;

public class ProfileMainMenu : MonoBehaviour
{
	#region Declaration for Member Variable

	public Camera ProfileCam;

	/// <summary>
	/// Text fields on screen; Update writes typed text into them, adding the cursor character or,
	/// for passwords, one asterisk per character.
	/// </summary>
	public TextMesh TMFirstName, TMLastName, TMOldPassword, TMNewPassword, TMRetypePassword;
	public TextMesh TMProfileName, TMProfileEmailId;

	public GameObject Profile;
	public GameObject GroupProfileInfo, GroupEditProfileInfo;
	public GameObject ButtonEditProfile, ButtonChangeProfile, ButtonSignUp, ButtonLogin;
	public GameObject ProfileDialogBox;
	public GameObject PInfoCloseButton, PInfoEditCloseButton;

	public TextMesh TMDialogBoxText;
	public Material ProfilePictureMat;
	public Texture2D DefaultProfilePic;
	public bool IsCloseButton;

	/// <summary>
	/// Index 0 is used for the eight-asterisk placeholder shown when a password field is left
	/// empty, and index 1 while the player types or once text has been entered.
	/// </summary>
	public Material[] FontMat = new Material[2];
	/// <summary>
	/// Asterisk string for whichever password field has focus; the three password fields share it
	/// because only one can have focus at a time.
	/// </summary>
	private string passwordMask = string.Empty;

	/// <summary>
	/// Pending edits kept between frames; an empty name here means that name was not edited, which
	/// Confirm uses to decide whether to call the web service.
	/// </summary>
	public static string FirstName = string.Empty;
	public static string LastName = string.Empty;
	public static string OldPassword = string.Empty;
	public static string NewPassword = string.Empty;
	public static string RetypePassword = string.Empty;

	/// <summary>
	/// True while a keyboard field has focus; the camera then moves towards camYOffset, otherwise
	/// back to 0.9.
	/// </summary>
	public static bool isMoveScreen = false;

	#region Variable for Multilingual Support

	public TextMesh MLEditProfileButton;
	public TextMesh MLChangeProfileButoon;
	public TextMesh MLSignupButton;
	public TextMesh MLLoginButton;
	public TextMesh MLEditProfileTitle;
	public TextMesh MLChangePasswordText;
	public TextMesh MLOldPasswordHeading;
	public TextMesh MLNewPasswordHeading;
	public TextMesh MLRetypePasswordHeading;
	public TextMesh MLConfirmHeading;
	public TextMesh MLCancelHeading;
	public TextMesh MLAlertBackButton;
	public TextMesh MLAlertProceedButton;

	#endregion

	/// <summary>
	/// Last text shown in an alert or dialog and the last status code from the web service; Confirm
	/// sets statusCode back to -1 each time it runs.
	/// </summary>
	private static string message = string.Empty;
	private static int statusCode = -1;

	/// <summary>
	/// Focus flags; at most one is set at a time, because each press clears all of them before the
	/// switch sets the one for the field that was tapped.
	/// </summary>
	private bool isOldPassword;
	private bool isNewPassword;
	private bool isRetypeNewPassword;
	private bool isFirstName;
	private bool isLastName;

	private Ray ray;
	private RaycastHit hit;
	private TouchScreenKeyboard keyboard;
	/// <summary>
	/// Time of the last cursor blink; isCursor flips each time CURSOR_SPEED seconds have passed
	/// since it.
	/// </summary>
	private DateTime lastCursorToggle;

	private bool isCursor;
	/// <summary>
	/// Set when the retype-password field is tapped and cleared after one second by WaitTime, or
	/// earlier when the keyboard finishes or closes; while set, Cancel taps are ignored.
	/// </summary>
	private bool isEditMoving;
	/// <summary>
	/// Camera height target while a field has focus; the password fields use a lower value than the
	/// name fields.
	/// </summary>
	private float camYOffset;

	/// <summary>
	/// Raised by OffProfile before the panel is hidden, so other components can react to the
	/// profile closing.
	/// </summary>
	public static event Action CloseButtonCall;

	#endregion
	#region Unity Methods

	/// <summary>
	/// Sets up the panel once: localised labels, the hidden dialog box, name and e-mail text, and
	/// the profile photo.
	/// </summary>
	private void Start()
	{
		#region Multilingual Support

		// Each label is replaced only if it is assigned in the scene, so a missing label is
		// skipped; the title and password text reuse the edit and change button entries.
		if (_PGS.IsMultilingual)
		{
			if (MLEditProfileButton)
			{
				MLEditProfileButton.text = _PGS.MLEditProfileButton.Message;
				MLEditProfileButton.font = _PGS.MLEditProfileButton.LanguageFont;
				MLEditProfileButton.renderer.material = _PGS.MLEditProfileButton.FontMaterial;
			}
			if (MLChangeProfileButoon)
			{
				MLChangeProfileButoon.text = _PGS.MLChangeProfileButton.Message;
				MLChangeProfileButoon.font = _PGS.MLChangeProfileButton.LanguageFont;
				MLChangeProfileButoon.renderer.material = _PGS.MLChangeProfileButton.FontMaterial;
			}
			if (MLSignupButton)
			{
				MLSignupButton.text = _PGS.MLSignUpButton.Message;
				MLSignupButton.font = _PGS.MLSignUpButton.LanguageFont;
				MLSignupButton.renderer.material = _PGS.MLSignUpButton.FontMaterial;
			}
			if (MLLoginButton)
			{
				MLLoginButton.text = _PGS.MLLoginButton.Message;
				MLLoginButton.font = _PGS.MLLoginButton.LanguageFont;
				MLLoginButton.renderer.material = _PGS.MLLoginButton.FontMaterial;
			}
			if (MLEditProfileTitle)
			{
				MLEditProfileTitle.text = _PGS.MLEditProfileButton.Message;
				MLEditProfileTitle.font = _PGS.MLEditProfileButton.LanguageFont;
				MLEditProfileTitle.renderer.material = _PGS.MLEditProfileButton.FontMaterial;
			}
			if (MLChangePasswordText)
			{
				MLChangePasswordText.text = _PGS.MLChangeProfileButton.Message;
				MLChangePasswordText.font = _PGS.MLChangeProfileButton.LanguageFont;
				MLChangePasswordText.renderer.material = _PGS.MLChangeProfileButton.FontMaterial;
			}
			if (MLOldPasswordHeading)
			{
				MLOldPasswordHeading.text = _PGS.MLCurrentPassword.Message;
				MLOldPasswordHeading.font = _PGS.MLCurrentPassword.LanguageFont;
				MLOldPasswordHeading.renderer.material = _PGS.MLCurrentPassword.FontMaterial;
			}
			if (MLNewPasswordHeading)
			{
				MLNewPasswordHeading.text = _PGS.MLNewPassword.Message;
				MLNewPasswordHeading.font = _PGS.MLNewPassword.LanguageFont;
				MLNewPasswordHeading.renderer.material = _PGS.MLNewPassword.FontMaterial;
			}
			if (MLRetypePasswordHeading)
			{
				MLRetypePasswordHeading.text = _PGS.MLRetypePasswordHeading.Message;
				MLRetypePasswordHeading.font = _PGS.MLRetypePasswordHeading.LanguageFont;
				MLRetypePasswordHeading.renderer.material = _PGS.MLRetypePasswordHeading.FontMaterial;
			}
			if (MLConfirmHeading)
			{
				MLConfirmHeading.text = _PGS.MLConfirmButton.Message;
				MLConfirmHeading.font = _PGS.MLConfirmButton.LanguageFont;
				MLConfirmHeading.renderer.material = _PGS.MLConfirmButton.FontMaterial;
			}
			if (MLCancelHeading)
			{
				MLCancelHeading.text = _PGS.MLCancelButton.Message;
				MLCancelHeading.font = _PGS.MLCancelButton.LanguageFont;
				MLCancelHeading.renderer.material = _PGS.MLCancelButton.FontMaterial;
			}
			if (MLAlertBackButton)
			{
				MLAlertBackButton.text = _PGS.MLBackButton.Message;
				MLAlertBackButton.font = _PGS.MLBackButton.LanguageFont;
				MLAlertBackButton.renderer.material = _PGS.MLBackButton.FontMaterial;
			}
			if (MLAlertProceedButton)
			{
				MLAlertProceedButton.text = _PGS.MLProceedButton.Message;
				MLAlertProceedButton.font = _PGS.MLProceedButton.LanguageFont;
				MLAlertProceedButton.renderer.material = _PGS.MLProceedButton.FontMaterial;
			}
		}

		#endregion

		// The change-profile confirmation dialog starts hidden and is shown only by the
		// change-profile button.
		ProfileDialogBox.SetActiveRecursively(false);
		#region For Defining Name and Photo in Profile Windows

		// Status is compared in lower case, so the "LOGOUT" value written by the log in, sign up
		// and proceed buttons counts as logged out and the panel shows "Guest".
		if (_PGS.CurrentProfile.Status.ToLower() != "logout")
		{
			TMProfileName.text = _PGS.CurrentProfile.FirstName + " " + _PGS.CurrentProfile.LastName;
			TMProfileEmailId.text = _PGS.CurrentProfile.EMailID;
		}
		else
		{
			TMProfileName.text = "Guest";
			TMProfileEmailId.text = string.Empty;
		}

		TMFirstName.text = _PGS.CurrentProfile.FirstName;
		TMLastName.text = _PGS.CurrentProfile.LastName;

		// Hides the native input line above the touch keyboard, so typed text appears only in the
		// TextMesh fields.
		TouchScreenKeyboard.hideInput = true;

		// The photo is fetched only for a logged-in profile of that registration type; every other
		// case shows DefaultProfilePic.
		if (_PGS.CurrentProfile.RegType == "Facebook" && _PGS.CurrentProfile.Status.ToLower() != "logout")
		{
			StartCoroutine(GetPhoto(_PGS.CurrentProfile.PhotoUrl));
		}
		else
		{
			ProfilePictureMat.mainTexture = DefaultProfilePic;
		}

		#endregion
	}

	/// <summary>
	/// Reads presses and releases on mouse button 0, moves the camera, and updates the focused
	/// field from the keyboard, in that order every frame.
	/// </summary>
	private void Update()
	{
		#region MouseDown
		if(Input.GetMouseButtonDown(0))
		{
			// Only colliders within 100 units of the profile camera are hit; a tap on nothing
			// leaves focus and flags unchanged.
			ray = ProfileCam.ScreenPointToRay(Input.mousePosition);

			if (Physics.Raycast(ray, out hit, 100))
			{
				string objName = hit.collider.name;

				// Before focus moves, the password field losing focus gets its asterisks back
				// without the cursor, and passwordMask is emptied for the next field.
				if (isOldPassword)
				{
					TMOldPassword.text = passwordMask;
					passwordMask = string.Empty;
				}
				if (isNewPassword)
				{
					TMNewPassword.text = passwordMask;
					passwordMask = string.Empty;
				}
				if (isRetypeNewPassword)
				{
					TMRetypePassword.text = passwordMask;
					passwordMask = string.Empty;
				}

				// Removes the blinking cursor character from either end of both name fields, since
				// the cursor may have been drawn at the moment of the tap.
				TMFirstName.text = TMFirstName.text.Trim(new char[] { _PGS.Cursor });
				TMLastName.text = TMLastName.text.Trim(new char[] { _PGS.Cursor });

				isFirstName = false;
				isLastName = false;

				isOldPassword = false;
				isNewPassword = false;
				isRetypeNewPassword = false;

				switch(objName)
				{
					case "BGFName":
                        _SFXController.AudioPlaySFX(_PGS.TouchClipNo);
						// Resetting lastCursorToggle restarts the cursor blink at each new focus.
						lastCursorToggle = DateTime.UtcNow;

						isFirstName = true;

						// Opens an ASCII keyboard with no autocorrection, multiline, secure or
						// alert mode, then copies any existing name into it so editing continues
						// from the current text.
						keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, false, false);

						if (!string.IsNullOrEmpty(TMFirstName.text))
						{
							keyboard.text = FirstName = TMFirstName.text;
						}

						// Starts sliding the camera up so the field stays visible above the
						// keyboard.
						isMoveScreen = true;
						camYOffset = _PGS.CamYKeyboard;

						break;
					case "BGLName":
                        _SFXController.AudioPlaySFX(_PGS.TouchClipNo);
						lastCursorToggle = DateTime.UtcNow;

						isLastName = true;

						keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.ASCIICapable, false, false, false, false);

						if (!string.IsNullOrEmpty(TMLastName.text))
						{
							keyboard.text = LastName = TMLastName.text;
						}

						isMoveScreen = true;
						camYOffset = _PGS.CamYKeyboard;

						break;
					case "BGOPassword":
                        _SFXController.AudioPlaySFX(_PGS.TouchClipNo);
						lastCursorToggle = DateTime.UtcNow;

						isOldPassword = true;

						// Password keyboards open in secure mode and always start empty; the field
						// is cleared so the old placeholder does not remain.
						keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.EmailAddress, false, false, true, false);

						TMOldPassword.text = string.Empty;
						TMOldPassword.gameObject.renderer.material = FontMat[1];

						isMoveScreen = true;
						// Passwords sit lower on the panel, so their target is CamYKeyboard
						// reduced by CamYOffsetKeyboard.
						camYOffset = _PGS.CamYKeyboard - _PGS.CamYOffsetKeyboard;

						break;
					case "BGNPassword":
                        _SFXController.AudioPlaySFX(_PGS.TouchClipNo);
						lastCursorToggle = DateTime.UtcNow;

						isNewPassword = true;

						keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.EmailAddress, false, false, true, false);

						TMNewPassword.text = string.Empty;
						TMNewPassword.gameObject.renderer.material = FontMat[1];

						isMoveScreen = true;
						camYOffset = _PGS.CamYKeyboard - _PGS.CamYOffsetKeyboard;

						break;
					case "BGRTNPassword":
                        _SFXController.AudioPlaySFX(_PGS.TouchClipNo);
						lastCursorToggle = DateTime.UtcNow;

						isRetypeNewPassword = true;

						keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.EmailAddress, false, false, true, false);

						TMRetypePassword.text = string.Empty;
						TMRetypePassword.gameObject.renderer.material = FontMat[1];

						isMoveScreen = true;

						// Blocks Cancel for one second after this field is tapped; WaitTime clears
						// the flag.
						isEditMoving = true;
						StartCoroutine(WaitTime());

						camYOffset = _PGS.CamYKeyboard - _PGS.CamYOffsetKeyboard;

						break;
				}
			}
		}
		#endregion
		#region MouseUp
		if (Input.GetMouseButtonUp(0))
		{
			ray = ProfileCam.ScreenPointToRay(Input.mousePosition);

			if (Physics.Raycast(ray, out hit, 100))
			{
				string objName = hit.collider.name;

				switch (objName)
				{
					case "05_ChangeProfile":

                        _SFXController.AudioPlaySFX(_PGS.ClickClipNo);
						// The dialog text depends on login state; Proceed or Back in the dialog
						// then decides what happens.
						if (_PGS.CurrentProfile.Status.ToLower() != "logout")
						{
							message = MultilingualManager.GetRegionalText("107", _PGS.Language).Message;
						}
						else
						{
							message = MultilingualManager.GetRegionalText("108", _PGS.Language).Message;
						}
						TMDialogBoxText.text = message;
						ProfileDialogBox.SetActiveRecursively(true);

						break;
					case "04_EditProfile":
                        _SFXController.AudioPlaySFX(_PGS.ClickClipNo);

						// Opening the editor discards pending name edits and resets both fields to
						// the stored profile names.
						FirstName = LastName = string.Empty;

						TMFirstName.text = _PGS.CurrentProfile.FirstName;
						TMLastName.text = _PGS.CurrentProfile.LastName;

						isMoveScreen = false;

						isEditMoving = false;
						// Closes any open keyboard so no field keeps receiving text after the view
						// changes.
						if (keyboard != null) keyboard.active = false;

						GroupProfileInfo.SetActiveRecursively(false);
						GroupEditProfileInfo.SetActiveRecursively(true);


						// Close buttons are hidden unless IsCloseButton is set; the null checks
						// allow scenes without them.
						if (!IsCloseButton && PInfoCloseButton && PInfoEditCloseButton)
						{
							PInfoCloseButton.SetActiveRecursively(false);
							PInfoEditCloseButton.SetActiveRecursively(false);
						}

						break;
					// Cancel restores the stored names, drops pending name edits and returns to
					// the info view; passwords are not cleared here.
					case "11_Cancel":
						if (isEditMoving)
						{
							break;
						}

                        _SFXController.AudioPlaySFX(_PGS.ClickClipNo);

						TMFirstName.text = _PGS.CurrentProfile.FirstName;
						TMLastName.text = _PGS.CurrentProfile.LastName;

						FirstName = LastName = string.Empty;

						if (keyboard != null) keyboard.active = false;

						GroupEditProfileInfo.SetActiveRecursively(false);
						GroupProfileInfo.SetActiveRecursively(true);


						if (!IsCloseButton && PInfoCloseButton && PInfoEditCloseButton)
						{
							PInfoCloseButton.SetActiveRecursively(false);
							PInfoEditCloseButton.SetActiveRecursively(false);
						}

						ButtonLogin.SetActiveRecursively(false);
						ButtonSignUp.SetActiveRecursively(false);

						break;
					case "10_Confirm":
                        _SFXController.AudioPlaySFX(_PGS.ClickClipNo);

						if (keyboard != null) keyboard.active = false;

						#region Edit Part

						// isSuccess decides at the end whether the editor closes; any failed step
						// below sets it false and keeps the editor open with the player's input.
						bool isSuccess = true;
						statusCode = -1;

						// An empty or blank name shows an alert and returns from Update, so
						// nothing is sent or saved and the camera and cursor steps wait for the
						// next frame.
						if(string.IsNullOrEmpty(TMFirstName.text.Trim()))
						{	
							message = MultilingualManager.GetRegionalText("205", _PGS.Language).Message;
							EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
							return;
						}
						else if (string.IsNullOrEmpty(TMLastName.text.Trim()))
						{
							message = MultilingualManager.GetRegionalText("206", _PGS.Language).Message;
							EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
							return;
						}

						// The web service is called only if a name was edited this session; with
						// no edit, isSuccess stays true and only the local profile is rewritten.
						if (!string.IsNullOrEmpty(FirstName) || !string.IsNullOrEmpty(LastName))
						{
							FirstName = TMFirstName.text;
							LastName = TMLastName.text;

							// Removes every character above code 255; for "A€B" the euro sign at
							// index 1 is removed and i steps back so the new index 1, "B", is
							// checked next.
							for(int i = 0; i < FirstName.Length; i++)
							{
								if (Convert.ToInt32(FirstName.ToCharArray()[i]) > 255)
								{
									FirstName = FirstName.Remove(i--, 1);
								}
							}

							for (int i = 0; i < LastName.Length; i++)
							{
								if (Convert.ToInt32(LastName.ToCharArray()[i]) > 255)
								{
									LastName = LastName.Remove(i--, 1);
								}
							}

							// A 302 reply or no connection stops the local save; any other status
							// code is shown and counts as success.
							if(GameEngine.IsInternetConnection())
							{
                                statusCode = _WebServiceManagerBase.UpdateProfile(FirstName, LastName, _PGS.CurrentProfile.EMailID, _PGS.CurrentProfile.UserID);

								message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
								if(statusCode==302)
								{
									isSuccess = false;
								}
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
							}
							else
							{
								EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, "Internet Connection Not Available", "OK!");
								isSuccess = false;
							}

							FirstName = string.Empty;
							LastName = string.Empty;
						}

						// isSuccess stays true when no name was sent or the update did not return 302.
						// Only then is the local profile overwritten and saved.
						if (isSuccess)
						{
							_PGS.CurrentProfile.FirstName = TMFirstName.text;
							_PGS.CurrentProfile.LastName = TMLastName.text;

							for (int i = 0; i < _PGS.CurrentProfile.FirstName.Length; i++)
							{
								if (Convert.ToInt32(_PGS.CurrentProfile.FirstName.ToCharArray()[i]) > 255)
								{
									_PGS.CurrentProfile.FirstName = _PGS.CurrentProfile.FirstName.Remove(i--, 1);
								}
							}

							for (int i = 0; i < _PGS.CurrentProfile.LastName.Length; i++)
							{
								if (Convert.ToInt32(_PGS.CurrentProfile.LastName.ToCharArray()[i]) > 255)
								{
									_PGS.CurrentProfile.LastName = _PGS.CurrentProfile.LastName.Remove(i--, 1);
								}
							}

							TMProfileName.text = _PGS.CurrentProfile.FirstName + " " + _PGS.CurrentProfile.LastName;
							_PGS.SavePlayerPrefabs();
						}

						#endregion
						#region Changed Password
						// Password change runs only when all three password fields hold text;
						// otherwise this block is skipped and isSuccess reflects the name update
						// alone.
						if (!string.IsNullOrEmpty(OldPassword) && !string.IsNullOrEmpty(NewPassword) && !string.IsNullOrEmpty(RetypePassword))
						{
							for (int i = 0; i < OldPassword.Length; i++)
							{
								if (Convert.ToInt32(OldPassword.ToCharArray()[i]) > 255)
								{
									OldPassword = OldPassword.Remove(i--, 1);
								}
							}

							for (int i = 0; i < NewPassword.Length; i++)
							{
								if (Convert.ToInt32(NewPassword.ToCharArray()[i]) > 255)
								{
									NewPassword = NewPassword.Remove(i--, 1);
								}
							}

							for (int i = 0; i < RetypePassword.Length; i++)
							{
								if (Convert.ToInt32(RetypePassword.ToCharArray()[i]) > 255)
								{
									RetypePassword = RetypePassword.Remove(i--, 1);
								}
							}

							// Both new entries must match before the rule check; a mismatch or a
							// failed pattern shows a message without calling the web service.
							if (NewPassword == RetypePassword)
							{
								if (!_ProfileSettings.RGXPassword.IsMatch(NewPassword))
								{
									isSuccess = false;
									message = MultilingualManager.GetRegionalText("216", _PGS.Language).Message;
								}
								else if (GameEngine.IsInternetConnection())
								{
                                    statusCode = _WebServiceManagerBase.ChangePassword(_PGS.CurrentProfile.EMailID, OldPassword, NewPassword, _PGS.CurrentProfile.UserID);
									
									message = MultilingualManager.GetRegionalText(statusCode.ToString(), _PGS.Language).Message;
									// Only status 103 counts as a changed password; then the three
									// pending passwords are cleared, any other code keeps them for
									// another try.
									if (statusCode != 103)
									{
										isSuccess = false;
									}
									else
									{
										OldPassword = string.Empty;
										NewPassword = string.Empty;
										RetypePassword = string.Empty;
									}
								}
								else
								{
									message = "Internet Connection Not Available";
									isSuccess = false;
								}
							}
							else
							{
								isSuccess = false;
								message = MultilingualManager.GetRegionalText("217", _PGS.Language).Message;
							}

							// One alert covers every password outcome, carrying whichever message
							// was set above.
							EtceteraAndroid.showAlert(_PGS.MLProfileMessageBoxTitle, message, "OK!");
						}
						#endregion
						// On success all pending edits are cleared and the info view is restored
						// with the same button layout rules as OnProfile.
						if (isSuccess)
						{
							FirstName = string.Empty;
							LastName = string.Empty;

							OldPassword = string.Empty;
							NewPassword = string.Empty;
							RetypePassword = string.Empty;

							GroupEditProfileInfo.SetActiveRecursively(false);
							GroupProfileInfo.SetActiveRecursively(true);


							if (!IsCloseButton && PInfoCloseButton && PInfoEditCloseButton)
							{
								PInfoCloseButton.SetActiveRecursively(false);
								PInfoEditCloseButton.SetActiveRecursively(false);
							}

							if (_PGS.CurrentProfile.Status.ToLower() != "logout")
							{
								ButtonSignUp.SetActiveRecursively(false);
								ButtonLogin.SetActiveRecursively(false);

								// Profiles whose RegType is not "EMail" lose the edit button, and
								// the change button moves to x = 0 to fill its place.
								if (_PGS.CurrentProfile.RegType != "EMail")
								{
									ButtonEditProfile.SetActiveRecursively(false);
									ButtonChangeProfile.transform.localPosition = new Vector3(0, ButtonChangeProfile.transform.localPosition.y, ButtonChangeProfile.transform.localPosition.z);
								}
							}
							else
							{
								ButtonEditProfile.SetActiveRecursively(false);
								ButtonChangeProfile.SetActiveRecursively(false);
							}
						}

						// Confirm also closes the dialog box in every case that reaches this line.
						ProfileDialogBox.SetActiveRecursively(false);

						break;
					// Logging out from the dialog marks the profile as logged out, forces a fresh
					// photo download and a profile change, saves, then reloads the scene named in
					// _PGS.SceneName.
					case "05_Proceed":
                        _SFXController.AudioPlaySFX(_PGS.ClickClipNo);

						_PGS.IsLoginForScreen = false;
						_PGS.CurrentProfile.Status = "LOGOUT";
						_PGS.IsProfileChangeCall = true;
						_PGS.CurrentProfile.IsPhotoDownloaded = false;
						_PGS.CurrentProfile.isFirstLogin = false;

						_PGS.SavePlayerPrefabs();

						Application.LoadLevel(_PGS.SceneName);

						break;
					case "04_Back":
                        _SFXController.AudioPlaySFX(_PGS.ClickClipNo);

						ProfileDialogBox.SetActiveRecursively(false);

						break;
					// Same steps as Proceed, with IsLoginForScreen false.
					case "07_Log In":
                        _SFXController.AudioPlaySFX(_PGS.ClickClipNo);

						_PGS.IsLoginForScreen = false;
						_PGS.CurrentProfile.Status = "LOGOUT";
						_PGS.IsProfileChangeCall = true;
						_PGS.CurrentProfile.IsPhotoDownloaded = false;
						_PGS.CurrentProfile.isFirstLogin = false;

						_PGS.SavePlayerPrefabs();

						Application.LoadLevel(_PGS.SceneName);

						break;
					// Differs from Log In by setting IsLoginForScreen to true before the scene
					// reloads.
					case "06_Sign Up":
                        _SFXController.AudioPlaySFX(_PGS.ClickClipNo);

						_PGS.IsLoginForScreen = true;
						_PGS.CurrentProfile.Status = "LOGOUT";
						_PGS.IsProfileChangeCall = true;
						_PGS.CurrentProfile.IsPhotoDownloaded = false;

						_PGS.SavePlayerPrefabs();
						
						_PGS.CurrentProfile.isFirstLogin = false;

						Application.LoadLevel(_PGS.SceneName);

						break;
					// Either close button hides the whole panel through OffProfile.
					case "08_CloseButton":
					case "12_CloseButton":
                        _SFXController.AudioPlaySFX(_PGS.ClickClipNo);

						// While the dialog box is open, the close buttons do nothing and Update
						// ends for this frame.
						if (ProfileDialogBox.active) return;

						if (keyboard != null) keyboard.active = false;
						OffProfile();

						break;
				}
			}
		}
		#endregion
		#region Moving Camera
		// Each frame the camera covers a quarter of the remaining height; from 0.9 towards a
		// target of 0.5 it goes 0.9, 0.8, 0.725, and so on.
		if(isMoveScreen)
		{
			ProfileCam.transform.localPosition = new Vector3(ProfileCam.transform.localPosition.x, Mathf.Lerp(ProfileCam.transform.localPosition.y, camYOffset, 0.25f), ProfileCam.transform.localPosition.z);
		}
		else if (!isMoveScreen)
		{
			ProfileCam.transform.localPosition = new Vector3(ProfileCam.transform.localPosition.x, Mathf.Lerp(ProfileCam.transform.localPosition.y, 0.9f, 0.25f), ProfileCam.transform.localPosition.z);
		}
		#endregion
		#region Set Cursor
		// lastCursorToggle is also set when a field is tapped, so the first blink comes 0.8 seconds after focus.
		if (lastCursorToggle.AddSeconds(_PGS.CURSOR_SPEED) < DateTime.UtcNow)
		{
			isCursor = !isCursor;
			lastCursorToggle = DateTime.UtcNow;
		}

		// While the name keyboard is open, text longer than 15 characters is cut back to the first
		// 15 in the keyboard itself, and the field is redrawn with or without the cursor.
		if (isFirstName && keyboard.active)
		{
			if(keyboard.text.Length > 15)
			{
				keyboard.text = keyboard.text.Substring(0, 15);
			}

			FirstName = keyboard.text;

			if (isCursor)
			{
				TMFirstName.text = FirstName + _PGS.Cursor;
			}
			else
			{
				TMFirstName.text = FirstName;
			}
		}

		// When the keyboard is done, the typed text is kept without the cursor, focus ends and the
		// camera returns.
		if (isFirstName && keyboard.done)
		{
			string typed = keyboard.text;
			TMFirstName.text = typed;
			FirstName = typed;
			isFirstName = false;

			isMoveScreen = false;
			isEditMoving = false;
		}

		if (isLastName && keyboard.active)
		{
			if (keyboard.text.Length > 15)
			{
				keyboard.text = keyboard.text.Substring(0, 15);
			}

			LastName = keyboard.text;

			if (isCursor)
			{
				TMLastName.text = LastName + _PGS.Cursor;
			}
			else
			{
				TMLastName.text = LastName;
			}
		}

		if (isLastName && keyboard.done)
		{
			string typed = keyboard.text;
			TMLastName.text = typed;
			LastName = typed;
			isLastName = false;

			isMoveScreen = false;
			isEditMoving = false;
		}

		// The field is rebuilt every frame from the keyboard text: one asterisk per character, so
		// five typed characters show "*****" plus the cursor when isCursor is set.
		if (isOldPassword && keyboard.active)
		{
			TMOldPassword.text = string.Empty;
			passwordMask = string.Empty;

			if (keyboard.text.Length > 15)
			{
				keyboard.text = keyboard.text.Substring(0, 15);
			}

			OldPassword = keyboard.text;

			for (int i = 0; i < OldPassword.Length; i++)
			{
				passwordMask += "*";
			}

			if (isCursor)
			{
				TMOldPassword.text = passwordMask + _PGS.Cursor;
			}
			else
			{
				TMOldPassword.text = passwordMask;
			}
		}

		// On done, an empty password shows the eight-asterisk placeholder in FontMat[0]; any typed
		// text stays as asterisks in FontMat[1].
		if (isOldPassword && keyboard.done)
		{
			OldPassword = keyboard.text;
			isOldPassword = false;

			isMoveScreen = false;
			isEditMoving = false;

			if (string.IsNullOrEmpty(keyboard.text))
			{
				TMOldPassword.text = "********";
				TMOldPassword.gameObject.renderer.material = FontMat[0];
			}
			else
			{
				TMOldPassword.gameObject.renderer.material = FontMat[1];
			}
		}

		if (isNewPassword && keyboard.active)
		{
			TMNewPassword.text = string.Empty;
			passwordMask = string.Empty;

			if (keyboard.text.Length > 15)
			{
				keyboard.text = keyboard.text.Substring(0, 15);
			}

			NewPassword = keyboard.text;

			for (int i = 0; i < NewPassword.Length; i++)
			{
				passwordMask += "*";
			}

			if (isCursor)
			{
				TMNewPassword.text = passwordMask + _PGS.Cursor;
			}
			else
			{
				TMNewPassword.text = passwordMask;
			}
		}

		if (isNewPassword && keyboard.done)
		{
			NewPassword = keyboard.text;
			isNewPassword = false;

			isMoveScreen = false;
			isEditMoving = false;

			if (string.IsNullOrEmpty(keyboard.text))
			{
				TMNewPassword.text = "********";
				TMNewPassword.gameObject.renderer.material = FontMat[0];
			}
			else
			{
				TMNewPassword.gameObject.renderer.material = FontMat[1];
			}
		}

		if (isRetypeNewPassword && keyboard.active)
		{
			TMRetypePassword.text = string.Empty;
			passwordMask = string.Empty;

			if (keyboard.text.Length > 15)
			{
				keyboard.text = keyboard.text.Substring(0, 15);
			}

			RetypePassword = keyboard.text;

			for (int i = 0; i < RetypePassword.Length; i++)
			{
				passwordMask += "*";
			}

			if (isCursor)
			{
				TMRetypePassword.text = passwordMask + _PGS.Cursor;
			}
			else
			{
				TMRetypePassword.text = passwordMask;
			}
		}

		if (isRetypeNewPassword && keyboard.done)
		{
			RetypePassword = keyboard.text;
			isRetypeNewPassword = false;

			isMoveScreen = false;
			isEditMoving = false;

			if (string.IsNullOrEmpty(keyboard.text))
			{
				TMRetypePassword.text = "********";
				TMRetypePassword.gameObject.renderer.material = FontMat[0];
			}
			else
			{
				TMRetypePassword.gameObject.renderer.material = FontMat[1];
			}
		}
		#endregion
		#region Back Key Pressed

		// Covers the back key or any other way the keyboard closes without finishing: the camera
		// returns and Cancel is allowed again.
		if(keyboard!= null && !keyboard.active)
		{
			isMoveScreen = false;
			isEditMoving = false;
		}

		#endregion
	}

	#endregion
	#region Coroutine

	/// <summary>
	/// Clears isEditMoving one second after the retype-password field is tapped.
	/// </summary>
	IEnumerator WaitTime()
	{
		yield return new WaitForSeconds(1f);

		isEditMoving = false;
	}

	/// <summary>
	/// Downloads the photo once and caches it; later calls load the cached file at PhotoPath
	/// instead of the network.
	/// </summary>
	public IEnumerator GetPhoto(string url)
	{
		// IsPhotoDownloaded is reset by the log in, sign up and proceed buttons, so the next
		// profile downloads its own photo.
		if (!_PGS.CurrentProfile.IsPhotoDownloaded)
		{
			WWW www = new WWW(url);

			yield return www;

			if (string.IsNullOrEmpty(www.error))
			{
				Debug.Log("No Error");
				// The image is written to persistentDataPath as ProfilePhoto.jpg and its path, URL
				// and downloaded flag are saved before it is read back into a texture.
				File.WriteAllBytes(Application.persistentDataPath + "/ProfilePhoto.jpg", www.bytes);

				_PGS.CurrentProfile.PhotoPath = Application.persistentDataPath + "/ProfilePhoto.jpg";
				_PGS.CurrentProfile.PhotoUrl = url;
				_PGS.CurrentProfile.IsPhotoDownloaded = true;
				_PGS.SavePlayerPrefabs();

				// LoadImage resizes the empty texture to the image's size; on a download error
				// nothing changes and the material keeps its current texture.
				Texture2D tex = new Texture2D(0, 0);
				byte[] imageData = File.ReadAllBytes(_PGS.CurrentProfile.PhotoPath);
				if (imageData != null)
				{
					tex.LoadImage(imageData);
					ProfilePictureMat.mainTexture = tex;
				}
			}
			else
			{
				Debug.Log("Error : " + www.error);
			}
		}
		else
		{
			Texture2D tex = new Texture2D(0, 0);
			byte[] imageData = File.ReadAllBytes(_PGS.CurrentProfile.PhotoPath);
			if (imageData != null)
			{
				tex.LoadImage(imageData);
				ProfilePictureMat.mainTexture = tex;
			}
		}
	}

	#endregion
	#region Public Methods

	/// <summary>
	/// Raises CloseButtonCall if anyone subscribed, then hides the Profile object and clears
	/// IsProfileOn.
	/// </summary>
	public void OffProfile()
	{
		if (CloseButtonCall != null)
		{
			CloseButtonCall();
		}
		Profile.SetActiveRecursively(false);
		_PGS.IsProfileOn = false;
	}

	/// <summary>
	/// Shows the info view and sets the button layout: logged-in players lose sign up and log in,
	/// and logged-out players lose edit and change profile.
	/// </summary>
	public void OnProfile()
	{
		_PGS.IsProfileOn = true;
		GroupProfileInfo.SetActiveRecursively(true);

		// Unlike Update, this branch does not check the close buttons for null before hiding them.
		if (!IsCloseButton)
		{
			PInfoCloseButton.SetActiveRecursively(false);
			PInfoEditCloseButton.SetActiveRecursively(false);
		}

		if (_PGS.CurrentProfile.Status.ToLower() != "logout")
		{
			ButtonSignUp.SetActiveRecursively(false);
			ButtonLogin.SetActiveRecursively(false);
			if (_PGS.CurrentProfile.RegType != "EMail")
			{
				ButtonEditProfile.SetActiveRecursively(false);
				ButtonChangeProfile.transform.localPosition = new Vector3(0, ButtonChangeProfile.transform.localPosition.y, ButtonChangeProfile.transform.localPosition.z);
			}
		}
		else
		{
			ButtonEditProfile.SetActiveRecursively(false);
			ButtonChangeProfile.SetActiveRecursively(false);
		}
	}

	#endregion
}
