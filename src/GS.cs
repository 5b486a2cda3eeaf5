using System;
using IxlaVel.Gaming.Engine;

/// <summary>
/// The game's global state, shared by the menus and the race.
/// </summary>
public static class GS
{
	/// <summary>
	/// The player who entered the game: the display name and the id that names their files.
	/// </summary>
	public class PlayerInfo
	{
		public string displayName = string.Empty;
		public string id = string.Empty;
	}

	public static PlayerInfo UserInfo = new PlayerInfo ();

	/// <summary>The folder and file of the player's local records (set on entering the game).</summary>
	public static string dirScores = string.Empty;
	public static string fileScores = string.Empty;

	/// <summary>The game's store page, opened for reviews and shared with posts.</summary>
	public static string Game_Url = "market://details?id=" + _PGS.BUNDLE_IDENTIFIER;
}
