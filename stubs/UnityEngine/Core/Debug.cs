// Stand-in for the Unity engine (UnityEngine.Debug): writes to the console (warnings and errors to stderr).
using System;

namespace UnityEngine
{
    public partial class Debug
    {
        /// <summary>
        /// Output goes to the process console, not to Unity's log or Console window.
        /// </summary>
        static void Write(string kind, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (kind == null) Console.WriteLine(text);
            else Console.Error.WriteLine(kind + text);
        }

        public static void Log(object message) => Write(null, message);
        public static void LogFormat(string format, params object[] args) => Write(null, string.Format(format, args));
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogErrorFormat(string format, params object[] args) => Write("Error: ", string.Format(format, args));
        public static void LogException(Exception exception) => Write("Exception: ", exception);
    }

    public partial class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
