// Stand-in for the Unity engine's player loop, not the engine: the scene table, frames, Unity's
// messages found by name, coroutines and scene loading, plus the host-side surface that the player
// and the tests drive (taps, keys, pause, reset). Device effects print one line each and are kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances game time by this fixed step, scaled by timeScale, where Unity's
        /// frame time varies with the device.
        /// </summary>
        public const float FrameTime = 0.02f;
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static readonly List<string> Effects = new List<string>();
        public static bool HasQuit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool building;
        internal static double time;
        internal static KeyCode? keyUp;
        static int frame;
        static int? sceneToLoad;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator it;
            public int frame;
            public double until;
        }

        /// <summary>The active objects, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => o.activeInHierarchy).ToList();

        public static void Effect(string line)
        {
            Console.WriteLine(line);
            Effects.Add(line);
        }

        /// <summary>Start, Update, coroutines, end of frame, then a pending scene load.</summary>
        public static void Frame()
        {
            frame++;
            foreach (var c in Live()) if (!c.started && c.gameObject.activeInHierarchy) { c.started = true; Send(c, "Start"); }
            foreach (var c in Live()) if (c.started && c.gameObject.activeInHierarchy) Send(c, "Update");
            keyUp = null;
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && r.frame < frame && !(r.it.Current is WaitForEndOfFrame) && time >= r.until) Step(r);
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && r.it.Current is WaitForEndOfFrame) Step(r);
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                Load(index);
            }
            time += FrameTime * Time.timeScale;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
        }

        public static void Press(GameObject o)
        {
            foreach (var h in o.components.OfType<IPointerDownHandler>().ToList()) h.OnPointerDown(new PointerEventData());
        }

        public static void Release(GameObject o)
        {
            foreach (var h in o.components.OfType<IPointerUpHandler>().ToList()) h.OnPointerUp(new PointerEventData());
        }

        public static void Tap(GameObject o)
        {
            Press(o);
            Release(o);
            // Tap fires the pointer handlers and every Button listener on the object directly,
            // with no event system or raycast, unlike a Unity touch, which reaches only the
            // topmost object under it.
            foreach (var b in o.components.OfType<Button>().ToList()) b.onClick.Invoke();
        }

        /// <summary>The key reads as released during the next frame's Update.</summary>
        public static void KeyUp(KeyCode key) => keyUp = key;

        /// <summary>
        /// Unity stops sending Update while the application is paused; here only OnApplicationPause
        /// is sent, and later frames keep running Update and coroutines.
        /// </summary>
        public static void Pause(bool isPause)
        {
            foreach (var c in Live()) Send(c, "OnApplicationPause", isPause);
        }

        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            Effects.Clear();
            building = HasQuit = false;
            time = frame = 0;
            sceneToLoad = null;
            keyUp = null;
            Time.timeScale = 1;
            PlayerPrefs.ints.Clear();
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            Advertisements.Advertisement.initialized = false;
            Advertisements.Advertisement.Outcome = Advertisements.ShowResult.Finished;
            WebCamTexture.devices = WebCamTexture.phone;
        }

        internal static void RequestLoad(int index) => sceneToLoad = index;

        static void Load(int index)
        {
            foreach (var o in objects.Where(o => !o.kept).ToList()) Remove(o);
            int first = objects.Count;
            building = true;
            Scenes[index]();
            building = false;
            foreach (var o in objects.Skip(first).ToList()) if (o.activeInHierarchy) Enable(o);
        }

        static List<Component> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(c => c.awoken).ToList();

        internal static void Send(Component c, string name, params object[] args)
        {
            var key = (c.GetType(), name);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Activate(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            Send(c, "OnEnable");
        }

        internal static void Enable(GameObject o)
        {
            foreach (var c in o.components.ToList())
            {
                if (!o.activeInHierarchy) return;
                Activate(c);
            }
        }

        internal static void Disable(GameObject o)
        {
            foreach (var c in o.components.ToList()) if (c.awoken) Send(c, "OnDisable");
            routines.RemoveAll(r => r.owner.gameObject == o);
        }

        internal static void Remove(GameObject root)
        {
            foreach (var o in objects.Where(o => o.IsUnder(root)).ToList())
            {
                if (o.activeInHierarchy) Disable(o);
                objects.Remove(o);
            }
            root.activeSelf = false;
        }

        /// <summary>Runs the routine to its first yield at once.</summary>
        internal static void StartRoutine(MonoBehaviour owner, IEnumerator it)
        {
            var r = new Routine { owner = owner, it = it };
            routines.Add(r);
            Step(r);
        }

        internal static void StopRoutine(IEnumerator it) => routines.RemoveAll(r => r.it == it);

        static void Step(Routine r)
        {
            r.frame = frame;
            if (!r.it.MoveNext())
                routines.Remove(r);
            else
                r.until = r.it.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);
    }
}
