// Plain stand-in of the Unity engine written for this project: Debug, Gizmos, Application.
using System;
using System.IO;

namespace UnityEngine
{
    public enum LogType { Error, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Write(message, LogType.Log);
        public static void LogError(object message) => Write(message, LogType.Error);
        public static void LogException(Exception e) => Write(e, LogType.Exception);
        /// <summary>
        /// Draws nothing in this stub, as do DrawLine and Gizmos.DrawWireCube; Unity shows them in
        /// the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0) { }
        static void Write(object message, LogType type)
        {
            string text = message?.ToString() ?? "Null";
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.Raise(text, Environment.StackTrace, type);
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void Raise(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);
        static string dataPath;
        /// <summary>
        /// A new temporary folder for each process, unlike Unity's lasting folder for each
        /// application.
        /// </summary>
        public static string persistentDataPath => dataPath ??= Directory.CreateTempSubdirectory("standin-data-").FullName;
    }
}
