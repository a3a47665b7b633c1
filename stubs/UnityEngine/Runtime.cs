// Stand-in for the Unity engine's camera, input, application, rendering and audio state, UI,
// events, scenes and resources, written from this project's callers. Nothing is drawn or heard:
// the state is kept for the game and the host to read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;

        /// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main => Host.components.OfType<Camera>().FirstOrDefault(c => !c.destroyed && c.enabled && c.tag == "MainCamera" && c.gameObject.activeInHierarchy);

        private Vector3 Frustum => new Vector3((float)Math.Tan(fieldOfView * Math.PI / 360) * Screen.width / Screen.height, (float)Math.Tan(fieldOfView * Math.PI / 360), 1);

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 f = Frustum;
            var local = new Vector3((2 * position.x / Screen.width - 1) * f.x, (2 * position.y / Screen.height - 1) * f.y, 1);
            // The ray starts at the camera's position, not on the near clip plane as in Unity.
            return new Ray(transform.position, transform.rotation * local);
        }

        /// <summary>Host side: where a world point falls on the screen (z: depth).</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position), f = Frustum;
            return new Vector3((p.x / p.z / f.x + 1) / 2 * Screen.width, (p.y / p.z / f.y + 1) / 2 * Screen.height, p.z);
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];

        /// <summary>Host side: the touches of the coming frames.</summary>
        public static void SetTouches(params Touch[] current) => touches = current;
    }

    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static event Action quitting;

        internal static void ClearQuitting() => quitting = null;

        /// <summary>
        /// Only the quitting event is raised and the process keeps running, whereas a Unity player
        /// exits.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader, whereas Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        private readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public Color color { get; set; } = Color.white;
        public int renderQueue { get; set; } = 2000;
        public Shader shader { get; }

        public Material(Shader shader) { this.shader = shader; name = shader?.name; }

        public Material(Material source) : this(source.shader)
        {
            color = source.color;
            renderQueue = source.renderQueue;
            foreach (var pair in source.ints) ints[pair.Key] = pair.Value;
        }

        public void SetInt(string property, int value) => ints[property] = value;
        public int GetInt(string property) => ints.TryGetValue(property, out int v) ? v : 0;
    }

    public class Renderer : Component
    {
        private Material instance;

        public Material sharedMaterial { get; set; }

        /// <summary>This renderer's own copy of its material, made on first read.</summary>
        public Material material
        {
            get => instance ??= sharedMaterial = new Material(sharedMaterial ?? new Material((Shader)null));
            set => instance = sharedMaterial = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        private Vector3[] points = new Vector3[0];

        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public void SetPositions(Vector3[] positions) => Array.Copy(positions, points, Math.Min(positions.Length, points.Length));
        public Vector3 GetPosition(int index) => points[index];
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; }
        public int[] triangles { get; set; }
        public Vector3[] normals { get; set; }
        public Vector2[] uv { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Canvas : Behaviour { }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool isPlaying { get; private set; }

        /// <summary>Host side: when the last Play or PlayDelayed starts sounding.</summary>
        public float startTime { get; private set; }

        public void Play() => PlayDelayed(0);

        /// <summary>
        /// isPlaying stays true until Stop, because no clip length is tracked; in Unity it turns
        /// false when the clip ends.
        /// </summary>
        public void PlayDelayed(float delay)
        {
            isPlaying = true;
            startTime = Time.time + delay;
        }

        public void Stop() => isPlaying = false;
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text) { this.text = text; }

        public override string ToString() => text;
    }

    public static class Resources
    {
        /// <summary>A text file under the program's Resources folder, named without its extension.</summary>
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json also fills public properties, whereas Unity's JsonUtility reads only
        /// serialisable fields.
        /// </summary>
        public static T FromJson<T>(string json) => System.Text.Json.JsonSerializer.Deserialize<T>(json, new System.Text.Json.JsonSerializerOptions { IncludeFields = true });
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }
}

namespace UnityEngine.XR
{
    public static class XRSettings
    {
        public static bool enabled { get; set; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        /// <summary>Host side: the snapshot last transitioned to.</summary>
        public AudioMixerSnapshot snapshot { get; internal set; }
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer { get; }

        public AudioMixerSnapshot(AudioMixer mixer, string name) { audioMixer = mixer; this.name = name; }

        /// <summary>
        /// The snapshot is set at once and timeToReach is ignored, whereas Unity blends to the
        /// snapshot over that time.
        /// </summary>
        public void TransitionTo(float timeToReach) => audioMixer.snapshot = this;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ToList().ForEach(l => l?.Invoke());
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount { get; set; } = 1;
    }

    public class Scrollbar : Behaviour
    {
        public float value { get; set; }
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene active = new Scene { name = "" };

        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        /// <summary>Loads at the end of the frame, as the engine does.</summary>
        public static void LoadScene(string path) => Host.pendingScene = path;

        internal static void Loaded(string path)
        {
            active = new Scene { name = path.Split('/').Last() };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Clear()
        {
            active = new Scene { name = "" };
            sceneLoaded = null;
        }
    }
}
