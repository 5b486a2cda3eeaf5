/*
 * Plays one sound effect at a time on the attached AudioSource: static calls set a pending clip,
 * volume or mute flag, and Update applies it on the next frame, so a new request replaces any clip
 * still playing. Start copies the inspector clips into the static array and calls
 * NotificationCentre.AddObserver for AudioPlaySFX.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	public class _SFXController : MonoBehaviour
	{
		public AudioClip[] SFXSounds;	
		private static bool isPlaying;		
		private static AudioClip[] sfxs;
		private static AudioClip currentClip;
		private static bool isAClipChange;
		private static bool isVolumeChange;
		private static float volume;
		private static bool isMute = false;
		
		void Start ()
		{
			sfxs = SFXSounds;
			NotificationCentre.AddObserver (this, "AudioPlaySFX"); // buttons with IsSound post their clip number
		}
		
		void Update ()
		{
			isPlaying = audio.isPlaying;
			audio.mute = isMute;
			if (isAClipChange) {
				isAClipChange = false;
				audio.clip = currentClip;
				audio.Play ();
			}
			if (isVolumeChange) {
				isVolumeChange = false;
				audio.volume = volume;
			}
		}
		
		public static void SetSFXVolume (float volumePercent)
		{
			volume = volumePercent / 100;
			isVolumeChange = true;
		}
		
		public static void AudioPlaySFX (int clipNo)
		{
			if (clipNo < 0)
				return;
			// Negative indices, indices past the array end and empty slots are ignored; with 4
			// clips, clipNo 4 does nothing.
			if (sfxs.Length > clipNo && sfxs[clipNo] != null) {
				currentClip = sfxs [clipNo];
				isAClipChange = true;
			}			
		}
		
		public static bool IsPlaying ()
		{	
	        return isPlaying;		
		}
		
		public static void Mute (bool onoff)
		{
			isMute = onoff;
		}		
	}
}
