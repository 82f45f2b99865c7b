// Stand-in for UnityEngine.Debug: writes to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Set by the host to silence Log (not warnings and errors).</summary>
        public static bool quiet;

        public static void Log(object message) { if (!quiet) Console.WriteLine("[Log] " + message); }
        /// <summary>
        /// The context is dropped here; Unity uses it to highlight that object in the Editor.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { if (!quiet) Console.WriteLine("[Warning] " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception exception) { Console.WriteLine("[Exception] " + exception); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        public static void Assert(bool condition, object message = null) { if (!condition) LogError("Assertion failed: " + message); }
        /// <summary>
        /// Draws nothing here, unlike Unity, which shows the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f) { }
    }
}
