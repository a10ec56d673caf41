// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): a plain replacement with
// only the types and members that the game's scripts call, plus Engine, the frame loop, scene
// loading and input feed that the example drives. Nothing is rendered and no sound is played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal virtual bool alive => true;

        // A destroyed object reads as false.
        public static implicit operator bool(Object o) => o is not null && o.alive;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The copy keeps the original's name, unlike Unity, which appends "(Clone)"; the
            // rotation argument is ignored and no child objects are copied, where Unity applies
            // the rotation and copies the whole hierarchy.
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.position = position;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Skip(1))
            {
                // A shallow copy: references are not remapped to the copy as in Unity, and the
                // awake and started flags carry over, so cloning a started script skips its Start.
                Component clone = c.Copy();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            Engine.Wake(copy);
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            // Only whole game objects are destroyed; a component passed here is ignored, unlike
            // Unity, which removes it.
            if (obj is GameObject go)
                Engine.doomed.Add((go, Engine.time + t));
        }

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = Engine.objects.SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
            Array typed = Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return (Object[])typed;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        /// <summary>A prefab is not live in the scene: only copies of it are.</summary>
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            AddComponent<Transform>();
            if (!prefab)
                Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        internal override bool alive => !destroyed;

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// An undefined tag gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool alive => gameObject;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy() => (Component)MemberwiseClone();

        /// <summary>Calls the message by name, public or private; returns what it returns.</summary>
        internal object Send(string message, params object[] args)
        {
            Type type = GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
                methods[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // An exception thrown by a message propagates and halts the frame, unlike Unity, which
            // logs it and carries on with the other scripts.
            return method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        private Transform up;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Position is world space and a child does not follow its parent's moves, unlike Unity;
        /// the link is used only to destroy children with their parent.
        /// </summary>
        public Transform parent
        {
            get => up;
            set
            {
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
            }
        }
    }

    public class Behaviour : Component
    {
        private bool on = true;
        internal bool awake, started;

        public bool enabled
        {
            get => on;
            // Disabling sends no OnDisable, unlike Unity.
            set
            {
                bool wake = value && !on && awake;
                on = value;
                if (wake)
                    Send("OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The attribute is ignored: AddComponent does not add the required component as Unity
        /// does.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>The engine's frame loop, driven by the example: not a Unity type.</summary>
    public static class Engine
    {
        private const float frameTime = 1f / 60f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>Lays out the scene of a build index; set by the example.</summary>
        public static Action<int> build;
        public static int scene;
        public static bool quit;
        internal static float time;
        /// <summary>Frames run since the reset, whatever the time scale.</summary>
        internal static int frame;
        internal static int? next;
        internal static readonly List<(GameObject go, float at)> doomed = new List<(GameObject, float)>();
        private static readonly List<Routine> routines = new List<Routine>();

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float until;
        }

        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            next = null;
            quit = false;
            time = 0f;
            frame = 0;
            Time.timeScale = 1f;
            AudioListener.volume = 1f;
            PlayerPrefs.values.Clear();
            Input.Clear();
            GUI.drawn.Clear();
            GUI.click = null;
            Physics2D.touching.Clear();
        }

        public static void Load(int index)
        {
            next = null;
            foreach (GameObject go in objects.ToList())
                Kill(go);
            routines.Clear();
            scene = index;
            build(index);
            foreach (GameObject go in objects.ToList())
                Wake(go);
        }

        internal static void Wake(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<MonoBehaviour>())
            {
                b.awake = true;
                b.Send("Awake");
                if (b.enabled)
                    b.Send("OnEnable");
            }
        }

        /// <summary>Runs one frame; a scene asked for before or during it is loaded.</summary>
        public static void Frame()
        {
            if (next is int pending)
                Load(pending);
            frame++;
            Time.deltaTime = frameTime * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour b in Live().Where(b => !b.started && b.enabled))
            {
                b.started = true;
                if (b.Send("Start") is IEnumerator routine)
                    StartCoroutine(b, routine);
            }
            // One physics step per frame over the scaled frame time, unlike Unity's fixed 0.02 s
            // steps, which can run zero or several times a frame.
            Physics2D.Step(Time.deltaTime);
            Send("Update");
            foreach (Routine r in routines.ToList())
                if (!r.owner || (time >= r.until && !Advance(r)))
                    routines.Remove(r);
            Send("LateUpdate");
            GUI.drawn.Clear();
            Send("OnGUI");
            GUI.click = null;
            Input.Clear();
            foreach (var d in doomed.Where(d => d.at <= time).ToList())
            {
                doomed.Remove(d);
                Kill(d.go);
            }
            if (next is int loaded)
                Load(loaded);
        }

        /// <summary>Runs to the first yield at once; a WaitForSeconds counts in scaled time.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            if (Advance(r))
                routines.Add(r);
        }

        private static bool Advance(Routine r)
        {
            if (!r.steps.MoveNext())
                return false;
            r.until = time + (r.steps.Current is WaitForSeconds w ? w.seconds : 0f);
            return true;
        }

        private static IEnumerable<MonoBehaviour> Live() => objects.ToList().SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        private static void Send(string message)
        {
            foreach (MonoBehaviour b in Live())
                if (b.enabled && b)
                    b.Send(message);
        }

        /// <summary>Sends a message to every enabled script on the object.</summary>
        internal static void Send(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (b.enabled && b)
                    b.Send(message, arg);
        }

        /// <summary>
        /// No OnDestroy is sent, unlike Unity.
        /// </summary>
        private static void Kill(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children.ToList())
                Kill(child.gameObject);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode { A, Space, Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        private static KeyCode? key;
        private static Touch[] touches = new Touch[0];
        private static readonly Vector2[] last = new Vector2[2];

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode code) => key == code;

        /// <summary>A key pressed in the next frame; fed by the example.</summary>
        public static void Press(KeyCode code) => key = code;

        /// <summary>The fingers on the screen in the next frame, in pixels; fed by the example.</summary>
        public static void Feed(TouchPhase phase, params Vector2[] points)
        {
            touches = new Touch[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                touches[i] = new Touch { phase = phase, position = points[i], deltaPosition = phase == TouchPhase.Began ? Vector2.zero : points[i] - last[i] };
                last[i] = points[i];
            }
        }

        /// <summary>
        /// Touches last one frame: a finger held down is not reported again as Stationary, unlike
        /// Unity.
        /// </summary>
        internal static void Clear()
        {
            key = null;
            touches = new Touch[0];
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed size, unlike Unity, which reports the actual window or device screen.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static void Quit()
        {
            Console.WriteLine("Application quit");
            Engine.quit = true;
        }

        public static void OpenURL(string url) => Console.WriteLine("Opened " + url);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and only ints are kept; Reset clears them, where Unity saves
        /// them across runs.
        /// </summary>
        internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { }
        public void Play() { }
        public void Stop() { }
    }

    public class Animator : Behaviour { }

    public class SpriteRenderer : Component
    {
        public bool flipX, flipY;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class LineRenderer : Component
    {
        /// <summary>Nothing is drawn: the grabber's transform shows where the strings meet.</summary>
        public void SetPosition(int index, Vector3 position) { }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault()?.GetComponent<Camera>();

        /// <summary>Orthographic: the view is 2*size high and as wide as the screen's aspect.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float h = orthographicSize, w = h * Screen.width / Screen.height;
            return new Vector3(c.x + (p.x * 2f - 1f) * w, c.y + (p.y * 2f - 1f) * h, c.z + p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
    }

    public class Texture : Object { }

    public class GUIStyle
    {
        public static GUIStyle none = new GUIStyle();
        public int fontSize;
    }

    /// <summary>IMGUI: a button is true in the frame of a click inside it; what is drawn is recorded.</summary>
    public static class GUI
    {
        /// <summary>A click in the next frame, in GUI pixels from the top left; fed by the example.</summary>
        public static Vector2? click;
        internal static readonly List<string> drawn = new List<string>();

        public static bool Button(Rect position, string text, GUIStyle style = null)
        {
            drawn.Add($"Button {position} {text}");
            if (click is Vector2 p && position.Contains(p))
            {
                click = null;
                return true;
            }
            return false;
        }

        public static void Box(Rect position, string text) => drawn.Add($"Box {position} {text}");
        public static void Box(Rect position, Texture image) => drawn.Add($"Box {position} {image?.name}");
        public static void Label(Rect position, string text, GUIStyle style) => drawn.Add($"Label {position} {text}");
        public static void DrawTexture(Rect position, Texture image) => drawn.Add($"DrawTexture {position} {image?.name}");
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.next = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };
    }
}
