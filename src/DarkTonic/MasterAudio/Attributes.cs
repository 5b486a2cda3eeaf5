/*
 * Declares three attributes derived from Unity's PropertyAttribute; two carry no data, and one
 * stores a flag passed to its constructor.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace DarkTonic.MasterAudio {
    public class AudioGroupAttribute : PropertyAttribute { }
    public class PlaylistAttribute : PropertyAttribute { }
    public class SoundGroupVariationAttribute : PropertyAttribute {
        /// <summary>
        /// Holds the constructor's playSoundFxIndexMode argument as given.
        /// </summary>
        public bool IndexMode;

        public SoundGroupVariationAttribute(bool playSoundFxIndexMode) {
            IndexMode = playSoundFxIndexMode;
        }
    }
}
