/*
 * Tests the background music and button sound controllers on a fresh AudioSource. Open resets the
 * host and plugin fakes, loads a scene by name and returns a new source on its own object.
 * Controllers are added and configured on that object before a frame runs. Music checks cover the
 * default clip in the menu scene, track choice by index, volume and mute. Sound effect checks
 * cover playing by index and ignoring missing or out-of-range clips.
 */
using IxlaVel.Gaming.Engine;
using UnityEngine;
using Xunit;

public class SoundTests
{
	/// <summary>A clean engine with the scene of that name loaded (no scene objects).</summary>
	static AudioSource Open (string scene)
	{
		Host.Reset ();
		PluginCallbacks.Reset ();
		// The loaded scene decides between the default clip and a track, as the "Race" half of the
		// music test shows.
		Application.LoadLevel (scene);
		Host.Frame ();
		return new GameObject ("Sound").AddComponent<AudioSource> ();
	}

	[Fact]
	public void MusicIsTheDefaultInMenusAndATrackElsewhereWithVolumeAndMute ()
	{
		AudioClip menu = new AudioClip (), first = new AudioClip (), second = new AudioClip ();
		AudioSource source = Open ("MainMenu");
		BGSoundController music = source.gameObject.AddComponent<BGSoundController> ();
		music.BGDefault = menu;
		music.BGMusics = new[] { first, second };
		Host.Frame ();
		Assert.Same (menu, source.clip);
		Assert.True (source.isPlaying);

		// Index 1 picks the second array element, so indices are zero-based.
		_BGSoundController.AudioPlayBG (1);
		Host.Frame ();
		Assert.Same (second, source.clip);
		_BGSoundController.AudioPlayBG (2);
		_BGSoundController.AudioPlayBG (-1);
		// Indices 2 and -1 are outside the two-clip array. Clearing the clip first means a null
		// after the frame shows neither call set one.
		source.clip = null;
		Host.Frame ();
		Assert.Null (source.clip);

		// Volume is given in percent: 40 becomes 0.4 on the source.
		_BGSoundController.SetMusicVolume (40);
		_BGSoundController.IsMute = true;
		Host.Frame ();
		// Unmuting without another frame leaves source.mute true, so mute is applied only during a
		// frame.
		_BGSoundController.IsMute = false;
		Assert.Equal (0.4f, source.volume, 4);
		Assert.True (source.mute);

		source = Open ("Race");
		music = source.gameObject.AddComponent<BGSoundController> ();
		music.BGDefault = menu;
		music.BGMusics = new[] { first };
		Host.Frame ();
		Assert.Same (first, source.clip);
		Assert.False (source.mute);
	}

	[Fact]
	public void ButtonSoundPlaysItsClipAndSkipsMissingOnes ()
	{
		AudioClip click = new AudioClip ();
		AudioSource source = Open ("MainMenu");
		source.gameObject.AddComponent<SFXController> ().SFXSounds = new[] { click, null };
		Component button = new GameObject ("btnPlay").transform;
		Host.Frame ();
		// As ButtonBase posts it for a button event with IsSound.
		NotificationCentre.PostNotification (new Notification (button, "AudioPlaySFX", 0));
		Host.Frame ();
		Assert.Same (click, source.clip);
		Assert.True (source.isPlaying);

		source.Stop ();
		// Index 1 is the null entry, and -1 and 2 are out of range, so none of them starts
		// playback.
		foreach (int clipNo in new[] { -1, 1, 2 }) {
			NotificationCentre.PostNotification (new Notification (button, "AudioPlaySFX", clipNo));
		}
		Host.Frame ();
		Assert.False (source.isPlaying);

		_SFXController.SetSFXVolume (25);
		_SFXController.Mute (true);
		Host.Frame ();
		_SFXController.Mute (false);
		// As with music, 25 percent becomes 0.25, and the unmute without a frame leaves the source
		// muted.
		Assert.Equal (0.25f, source.volume, 4);
		Assert.True (source.mute);
	}
}
