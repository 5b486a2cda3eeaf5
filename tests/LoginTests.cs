using System;
using System.Collections.Generic;
using System.IO;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

/// <summary>The login scene against the account web service stand-in (one per test process).</summary>
public static class Login
{
	static AccountService service;

	/// <summary>The service, emptied, with the game pointed at it.</summary>
	public static AccountService Service ()
	{
		if (service == null) {
			service = AccountService.Start ();
		}
		service.Reset ();
		Scenes.ServiceURL = service.Url;
		return service;
	}

	/// <summary>
	/// Launches the game as a new process would (the scripts' statics back to their first values)
	/// and boots to the login scene (offline, as the boot's own look-ups would go to the internet);
	/// the device is online from the login scene on unless told otherwise.
	/// </summary>
	public static void Open (string data, bool online = true)
	{
		Game.Boot (data);
		Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		Host.Frame ();
	}

	/// <summary>The English text of a status code.</summary>
	public static string Text (string code)
	{
		return MultilingualManager.GetRegionalText (code, "English").Message;
	}

	/// <summary>The messages of the alerts shown, oldest first.</summary>
	public static List<string> Alerts ()
	{
		return EtceteraAndroid.AlertsShown.ConvertAll (a => a.Message);
	}

	/// <summary>Fills the sign-up form (empty values left untouched) and submits it.</summary>
	public static void SignUp (string first, string last, string email, string password, string retype)
	{
		Scenes.Tap ("02_Note");
		string[] fields = { "BGFName", "BGLName", "BGEMail", "BGPassword", "BGRetypePassword" };
		string[] values = { first, last, email, password, retype };
		for (int i = 0; i < fields.Length; i++) {
			if (values [i].Length > 0) {
				Scenes.Type (fields [i], values [i]);
			}
		}
		Scenes.Tap ("09_Submit");
	}

	/// <summary>Fills the log-in form (empty values left untouched) and taps the button.</summary>
	public static void LogIn (string email, string password, string button = "06_Log In")
	{
		if (email.Length > 0) {
			Scenes.Type ("BGEMailLI", email);
		}
		if (password.Length > 0) {
			Scenes.Type ("BGPasswordLI", password);
		}
		Scenes.Tap (button);
	}

	/// <summary>Saves a signed-in profile in a new data folder, as an earlier log-in would have.</summary>
	public static string SavedProfile (string regType, string userId)
	{
		string data = Game.NewDataFolder ();
		Application.persistentDataPath = data;
		_PGS.CurrentProfile = new Profile ();
		_PGS.CurrentProfile.UserID = userId;
		_PGS.CurrentProfile.FirstName = "Ada";
		_PGS.CurrentProfile.LastName = "Lovelace";
		_PGS.CurrentProfile.EMailID = "ada@example.com";
		_PGS.CurrentProfile.RegType = regType;
		_PGS.CurrentProfile.Status = "Login";
		_PGS.CurrentProfile.isFirstLogin = true;
		_PGS.SavePlayerPrefabs ();
		return data;
	}
}

public class LoginTests
{
	[Theory]
	[InlineData ("11_RegisterLetter", false)]
	[InlineData ("10_CloseButton", true)]
	public void GuestEntersTheGame (string button, bool raisesClose)
	{
		Login.Service ();
		Login.Open (Game.NewDataFolder ());
		bool closed = false;
		Action onClose = () => closed = true;
		_ProfileSettings.CloseButtonCall += onClose;
		Scenes.Tap (button);
		_ProfileSettings.CloseButtonCall -= onClose;
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Equal (raisesClose, closed);
		Assert.Equal ("Guest", GS.UserInfo.displayName);
		Assert.Equal ("Guest", _PGS.CurrentProfile.RegType);
		Assert.Equal ("LOGOUT", _PGS.CurrentProfile.Status);
		Assert.Empty (Login.Alerts ());
	}

	[Theory]
	[InlineData ("", "Lovelace", "ada@example.com", "kart99", "kart99", "205")]
	[InlineData ("Ada", "", "ada@example.com", "kart99", "kart99", "206")]
	[InlineData ("Ada", "Lovelace", "", "kart99", "kart99", "202")]
	[InlineData ("Ada", "Lovelace", "ada@example.com", "", "", "203")]
	[InlineData ("Adaadaadaadaadaa", "Lovelace", "ada@example.com", "kart99", "kart99", "213")]
	[InlineData ("Ada", "Lovelacelovelace", "ada@example.com", "kart99", "kart99", "214")]
	[InlineData ("Ada", "Lovelace", "ada.example.com", "kart99", "kart99", "215")]
	[InlineData ("Ada", "Lovelace", "ada@example.com", "kart", "kart", "216")]
	[InlineData ("Ada", "Lovelace", "ada@example.com", "kart99", "kart98", "217")]
	public void SignUpFormChecksStopWithTheirMessage (string first, string last, string email, string password, string retype, string code)
	{
		AccountService service = Login.Service ();
		Login.Open (Game.NewDataFolder ());
		Login.SignUp (first, last, email, password, retype);
		Assert.Equal (Login.Text (code), EtceteraAndroid.LastAlert.Message);
		Assert.Empty (service.Requests);
		Assert.Equal ("LoginUI", Application.loadedLevelName);
	}

	[Fact]
	public void SignUpCreatesLogsInAndEntersOnceOnly ()
	{
		AccountService service = Login.Service ();
		string data = Game.NewDataFolder ();
		Login.Open (data);
		Login.SignUp ("Ada", "Lovelace", " ada@example.com", "kart99", "kart99");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		// No welcome-back after a sign-up: the creation notice, then the first-login reward.
		Assert.Equal (new[] { Login.Text ("101"), "You have been rewarded with one free track...!" }, Login.Alerts ());
		Assert.Contains ("registration", service.Requests);
		Assert.Equal ("Ada Lovelace", GS.UserInfo.displayName);
		Assert.Equal ("ada+example.com", GS.UserInfo.id);
		Assert.Equal ("Login", _PGS.CurrentProfile.Status);

		// The same address again only shows that it exists.
		Login.Open (Game.NewDataFolder ());
		Login.SignUp ("Ada", "Lovelace", "ada@example.com", "kart99", "kart99");
		Assert.Equal (new[] { Login.Text ("207") }, Login.Alerts ());
		Assert.Equal ("LoginUI", Application.loadedLevelName);
	}

	[Theory]
	[InlineData ("", "kart99", "202")]
	[InlineData ("ada@example.com", "", "203")]
	[InlineData ("ada@example", "kart99", "215")]
	[InlineData ("ada@example.com", "kart 99", "216")]
	[InlineData ("bob@example.com", "kart99", "204")]
	[InlineData ("ada@example.com", "kart98", "201")]
	public void LogInChecksAndRefusals (string email, string password, string code)
	{
		Login.Service ().Add ("ada@example.com", "kart99", "Ada", "Lovelace");
		Login.Open (Game.NewDataFolder ());
		Login.LogIn (email, password);
		Assert.Equal (new[] { Login.Text (code) }, Login.Alerts ());
		Assert.Equal ("LoginUI", Application.loadedLevelName);
		Assert.True (_PGS.IsUIAccess);
	}

	[Fact]
	public void LogInFillsAndSavesTheProfileRegistersTheDeviceAndEnters ()
	{
		AccountService service = Login.Service ();
		AccountService.Account account = service.Add ("ada@example.com", "kart99", "Ada", "Lovelace");
		string data = Game.NewDataFolder ();
		Login.Open (data);
		File.WriteAllText (Path.Combine (data, "Scores_bob+example.com.txt"), "1");
		Login.LogIn ("ada@example.com", "kart99");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Equal (new[] { Login.Text ("100"), "You have been rewarded with one free track...!" }, Login.Alerts ());
		Assert.Equal (new[] { "check_user", "authentication", "device_details", "user_verification" }, service.Requests);
		Assert.False (File.Exists (Path.Combine (data, "Scores_bob+example.com.txt")));
		Assert.DoesNotContain ("Lovelace", File.ReadAllText (Path.Combine (data, "GarviZoDetail")));
		_PGS.CurrentProfile = new Profile ();
		Assert.True (_PGS.LoadPlayerPrefabs ());
		Assert.Equal (account.UserID, _PGS.CurrentProfile.UserID);
		Assert.Equal ("Lovelace", _PGS.CurrentProfile.LastName);
		Assert.Equal ("No", _PGS.CurrentProfile.IsVerified);
		Assert.Equal ("EMail", _PGS.CurrentProfile.RegType);
		Assert.Equal ("Login", _PGS.CurrentProfile.Status);
		Assert.True (_PGS.CurrentProfile.isFirstLogin);
	}

	[Fact]
	public void ForgotPasswordAsksThenSendsANewOne ()
	{
		AccountService service = Login.Service ();
		service.Add ("ada@example.com", "kart99", "Ada", "Lovelace");
		Login.Open (Game.NewDataFolder ());
		Login.LogIn ("bob@example.com", string.Empty, "05_ForgetPassword");
		Assert.Equal (Login.Text ("204"), EtceteraAndroid.LastAlert.Message);

		Login.LogIn ("ada@example.com", string.Empty, "05_ForgetPassword");
		Assert.Equal (new[] { "Cancel", "Ok" }, EtceteraAndroid.LastAlert.Buttons);
		Assert.DoesNotContain ("forgot_password", service.Requests);
		EtceteraAndroidManager.PressAlertButton ("Ok");
		Assert.Equal (Login.Text ("104"), EtceteraAndroid.LastAlert.Message);
		Assert.Equal ("forgot_password", service.Requests [service.Requests.Count - 1]);
		Assert.True (_PGS.IsUIAccess);
	}

	[Theory]
	[InlineData (false, "109")]
	[InlineData (true, "309")]
	public void UnverifiedAfterTheGraceTimeIsLoggedOutAndMayAskForTheMailAgain (bool verifiedMeanwhile, string code)
	{
		AccountService service = Login.Service ();
		AccountService.Account account = service.Add ("ada@example.com", "kart99", "Ada", "Lovelace");
		account.Created = DateTime.UtcNow - AccountService.VerificationTime - TimeSpan.FromHours (1);
		Login.Open (Game.NewDataFolder ());
		Login.LogIn ("ada@example.com", "kart99");
		Assert.Equal (Login.Text ("220"), EtceteraAndroid.LastAlert.Message);
		Host.Frame ();
		Assert.Equal ("LoginUI", Application.loadedLevelName);
		Assert.Equal ("LOGOUT", _PGS.CurrentProfile.Status);
		Assert.True (GameObject.Find ("LoginParent").activeSelf);

		account.Verified = verifiedMeanwhile;
		EtceteraAndroidManager.PressAlertButton ("OK");
		Assert.Equal (Login.Text (code), EtceteraAndroid.LastAlert.Message);
		Assert.Equal ("resend_verifcation", service.Requests [service.Requests.Count - 1]);
		Assert.Equal ("LOGOUT", _PGS.CurrentProfile.Status);
	}

	[Fact]
	public void FacebookFailsWithoutAnAccountAndRegistersWithOne ()
	{
		AccountService service = Login.Service ();
		Login.Open (Game.NewDataFolder ());
		Scenes.Tap ("10_FacebookLogin");
		Host.Frame ();
		Assert.Equal (new[] { Login.Text ("306") }, Login.Alerts ());
		Assert.True (_PGS.IsUIAccess);

		string photo = service.Url.Replace ("api.php", "me.png");
		Dictionary<string, object> picture = new Dictionary<string, object> { { "data", new Dictionary<string, object> { { "url", photo } } } };
		FacebookAndroid.OpenSessionForTest (new Dictionary<string, object> { { "id", "42" }, { "first_name", "Ada" }, { "last_name", "Lovelace" },
			{ "email", "ada@example.com" }, { "picture", picture } });
		Scenes.Tap ("10_FacebookLogin");
		Host.Run (0.2f);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Equal (Login.Text ("106"), Login.Alerts () [1]);
		Assert.Equal ("Facebook", service.Find ("ada@example.com").ProfileType);
		Assert.Equal (photo, _PGS.CurrentProfile.PhotoUrl);
		Assert.Equal ("Facebook", _PGS.CurrentProfile.RegType);
		Assert.Equal ("Login", _PGS.CurrentProfile.Status);
		Assert.Equal ("Ada Lovelace", GS.UserInfo.displayName);
	}

	[Fact]
	public void MultilingualLoginTitleComesFromTheLanguageFile ()
	{
		_PGS.IsMultilingual = true;
		try {
			Login.Open (Game.NewDataFolder ());
		} finally {
			_PGS.IsMultilingual = false;
		}
		TextMesh title = GameObject.Find ("LoginTitle").GetComponent<TextMesh> ();
		Assert.Equal (Login.Text ("DORVATOR_LOGIN_TITLE"), title.text);
		Assert.Equal (204f / 255f, title.renderer.material.color.g, 4);
	}

	[Fact]
	public void SavedSignedInProfileEntersAtOnce ()
	{
		AccountService service = Login.Service ();
		string data = Login.SavedProfile ("EMail", "1");
		Login.Open (data);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Equal ("Ada Lovelace", GS.UserInfo.displayName);
		Assert.Equal (new[] { "device_details", "user_verification" }, service.Requests);
		Assert.Empty (Login.Alerts ());
	}

	[Fact]
	public void WithoutConnectionEveryOnlineActionSaysSoAndSendsNothing ()
	{
		AccountService service = Login.Service ();
		Login.Open (Game.NewDataFolder (), false);
		Login.LogIn ("ada@example.com", "kart99");
		Scenes.Tap ("05_ForgetPassword");
		Scenes.Tap ("10_FacebookLogin");
		Login.SignUp ("Ada", "Lovelace", "ada@example.com", "kart99", "kart99");
		Host.Frame ();
		Assert.Equal (4, Login.Alerts ().FindAll (m => m == Login.Text ("300")).Count);
		Assert.Equal (4, Login.Alerts ().Count);
		Assert.Empty (service.Requests);
		Assert.Equal ("LoginUI", Application.loadedLevelName);
	}
}
