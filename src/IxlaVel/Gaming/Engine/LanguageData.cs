/*
 * Holds one language entry: a code, a message, a font, a text colour and a font material.
 */
namespace IxlaVel.Gaming.Engine
{
    public class LanguageData
    {
        public string Code;
        public string Message;
        public UnityEngine.Font LanguageFont;
        private UnityEngine.Material fontMaterial;
        public UnityEngine.Color Forecolor;

        public LanguageData()
        {
            SetDefault();
        }

        public UnityEngine.Material FontMaterial
        {
            get { return fontMaterial; }
            // The setter keeps a new Material built from the one assigned, so later edits to that
            // one don't reach this entry.
            set { fontMaterial = new UnityEngine.Material(value); }
        }
        public void SetDefault()
        {
            Code = string.Empty;
            Message = string.Empty;
            LanguageFont = new UnityEngine.Font();
        }
    }
}
