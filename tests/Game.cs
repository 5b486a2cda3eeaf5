using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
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
		CreateProfile.FirstName = CreateProfile.LastName = CreateProfile.EMailID = CreateProfile.Password = CreateProfile.RetypePassword = string.Empty;
		ProfileMainMenu.FirstName = ProfileMainMenu.LastName = ProfileMainMenu.OldPassword = ProfileMainMenu.NewPassword = ProfileMainMenu.RetypePassword = string.Empty;
		GS.diffLevel = GS.DiffLevel.Beginner;
		GS.selectionStatus.SetDefaults ();
		MainMenuUI.file = null;
		_PGS.isCareerMode = false;
		// The menu's page levels are static (kept across menu loads): a new run starts from 0.
		foreach (string level in new[] { "level_0", "level_1", "level_2" }) {
			FieldInfo f = typeof(MainMenuUI).GetField (level, BindingFlags.NonPublic | BindingFlags.Static);
			f.SetValue (null, Enum.ToObject (f.FieldType, 0));
		}
		List<string> scenes = new List<string> ();
		Scenes.Start (dataPath, scenes.Add);
		Assert.True (Host.RunUntil (() => Application.loadedLevelName == "LoginUI", 60f));
		return scenes;
	}
}
