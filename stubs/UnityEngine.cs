// Stand-in for the Unity 4 engine (namespace UnityEngine). It is not the engine: it holds only the members
// that the game's scripts, the example host and the tests call, and does for them what the engine does,
// one 0.02 s frame at a time (see Engine.Step). Nothing is drawn. What only the host uses is in Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Object overloads == so that a destroyed object compares equal to null. This stub has
    /// no such operator, so a reference to a destroyed object stays non-null.
    /// </summary>
    public class Object
    {
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>
        /// Clones a prefab with all its components and their field values; a field that pointed into the
        /// prefab points into the clone. The clone is awoken at once.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var prefab = (GameObject)original;
            // The clone keeps the prefab's name, where Unity appends "(Clone)". Prefab children
            // are not cloned and the active flag is not copied, while Unity copies the whole
            // hierarchy and its active state.
            var clone = new GameObject(prefab.name) { tag = prefab.tag };
            var map = new Dictionary<Object, Object> { { prefab, clone } };
            clone.components = prefab.components.Select(c => {
                // MemberwiseClone leaves arrays shared between prefab and clone, whereas Unity
                // gives the clone its own copies of serialized arrays.
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                map[c] = copy;
                return copy;
            }).ToList();
            foreach (var copy in clone.components)
                for (var type = copy.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(copy) is Object value && map.TryGetValue(value, out var mapped))
                            field.SetValue(copy, mapped);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (var c in clone.components.ToList())
                Engine.Send(c, "Awake");
            return clone;
        }

        /// <summary>
        /// This takes only GameObjects, and a component fails the cast. Unity's Destroy can also
        /// remove a single component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            ((GameObject)obj).destroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool destroyed;
        public string tag = "Untagged";
        public bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public Transform transform { get { return GetComponent<Transform>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

        /// <summary>Active, with every parent active, and not destroyed: only such objects get messages.</summary>
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Unity calls Awake inside AddComponent, but this stub sends no message. Scene objects get
        /// Awake from Engine.LoadLevel and clones get it from Instantiate.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }
    }

    public class Component : Object
    {
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } }
        public string tag { get { return gameObject.tag; } }
        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
        public Rigidbody2D rigidbody2D { get { return gameObject.GetComponent<Rigidbody2D>(); } }
        public Collider2D collider2D { get { return gameObject.collider2D; } }

        /// <summary>The old Unity 4 switch: (de)activates the whole GameObject.</summary>
        public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// The coroutine keeps advancing while its object is inactive and ends only when the object
        /// is destroyed. Unity stops coroutines when their GameObject is deactivated.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            Engine.Run(this, (IEnumerator)Engine.Send(this, methodName));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Run(this, Repeat(methodName, time, repeatRate));
        }

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true) {
                Engine.Send(this, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    /// <summary>Position, scale and rotation; a child keeps its offset from its parent.</summary>
    public class Transform : Component
    {
        /// <summary>
        /// This is a plain field, so setting it keeps localPosition and the world position shifts
        /// with the new parent. Unity's parent setter keeps the world position.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Vector3 position
        {
            // Parent rotation and scale are not applied, unlike Unity, where parents turn and
            // scale a child's world position.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 one { get { return new Vector2(1, 1); } }
        public Vector2 normalized
        {
            // A zero vector gives NaN here, where Unity returns a zero vector.
            get { var length = (float)Math.Sqrt(x * x + y * y); return new Vector2(x / length, y / length); }
        }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    /// <summary>Kept as the Euler angles it was made from; nothing here turns by it.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity { get { return new Quaternion(); } }
        public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
    }

    /// <summary>The stand-in's camera only makes rays that point along +z from its origin.</summary>
    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public enum TouchPhase { Began }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public enum KeyCode { Escape = 27 }

    public static class Time
    {
        /// <summary>
        /// This is fixed at one 0.02 s frame, where Unity gives the real duration of the last
        /// frame.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameTime; } }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int seed { set { random = new System.Random(value); } }

        /// <summary>With ints the top is excluded.</summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Mathf
    {
        public static int Min(int a, int b) { return Math.Min(a, b); }
    }

    public static class Screen
    {
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    /// <summary>In memory: kept across scene loads, gone when the program ends.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) { return values.GetValueOrDefault(key) is int value ? value : 0; }
        public static float GetFloat(string key) { return values.GetValueOrDefault(key) is float value ? value : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            // The type argument is ignored, so whatever prefab is stored under the path is
            // returned. Unity returns null when the asset is not of that type.
            return Engine.prefabs.GetValueOrDefault(path);
        }
    }

    /// <summary>A mouse and keys; this stand-in has no touch screen.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException(nameof(index), "no touch"); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.press != null; }
        public static bool GetKeyDown(KeyCode key) { return Engine.key == key; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static void LoadLevel(int index) { Engine.pendingLevel = index; }
        public static void Quit() { Engine.QuitAsked = true; }
    }

    public static class Physics
    {
        /// <summary>Hits the nearest 3D collider under the ray within the distance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            foreach (var collider in Engine.Live<Collider>())
                if (collider.Under(ray, out var along) && along >= 0 && along <= distance) {
                    distance = along;
                    hitInfo.transform = collider.transform;
                }
            return hitInfo.transform != null;
        }
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            ignored.Add((collider1, collider2));
            ignored.Add((collider2, collider1));
        }

        internal static void Clear()
        {
            ignored.Clear();
            touching.Clear();
        }

        /// <summary>
        /// Moves each body by its velocity, then sends OnTriggerEnter2D to both objects of each pair of boxes
        /// that begin to overlap in this step.
        /// </summary>
        internal static void Simulate()
        {
            foreach (var body in Engine.Live<Rigidbody2D>())
                body.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0) * Time.deltaTime;
            var boxes = Engine.Live<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++) {
                    Collider2D a = boxes[i], b = boxes[j];
                    // Any two live boxes trigger here, with or without a Rigidbody2D or isTrigger,
                    // both of which Unity requires. No OnCollisionEnter2D is ever sent.
                    if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || ignored.Contains((a, b)) || !a.Overlaps(b))
                        continue;
                    now.Add((a, b));
                    now.Add((b, a));
                    if (touching.Contains((a, b)))
                        continue;
                    Engine.Broadcast(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.Broadcast(b.gameObject, "OnTriggerEnter2D", a);
                }
            touching = now;
        }
    }

    public static class GUI
    {
        /// <summary>True in the frame of a press inside the rect; GUI y counts from the top of the screen.</summary>
        public static bool Button(Rect position, string text)
        {
            var press = Engine.press;
            return press != null && position.Contains(new Vector2(press.Value.x, Screen.height - press.Value.y));
        }
    }

    /// <summary>Orthographic, 20 units tall: a fixed 64 screen pixels to the unit.</summary>
    public class Camera : Component
    {
        const float pixelsPerUnit = 64;

        /// <summary>
        /// This returns the first live Camera whatever its tag, where Unity returns the first
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Engine.Live<Camera>().FirstOrDefault(); } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var offset = new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, 0) / pixelsPerUnit;
            return new Ray { origin = transform.position + offset };
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;
        /// <summary>
        /// No sound plays, and isPlaying stays true until Stop. Unity clears it when a clip that
        /// does not loop ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Only velocity is simulated and there is no gravity, whereas a Unity Rigidbody2D falls by
        /// default.
        /// </summary>
        public Vector2 velocity;
    }

    /// <summary>A 3D box about the position: what a tap or Physics.Raycast can hit.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Under(Ray ray, out float distance)
        {
            Vector3 centre = transform.position, scale = transform.localScale;
            distance = centre.z - size.z * scale.z / 2 - ray.origin.z;
            return Math.Abs(ray.origin.x - centre.x) <= size.x * scale.x / 2
                && Math.Abs(ray.origin.y - centre.y) <= size.y * scale.y / 2;
        }
    }

    /// <summary>A 2D box of its size times localScale about the position.</summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position, sa = transform.localScale, sb = other.transform.localScale;
            return Math.Abs(a.x - b.x) < (size.x * Math.Abs(sa.x) + other.size.x * Math.Abs(sb.x)) / 2
                && Math.Abs(a.y - b.y) < (size.y * Math.Abs(sa.y) + other.size.y * Math.Abs(sb.y)) / 2;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// What only the host and the tests use: scene builders, prefabs, frames, presses, keys, and whether
    /// Quit was asked.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static readonly Dictionary<int, Action> Levels = new Dictionary<int, Action>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static int Frame;
        public static bool QuitAsked;

        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        internal static Vector3? press;
        internal static KeyCode? key;
        internal static int? pendingLevel;

        class Routine { public MonoBehaviour owner; public IEnumerator body; public int due; }
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Registers a prefab under its Resources path; it leaves the scene and gets no messages.</summary>
        public static void Prefab(string path, GameObject prefab)
        {
            Objects.Remove(prefab);
            prefabs[path] = prefab;
        }

        /// <summary>Clears the scene, builds the level from its builder, then awakes its objects.</summary>
        public static void LoadLevel(int index)
        {
            Objects.Clear();
            routines.Clear();
            Physics2D.Clear();
            Levels[index]();
            foreach (var c in Components())
                Send(c, "Awake");
        }

        /// <summary>A press at screen pixel x, y (origin bottom left), then one frame.</summary>
        public static void Tap(float x, float y)
        {
            press = new Vector3(x, y, 0);
            Step();
        }

        public static void Key(KeyCode pressed)
        {
            key = pressed;
            Step();
        }

        public static void Wait(float seconds)
        {
            for (int n = Frames(seconds); n > 0; n--)
                Step();
        }

        /// <summary>
        /// One frame: Start for scripts not yet started, FixedUpdate, physics, a pending press (OnMouseDown),
        /// Update, due coroutines, OnGUI; then destroyed objects leave and a pending level loads.
        /// </summary>
        public static void Step()
        {
            foreach (var c in Components())
                if (!c.started && c.gameObject.activeInHierarchy) {
                    c.started = true;
                    Send(c, "Start");
                }
            Broadcast("FixedUpdate");
            Physics2D.Simulate();
            var camera = Camera.main;
            if (press != null && camera != null) {
                Input.mousePosition = press.Value;
                var ray = camera.ScreenPointToRay(press.Value);
                foreach (var collider in Live<Collider>())
                    if (collider.Under(ray, out _))
                        Broadcast(collider.gameObject, "OnMouseDown");
            }
            Broadcast("Update");
            foreach (var routine in routines.ToList())
                if (routine.due <= Frame && !Advance(routine))
                    routines.Remove(routine);
            Broadcast("OnGUI");
            press = null;
            key = null;
            Frame++;
            Objects.RemoveAll(o => o.destroyed);
            if (pendingLevel != null) {
                var level = pendingLevel.Value;
                pendingLevel = null;
                LoadLevel(level);
            }
        }

        static List<Component> Components()
        {
            return Objects.SelectMany(o => o.components).ToList();
        }

        internal static List<T> Live<T>() where T : Component
        {
            return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        static void Broadcast(string message)
        {
            foreach (var c in Components())
                Send(c, message);
        }

        internal static void Broadcast(GameObject target, string message, params object[] args)
        {
            foreach (var c in target.components.ToList())
                Send(c, message, args);
        }

        /// <summary>Calls the component's method of that name, if it has one and its object is active.</summary>
        internal static object Send(Component c, string message, params object[] args)
        {
            if (!c.gameObject.activeInHierarchy)
                return null;
            var signature = (c.GetType(), message);
            if (!methods.TryGetValue(signature, out var method))
                methods[signature] = method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>Runs a coroutine to its first yield at once; it ends with its object.</summary>
        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            if (body != null && Advance(routine))
                routines.Add(routine);
        }

        static bool Advance(Routine routine)
        {
            if (routine.owner.gameObject.destroyed || !routine.body.MoveNext())
                return false;
            routine.due = Frame + (routine.body.Current is WaitForSeconds wait ? Frames(wait.seconds) : 1);
            return true;
        }

        static int Frames(float seconds)
        {
            return (int)Math.Ceiling(seconds / FrameTime - 0.001);
        }
    }
}
