using System.Collections.Generic;
using System.IO;
using System.Xml;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Plugins;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootReachesLoginAndCountsTheLaunchAndThePromo ()
	{
		string data = Game.NewDataFolder ();
		List<string> scenes = Game.Boot (data);
		Assert.Equal (new[] { "Splash", "Init", "VideoPlay", "LoginUI" }, scenes);
		Assert.Equal (1, _PGS.CurrentProfile.OpenTime);
		Assert.Equal ("LOGOUT", _PGS.CurrentProfile.Status);
		Assert.Equal (1, PlayerPrefs.GetInt ("VideoPlay", 0));
		Assert.Equal ("Base", GameEngine.CurrentLayer);
		Assert.Equal ("MainMenu", _PGS.SceneToLoad);

		// The next launch reads the saved profile back; after three promo launches the video
		// is skipped.
		Game.Boot (data);
		Assert.Equal (2, _PGS.CurrentProfile.OpenTime);
		PlayerPrefs.SetInt ("VideoPlay", 3);
		Assert.Equal (new[] { "Splash", "Init", "LoginUI" }, Game.Boot (data));
		Assert.Equal (4, PlayerPrefs.GetInt ("VideoPlay", 0));
	}

	[Fact]
	public void SplashFadesOutBeforeTheNextSceneLoads ()
	{
		Scenes.Start (Game.NewDataFolder ());
		// At 0.3 alpha a second: over 3 s to fade in, 0.5 s shown, over 3 s to fade out.
		Host.Run (6f);
		Assert.Equal ("Splash", Application.loadedLevelName);
		Assert.True (Host.RunUntil (() => Application.loadedLevelName == "Init", 2f));
	}

	[Fact]
	public void ProfileIsSavedEncryptedAndLoadsBack ()
	{
		string data = Game.NewDataFolder ();
		Application.persistentDataPath = data;
		_PGS.CurrentProfile = new Profile ();
		// With a space, which the stored base64 text never holds, by chance or otherwise.
		_PGS.CurrentProfile.FirstName = "Ada Lovelace";
		_PGS.CurrentProfile.UsedAudio.Add (3);
		Assert.True (_PGS.SavePlayerPrefabs ());
		string stored = File.ReadAllText (Path.Combine (data, "GarviZoDetail"));
		Assert.DoesNotContain ("Ada Lovelace", stored);

		_PGS.CurrentProfile = new Profile ();
		Assert.True (_PGS.LoadPlayerPrefabs ());
		Assert.Equal ("Ada Lovelace", _PGS.CurrentProfile.FirstName);
		Assert.Equal (new[] { 3 }, _PGS.CurrentProfile.UsedAudio);
	}

	[Fact]
	public void ReviewAnswersSetTheirCounters ()
	{
		Game.Boot (Game.NewDataFolder ());
		Scenes.MainCamera ();
		_PGS.CurrentProfile.OpenTime = 12;
		_PGS.OpenReviewPopUp ();
		Assert.Equal ("Review", GameEngine.CurrentLayer);
		NotificationCentre.PostNotification (new Notification (null, "ClickRemindMeLater"));
		Assert.Equal ("Base", GameEngine.CurrentLayer);
		Assert.Equal (17, _PGS.CurrentProfile.RemindLaterCount);
		Assert.Equal (-1, _PGS.CurrentProfile.NoThanksCount);

		NotificationCentre.PostNotification (new Notification (null, "ClickNoThanks"));
		Assert.Equal (22, _PGS.CurrentProfile.NoThanksCount);
		Assert.Equal (-1, _PGS.CurrentProfile.RemindLaterCount);

		NotificationCentre.PostNotification (new Notification (null, "ClickReviewButton"));
		Assert.True (_PGS.CurrentProfile.IsReviewed);
		Assert.Equal (GS.Game_Url, EtceteraAndroid.LastWebViewUrl);
		_PGS.CurrentProfile = new Profile ();
		_PGS.LoadPlayerPrefabs ();
		Assert.True (_PGS.CurrentProfile.IsReviewed);
	}

	[Fact]
	public void CodeTablesConvertAndAnswerEmptyForUnknownCodes ()
	{
		Assert.Equal ("English", GetDataFromXML.GetLanguageInfo ("eng", LanguageISO.ISO639_2, LanguageISO.ISO639_2_1));
		Assert.Equal ("France", GetDataFromXML.GetCountryInfo ("FR", CountryISO.ISO3166_1_2, CountryISO.ISO3166_1_2_1));
		Assert.Equal (string.Empty, GetDataFromXML.GetCountryInfo ("ZZ", CountryISO.ISO3166_1_2, CountryISO.ISO3166_1_2_1));
		Assert.Equal (string.Empty, GetDataFromXML.GetLanguageInfo (string.Empty, LanguageISO.ISO639_2, LanguageISO.ISO639_2_1));
		XmlDocument reply = new XmlDocument ();
		reply.LoadXml ("<r><a type='country'>DE</a></r>");
		Assert.Equal ("DE", GetDataFromXML.RetriveFromXML (reply, "r/a[@type='country']"));
		Assert.Equal (string.Empty, GetDataFromXML.RetriveFromXML (reply, "r/b"));
	}
}
