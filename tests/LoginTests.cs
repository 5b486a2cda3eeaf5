using System.Collections.Generic;
using System.IO;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

/// <summary>The login scene against the account web service stand-in, started once in this process.</summary>
public static class Login
{
	static AccountService service;

	/// <summary>
	/// Boots a fresh install to the login scene with the device online there and the service
	/// emptied; returns the service.
	/// </summary>
	public static AccountService Open (string data = null, bool online = true)
	{
		if (service == null) {
			service = AccountService.Start ();
		}
		service.Reset ();
		Scenes.ServiceURL = service.Url;
		Game.Boot (data ?? Game.NewDataFolder ());
		Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		Host.Frame ();
		return service;
	}
}

public class LoginTests
{
	[Fact]
	public void Debug1 ()
	{
		AccountService service = Login.Open ();
		Scenes.Tap ("02_Note");
		System.Console.WriteLine("active signup " + GameObject.Find("BGFName"));
		foreach (string f in new[]{"BGFName","BGLName","BGEMail","BGPassword","BGRetypePassword"}) {
			Scenes.Type (f, "Ada@x.com");
			System.Console.WriteLine(f + " cam " + GameObject.Find("ProfileCam").transform.position + " " + CreateProfile.FirstName + "/" + CreateProfile.LastName + "/" + CreateProfile.EMailID+ "/" + CreateProfile.Password + " signup " + GameObject.Find("BGFName"));
		}
	}
}
