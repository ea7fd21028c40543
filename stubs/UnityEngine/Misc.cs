// Stand-in for the Unity engine: Debug and the log callback, Application, PlayerPrefs (kept in a file
// in the working folder), PolygonCollider2D and the attributes the scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine {
    public enum LogType {
        Error,
        Assert,
        Warning,
        Log,
        Exception,
    }

    public static class Debug {
        public static void Log(object message) => Engine.Log(Text(message), Trace(), LogType.Log);
        public static void LogWarning(object message) => Engine.Log(Text(message), Trace(), LogType.Warning);
        public static void LogError(object message) => Engine.Log(Text(message), Trace(), LogType.Error);

        public static void LogException(Exception exception) =>
            Engine.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);

        static string Text(object message) => message == null ? "Null" : message.ToString();
        static string Trace() => new System.Diagnostics.StackTrace(2, true).ToString();
    }

    public class Application {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback s_LogCallback;

        /// <summary>
        /// The path is a StreamingAssets folder beside the running program. Unity places it under
        /// the project's or player's data folder.
        /// </summary>
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        // As in Unity, one handler: a new registration replaces the old one.
        [Obsolete("Application.RegisterLogCallback is deprecated. Use Application.logMessageReceived instead.")]
        public static void RegisterLogCallback(LogCallback handler) {
            s_LogCallback = handler;
        }

        /// <summary>
        /// This opens nothing: the address only goes to the log through Debug.Log. Unity would hand
        /// it to the system to open.
        /// </summary>
        public static void OpenURL(string url) {
            Debug.Log("OpenURL: " + url);
        }
    }

    // Plain text in the working folder, one "key<TAB>value" a line, written on every change.
    public class PlayerPrefs {
        const string FileName = "PlayerPrefs.prefs";
        static Dictionary<string, int> s_Values;

        static Dictionary<string, int> Values {
            get {
                if (s_Values == null) {
                    s_Values = new Dictionary<string, int>();
                    if (File.Exists(FileName))
                        foreach (var line in File.ReadAllLines(FileName)) {
                            var parts = line.Split('\t');
                            if (parts.Length == 2 && int.TryParse(parts[1], out int value)) s_Values[parts[0]] = value;
                        }
                }
                return s_Values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll() {
            Values.Clear();
            Save();
        }

        public static void Save() {
            var sb = new StringBuilder();
            foreach (var pair in Values) sb.Append(pair.Key).Append('\t').Append(pair.Value).Append('\n');
            File.WriteAllText(FileName, sb.ToString());
        }
    }

    public class Collider2D : Behaviour {
    }

    public sealed class PolygonCollider2D : Collider2D {
        internal Vector2[] m_Points = new Vector2[0];

        public Vector2[] points {
            get => (Vector2[])m_Points.Clone();
            set => m_Points = value == null ? new Vector2[0] : (Vector2[])value.Clone();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute {
        public readonly float min, max;

        public RangeAttribute(float min, float max) {
            this.min = min;
            this.max = max;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute {
    }
}
