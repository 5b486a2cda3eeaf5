using System.IO;
using UnityEngine;
using IxlaVel.Gaming.Engine;

/// <summary>
/// The player's career file: which circuits are open at each difficulty, what was bought, and the
/// chosen difficulty. It is kept encrypted under the persistent data folder.
/// </summary>
public class FileIO
{
	/// <summary>Purchase flags: France, the ten other circuits, the two bundles and the mega pack.</summary>
	const int nPurchaseFlags = 14;

	/// <summary>
	/// The current player's career file, named from their id like the other files entering the
	/// game keeps ("Guest.txt" for a guest).
	/// </summary>
	public string GetFileName ()
	{
		return Application.persistentDataPath + "/" + GS.UserInfo.id + ".txt";
	}

	/// <summary>
	/// The career file's lines, created with the defaults when absent: per difficulty a comma list
	/// with France open ("0") and the other circuits locked ("-1"), the purchase flags all "0", and
	/// the difficulty digit ("0", Beginner) last.
	/// </summary>
	public string[] GetProfile ()
	{
		string path = GetFileName ();
		if (!File.Exists (path)) {
			string[] circuits = new string[GS.nTracks];
			for (int i = 0; i < circuits.Length; i++)
				circuits[i] = (i == 0) ? "0" : "-1";
			string[] purchases = new string[nPurchaseFlags];
			for (int i = 0; i < purchases.Length; i++)
				purchases[i] = "0";

			string[] lines = new string[GS.nDifficulty + 2];
			for (int i = 0; i < GS.nDifficulty; i++)
				lines[i] = string.Join (",", circuits);
			lines[GS.nDifficulty] = string.Join (",", purchases);
			lines[GS.nDifficulty + 1] = ((int)GS.DiffLevel.Beginner).ToString ();
			_PGS.SaveDataToFile (path, lines);
		}
		return _PGS.ReadDataFromFile (path);
	}
}
