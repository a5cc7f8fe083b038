// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), with
// only the members that the game's scripts, the example and the tests call. Nothing is drawn or
// heard. Engine does the engine's part that runs scripts: it sends the Unity messages by name
// (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnTriggerEnter, OnTriggerExit).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// In this stub the object and everything under it are destroyed at once, and only
        /// GameObjects can be passed. Unity accepts any Object and defers destruction until the end
        /// of the frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Engine.DestroyAll(o => o.IsUnder(obj));
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = (object)a != null && !a.destroyed, aliveB = (object)b != null && !b.destroyed;
            return aliveA ? (object)a == (object)b : !aliveB;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, enabledNow, started;
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        public readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh();
        }

        public T GetComponent<T>()
        {
            // Transform is never in components here, so GetComponent<Transform>() gives null,
            // unlike Unity, which returns the transform.
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            Engine.Refresh();
            return component;
        }

        internal bool IsUnder(GameObject root)
        {
            for (var t = transform; (object)t != null; t = t.parent)
                if (t.gameObject == root) return true;
            return false;
        }

        /// <summary>Finds an active object by name, or by a hierarchy path such as "Canvas/Panel/Name".</summary>
        public static GameObject Find(string path)
        {
            var names = path.Split('/');
            return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.PathEndsWith(names));
        }

        bool PathEndsWith(string[] names)
        {
            var t = transform;
            for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
                if ((object)t == null || t.gameObject.name != names[i]) return false;
            return true;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    /// <summary>Kept in memory for the life of the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) { return prefs.TryGetValue(key, out var v) && v is int i ? i : 0; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static float GetFloat(string key) { return prefs.TryGetValue(key, out var v) && v is float f ? f : 0; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
        /// <summary>
        /// Prints the address instead of opening a browser as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Collider : Component { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Plays nothing and leaves isPlaying unchanged.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animation : Component
    {
        /// <summary>The clip now playing.</summary>
        public string clip;

        /// <summary>
        /// Records the clip name at once, with no fade over time and no check that the clip exists,
        /// unlike Unity.
        /// </summary>
        public void CrossFade(string animation) { clip = animation; }
    }

    /// <summary>The engine's part that runs scripts: the live objects, the frame loop and trigger contacts.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loading;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static MonoBehaviour[] Behaviours(IEnumerable<GameObject> of)
        {
            return of.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        }

        /// <summary>Awake, then OnEnable, for scripts whose object is now active in the hierarchy; OnDisable for those whose object no longer is.</summary>
        internal static void Refresh()
        {
            if (loading) return;
            foreach (var behaviour in Behaviours(objects.ToArray()))
            {
                bool on = behaviour.gameObject.activeInHierarchy;
                if (on && !behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
                if (on != behaviour.enabledNow)
                {
                    behaviour.enabledNow = on;
                    Send(behaviour, on ? "OnEnable" : "OnDisable");
                }
            }
        }

        internal static void DestroyAll(Func<GameObject, bool> which)
        {
            var gone = objects.Where(which).ToArray();
            foreach (var o in gone) o.destroyed = true;
            Refresh();
            foreach (var behaviour in Behaviours(gone))
                if (behaviour.awoken) Send(behaviour, "OnDestroy");
            foreach (var component in gone.SelectMany(o => o.components)) component.destroyed = true;
            objects.RemoveAll(o => o.destroyed);
        }

        /// <summary>Runs one frame of the given step: Start once for new scripts, then Update on all scripts of active objects.</summary>
        public static void Frame(float step)
        {
            Time.deltaTime = step * Time.timeScale;
            var live = Behaviours(objects.Where(o => o.activeInHierarchy));
            foreach (var behaviour in live)
                if (behaviour.enabledNow && !behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            foreach (var behaviour in live)
                if (behaviour.enabledNow && behaviour.started) Send(behaviour, "Update");
        }

        /// <summary>Sends OnTriggerEnter or OnTriggerExit to the scripts of both objects, each with the other's Collider; false when either can't be touched.</summary>
        public static bool Contact(GameObject a, GameObject b, bool enter)
        {
            if (a == null || b == null || !a.activeInHierarchy || !b.activeInHierarchy) return false;
            string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
            Collider colliderA = a.GetComponent<Collider>(), colliderB = b.GetComponent<Collider>();
            MonoBehaviour[] scriptsA = Behaviours(new[] { a }), scriptsB = Behaviours(new[] { b });
            foreach (var script in scriptsA) Send(script, message, colliderB);
            foreach (var script in scriptsB) Send(script, message, colliderA);
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        /// <summary>
        /// Setting value is not clamped to 0 and maxValue, unlike a Unity Slider.
        /// </summary>
        public float value;
        public float maxValue = 1;
    }

    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Sprite overrideSprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>The scenes in build order, each with the code that builds it.</summary>
        public static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        static Scene active;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string name) { LoadScene(scenes.FindIndex(s => s.name == name)); }

        /// <summary>Destroys the old scene's objects, builds the new one, then wakes its scripts.</summary>
        public static void LoadScene(int index)
        {
            if (index < 0 || index >= scenes.Count) throw new ArgumentException("Scene " + index + " is not in the build settings");
            // The scene is replaced at once, inside the caller's own frame. Unity finishes
            // LoadScene only in the next frame.
            Engine.DestroyAll(o => true);
            active = new Scene { name = scenes[index].name };
            Engine.loading = true;
            try { scenes[index].build(); }
            finally { Engine.loading = false; }
            Engine.Refresh();
        }
    }
}
