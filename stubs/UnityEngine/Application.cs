// Stand-in for UnityEngine.Application, Screen, SystemInfo and Input.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, Unknown = 42 }

    public static class Application
    {
        public static string version { get; set; } = "1.0.0";
        public static string productName { get; set; } = "Game";
        public static string identifier { get; set; } = "com.game.idle";
        public static string companyName { get; set; } = "";
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static bool isMobilePlatform => false;
        public static bool isPlaying => true;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static SystemLanguage systemLanguage => SystemLanguage.ChineseSimplified;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string dataPath => AppContext.BaseDirectory;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string temporaryCachePath => Path.GetTempPath();

        /// <summary>GAME_DATA_DIR, else the user's local app-data folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), productName);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static bool isQuitting { get; private set; }
        public static event Action quitting;

        public static void Quit() { Quit(0); }
        /// <summary>
        /// Unlike Unity, which ends the player, this only raises quitting on the first call and
        /// saves PlayerPrefs. The process keeps running and exitCode is ignored.
        /// </summary>
        public static void Quit(int exitCode)
        {
            if (isQuitting) return;
            isQuitting = true;
            Debug.Log("Application.Quit");
            quitting?.Invoke();
            PlayerPrefs.Save();
        }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi => 320f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool fullScreen { get; set; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => Environment.MachineName;
        public static string deviceModel => "Host";
        public static string deviceName => Environment.MachineName;
        public static string operatingSystem => Environment.OSVersion.ToString();
        public static int systemMemorySize => 4096;
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, A = 97, B = 98 }

    /// <summary>Keys pressed this frame; the host presses them.</summary>
    public static class Input
    {
        static KeyCode pressed;
        static int pressedFrame = -1;

        public static Vector3 mousePosition { get; set; }
        public static int touchCount => 0;
        public static bool GetKeyDown(KeyCode key) { return pressed == key && pressedFrame == EngineLoop.FrameCount; }
        /// <summary>
        /// GetKey is true only on the frame a key was pressed here, unlike Unity, where it stays
        /// true while the key is held. GetKeyUp and the mouse-button queries always give false.
        /// </summary>
        public static bool GetKey(KeyCode key) { return GetKeyDown(key); }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }

        /// <summary>Presses a key for the next frame.</summary>
        public static void Press(KeyCode key) { pressed = key; pressedFrame = EngineLoop.FrameCount + 1; }
    }
}
