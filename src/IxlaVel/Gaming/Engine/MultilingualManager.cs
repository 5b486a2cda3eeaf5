using System;
using System.Xml;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Used to access the Language and Font related content for a particular language.
	/// </summary>
	/// <remarks>
	/// Contains static method to access the language related content based on the Language Key
	/// </remarks>
	public partial class MultilingualManager
	{
		static UnityEngine.Font lFont = new UnityEngine.Font();
		static UnityEngine.Material lFontMatrial;
		
		/// <summary>
		/// provides the language related content based on language code for English Language
		/// </summary>
		/// <param name="xmlTag">
		/// A <see cref="System.String"/>Language Key
		/// </param>
		/// <returns>
		/// A <see cref="LanguageData"/>
		/// </returns>
		public static LanguageData GetRegionalText (string xmlTag)
		{
			return GetRegionalText (xmlTag, "English");
		}

		
		/// <summary>
		/// Provides the language related content based on specified Language Key
		/// </summary>
		/// <param name="xmlTag">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="language">
		/// A <see cref="System.String"/>
		/// </param>
		/// <returns>
		/// A <see cref="LanguageData"/>
		/// </returns>
		public static LanguageData GetRegionalText (string xmlTag, string language)
		{
			LanguageData lgData = new LanguageData ();
			XmlDocument xDoc = new XmlDocument ();
			xDoc.XmlResolver = null;
			float r, g, b, a;
			
			// A missing language folder falls back to English, and only a missing English file
			// throws.
			TextAsset tas = (TextAsset)Resources.Load ("Language/" + language + "/Content");
			if (tas == null) {
				tas = (TextAsset)Resources.Load ("Language/English/Content");
				if (tas == null)
					throw new Exception ("Default Language English not found..");
			}
			
			//Change font based on language.
			MultilingualManager.GetRegionalFont (out lFont, out lFontMatrial, language);
			
			// The material's colour seeds each channel, so a missing Forecolor child keeps that
			// value. A present but unparsable one becomes 0 through TryParse.
			r = lFontMatrial.color.r;
			g = lFontMatrial.color.g;
			b = lFontMatrial.color.b;
			a = lFontMatrial.color.a;
			if (tas != null) {
				xDoc.LoadXml (tas.text.ToString ());
				string xpath = "Language/Data[Code='" + xmlTag + "']";
				XmlNode node = xDoc.SelectSingleNode (xpath);
				
				// With no matching Code, the empty LanguageData from the start is returned, with
				// no message, font or material.
				if (node != null) {
					lgData = new LanguageData ();
					lgData.Code = xmlTag;
					lgData.LanguageFont = lFont;
					lgData.FontMaterial = lFontMatrial;
					
					XmlNode inNode = node.SelectSingleNode ("Text");
					if (inNode != null) {
						lgData.Message = inNode.InnerText;
					}
					
					inNode = node.SelectSingleNode ("Forecolor/r");
					if (inNode != null) {
						Single.TryParse (inNode.InnerText, out r);
						// Values above 2 are read as 0-255 and divided by 255, so 51 gives 0.2
						// and 255 gives 1. Values in (1, 2] clamp to 1. Abs then flips a
						// negative result, e.g. -0.3 becomes 0.3.
						if (r > 2f) {
							r /= 255.0f;
						} else if (r > 1f) {
							r = Mathf.Clamp01 (r);
						}
						r = Math.Abs (r);
					}
					
					inNode = node.SelectSingleNode ("Forecolor/g");
					if (inNode != null) {
						Single.TryParse (inNode.InnerText, out g);
						if (g > 2f) {
							g /= 255.0f;
						} else if (g > 1f) {
							g = Mathf.Clamp01 (g);
						}
						g = Math.Abs (g);
					}
				
					inNode = node.SelectSingleNode ("Forecolor/b");
					if (inNode != null) {
						Single.TryParse (inNode.InnerText, out b);
						if (b > 2f) {
							b /= 255.0f;
						} else if (b > 1f) {
							b = Mathf.Clamp01 (b);
						}
						b = Math.Abs (b);
					}
				
					inNode = node.SelectSingleNode ("Forecolor/a");
					if (inNode != null) {
						Single.TryParse (inNode.InnerText, out a);
						if (a > 2f) {
							a /= 255.0f;
						} else if (a > 1f) {
							a = Mathf.Clamp01 (a);
						}
						a = Math.Abs (a);
					}
					
					lgData.FontMaterial.SetColor ("_Color", new Color (r, g, b, a));
				}
			}
		
			return lgData;
		}
	}
}
