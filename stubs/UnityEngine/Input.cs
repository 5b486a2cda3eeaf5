// Stand-in for the Unity engine (UnityEngine): input, screen, on-screen keyboard and location, fed by the host.

namespace UnityEngine
{
    public static class Input
    {
        static Vector3 mouse;
        static bool held, heldLastFrame, heldThisFrame;

        /// Stand-in only: the host sets the mouse position (screen pixels, origin bottom-left) and whether button 0 is held.
        public static void SetMouse(Vector3 position, bool held) { mouse = position; Input.held = held; }

        internal static void BeginFrame() { heldThisFrame = held; }
        internal static void EndFrame() { heldLastFrame = heldThisFrame; }
        internal static void Reset() { mouse = Vector3.zero; held = heldLastFrame = heldThisFrame = false; acceleration = Vector3.zero; location = new LocationService(); }

        /// The device's tilt in g, as the accelerometer reads it; the host sets it (flat by default).
        public static Vector3 acceleration { get; set; }

        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButton(int button) => button == 0 && heldThisFrame;
        public static bool GetMouseButtonDown(int button) => button == 0 && heldThisFrame && !heldLastFrame;
        public static bool GetMouseButtonUp(int button) => button == 0 && !heldThisFrame && heldLastFrame;
        public static bool anyKey => heldThisFrame;

        public static LocationService location { get; private set; } = new LocationService();
    }

    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }
    public struct LocationInfo
    {
        public float latitude { get; set; }
        public float longitude { get; set; }
    }
    /// This machine has no location service: not enabled by the user; Start() leads to Failed.
    public sealed class LocationService
    {
        public bool isEnabledByUser => false;
        public LocationServiceStatus status { get; private set; } = LocationServiceStatus.Stopped;
        public LocationInfo lastData => default;
        public void Start() { status = LocationServiceStatus.Failed; }
        public void Stop() { status = LocationServiceStatus.Stopped; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        /// The host sets the resolution with this (as Unity has it).
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
        internal static void Reset() { width = 1024; height = 768; sleepTimeout = SleepTimeout.SystemSetting; }
    }
    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        internal const int SystemSetting = -2;
    }

    public enum TouchScreenKeyboardType { ASCIICapable, EmailAddress }

    /// Stand-in: the host types into the last opened keyboard (LastOpened) and finishes it (done).
    public sealed class TouchScreenKeyboard
    {
        /// Stand-in only: the keyboard the scripts opened last (null if none).
        public static TouchScreenKeyboard LastOpened { get; private set; }
        public static bool hideInput { get; set; }

        public string text { get; set; } = "";
        bool isDone;
        public bool active { get; set; } = true;
        /// Host may set it: finishing the keyboard also hides it.
        public bool done { get => isDone; set { isDone = value; if (value) active = false; } }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert)
        {
            LastOpened = new TouchScreenKeyboard { text = text ?? "" };
            return LastOpened;
        }
        internal static void Reset() { LastOpened = null; hideInput = false; }
    }
}
