/*
 * Plays background music through one AudioSource behind a static API: static calls only record the
 * wanted clip, volume or mute state in static fields, and Update applies them on the next frame.
 * Start copies the inspector clips into the statics and picks music for the loaded scene, so the
 * static methods depend on an instance having started.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	public abstract class _BGSoundController : MonoBehaviour
	{
		public static bool IsMute = false;
		public AudioClip[] BGMusics;
		public AudioClip BGDefault;			
		private static bool isPlaying;		
		private static AudioClip[] backgroundMusics;
		private static AudioClip defaultBackMusic;
		private static AudioClip currentClip;
		private static bool isAClipChange;
		private static bool isVolumeChange;
		private static float volume;
	
		void Start ()
		{
			backgroundMusics = BGMusics;
			defaultBackMusic = BGDefault;
			ChangeBGSound ();
		}

		void Update ()
		{
			isPlaying = audio.isPlaying;
			audio.mute = IsMute;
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

		public static void AudioPlayBG (int clipNo)
		{
			if (clipNo < 0)
				return;
			if (backgroundMusics.Length > clipNo && backgroundMusics[clipNo] != null) {
				currentClip = backgroundMusics [clipNo];
				isAClipChange = true;
			}		
		}
		
		public static bool IsPlaying ()
		{			
			return isPlaying;		
		}
		
		public static void SetMusicVolume (float volumePercent)
		{
			// Takes a percentage: 50 becomes 0.5, within the AudioSource volume range of 0 to 1.
			volume = volumePercent / 100;
			isVolumeChange = true;
		}
		
		public static void ChangeBGSound ()
		{			
			switch (Application.loadedLevelName) {				
			case "MainMenu":
			case "Wait":
				if (defaultBackMusic == null)
					return;
				currentClip = defaultBackMusic;
				isAClipChange = true;
				break;
			default:
				if (backgroundMusics.Length <= 0)
					return;
				// Random.Range with int bounds excludes the upper bound, so with 3 clips the index
				// is 0, 1 or 2.
				_BGSoundController.AudioPlayBG (UnityEngine.Random.Range (0, backgroundMusics.Length));
				break;
			}
		}
	}
}
