// Stand-in for the Unity engine (UnityEngine), which is not rebuilt here: only the objects,
// components, transforms, player loop, saved prefs and services that the game's scripts and the
// example call, each doing for them what the engine does. Rotation is about z alone, as in this 2D
// game.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Copies the object with its children and components at the root, keeping its world pose.
        /// A copied field that pointed into the original points into the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = GameObject.Copy(original, map);
            copy.transform.localPosition = original.transform.position;
            copy.transform.localRotation = original.transform.rotation;
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Behaviour from)
                {
                    Behaviour to = (Behaviour)pair.Value;
                    to.enabled = from.enabled;
                    for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
                    {
                        // Every instance field is copied, private and non-serialized ones too,
                        // unlike Unity, which copies only the fields it serializes and leaves the
                        // rest at their defaults.
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            object value = f.GetValue(from);
                            f.SetValue(to, value != null && map.TryGetValue(value, out object mapped) ? mapped : value);
                        }
                    }
                }
            }
            copy.Wake();
            return copy;
        }

        /// <summary>
        /// The object is taken away at the end of the frame, so child indices hold until then.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            // Only a GameObject can be destroyed in this stub, unlike Unity, whose Destroy also
            // takes a single component and an optional delay.
            PlayerLoop.destroys.Add(obj);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public string name;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Wake();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake();
        }

        /// <summary>
        /// Runs Awake once on each behaviour that is now active in the hierarchy.
        /// </summary>
        internal void Wake()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
            {
                if (!m.awoken)
                {
                    m.awoken = true;
                    // Only Awake runs here; Unity also calls OnEnable right after it, and
                    // OnDisable on deactivation, and this stub never calls either.
                    m.Call("Awake");
                }
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Wake();
            }
        }

        internal static GameObject Copy(GameObject original, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(original.name) { activeSelf = original.activeSelf };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component made = (Component)Activator.CreateInstance(c.GetType());
                made.gameObject = copy;
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in original.transform.children)
            {
                Transform made = Copy(child.gameObject, map).transform;
                made.parent = copy.transform;
                copy.transform.children.Add(made);
            }
            return copy;
        }

        internal void DestroyNow()
        {
            transform.parent?.children.Remove(transform);
            Forget();
        }

        private void Forget()
        {
            destroyed = true;
            all.Remove(this);
            foreach (Transform child in transform.children)
            {
                child.gameObject.Forget();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public bool isActiveAndEnabled
        {
            get { return enabled && !gameObject.destroyed && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.timers.Add(new PlayerLoop.Timer { owner = this, method = methodName, due = PlayerLoop.time + time });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoop.timers.Add(new PlayerLoop.Timer { owner = this, method = methodName, due = PlayerLoop.time + time, rate = repeatRate });
        }

        /// <summary>
        /// Calls a method by name, private ones too, as the engine calls Awake, Start and Update.
        /// </summary>
        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get; internal set; }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// A direct child by name, or null.
        /// </summary>
        public Transform FindChild(string name)
        {
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Euler(0, 0, value.angle - parent.rotation.angle); }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation.Turn(localPosition); }
            set { localPosition = parent == null ? value : Quaternion.Euler(0, 0, -parent.rotation.angle).Turn(value - parent.position); }
        }

        /// <summary>
        /// Moves the transform under a new parent, keeping its world position and rotation.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
            gameObject.Wake();
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }
    }

    /// <summary>
    /// Runs the frames that the host asks for: Start, Update, the due timers, the destroys and then
    /// a scene load asked for during the frame.
    /// </summary>
    public static class PlayerLoop
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;
        }

        internal static readonly List<GameObject> destroys = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static double time;
        internal static bool inFrame;

        /// <summary>
        /// A frame here calls only Start, Update and due Invoke timers, unlike Unity, which also
        /// runs FixedUpdate, LateUpdate and coroutines each frame.
        /// </summary>
        public static void Frame(float seconds)
        {
            inFrame = true;
            Time.deltaTime = seconds;
            time += seconds;
            List<MonoBehaviour> running = GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour m in running.Where(m => m.isActiveAndEnabled && !m.started).ToList())
            {
                m.started = true;
                m.Call("Start");
            }
            foreach (MonoBehaviour m in running)
            {
                if (m.started && m.isActiveAndEnabled)
                {
                    m.Call("Update");
                }
            }
            foreach (Timer t in timers.ToList())
            {
                if (t.owner.gameObject.destroyed)
                {
                    timers.Remove(t);
                }
                else if (t.due <= time + 1e-6)
                {
                    if (t.rate > 0)
                    {
                        t.due += t.rate;
                    }
                    else
                    {
                        timers.Remove(t);
                    }
                    t.owner.Call(t.method);
                }
            }
            foreach (GameObject g in destroys)
            {
                g.DestroyNow();
            }
            destroys.Clear();
            inFrame = false;
            SceneManager.LoadPending();
        }

        /// <summary>
        /// Takes away every object of the open scene, with its timers and pending destroys.
        /// </summary>
        internal static void Clear()
        {
            foreach (GameObject g in GameObject.all)
            {
                g.destroyed = true;
            }
            GameObject.all.Clear();
            destroys.Clear();
            timers.Clear();
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    /// <summary>
    /// A rotation about z, kept in degrees in 0..360.
    /// </summary>
    public struct Quaternion
    {
        internal float angle;

        public static Quaternion Euler(float x, float y, float z)
        {
            z %= 360;
            if (z < 0)
            {
                z += 360;
            }
            return new Quaternion { angle = z >= 360 ? 0 : z };
        }

        public Vector3 eulerAngles
        {
            get { return new Vector3(0, 0, angle); }
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return Euler(0, 0, a.angle + b.angle);
        }

        internal Vector3 Turn(Vector3 v)
        {
            double r = angle * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
    }

    public static class Screen
    {
        // There is no screen here, so the resolution asked for changes nothing.
        public static void SetResolution(int width, int height, bool fullscreen)
        {
        }
    }

    /// <summary>
    /// Saved prefs, kept as key=value lines in a file in the working directory and written on each
    /// change, so a save survives a restart.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";

        public static int GetInt(string key)
        {
            return Read().TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            Write(prefs);
        }

        public static void DeleteAll()
        {
            Write(new Dictionary<string, int>());
        }

        private static Dictionary<string, int> Read()
        {
            if (!File.Exists(FileName))
            {
                return new Dictionary<string, int>();
            }
            return File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
        }

        private static void Write(Dictionary<string, int> prefs)
        {
            File.WriteAllLines(FileName, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void OpenURL(string url)
        {
            // The address is printed, where Unity would hand it to the system to open.
            Console.WriteLine("open: " + url);
        }

        public static void Quit()
        {
            // This only raises the quitting event and the process goes on, unlike Unity, which
            // then ends the player. Host watches the event and stops its own frame loop.
            quitting?.Invoke();
        }
    }

    /// <summary>
    /// Sign-in and leaderboards: the local player is signed in at once, and the best score reported
    /// to each leaderboard is kept.
    /// </summary>
    public static class Social
    {
        internal static readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public static LocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!best.TryGetValue(board, out long old) || score > old)
            {
                best[board] = score;
            }
            Console.WriteLine("score " + score + " reported to " + board + " (best " + best[board] + ")");
            callback(true);
        }
    }

    public class LocalUser
    {
        public void Authenticate(Action<bool> callback)
        {
            callback(true);
        }
    }
}
