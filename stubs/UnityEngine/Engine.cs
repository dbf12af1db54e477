// Stand-in for the Unity engine: the frame loop that the host drives, messages by name, Invoke,
// coroutines, Instantiate, deferred Destroy and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine, which Unity itself keeps out of sight: the host runs each
    /// frame with its length and can start over from nothing.
    /// </summary>
    public static class Engine
    {
        /// <summary>The scene's objects, the kept ones included, in the order they were made.</summary>
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> dying = new HashSet<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static double time;
        internal static int frame;

        /// <summary>
        /// One frame: Start for new behaviours, physics and triggers, Update, due Invokes and
        /// coroutines, OnBecameInvisible, then Destroy and LoadScene take effect, and Start runs
        /// again for what that made, before the host looks at the screen.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            frame++;

            StartNew();
            Physics2D.Step(Time.deltaTime);
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started && b.enabled))
            {
                Send(behaviour, "Update");
            }
            RunInvokes();
            RunRoutines();
            Renderer.CheckVisibility();

            EndOfFrame();
            StartNew();
            Input.EndFrame();
        }

        /// <summary>Empties the scene, the kept objects, the assets and the input.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
            }
            objects.Clear();
            dying.Clear();
            invokes.Clear();
            routines.Clear();
            Physics2D.touching.Clear();
            Resources.Clear();
            SceneManager.LoadScene(null);
            Input.EndFrame();
            Input.Clear();
            Time.timeScale = 1;
        }

        internal static IEnumerable<GameObject> Active()
        {
            return objects.Where(o => !o.destroyed && o.activeInHierarchy);
        }

        private static MonoBehaviour[] Behaviours()
        {
            return Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        }

        private static void StartNew()
        {
            MonoBehaviour[] fresh;
            while ((fresh = Behaviours().Where(b => !b.started && b.enabled).ToArray()).Length > 0)
            {
                foreach (MonoBehaviour behaviour in fresh)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
        }

        internal static void Wake(GameObject target)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToArray())
            {
                Awake(behaviour);
            }
            foreach (Transform child in target.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Wake(child.gameObject);
                }
            }
        }

        /// <summary>
        /// Calls a method by name on the behaviour, looked up on its class and then its base
        /// classes, private ones included. An exception is logged, as Unity does, and the frame
        /// goes on.
        /// </summary>
        internal static object Send(MonoBehaviour target, string name, params object[] args)
        {
            (Type, string, int) key = (target.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = target.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            try
            {
                return method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return null;
            }
        }

        /// <summary>Sends a message to every behaviour of the object.</summary>
        internal static void SendAll(GameObject target, string name, params object[] args)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToArray())
            {
                Send(behaviour, name, args);
            }
        }

        /// <summary>
        /// A copy of the object and its children: each script a fresh instance with the original's
        /// public fields, each engine component with its state.
        /// </summary>
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Copy(original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeInHierarchy)
            {
                Wake(copy);
            }
            return copy;
        }

        private static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.parent = parent;
            foreach (Component component in original.components)
            {
                if (component is MonoBehaviour)
                {
                    Component script = (Component)Activator.CreateInstance(component.GetType());
                    foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    {
                        field.SetValue(script, field.GetValue(component));
                    }
                    copy.Attach(script);
                }
                else
                {
                    copy.Attach(component.Copy());
                }
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }

        private static void EndOfFrame()
        {
            foreach (GameObject o in dying.Where(o => !o.destroyed).ToArray())
            {
                o.transform.parent = null;
                Remove(o);
            }
            dying.Clear();
            SceneManager.LoadPending();
            objects.RemoveAll(o => o.destroyed);
            invokes.RemoveAll(i => i.target.gameObject.destroyed);
            routines.RemoveAll(r => r.stopped || r.owner.gameObject.destroyed);
        }

        internal static void Remove(GameObject target)
        {
            target.destroyed = true;
            foreach (Transform child in target.transform.children)
            {
                Remove(child.gameObject);
            }
        }

        internal sealed class Invocation
        {
            internal readonly MonoBehaviour target;
            internal readonly string method;
            internal double due;
            internal readonly float repeat;

            internal Invocation(MonoBehaviour target, string method, double due, float repeat)
            {
                this.target = target;
                this.method = method;
                this.due = due;
                this.repeat = repeat;
            }
        }

        /// <summary>Invokes count scaled seconds.</summary>
        private static void RunInvokes()
        {
            foreach (Invocation invocation in invokes.Where(i => i.due <= time + 1e-5).ToArray())
            {
                if (invocation.repeat >= 0)
                {
                    invocation.due += invocation.repeat;
                }
                else
                {
                    invokes.Remove(invocation);
                }
                if (!invocation.target.gameObject.destroyed)
                {
                    Send(invocation.target, invocation.method);
                }
            }
        }

        internal sealed class Routine
        {
            internal MonoBehaviour owner;
            internal string name;
            internal IEnumerator steps;
            internal int frame;
            internal double time;
            internal bool stopped;
        }

        /// <summary>A coroutine runs at once up to its first yield.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, string name, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, name = name, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        /// <summary>null waits a frame; WaitForSeconds waits scaled seconds.</summary>
        private static void Step(Routine routine)
        {
            bool more;
            try
            {
                more = routine.steps.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                more = false;
            }
            routine.stopped |= !more;
            routine.frame = frame + 1;
            routine.time = routine.steps.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        private static void RunRoutines()
        {
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.stopped && routine.frame <= frame && routine.time <= time + 1e-5 && routine.owner.gameObject.activeInHierarchy)
                {
                    Step(routine);
                }
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        /// <summary>The frame's length times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime => deltaTime;
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        Escape,
        P
    }

    /// <summary>Input is set by the host between frames.</summary>
    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly HashSet<string> held = new HashSet<string>();
        private static readonly HashSet<string> pressed = new HashSet<string>();
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        public static bool GetButton(string buttonName)
        {
            return held.Contains(buttonName);
        }

        /// <summary>True only in the first frame that the button is down.</summary>
        public static bool GetButtonDown(string buttonName)
        {
            return pressed.Contains(buttonName);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        /// <summary>Host side: the value stays until it is set again.</summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        /// <summary>Host side: a button held down or let go.</summary>
        public static void SetButton(string buttonName, bool down)
        {
            if (!down)
            {
                held.Remove(buttonName);
            }
            else if (held.Add(buttonName))
            {
                pressed.Add(buttonName);
            }
        }

        /// <summary>Host side: a key pressed for the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            keys.Add(key);
        }

        internal static void EndFrame()
        {
            pressed.Clear();
            keys.Clear();
        }

        internal static void Clear()
        {
            axes.Clear();
            held.Clear();
        }
    }

    /// <summary>
    /// The assets that the host registered, by path. A Sprite or AudioClip that nothing registered
    /// is a blank placeholder named after the path's last part: the game's art and sound are not
    /// here.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (!assets.TryGetValue(path, out Object asset))
            {
                string name = path.Substring(path.LastIndexOf('/') + 1);
                asset = typeof(T) == typeof(Sprite) ? new Sprite(name) : typeof(T) == typeof(AudioClip) ? new AudioClip(name) : null;
                assets[path] = asset;
            }
            return asset as T;
        }

        /// <summary>
        /// Host side: a game object registered here becomes a prefab, an asset outside the scene that
        /// only its copies live in.
        /// </summary>
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject prefab)
            {
                prefab.activeSelf = true;
                MakeAsset(prefab);
                Engine.objects.RemoveAll(o => o.asset);
            }
            assets[path] = asset;
        }

        private static void MakeAsset(GameObject prefab)
        {
            prefab.asset = true;
            foreach (Transform child in prefab.transform.children)
            {
                MakeAsset(child.gameObject);
            }
        }

        internal static void Clear()
        {
            assets.Clear();
        }
    }

    /// <summary>Kept in a small text file in the working directory, so the values last between runs.</summary>
    public static class PlayerPrefs
    {
        private const string File = "PlayerPrefs.txt";
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values => values ??= System.IO.File.Exists(File)
            ? System.IO.File.ReadAllLines(File).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        /// <summary>0 for a missing key.</summary>
        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, int>();
            System.IO.File.Delete(File);
        }
    }

    /// <summary>The log goes to standard error; the screen is the host's.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            return layerName == "Ignore Raycast" ? 2 : -1;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string active = "";
        private static string pending;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active };
        }

        /// <summary>Host side: the code that builds a scene's objects, by the scene's name.</summary>
        public static void AddScene(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        /// <summary>Every object that DontDestroyOnLoad did not keep goes, then the scene is built.</summary>
        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            foreach (GameObject o in Engine.objects.Where(o => o.transform.parent == null && !o.kept))
            {
                Engine.Remove(o);
            }
            active = pending;
            pending = null;
            builders[active]();
        }
    }
}
