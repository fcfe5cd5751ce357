// Stand-in for the Unity engine: the player loop, levels, time, input, PlayerPrefs and the other
// static services. The host (the example) registers its levels, loads one and runs the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What Unity does around the scripts: it builds a level, wakes its objects and runs the frames.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;
        internal static int loadedLevel, pendingLevel = -1;
        static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool quit;

        /// <summary>
        /// Adds a level under the next index; build makes its objects as the scene file holds them.
        /// </summary>
        public static void AddLevel(string name, Action build)
        {
            levels.Add(new KeyValuePair<string, Action>(name, build));
        }

        internal static int LevelIndex(string name)
        {
            return levels.FindIndex(l => l.Key == name);
        }

        /// <summary>
        /// Removes every scene object and builds the level now, then wakes its objects.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Load(LevelIndex(name));
        }

        static void Load(int index)
        {
            pendingLevel = -1;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            destroyQueue.Clear();
            coroutines.Clear();
            loadedLevel = index;
            building = true;
            try
            {
                levels[index].Value();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.ToArray())
            {
                Awaken(go, false);
            }
        }

        /// <summary>
        /// Keeps the object and its children out of the scene: a prefab is neither updated nor found.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            foreach (Transform child in go.transform)
            {
                Prefab(child.gameObject);
            }
            return go;
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count && !quit; i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// One frame: one fixed step and one update.
        /// </summary>
        public static void Frame()
        {
            // Each frame here runs exactly one FixedUpdate and one Update at a fixed 0.02 s step,
            // whereas Unity may run zero or several fixed steps per rendered frame.
            Time.frameCount++;
            Input.NextFrame();
            RunStarts();
            CallAll("FixedUpdate");
            Physics2D.Step();
            RunStarts();
            CallAll("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(c);
                }
                else if (c.frame < Time.frameCount && Time.time >= c.resumeAt - 1e-4f && coroutines.Contains(c))
                {
                    c.Step();
                }
            }
            CallAll("LateUpdate");
            foreach (var entry in destroyQueue.ToArray())
            {
                if (entry.Value <= Time.time + 1e-4f)
                {
                    destroyQueue.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
            if (pendingLevel >= 0)
            {
                Load(pendingLevel);
            }
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return objects.ToArray().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<MonoBehaviour>()).ToArray()
                .Where(mb => mb.awake && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy);
        }

        static void RunStarts()
        {
            MonoBehaviour[] waiting;
            while ((waiting = Running().Where(mb => !mb.started).ToArray()).Length > 0)
            {
                foreach (MonoBehaviour mb in waiting)
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            }
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in Running())
            {
                if (mb.started)
                {
                    Call(mb, message, null);
                }
            }
        }

        /// <summary>
        /// Awake, then OnEnable, for the components of an active object; with children, the same for
        /// its descendants, and OnEnable again for those already awake.
        /// </summary>
        internal static void Awaken(GameObject go, bool children)
        {
            if (!go.activeInHierarchy || !go.inScene)
            {
                return;
            }
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                if (!mb.awake)
                {
                    mb.awake = true;
                    Call(mb, "Awake", null);
                    if (mb.enabled && !mb.destroyed)
                    {
                        Call(mb, "OnEnable", null);
                    }
                }
                else if (children && mb.enabled)
                {
                    Call(mb, "OnEnable", null);
                }
            }
            if (children)
            {
                foreach (Transform child in go.transform)
                {
                    Awaken(child.gameObject, true);
                }
            }
        }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.destroyed)
            {
                return;
            }
            GameObject go = o as GameObject;
            Component c = o as Component;
            if (go != null)
            {
                foreach (Transform child in go.transform)
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component component in go.components.ToArray())
                {
                    DestroyNow(component);
                }
                go.transform.SetParent(null, false);
                objects.Remove(go);
            }
            else if (c != null)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.awake)
                {
                    Call(mb, "OnDestroy", null);
                }
                if (!(c is Transform))
                {
                    c.gameObject.components.Remove(c);
                }
            }
            o.destroyed = true;
        }

        /// <summary>
        /// Sends a message to every script on the object; false when none has it.
        /// </summary>
        internal static bool Send(GameObject go, string message, object arg)
        {
            bool found = false;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                found |= Call(mb, message, arg);
            }
            return found;
        }

        /// <summary>
        /// Calls the method of that name, found on the class or a base class, private ones
        /// included; an IEnumerator that it returns runs as a coroutine. Exceptions are logged.
        /// </summary>
        internal static bool Call(MonoBehaviour mb, string message, object arg)
        {
            var key = new KeyValuePair<Type, string>(mb.GetType(), message);
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                for (Type t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                }
                messages[key] = method;
            }
            if (method == null)
            {
                return false;
            }
            try
            {
                object result = method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { arg });
                System.Collections.IEnumerator routine = result as System.Collections.IEnumerator;
                if (routine != null)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
            return true;
        }

        internal static void Report(Exception e)
        {
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }
    }

    public static class Time
    {
        internal static int frameCount;

        /// <summary>
        /// Time advances only with frames, 0.02 s each, so after 50 frames time is 1; in Unity,
        /// time is real elapsed time, deltaTime varies between frames and fixedDeltaTime can be
        /// set.
        /// </summary>
        public static float time { get { return frameCount * fixedDeltaTime; } }
        public static float deltaTime { get { return fixedDeltaTime; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public static class Application
    {
        public static int loadedLevel { get { return Engine.loadedLevel; } }
        /// <summary>
        /// Always true in this stub, unlike Unity, where it is false for scripts running in the
        /// editor outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }

        /// <summary>The level loads at the end of the frame.</summary>
        public static void LoadLevel(int index) { Engine.pendingLevel = index; }
        public static void LoadLevel(string name) { LoadLevel(Engine.LevelIndex(name)); }

        public static void Quit() { Engine.quit = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 480 in this stub, whereas Unity reports the actual size of the game
        /// window.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
    }

    public enum KeyCode
    {
        Escape,
        Alpha1,
        Alpha2,
        Alpha3,
        Alpha4,
        Alpha5
    }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>
    /// The host holds or lets go a button ("Fire1", the left mouse button) or a key (a KeyCode
    /// name) and moves the mouse; down and up are true on the one frame after the change.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static HashSet<string> now = new HashSet<string>(), before = new HashSet<string>();

        public static Vector3 mousePosition { get; set; }

        public static void Hold(string name, bool down)
        {
            if (down)
            {
                held.Add(name);
            }
            else
            {
                held.Remove(name);
            }
        }

        internal static void NextFrame()
        {
            before = now;
            now = new HashSet<string>(held);
        }

        public static bool GetKeyDown(KeyCode key) { return GetButtonDown(key.ToString()); }
        public static bool GetButtonDown(string name) { return now.Contains(name) && !before.Contains(name); }
        public static bool GetButtonUp(string name) { return !now.Contains(name) && before.Contains(name); }
        /// <summary>
        /// Only button 0 is modelled, through the Fire1 name; any other button index gives false in
        /// this stub, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && now.Contains("Fire1"); }

        /// <summary>The held mouse stands for a touch.</summary>
        public static int touchCount { get { return GetMouseButton(0) ? 1 : 0; } }
        /// <summary>
        /// The index is ignored and the mouse position returned, whereas Unity throws for an index
        /// outside the current touches.
        /// </summary>
        public static Touch GetTouch(int index) { return new Touch { position = mousePosition }; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>
    /// Kept in the file that PLAYERPREFS names (PlayerPrefs.txt by default), one key and value a line.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(Path)
                        ? File.ReadAllLines(Path).Select(l => l.Split(new[] { '\t' }, 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Every set rewrites the whole file at once, whereas Unity keeps changes in memory and
            // writes them to disk on quit or on PlayerPrefs.Save.
            File.WriteAllLines(Path, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Values.ContainsKey(key) && int.TryParse(values[key], out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.ContainsKey(key) ? values[key] : defaultValue;
        }

        public static void SetString(string key, string value) { Set(key, value); }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public class ExecuteInEditMode : Attribute
    {
    }
}
