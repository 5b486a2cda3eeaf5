using System;
using System.IO;
using IxlaVel.Gaming.Engine;
using UnityEngine;

/// <summary>
/// Plays the game from its first scene on the Unity stand-in and prints where it goes: it boots to
/// the login scene, then one player enters as a guest or signs up with e-mail against the account
/// web service stand-in.
/// Usage: Example [data folder] [guest|email]
/// </summary>
public static class Program
{
	public static int Main (string[] args)
	{
		bool email = Array.IndexOf (args, "email") >= 0;
		string dataPath = Path.Combine (Path.GetTempPath (), "kart-data");
		foreach (string arg in args) {
			if (arg != "email" && arg != "guest") {
				dataPath = arg;
			}
		}
		Directory.CreateDirectory (dataPath);
		using (AccountService service = AccountService.Start ()) {
			Scenes.ServiceURL = service.Url;
			Scenes.Start (dataPath);
			bool reached = Host.RunUntil (() => Application.loadedLevelName == "LoginUI", 60f);
			Console.WriteLine ("reached: " + Application.loadedLevelName);
			Console.WriteLine ("profile status: " + _PGS.CurrentProfile.Status + ", opened " + _PGS.CurrentProfile.OpenTime + " times");
			Console.WriteLine ("promo counter: " + PlayerPrefs.GetInt ("VideoPlay", 0));
			if (!reached) {
				return 1;
			}
			// The boot runs offline (its own look-ups would go to the internet); the device is on
			// the local network from the login scene on, where the account service answers.
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Host.Frame ();
			if (Application.loadedLevelName == "LoginUI") {
				if (email) {
					Console.WriteLine ("signing up with e-mail at " + service.Url);
					Scenes.Tap ("02_Note");
					Scenes.Type ("BGFName", "Ada");
					Scenes.Type ("BGLName", "Lovelace");
					Scenes.Type ("BGEMail", "ada@example.com");
					Scenes.Type ("BGPassword", "kart99");
					Scenes.Type ("BGRetypePassword", "kart99");
					Scenes.Tap ("09_Submit");
				} else {
					Console.WriteLine ("entering as a guest");
					Scenes.Tap ("11_RegisterLetter");
				}
			}
			Host.RunUntil (() => Application.loadedLevelName != "LoginUI", 10f);
			if (EtceteraAndroid.IsAlertShowing) {
				EtceteraAndroidManager.PressAlertButton (EtceteraAndroid.LastAlert.Buttons [0]);
			}
			Console.WriteLine ("alerts shown:");
			foreach (EtceteraAndroid.Alert alert in EtceteraAndroid.AlertsShown) {
				Console.WriteLine ("  " + alert);
			}
			Console.WriteLine ("player: " + GS.UserInfo.displayName + " (" + _PGS.CurrentProfile.RegType + ", " + _PGS.CurrentProfile.Status + ")");
			Console.WriteLine ("service requests: " + string.Join (", ", service.Requests));
			Console.WriteLine ("ended in: " + Application.loadedLevelName);
			return Application.loadedLevelName == _PGS.SceneToLoad ? 0 : 1;
		}
	}
}
