// Stand-in for Unity's object model (Object, GameObject, Component, MonoBehaviour, RectTransform),
// the assets that the scripts hold, AudioSource, and the stand-in phone's cameras (WebCamTexture).
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Only null tests false here; in Unity a destroyed object also tests false, but here a
        /// destroyed object still tests true.
        /// </summary>
        public static implicit operator bool(Object obj) => obj != null;

        /// <summary>
        /// Only a GameObject is removed, and at once; Unity also destroys components and assets,
        /// and waits until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject o) Engine.Remove(o);
        }

        /// <summary>Keeps the object when a scene loads.</summary>
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal GameObject parent;
        internal bool kept;

        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);
        public RectTransform transform => GetComponent<RectTransform>();

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new RectTransform { gameObject = this, awoken = true });
            Engine.objects.Add(this);
        }

        /// <summary>Awake and OnEnable run at once on an active object, after the build while a scene is built.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy && !Engine.building) Engine.Activate(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            var tree = Engine.objects.Where(o => o.IsUnder(this)).ToList();
            var was = tree.Select(o => o.activeInHierarchy).ToList();
            activeSelf = value;
            for (int i = 0; i < tree.Count; i++)
            {
                if (was[i] == tree[i].activeInHierarchy) continue;
                if (was[i]) Engine.Disable(tree[i]);
                else if (!Engine.building) Engine.Enable(tree[i]);
            }
        }

        /// <summary>Active objects only.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal bool IsUnder(GameObject root)
        {
            for (var o = this; o != null; o = o.parent) if (o == root) return true;
            return false;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

        public void StopCoroutine(IEnumerator routine) => Engine.StopRoutine(routine);
    }

    public class RectTransform : Component
    {
        public Vector3 localEulerAngles;

        public void SetParent(RectTransform parent) => gameObject.parent = parent.gameObject;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>A blank image of the texture's size.</summary>
        public byte[] EncodeToPNG()
        {
            using var image = new Image<Rgba32>(width, height);
            using var stream = new MemoryStream();
            image.SaveAsPng(stream);
            return stream.ToArray();
        }
    }

    public struct WebCamDevice
    {
        public string name;
        public bool isFrontFacing;
    }

    /// <summary>Reports the size it was asked for; a test may set the size, rotation and mirroring.</summary>
    public class WebCamTexture : Texture
    {
        internal static readonly WebCamDevice[] phone =
        {
            new WebCamDevice { name = "Camera 0", isFrontFacing = false },
            new WebCamDevice { name = "Camera 1", isFrontFacing = true }
        };

        public static WebCamDevice[] devices = phone;

        public readonly string deviceName;
        public int videoRotationAngle;
        public bool videoVerticallyMirrored;
        public bool isPlaying { get; private set; }

        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
        {
            this.deviceName = deviceName;
            width = requestedWidth;
            height = requestedHeight;
        }

        public void Play()
        {
            isPlaying = true;
            Engine.Effect("camera " + deviceName + " plays");
        }

        public void Stop()
        {
            isPlaying = false;
            Engine.Effect("camera " + deviceName + " stops");
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Effect("sound: " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop() => isPlaying = false;
    }
}
