// Stand-in for the phone as Unity shows it to the scripts: Debug, PlayerPrefs, Time, Screen,
// Application (an Android player, not the editor), Input, Random, Handheld, Unity's value types,
// and the Android Java bridge, whose calls are printed and kept instead of reaching Java.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Engine.Effect(Convert.ToString(message));

        public static void LogError(object message) => Engine.Effect("error: " + message);
    }

    /// <summary>Kept in memory.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints are kept and nothing is saved to disk, unlike Unity's PlayerPrefs, which also
        /// stores floats and strings and keeps them between runs.
        /// </summary>
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static bool HasKey(string key) => ints.ContainsKey(key);

        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Time
    {
        public static float time => (float)Engine.time;
        public static float timeScale = 1;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1, SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size, where Unity reports the real screen.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public enum SystemLanguage { English, Russian, Ukrainian, Unknown }

    public enum UserAuthorization { WebCam }

    public enum KeyCode { Escape }

    public static class Application
    {
        public static bool isEditor => false;

        /// <summary>A folder on this machine, made on first use.</summary>
        public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "lasersim")).FullName;

        /// <summary>
        /// Any language but these three reads as Unknown here, where Unity has a value for many
        /// more.
        /// </summary>
        public static SystemLanguage systemLanguage =>
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
            {
                "en" => SystemLanguage.English,
                "ru" => SystemLanguage.Russian,
                "uk" => SystemLanguage.Ukrainian,
                _ => SystemLanguage.Unknown
            };

        public static void OpenURL(string url) => Engine.Effect("open url: " + url);

        /// <summary>
        /// Unity's Quit ends the player; here it only sets HasQuit, which stops Player.Main's input
        /// loop.
        /// </summary>
        public static void Quit()
        {
            Engine.HasQuit = true;
            Engine.Effect("quit");
        }

        public static void RequestUserAuthorization(UserAuthorization mode) => Engine.Effect("permission asked: " + mode);
    }

    public static class Input
    {
        /// <summary>
        /// Only the one key handed to Engine.KeyUp reads as released, and only until that frame's
        /// Updates end.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => Engine.keyUp == key;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Handheld
    {
        public static void Vibrate() => Engine.Effect("vibrate");
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1, 1, 1, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);

        public static Color Lerp(Color from, Color to, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }

        public override string ToString() => FormattableString.Invariant($"RGBA({r}, {g}, {b}, {a})");
    }

    public record struct Vector3(float x, float y, float z);

    public record struct Rect(float x, float y, float width, float height);

    public class SerializeField : Attribute { }

    public delegate void AndroidJavaRunnable();

    /// <summary>
    /// A call that returns an object gives a new stand-in named after the call, a string field gives
    /// its name; `exists` of a java.io.File answers from this machine; a runnable handed on is run.
    /// </summary>
    public class AndroidJavaObject
    {
        readonly string className;
        readonly object[] args;

        public AndroidJavaObject(string className, params object[] args) : this(className, args, true)
        {
            Engine.Effect($"java new {className}({string.Join(", ", args)})");
        }

        internal AndroidJavaObject(string className, object[] args, bool quiet)
        {
            this.className = className;
            this.args = args;
        }

        public void Call(string methodName, params object[] args)
        {
            Record(methodName, args);
            foreach (var run in args.OfType<AndroidJavaRunnable>()) run();
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            if (typeof(T) == typeof(bool) && className == "java.io.File" && methodName == "exists")
                return (T)(object)File.Exists((string)this.args[0]);
            return Result<T>(methodName);
        }

        public T CallStatic<T>(string methodName, params object[] args) => Call<T>(methodName, args);

        public T GetStatic<T>(string fieldName) => Result<T>(fieldName);

        T Result<T>(string member)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + member, null, true);
            if (typeof(T) == typeof(string)) return (T)(object)(className + "." + member);
            return default(T);
        }

        void Record(string methodName, object[] args) => Engine.Effect($"java {className}.{methodName}({string.Join(", ", args)})");

        public override string ToString() => className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, null, true) { }
    }
}
