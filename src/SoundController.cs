/*
 * Sets up every game sound once in Start. It finds named scene objects, picks a background track
 * not yet in the profile's UsedAudio history and saves that history. It then applies the mute and
 * volume settings from GS.selectionStatus and exposes the sources through static fields for other
 * scripts. allSoundStop pauses everything and records which one-shot sources were playing, and
 * allSoundPlay resumes from that record. Both return at once when sounds are switched off. Start
 * must have run before either static method is called, because they use the sources it assigns.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class SoundController : MonoBehaviour {

    public AudioClip[] goBgSound;
    private GameObject goClickSound;
    private GameObject goSkidSound;
    private GameObject goCollideWithWallSound;
    private GameObject goCollideWithAIKartSound;
    public static GameObject goAudienceSound1;
    public static GameObject goAudienceSound2;
    public static GameObject goAudienceSound3;
    public static GameObject goAudienceSound4;
    private GameObject goSignalLightSound1;
    private GameObject goSignalLightSound2;

    private GameObject goWrongWaySound;
    private GameObject goBrakeSound;

    public static AudioSource audioSourceBg;
    public static AudioSource audioSourceClick;
    public static AudioSource audioSourceSkid;
    public static AudioSource audioSourceCollideWithAll;
    public static AudioSource audioSourceCollideWithAIKart;
    public static AudioSource audioSourceSignalLight1;
    public static AudioSource audioSourceSignalLight2;
    public static AudioSource audioSourceWrongWay;
    public static AudioSource audioSourceBrake;
    private static GameObject goStaticSound;
    private static GameObject[] goStaticChildSound;
    public static AudioSource[] audioSourceStaticSounds;
    // Which of these the last pause paused: a paused source reports not playing.
    private static bool blnSkidPaused, blnCollideWithAllPaused, blnCollideWithAIKartPaused;
    private int i = 0;
    private int bgTrack = 0;
    /// <summary>
    /// A static loop counter shared by Start and both static methods.
    /// </summary>
    private static int n = 0;
    // Use this for initialization
    void Start()
    {
        goClickSound = GameObject.Find("clickSoundT");
        goSkidSound = GameObject.Find("skidSoundT");
        goCollideWithWallSound = GameObject.Find("collideWithWallT");
        goCollideWithAIKartSound = GameObject.Find("collideWithAIcarT");
        goWrongWaySound = GameObject.Find("WrongWay");
        goBrakeSound = GameObject.Find("BrakeSound");
        goSignalLightSound1 = GameObject.Find("signalLight1");
        goSignalLightSound2 = GameObject.Find("signalLight2");
        goStaticSound = GameObject.Find("Static_Sound");

        audioSourceStaticSounds = new AudioSource[goStaticSound.transform.childCount];

        for (i = 0; i < goStaticSound.transform.childCount; i++)
        {
            audioSourceStaticSounds[i] = goStaticSound.transform.GetChild(i).GetComponent<AudioSource>();
        }

        // Picks a track that has not been used yet. Example: with UsedAudio {0, 2}, the middle
        // branch rerolls until it draws 1 or 3. An empty list accepts the first draw. A list of
        // four or more is cleared, and the loop runs again.
        while (true)
        {
            if (_PGS.CurrentProfile.UsedAudio.Count == 0)
            {
                bgTrack = (int)Random.Range(0f, 4f);
                break;
            }
            else if (_PGS.CurrentProfile.UsedAudio.Count > 0 && _PGS.CurrentProfile.UsedAudio.Count < 4)
            {
                bgTrack = (int)Random.Range(0f, 4f);

                if (_PGS.CurrentProfile.UsedAudio.Contains(bgTrack))
                {
                    continue;
                }
                else
                {
                    break;
                }
            }
            else
            {
                // All four tracks have been used, so the history restarts and the next pass
                // accepts any draw.
                _PGS.CurrentProfile.UsedAudio = new System.Collections.Generic.List<int>();
            }
        }
        _PGS.CurrentProfile.UsedAudio.Add(bgTrack);
        _PGS.SavePlayerPrefabs();

        Debug.Log(bgTrack);

        // This object's own AudioSource becomes the shared background source and is set to loop.
        audio.clip = goBgSound[bgTrack];
        audioSourceBg = audio;
        audioSourceBg.Play();
        audioSourceBg.loop = true;

        audioSourceClick = goClickSound.GetComponent<AudioSource>();
        audioSourceClick.playOnAwake = false;
        audioSourceClick.loop = false;
        
        audioSourceSkid = goSkidSound.GetComponent<AudioSource>();
        audioSourceSkid.playOnAwake = false;

        audioSourceCollideWithAll = goCollideWithWallSound.GetComponent<AudioSource>();
        audioSourceCollideWithAll.playOnAwake = false;
        
        audioSourceCollideWithAIKart = goCollideWithAIKartSound.GetComponent<AudioSource>();
        audioSourceCollideWithAIKart.playOnAwake = false;

        audioSourceWrongWay = goWrongWaySound.GetComponent<AudioSource>();
        audioSourceBrake = goBrakeSound.GetComponent<AudioSource>();

        audioSourceSignalLight1 = goSignalLightSound1.GetComponent<AudioSource>();
        audioSourceSignalLight1.playOnAwake = false;

        audioSourceSignalLight2 = goSignalLightSound2.GetComponent<AudioSource>();
        audioSourceSignalLight2.playOnAwake = false;

        // Settings are loaded and mute is applied only when a MusicValue key is already stored.
        // Otherwise defaults are written and nothing is muted here. The signal-light sources are
        // never muted in either case.
        if (PlayerPrefs.HasKey("MusicValue"))
        {
            GS.GetPlayerPrefsData();
            audioSourceBg.mute = !GS.selectionStatus.blnSoundsBG;
            audioSourceWrongWay.mute = audioSourceSkid.mute = audioSourceCollideWithAll.mute = audioSourceCollideWithAIKart.mute = audioSourceBrake.mute = audioSourceClick.mute = !GS.selectionStatus.blnSounds;


            for (n = 0; n < goStaticSound.transform.childCount; n++)
            {
                audioSourceStaticSounds[n].mute = !GS.selectionStatus.blnSounds;
            }
        }
        else
        {
            GS.SetPlayerPrefsData();
        }

        // Volumes come from GS.selectionStatus in both branches, and the signal lights receive the
        // sound volume too.
        audioSourceBg.volume = GS.selectionStatus.musicValue;
        audioSourceWrongWay.volume = audioSourceSkid.volume = audioSourceSignalLight2.volume = audioSourceSignalLight1.volume = audioSourceCollideWithAll.volume = audioSourceCollideWithAIKart.volume = audioSourceBrake.volume = audioSourceClick.volume = GS.selectionStatus.soundValue;

        for (n = 0; n < goStaticSound.transform.childCount; n++)
        {
            audioSourceStaticSounds[n].volume = GS.selectionStatus.soundValue;
        }
    }

    /// <summary>
    /// Resumes after allSoundStop. Background, click and static sounds always restart. The skid and
    /// collision sources restart only if they were playing when play was paused.
    /// </summary>
    public static void allSoundPlay()
    {
        if (GS.selectionStatus.blnSounds == false)
        {
            return;
        }
        audioSourceBg.Play();

        audioSourceClick.Play();
        
        // The flags set by the last allSoundStop decide which of these three sources restart.
        if (blnSkidPaused)
        {
            audioSourceSkid.Play();
        }

        if (blnCollideWithAllPaused)
        {
            audioSourceCollideWithAll.Play();
        }

        if (blnCollideWithAIKartPaused)
        {
            audioSourceCollideWithAIKart.Play();
        }

        // Every static child restarts, and then the two signal-light children are stopped again,
        // so resuming never replays the start lights.
        for (n = 0; n < goStaticSound.transform.childCount; n++)
        {
            audioSourceStaticSounds[n].Play();
            if (audioSourceStaticSounds[n].gameObject.name == "signalLight1" || audioSourceStaticSounds[n].gameObject.name == "signalLight2")
            {
                audioSourceStaticSounds[n].Stop();
            }

        }
    }

    /// <summary>
    /// Pauses the background, skid, collision, static and wrong-way sources and stops the player
    /// kart's engine source. The brake, click and signal-light sources are left untouched.
    /// </summary>
    public static void allSoundStop()
    {
        if (GS.selectionStatus.blnSounds == false)
        {
            return;
        }
        audioSourceBg.Pause();
        // These reads must come before any Pause call below; if they came after, all three flags
        // would read false.
        blnSkidPaused = audioSourceSkid.isPlaying;
        blnCollideWithAllPaused = audioSourceCollideWithAll.isPlaying;
        blnCollideWithAIKartPaused = audioSourceCollideWithAIKart.isPlaying;
        audioSourceSkid.Pause();

        if (audioSourceCollideWithAll.isPlaying)
        {
            audioSourceCollideWithAll.Pause();
        }

        if (audioSourceCollideWithAIKart.isPlaying)
        {
            audioSourceCollideWithAIKart.Pause();
        }

        for (n = 0; n < goStaticSound.transform.childCount; n++)
        {
            audioSourceStaticSounds[n].Pause();
        }

        if (audioSourceWrongWay.isPlaying)
        {
            audioSourceWrongWay.Pause();
        }

        // The player kart's own AudioSource is stopped rather than paused.
        GameObject.Find("Kart_Player").GetComponent<AudioSource>().audio.Stop();

        // In these three modes, the AI-kart collision sound is dropped and its flag cleared, so
        // allSoundPlay will not restart it. Qualifying keeps the recorded state.
        switch (GS.selectionStatus.playMode)
        {
            case GS.SelectionStatus.PlayMode.KnockOutRound:
            case GS.SelectionStatus.PlayMode.ChampionShipRound:
            case GS.SelectionStatus.PlayMode.QuickRace:
                audioSourceCollideWithAIKart.Stop();
                blnCollideWithAIKartPaused = false;
                break;
        }
    }
}
