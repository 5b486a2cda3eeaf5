using System.Xml;
using UnityEngine;

namespace IxlaVel.Gaming.Plugins
{
	/// <summary>
	/// Columns of the language table (Resources/ISO/LanguageISO.xml): the ISO 639-2 code and the
	/// language's English name.
	/// </summary>
	public enum LanguageISO
	{
		ISO639_2,
		ISO639_2_1
	}

	/// <summary>
	/// Columns of the country table (Resources/ISO/CountryISO.xml): the ISO 3166-1 alpha-2 code
	/// and the country's English name.
	/// </summary>
	public enum CountryISO
	{
		ISO3166_1_2,
		ISO3166_1_2_1
	}

	/// <summary>
	/// Reads values out of XML documents and the code tables shipped with the game.
	/// </summary>
	public static class GetDataFromXML
	{
		/// <summary>
		/// Converts a code from one column of the language table to another; empty when not found.
		/// </summary>
		public static string GetLanguageInfo (string value, LanguageISO from, LanguageISO to)
		{
			return FromTable ("LanguageISO", "Language", from.ToString (), to.ToString (), value);
		}

		/// <summary>
		/// Converts a code from one column of the country table to another; empty when not found.
		/// </summary>
		public static string GetCountryInfo (string value, CountryISO from, CountryISO to)
		{
			return FromTable ("CountryISO", "Country", from.ToString (), to.ToString (), value);
		}

		/// <summary>
		/// The inner text of the first node at the XPath; empty when there is none.
		/// </summary>
		public static string RetriveFromXML (XmlDocument document, string xpath)
		{
			XmlNode node = document.SelectSingleNode (xpath);
			return node == null ? string.Empty : node.InnerText;
		}

		static string FromTable (string table, string row, string from, string to, string value)
		{
			if (string.IsNullOrEmpty (value) || value.Contains ("'")) {
				return string.Empty;
			}
			XmlDocument document = new XmlDocument ();
			document.XmlResolver = null;
			document.LoadXml (((TextAsset)Resources.Load ("ISO/" + table)).text);
			return RetriveFromXML (document, table + "/" + row + "[" + from + "='" + value + "']/" + to);
		}
	}
}
