using System;
using System.Collections.Generic;
using System.IO;
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the game on the stand-in in a new data folder, as a fresh install.
/// </summary>
public static class Game
{
	public static string NewDataFolder ()
	{
		string path = Path.Combine (Path.GetTempPath (), "kart-test-" + Guid.NewGuid ().ToString ("N"));
		Directory.CreateDirectory (path);
		return path;
	}

	/// <summary>
	/// Boots from the splash scene until the login scene is asked for; returns the scenes loaded.
	/// </summary>
	public static List<string> Boot (string dataPath)
	{
		// A new start of the game: the scripts' static state as at launch.
		_PGS.CurrentProfile = new Profile ();
		_PGS.IsLoadGame = _PGS.IsProfileChangeCall = _PGS.IsLoginForScreen = _PGS.IsFBLoaded = false;
		_PGS.IsUIAccess = true;
		_PGS.isCareerMode = false;
		CreateProfile.FirstName = CreateProfile.LastName = CreateProfile.EMailID = CreateProfile.Password = CreateProfile.RetypePassword = string.Empty;
		ProfileMainMenu.FirstName = ProfileMainMenu.LastName = ProfileMainMenu.OldPassword = ProfileMainMenu.NewPassword = ProfileMainMenu.RetypePassword = string.Empty;
		List<string> scenes = new List<string> ();
		Scenes.Start (dataPath, scenes.Add);
		Assert.True (Host.RunUntil (() => Application.loadedLevelName == "LoginUI", 60f));
		return scenes;
	}
}
