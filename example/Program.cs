using System;
using System.IO;
using IxlaVel.Gaming.Engine;
using UnityEngine;

/// <summary>
/// Plays the game from its first scene on the Unity stand-in and prints where it goes.
/// Usage: Example [data folder]
/// </summary>
public static class Program
{
	public static int Main (string[] args)
	{
		string dataPath = args.Length > 0 ? args [0] : Path.Combine (Path.GetTempPath (), "gokarts-data");
		Directory.CreateDirectory (dataPath);
		Scenes.Start (dataPath);
		bool reached = Host.RunUntil (() => Application.loadedLevelName == "LoginUI", 60f);
		Console.WriteLine ("ended in: " + Application.loadedLevelName);
		Console.WriteLine ("profile status: " + _PGS.CurrentProfile.Status + ", opened " + _PGS.CurrentProfile.OpenTime + " times");
		Console.WriteLine ("promo counter: " + PlayerPrefs.GetInt ("VideoPlay", 0));
		return reached ? 0 : 1;
	}
}
