using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Game-wide helpers: the input layer, connection state, serialization, saved player data,
	/// pausing and screen rectangles.
	/// </summary>
	public static class GameEngine
	{
		/// <summary>
		/// The UI layer that takes input now ("Base", "Review", "Social", ...).
		/// </summary>
		public static string CurrentLayer = string.Empty;

		public static bool IsInternetConnection ()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		public static string Serialize (Type type, object data, SerializationType serializationType)
		{
			XmlSerializer serializer = new XmlSerializer (type);
			using (StringWriter writer = new StringWriter ()) {
				serializer.Serialize (writer, data);
				return writer.ToString ();
			}
		}

		public static object Deserialize (Type type, string data, SerializationType serializationType)
		{
			XmlSerializer serializer = new XmlSerializer (type);
			using (StringReader reader = new StringReader (data)) {
				return serializer.Deserialize (reader);
			}
		}

		/// <summary>
		/// Stores the data in a file named by the key under the persistent data folder.
		/// </summary>
		public static bool SavePlayerData (string key, string data)
		{
			File.WriteAllText (Path.Combine (Application.persistentDataPath, key), data);
			return true;
		}

		/// <summary>
		/// False, with data unchanged, when nothing is stored under the key.
		/// </summary>
		public static bool LoadPlayerData (string key, ref string data)
		{
			string path = Path.Combine (Application.persistentDataPath, key);
			if (!File.Exists (path)) {
				return false;
			}
			data = File.ReadAllText (path);
			return true;
		}

		public static IEnumerator Wait (float seconds)
		{
			yield return new WaitForSeconds (seconds);
		}

		public static void PauseGame ()
		{
			Time.timeScale = 0f;
		}

		public static void UnPauseGame ()
		{
			Time.timeScale = 1f;
		}

		/// <summary>
		/// Flattens nested dictionaries into one, the keys of each level joined by ":" (e.g.
		/// "picture:data:url").
		/// </summary>
		public static void ReGenHashTableData (Dictionary<string, object> source, ref Dictionary<string, object> result, string prefix)
		{
			foreach (KeyValuePair<string, object> pair in source) {
				string key = prefix == string.Empty ? pair.Key : prefix + ":" + pair.Key;
				Dictionary<string, object> inner = pair.Value as Dictionary<string, object>;
				if (inner != null) {
					ReGenHashTableData (inner, ref result, key);
				} else {
					result [key] = pair.Value;
				}
			}
		}

		/// <summary>
		/// The screen rectangle (top-left origin) that the transform's unit box covers in the
		/// camera, grown by the buffer: x and y on the left and top, width and height on the right
		/// and bottom.
		/// </summary>
		public static Rect GetBoundingRect (Transform transform, Camera camera, Rect buffer)
		{
			float xMin = float.MaxValue, yMin = float.MaxValue, xMax = float.MinValue, yMax = float.MinValue;
			for (int i = 0; i < 8; i++) {
				Vector3 corner = new Vector3 ((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f);
				Vector3 screen = camera.WorldToScreenPoint (transform.TransformPoint (corner));
				xMin = Mathf.Min (xMin, screen.x);
				xMax = Mathf.Max (xMax, screen.x);
				yMin = Mathf.Min (yMin, Screen.height - screen.y);
				yMax = Mathf.Max (yMax, Screen.height - screen.y);
			}
			return Rect.MinMaxRect (xMin - buffer.x, yMin - buffer.y, xMax + buffer.width, yMax + buffer.height);
		}
	}
}
