/*
 * Drives the main menu's profile panel through simulated logins and taps. It checks what the panel
 * shows for each registration kind, and how editing, password changes, cancel, changing profile,
 * closing and the profile photo behave. Every test first calls Open, which adds an account to the
 * in-process AccountService, saves a matching profile, enters the menu and opens Settings. Open
 * then clears the recorded requests and alerts, so the assertions see only what the test itself
 * causes. xUnit builds a new instance per test, so the fields Open sets never carry over between
 * tests.
 */
using System;
using System.IO;
using System.Threading;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

/// <summary>The profile panel of the main menu, reached from the login scene.</summary>
public class ProfilePanelTests
{
	/// <summary>
	/// Set by Open and read by the tests; a test can change the account after opening, for example
	/// its UserID, so the service rejects the next update.
	/// </summary>
	AccountService service;
	AccountService.Account account;
	ProfileMainMenu panel;
	MainMenuUI menu;

	/// <summary>
	/// Enters the main menu as a saved player of that kind (or a guest, from the login scene),
	/// goes on from the first launch's difficulty page and opens Settings, on its Profile tab.
	/// </summary>
	void Open (string regType, bool online = true)
	{
		service = Login.Service ();
		// The password "kart99" is the current password that ChangePassword types, and its hash is
		// what that test expects to stay when a change fails.
		account = service.Add ("ada@example.com", "kart99", "Ada", "Lovelace", regType);
		string data = Login.SavedProfile (regType, account.UserID);
		// A guest profile is saved as LOGOUT, so Login.Open stops at the login scene and the guest
		// must tap 11_RegisterLetter to enter the menu.
		if (regType == "Guest") {
			_PGS.CurrentProfile.Status = "LOGOUT";
			_PGS.SavePlayerPrefabs ();
		}
		// The photo URL points at the same service, with photo.png in place of api.php, so a photo
		// download shows up in service.Requests as "/photo.png".
		_PGS.CurrentProfile.PhotoUrl = service.Url.Replace ("api.php", "photo.png");
		// Saved again so the stored profile already holds the photo URL when Login.Open reads it.
		_PGS.SavePlayerPrefabs ();
		Login.Open (data);
		if (regType == "Guest") {
			Scenes.Tap ("11_RegisterLetter");
		}
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		panel = (ProfileMainMenu)UnityEngine.Object.FindObjectsOfType (typeof (ProfileMainMenu)) [0];
		menu = GameObject.Find ("MainMenuUI").GetComponent<MainMenuUI> ();
		Host.Frame ();
		// Continue leaves the first launch's difficulty page; only then can Settings be tapped.
		MainMenuTests.Tap (menu.tContinue, menu.camMain);
		MainMenuTests.Tap (menu.goSettings.transform, menu.camMain);
		// Cleared after entering, so a test's Assert.Empty on requests or alerts covers only its
		// own taps.
		service.Requests.Clear ();
		EtceteraAndroid.AlertsShown.Clear ();
		// Going offline only after the login lets the login itself succeed, and only the later
		// calls find no connection.
		if (!online) {
			Application.internetReachability = NetworkReachability.NotReachable;
		}
	}

	static bool Shown (string name)
	{
		GameObject go = GameObject.Find (name);
		return go != null && go.activeInHierarchy;
	}

	/// <summary>
	/// Guests see the name "Guest", no email, and only Sign Up and Log In; EMail players can edit
	/// and change profile; Facebook players can change profile but not edit.
	/// </summary>
	[Theory]
	[InlineData ("Guest", "Guest", "", false, false, true)]
	[InlineData ("EMail", "Ada Lovelace", "ada@example.com", true, true, false)]
	[InlineData ("Facebook", "Ada Lovelace", "ada@example.com", false, true, false)]
	public void OpeningShowsThePlayerAndTheButtonsForTheirKind (string regType, string name, string email, bool edit, bool change, bool signUpAndLogIn)
	{
		Open (regType);
		Assert.Equal (name, panel.TMProfileName.text);
		Assert.Equal (email, panel.TMProfileEmailId.text);
		Assert.Equal (edit, Shown ("04_EditProfile"));
		Assert.Equal (change, Shown ("05_ChangeProfile"));
		Assert.Equal (signUpAndLogIn, Shown ("06_Sign Up"));
		Assert.Equal (signUpAndLogIn, Shown ("07_Log In"));
		// The panel is the Settings page's: another page hides it.
		MainMenuTests.Tap (menu.goQuickRace.transform, menu.camMain);
		Assert.False (Shown ("ProfileName"));
	}

	[Fact]
	public void EditProfileChecksSendsSavesAndShowsTheName ()
	{
		Open ("EMail");
		Scenes.Tap ("04_EditProfile");
		Assert.True (Shown ("BGFName"));
		// A first name of a single space counts as empty and is rejected with code 205's text
		// before anything is sent.
		Scenes.Type ("BGFName", " ");
		Scenes.Tap ("10_Confirm");
		Assert.Equal (Login.Text ("205"), EtceteraAndroid.LastAlert.Message);
		Scenes.Type ("BGFName", "Grace");
		Scenes.Type ("BGLName", string.Empty);
		Scenes.Tap ("10_Confirm");
		Assert.Equal (Login.Text ("206"), EtceteraAndroid.LastAlert.Message);
		// Neither rejected form reached the service.
		Assert.Empty (service.Requests);

		Scenes.Type ("BGLName", "Hopper");
		Scenes.Tap ("10_Confirm");
		Assert.Equal (Login.Text ("102"), EtceteraAndroid.LastAlert.Message);
		Assert.Equal ("Grace Hopper", panel.TMProfileName.text);
		Assert.Equal ("Hopper", service.Find ("ada@example.com").Lastname);
		Assert.True (Shown ("04_EditProfile"));
		Assert.False (Shown ("BGFName"));
		// Reloading a fresh Profile from player prefs shows that the new first name was saved
		// locally, not only shown.
		_PGS.CurrentProfile = new Profile ();
		_PGS.LoadPlayerPrefabs ();
		Assert.Equal ("Grace", _PGS.CurrentProfile.FirstName);
	}

	[Theory]
	[InlineData (true, "302")]
	[InlineData (false, null)]
	public void EditProfileFailureKeepsTheOldName (bool online, string code)
	{
		Open ("EMail", online);
		// The saved profile's UserID no longer matches the account, so the service fails the
		// update; offline, the connection check fails first.
		account.UserID = "other";
		Scenes.Tap ("04_EditProfile");
		Scenes.Type ("BGFName", "Grace");
		Scenes.Tap ("10_Confirm");
		Assert.Equal (code == null ? "Internet Connection Not Available" : Login.Text (code), EtceteraAndroid.LastAlert.Message);
		Assert.Equal ("Ada", _PGS.CurrentProfile.FirstName);
		Assert.Equal ("Ada Lovelace", panel.TMProfileName.text);
		Assert.True (Shown ("BGFName"));
	}

	[Theory]
	[InlineData ("kart99", "grace1", "grace2", "217")]
	[InlineData ("kart99", "gr", "gr", "216")]
	[InlineData ("kart98", "grace1", "grace1", "201")]
	[InlineData ("kart99", "grace1", "grace1", "103")]
	public void ChangePassword (string current, string newPassword, string retype, string code)
	{
		Open ("EMail");
		Scenes.Tap ("04_EditProfile");
		Scenes.Type ("BGOPassword", current);
		Scenes.Type ("BGNPassword", newPassword);
		Scenes.Type ("BGRTNPassword", retype);
		// The old-password field shows one asterisk per typed character; the trailing cursor
		// character is trimmed before comparing.
		Assert.Equal (new string ('*', current.Length), panel.TMOldPassword.text.TrimEnd (_PGS.Cursor));
		Scenes.Tap ("10_Confirm");
		Assert.Equal (Login.Text (code), EtceteraAndroid.LastAlert.Message);
		// Only code 103 changes the stored hash; the static NewPassword is cleared on success but
		// keeps the typed value after a failure.
		bool changed = code == "103";
		Assert.Equal (AccountService.Md5 (changed ? "grace1" : "kart99"), account.Passcode);
		Assert.Equal (changed ? string.Empty : newPassword, ProfileMainMenu.NewPassword);
		Assert.Equal (changed, Shown ("04_EditProfile"));
	}

	[Fact]
	public void CancelRestoresTheSavedName ()
	{
		Open ("EMail");
		Scenes.Tap ("04_EditProfile");
		Scenes.Type ("BGFName", "Zed");
		Assert.Equal ("Zed", panel.TMFirstName.text);
		Scenes.Tap ("11_Cancel");
		Assert.Equal ("Ada", panel.TMFirstName.text);
		Assert.Equal ("Ada", _PGS.CurrentProfile.FirstName);
		Assert.True (Shown ("05_ChangeProfile"));
		Assert.Empty (service.Requests);
	}

	[Theory]
	[InlineData ("EMail", "05_Proceed", false)]
	[InlineData ("Guest", "07_Log In", false)]
	[InlineData ("Guest", "06_Sign Up", true)]
	public void ChangingProfileLogsOutAndGoesToTheLoginScene (string regType, string button, bool signUpForm)
	{
		Open (regType);
		if (regType != "Guest") {
			Scenes.Tap ("05_ChangeProfile");
			Assert.Equal (Login.Text ("107"), panel.TMDialogBoxText.text);
			Scenes.Tap ("04_Back");
			Assert.False (panel.ProfileDialogBox.activeSelf);
			Scenes.Tap ("05_ChangeProfile");
		}
		Scenes.Tap (button);
		Assert.Equal ("LoginUI", Application.loadedLevelName);
		Assert.Equal ("LOGOUT", _PGS.CurrentProfile.Status);
		Assert.False (_PGS.CurrentProfile.isFirstLogin);
		Host.Frame ();
		Assert.Equal (signUpForm, Shown ("09_Submit"));
		Assert.Equal (!signUpForm, Shown ("06_Log In"));
		// A fresh reload from prefs proves the LOGOUT status was saved.
		_PGS.CurrentProfile = new Profile ();
		_PGS.LoadPlayerPrefabs ();
		Assert.Equal ("LOGOUT", _PGS.CurrentProfile.Status);
	}

	[Fact]
	public void CloseHidesThePanelButNotWhileTheDialogIsOpen ()
	{
		Open ("EMail");
		int closed = 0;
		Action onClose = () => closed++;
		ProfileMainMenu.CloseButtonCall += onClose;
		Scenes.Tap ("05_ChangeProfile");
		// While the change-profile dialog is open, its close button does not raise
		// CloseButtonCall.
		Scenes.Tap ("08_CloseButton");
		Assert.Equal (0, closed);
		Scenes.Tap ("04_Back");
		Scenes.Tap ("04_EditProfile");
		Scenes.Tap ("12_CloseButton");
		// The handler is removed before the final asserts, so the static event does not keep it
		// for later tests.
		ProfileMainMenu.CloseButtonCall -= onClose;
		Assert.Equal (1, closed);
		Assert.False (panel.Profile.activeSelf);
		Assert.False (_PGS.IsProfileOn);
	}

	[Fact]
	public void FacebookPhotoIsDownloadedOnceAndThenReadFromDisk ()
	{
		Open ("Facebook");
		Assert.True (Host.RunUntil (PhotoShown, 10f));
		string photo = Path.Combine (Application.persistentDataPath, "ProfilePhoto.jpg");
		Assert.Equal (AccountService.Picture, File.ReadAllBytes (photo));
		Assert.Equal (2, panel.ProfilePictureMat.mainTexture.width);

		// The same data folder is reopened, so the photo saved by the first run is still on disk.
		string data = Application.persistentDataPath;
		service.Requests.Clear ();
		Login.Open (data);
		panel = (ProfileMainMenu)UnityEngine.Object.FindObjectsOfType (typeof (ProfileMainMenu)) [0];
		Assert.True (Host.RunUntil (PhotoShown, 10f));
		Assert.Equal (2, panel.ProfilePictureMat.mainTexture.width);
		// The second run shows the photo without requesting it again.
		Assert.DoesNotContain ("/photo.png", service.Requests);
	}

	bool PhotoShown ()
	{
		// The 5 ms sleep on each check gives the download time between frames; the check is true
		// once the material has any texture.
		Thread.Sleep (5);
		return panel.ProfilePictureMat.mainTexture != null;
	}

	[Fact]
	public void OthersGetTheDefaultPicture ()
	{
		Open ("EMail");
		// After 0.2 s an EMail player has the default picture, and no photo file is written.
		Host.Run (0.2f);
		Assert.Same (panel.DefaultProfilePic, panel.ProfilePictureMat.mainTexture);
		Assert.False (File.Exists (Path.Combine (Application.persistentDataPath, "ProfilePhoto.jpg")));
	}
}
