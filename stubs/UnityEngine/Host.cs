// A plain stand-in for the Unity engine: the host's part (stand-in only, not Unity API) that runs frames,
// loads scenes through a builder, feeds input and records what the engine would show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal bool atEndOfFrame;
        internal int steppedFrame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    /// <summary>
    /// Stand-in only: the host's part. Its state is static, so tests run one at a time and call Reset first.
    /// </summary>
    public static class Host
    {
        internal sealed class Pending
        {
            internal MonoBehaviour behaviour;
            internal Animator animator;
            internal string method;
            internal float time;
            internal int frame;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Pending> clipEnds = new List<Pending>();
        private static string _sceneToLoad;

        /// <summary>Scene names by build index.</summary>
        public static string[] BuildList = new string[0];
        /// <summary>Builds the named scene; called at the end of the frame in which LoadLevel was asked.</summary>
        public static Action<string> SceneBuilder;
        public static string CurrentScene;
        public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
        public static Vector3 MousePosition;
        public static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();
        /// <summary>Keys released and mouse buttons pressed this frame.</summary>
        public static readonly HashSet<KeyCode> KeysUp = new HashSet<KeyCode>();
        public static readonly HashSet<int> MouseButtonsDown = new HashSet<int>();
        /// <summary>Outside effects, one line each, also printed on standard output.</summary>
        public static readonly List<string> Output = new List<string>();
        /// <summary>What GUI.Label and Debug.DrawLine drew in the last frame.</summary>
        public static readonly List<string> Labels = new List<string>();
        public static readonly List<Vector3[]> Lines = new List<Vector3[]>();
        public static bool QuitRequested;
        internal static int frameCount;

        /// <summary>Every object of the scene and the kept ones, parents before children.</summary>
        public static IEnumerable<GameObject> Objects()
        {
            foreach (GameObject root in roots.ToArray())
            {
                foreach (GameObject g in Tree(root))
                {
                    yield return g;
                }
            }
        }

        private static IEnumerable<GameObject> Tree(GameObject g)
        {
            yield return g;
            foreach (Transform child in g.transform.children.ToArray())
            {
                foreach (GameObject d in Tree(child.gameObject))
                {
                    yield return d;
                }
            }
        }

        /// <summary>Takes an object out of the scene, as a prefab asset is: it never runs, and clones of it do.</summary>
        public static void MakeAsset(GameObject prefab)
        {
            roots.Remove(prefab);
            prefab.isAsset = true;
        }

        /// <summary>Starts afresh: no objects, time 0, no input, empty preferences, the given data folder.</summary>
        public static void Reset(string persistentDataPath)
        {
            foreach (GameObject g in Objects())
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            roots.Clear();
            toDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            clipEnds.Clear();
            _sceneToLoad = null;
            CurrentScene = null;
            Platform = RuntimePlatform.LinuxPlayer;
            MousePosition = Vector3.zero;
            HeldKeys.Clear();
            KeysUp.Clear();
            MouseButtonsDown.Clear();
            Output.Clear();
            Labels.Clear();
            Lines.Clear();
            QuitRequested = false;
            frameCount = 0;
            Application.persistentDataPath = persistentDataPath;
            Application.targetFrameRate = -1;
            PlayerPrefs.Reset();
            Screen.Reset();
            QualitySettings.SetQualityLevel(0);
            Social.Reset();
        }

        public static void Print(string line)
        {
            Output.Add(line);
            Console.WriteLine(line);
        }

        public static void LoadScene(string name)
        {
            _sceneToLoad = name;
        }

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count && !QuitRequested; i++)
            {
                RunFrame();
            }
        }

        /// <summary>
        /// Unlike Unity, each frame calls FixedUpdate exactly once, never calls LateUpdate, and
        /// calls OnGUI once rather than once per GUI event.
        /// </summary>
        private static void RunFrame()
        {
            frameCount++;
            Labels.Clear();
            Lines.Clear();
            List<MonoBehaviour> active = ActiveBehaviours();
            foreach (MonoBehaviour b in active)
            {
                if (!b.started && b.onEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in active)
            {
                if (b.started && b.onEnabled)
                {
                    Call(b, "FixedUpdate");
                }
            }
            foreach (MonoBehaviour b in active)
            {
                if (b.started && b.onEnabled)
                {
                    Call(b, "Update");
                }
            }
            foreach (Pending p in invokes.ToArray())
            {
                if (p.time <= Time.time)
                {
                    invokes.Remove(p);
                    if (p.behaviour != null && p.behaviour.gameObject.activeInHierarchy)
                    {
                        Call(p.behaviour, p.method);
                    }
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.atEndOfFrame && c.steppedFrame < frameCount && c.resumeAt <= Time.time)
                {
                    Step(c);
                }
            }
            foreach (Pending p in clipEnds.ToArray())
            {
                if (p.frame <= frameCount)
                {
                    clipEnds.Remove(p);
                    if (p.animator != null && p.animator.gameObject.activeInHierarchy)
                    {
                        p.animator.gameObject.SendMessage(p.method);
                    }
                }
            }
            foreach (MonoBehaviour b in ActiveBehaviours())
            {
                if (b.started)
                {
                    Call(b, "OnGUI");
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.atEndOfFrame)
                {
                    Step(c);
                }
            }
            foreach (Object o in toDestroy.ToArray())
            {
                DestroyNow(o);
            }
            toDestroy.Clear();
            KeysUp.Clear();
            MouseButtonsDown.Clear();
            if (_sceneToLoad != null)
            {
                string scene = _sceneToLoad;
                _sceneToLoad = null;
                foreach (GameObject root in roots.ToArray())
                {
                    if (!root.kept)
                    {
                        DestroyNow(root);
                    }
                }
                CurrentScene = scene;
                Print("Scene loaded: " + scene);
                if (SceneBuilder != null)
                {
                    SceneBuilder(scene);
                }
            }
        }

        private static List<MonoBehaviour> ActiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in Objects())
            {
                if (g.activeInHierarchy)
                {
                    foreach (Component c in g.components)
                    {
                        if (c is MonoBehaviour b && b.onEnabled)
                        {
                            list.Add(b);
                        }
                    }
                }
            }
            return list;
        }

        internal static void Quit()
        {
            Print("Quit");
            QuitRequested = true;
            foreach (MonoBehaviour b in ActiveBehaviours())
            {
                Call(b, "OnApplicationQuit");
            }
            foreach (GameObject root in roots.ToArray())
            {
                DestroyNow(root);
            }
        }

        /// <summary>
        /// OnDisable runs through Sync, but OnDestroy is never called in this stub, whereas Unity
        /// calls it on each destroyed behaviour that had awoken.
        /// </summary>
        private static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            if (o is GameObject g)
            {
                g.active = false;
                Sync(g);
                g.transform.SetParent(null);
                roots.Remove(g);
                foreach (GameObject d in Tree(g))
                {
                    d.destroyed = true;
                    d.components.ForEach(c => c.destroyed = true);
                }
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                if (c is MonoBehaviour b)
                {
                    Sync(b);
                }
                c.gameObject.components.Remove(c);
            }
            else
            {
                o.destroyed = true;
            }
        }

        /// <summary>Brings Awake, OnEnable and OnDisable up to date with the object's active state.</summary>
        internal static void Sync(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    Sync(b);
                }
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                Sync(child.gameObject);
            }
        }

        internal static void Sync(MonoBehaviour b)
        {
            bool active = !b.destroyed && b.gameObject.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
                active = !b.destroyed && b.gameObject.activeInHierarchy;
            }
            bool enable = active && b.enabled;
            if (enable && !b.onEnabled)
            {
                b.onEnabled = true;
                Call(b, "OnEnable");
            }
            else if (!enable && b.onEnabled)
            {
                b.onEnabled = false;
                Call(b, "OnDisable");
            }
        }

        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a method without parameters by name, private or inherited, as Unity's messages do.</summary>
        internal static void Call(MonoBehaviour b, string name)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, name)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                if (method.Invoke(b, null) is IEnumerator routine)
                {
                    b.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void Step(Coroutine c)
        {
            c.steppedFrame = frameCount;
            c.atEndOfFrame = false;
            if (c.owner == null || !c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            object current = c.routine.Current;
            c.resumeAt = current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
            c.atEndOfFrame = current is WaitForEndOfFrame;
        }

        internal static void ClipEnded(Animator animator, string name)
        {
            if (animator.clipEvents.TryGetValue(name, out string method))
            {
                clipEnds.Add(new Pending { animator = animator, method = method, frame = frameCount + 1 });
            }
        }

        internal static string PrefsFile { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
    }
}
