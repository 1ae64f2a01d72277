// Stand-in for the Unity engine (no Unity on this machine): logging and the application's state.
// Logs go to Application.logMessageReceived only; nothing is printed.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum RuntimePlatform { LinuxEditor, IPhonePlayer }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        /// <summary>
        /// The stand-in plays the editor in play mode; the host may say otherwise.
        /// </summary>
        public static bool isEditor { get; set; } = true;
        public static bool isMobilePlatform { get; set; }

        /// <summary>
        /// False plays the editor in edit mode, where an added component is Reset.
        /// </summary>
        public static bool isPlaying { get; set; } = true;
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxEditor;

        internal static void Log(string message, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(message, stackTrace, type);
        }
    }

    public static class Debug
    {
        static string Stack() => new StackTrace(2, true).ToString();
        public static void Log(object message, Object context = null) => Application.Log(message + "", Stack(), LogType.Log);
        public static void LogWarning(object message, Object context = null) => Application.Log(message + "", Stack(), LogType.Warning);
        public static void LogError(object message, Object context = null) => Application.Log(message + "", Stack(), LogType.Error);
        public static void LogException(Exception exception) =>
            Application.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace + "", LogType.Exception);
    }
}

namespace UnityEngine.Assertions
{
    public static class Assert
    {
        /// <summary>
        /// A failed assertion is logged as LogType.Assert and the code goes on.
        /// </summary>
        public static void IsTrue(bool condition, string message)
        {
            if (!condition) Application.Log("Assertion failed. " + message, new StackTrace(1, true).ToString(), LogType.Assert);
        }
    }
}
