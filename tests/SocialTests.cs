/*
 * Drives the share menu through the test host and fake plugins. Open resets the engine and plugin
 * fakes and sets network reachability. It then loads the share scene, starts a share and runs long
 * enough for the menu to slide in. Tap turns a tagged object's world position into a screen tap
 * through the share camera. The static watcher and shareCam are set by ShareMenu or Open, so one
 * of them must run before Tap or any watcher assertion. The tests check the layer switch, the
 * pause, button notifications and what reaches the Facebook, Twitter and mail fakes.
 */
using System.Collections.Generic;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

public class SocialTests
{
	/// <summary>Records the button notifications the share menu posts.</summary>
	public class ButtonsWatcher : MonoBehaviour
	{
		/// <summary>
		/// Holds only the most recent handled notification, so a test sees just the latest of
		/// Disable or Enable.
		/// </summary>
		public string Last;
		void DisableButtons () { Last = "Disable"; }
		void EnableButtons () { Last = "Enable"; }
	}

	/// <summary>
	/// Static so the helpers and the tests share it; each ShareMenu call replaces both fields.
	/// </summary>
	static ButtonsWatcher watcher;
	static Camera shareCam;

	/// <summary>The share menu as a scene holds it, and a watcher of its button notifications.</summary>
	static SocialShare ShareMenu (string name)
	{
		SocialShare share = Scenes.ShareMenu (name);
		shareCam = GameObject.FindWithTag ("Sharecam").camera;
		watcher = new GameObject ("Buttons").AddComponent<ButtonsWatcher> ();
		// Registered before Share is called, so the menu's DisableButtons on opening is recorded.
		NotificationCentre.AddObserver (watcher, "DisableButtons");
		NotificationCentre.AddObserver (watcher, "EnableButtons");
		// Starts from a known layer, so later assertions can tell a switch to "Social" and back to
		// "Base".
		GameEngine.CurrentLayer = "Base";
		Host.Frame ();
		return share;
	}

	static SocialShare Open (bool online)
	{
		Host.Reset ();
		PluginCallbacks.Reset ();
		// Set before the scene loads, so every action in the test sees the chosen connectivity;
		// false leads to the no-connection alerts.
		Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		SocialShare share = ShareMenu ("INICShare");
		share.Share ("Beat my lap", "http://127.0.0.1/karts");
		// Running 1.1 seconds of host time lets the slide-in finish, which is why the first test
		// expects y near 0.
		Host.Run (1.1f);
		return share;
	}

	static void Tap (string tag)
	{
		Host.Tap (shareCam.WorldToScreenPoint (GameObject.FindWithTag (tag).transform.position));
		// The 0.2 second run lets the tap handler and any plugin callback complete before
		// assertions.
		Host.Run (0.2f);
	}

	[Fact]
	public void ShareMenuSlidesInPostsToEachServiceAndGoesBack ()
	{
		SocialShare share = Open (true);
		Assert.Equal ("Social", GameEngine.CurrentLayer);
		// A time scale of 0 shows the game is paused while the menu is open.
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal ("Disable", watcher.Last);
		Assert.Equal (0f, share.ShareObject.transform.position.y, 3);

		FacebookAndroid.OpenSessionForTest (new Dictionary<string, object> ());
		FacebookAndroid.loginWithReadPermissions (new[] { "email" });
		Tap ("Facebook");
		Assert.Equal ("Beat my lap", FacebookAndroid.LastShareDialog ["caption"]);
		Assert.Equal ("http://127.0.0.1/karts", FacebookAndroid.LastShareDialog ["link"]);
		Assert.Equal ("Message successfully posted", EtceteraAndroid.LastAlert.Message);

		// Dismissing the Facebook alert first means any alert still showing after the tweet came
		// from the Twitter post.
		EtceteraAndroidManager.PressAlertButton ("OK");
		TwitterAndroid.SignInForTest ("ada");
		Tap ("Twitter");
		Assert.Equal ("Beat my lap, http://127.0.0.1/karts", TwitterAndroid.LastTweet);
		Assert.True (EtceteraAndroid.IsAlertShowing);

		Tap ("Mail");
		Assert.Equal ("Beat my lap<br/>url : http://127.0.0.1/karts", EtceteraAndroid.LastEmail.Body);

		Tap ("Back");
		// The extra run lets the slide-out finish before the position is read.
		Host.Run (0.2f);
		Assert.Equal ("Base", GameEngine.CurrentLayer);
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal ("Enable", watcher.Last);
		// This reads the local y, while the opening check reads the world y.
		Assert.Equal (-150f, share.ShareObject.transform.localPosition.y, 3);
	}

	[Fact]
	public void OfflineEveryActionShowsNoConnection ()
	{
		Open (false);
		TwitterAndroid.SignInForTest ("ada");
		// Twitter is signed in, so its alert comes from the connection check and not from sign-in.
		// Each alert is dismissed so the next check reads its own.
		foreach (string tag in new[] { "Facebook", "Twitter", "Mail" }) {
			Tap (tag);
			Assert.Equal ("Internet connection not available", EtceteraAndroid.LastAlert.Message);
			EtceteraAndroidManager.PressAlertButton ("OK");
		}
		Assert.Null (FacebookAndroid.LastShareDialog);
		Assert.Null (TwitterAndroid.LastTweet);
		Assert.Null (EtceteraAndroid.LastEmail);
	}

	[Fact]
	public void ResultsCountOnlyForAPostThisMenuStarted ()
	{
		Open (true);
		// Not signed in: the dialog completes unposted, and the post is over.
		Tap ("Facebook");
		// An unposted Facebook dialog shows no alert at all.
		Assert.Null (EtceteraAndroid.LastAlert);

		// Another part of the game's dialog or sign-in reaches the menu's handlers.
		FacebookAndroid.OpenSessionForTest (new Dictionary<string, object> ());
		FacebookAndroid.loginWithReadPermissions (new[] { "email" });
		FacebookAndroid.showFacebookShareDialog (new Dictionary<string, object> ());
		TwitterAndroid.SignInForTest ("ada");
		TwitterAndroid.showLoginDialog ();
		// These results start outside the menu, so its handlers must produce neither an alert nor
		// a tweet.
		Host.Run (0.2f);
		Assert.Null (EtceteraAndroid.LastAlert);
		Assert.Null (TwitterAndroid.LastTweet);
	}

	[Fact]
	public void PromotionSharesTheStorePageThroughSYNONORShare ()
	{
		// Help > About: the share button opens the menu scene's SYNONORShare.
		MainMenuUI menu = MainMenuTests.OpenMenu (true, true);
		MainMenuTests.Tap (menu.goHelp.transform, menu.camMain);
		MainMenuTests.TapSection (2, 3);
		MainMenuTests.Tap (GameObject.Find ("Share").transform, menu.camMain);
		Host.Run (1.1f);
		Assert.Equal ("Social", GameEngine.CurrentLayer);
		// This test skips ShareMenu, so shareCam must be read here before Tap can use it.
		shareCam = GameObject.FindWithTag ("Sharecam").camera;
		Tap ("Facebook");
		Assert.EndsWith ("Check it out!", (string)FacebookAndroid.LastShareDialog ["caption"]);
		Assert.Equal (GS.Game_Url, FacebookAndroid.LastShareDialog ["link"]);
	}
}
