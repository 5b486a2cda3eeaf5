using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	public partial class MultilingualManager
	{
		/// <summary>
		/// The font and font material kept in the language's folder (Resources/Language/NAME/Font
		/// and FontMaterial), each falling back to English's, then to a plain font and a new
		/// material, so the material is never null.
		/// </summary>
		public static void GetRegionalFont (out Font font, out Material material, string language)
		{
			font = Resources.Load ("Language/" + language + "/Font") as Font;
			if (font == null) {
				font = Resources.Load ("Language/English/Font") as Font;
			}
			material = Resources.Load ("Language/" + language + "/FontMaterial") as Material;
			if (material == null) {
				material = Resources.Load ("Language/English/FontMaterial") as Material;
			}
			if (font == null) {
				font = new Font ();
			}
			if (material == null) {
				material = new Material (Shader.Find ("GUI/Text Shader"));
			}
		}
	}
}
