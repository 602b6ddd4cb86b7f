// Stand-in for UnityEngine.Debug: the log goes to standard error (or wherever the host points it).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Where log lines go; standard error unless the host sets another.</summary>
        public static Action<string> Sink = line => Console.Error.WriteLine(line);

        public static void Log(object message) { Sink(message + ""); }
        public static void LogWarning(object message) { Sink("Warning: " + message); }
        public static void LogError(object message) { Sink("Error: " + message); }
        public static void LogException(Exception exception) { Sink("Exception: " + exception); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }
}
