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
		string path = Path.Combine (Path.GetTempPath (), "gokarts-test-" + Guid.NewGuid ().ToString ("N"));
		Directory.CreateDirectory (path);
		return path;
	}

	/// <summary>
	/// Boots from the splash scene until the login scene is asked for; returns the scenes loaded.
	/// </summary>
	public static List<string> Boot (string dataPath, bool online = false)
	{
		_PGS.CurrentProfile = new Profile ();
		List<string> scenes = new List<string> ();
		Scenes.Start (dataPath, online, scenes.Add);
		Assert.True (Host.RunUntil (() => Application.loadedLevelName == "LoginUI", 60f));
		return scenes;
	}
}
