// Part of the stand-in for the Unity engine: messages go to the console, one line each (and to
// Application.logMessageReceived). Lines drawn for the scene view are not drawn: there is no renderer.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(LogType.Log, null, message);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, "Warning: ", message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, "Error: ", message);
        }

        public static void LogException(Exception exception)
        {
            string trace = exception.StackTrace ?? string.Empty;
            int end = trace.IndexOf('\n');
            string where = (end < 0 ? trace : trace.Substring(0, end)).Trim();
            Write(LogType.Exception, "Exception: ", exception.GetType().FullName + ": " + exception.Message + (where.Length > 0 ? " (" + where + ")" : string.Empty), exception.ToString());
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        static void Write(LogType type, string prefix, object message)
        {
            Write(type, prefix, message, string.Empty);
        }

        static void Write(LogType type, string prefix, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(prefix + text.Replace("\r", "").Replace("\n", " | "));
            Application.Log(text, stackTrace, type);
        }
    }
}
