// Stand-in for the Unity engine (UnityEngine): audio components keep their state; no sound is output.
namespace UnityEngine
{
    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        /// Stand-in: true from Play (or UnPause after Pause) until Stop/Pause (clips never end by themselves).
        public bool isPlaying { get; private set; }
        bool paused;
        public void Play() { isPlaying = clip != null; paused = false; }
        public void Stop() { isPlaying = paused = false; }
        public void Pause() { paused |= isPlaying; isPlaying = false; }
        /// Resumes a paused source only.
        public void UnPause() { if (paused) Play(); }
    }

    public sealed class AudioListener : Behaviour { }
}
