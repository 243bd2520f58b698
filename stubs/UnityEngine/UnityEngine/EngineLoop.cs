// The driver of the engine stand-in (no Unity counterpart): it does what the engine's player loop
// does, a fixed step at a time. The start and the tests call Start, then Frame, Run or RunUntil;
// Reset clears everything between tests. Settings (environment variable, default):
//   Step                BRIMEDOR_STEP          seconds a frame, 1/30
//   ResourcesPath       BRIMEDOR_RESOURCES     the Resources folder, Resources beside the program
//   PersistentDataPath  BRIMEDOR_DATA          Application.persistentDataPath (PlayerPrefs), <local app data>/Brimedor
//   Placeholders        BRIMEDOR_PLACEHOLDERS  "0" turns off blank scene fields and blank art
//   Version             BRIMEDOR_VERSION       Application.version, 1.0.0
//   FirstScene                                 the path of the scene active at the start
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
        private static readonly List<Tuple<MonoBehaviour, string, double>> pendingInvokes = new List<Tuple<MonoBehaviour, string, double>>();
        private static readonly List<Tuple<int, Action>> pendingOperations = new List<Tuple<int, Action>>();
        private static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();

        public static float Step { get; set; } = ReadFloat("BRIMEDOR_STEP", 1f / 30f);
        public static string ResourcesPath { get; set; } = Read("BRIMEDOR_RESOURCES", Path.Combine(AppContext.BaseDirectory, "Resources"));
        public static string PersistentDataPath { get; set; } = Read("BRIMEDOR_DATA", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Brimedor"));
        public static bool Placeholders { get; set; } = Read("BRIMEDOR_PLACEHOLDERS", "1") != "0";
        public static string Version { get; set; } = Read("BRIMEDOR_VERSION", "1.0.0");
        public static string FirstScene { get; set; } = "Assets/Scenes/Loading.unity";

        public static bool Started { get; private set; }

        /// <summary>
        /// Set by Application.Quit; Run and RunUntil stop.
        /// </summary>
        public static bool QuitRequested { get; internal set; }

        internal static double ScaledTime { get; private set; }
        internal static double UnscaledTime { get; private set; }
        internal static float DeltaTime { get; private set; }
        internal static float UnscaledDeltaTime { get; private set; }
        internal static int FrameCount { get; private set; }
        internal static float TimeScale { get; set; } = 1f;

        /// <summary>
        /// Runs every [RuntimeInitializeOnLoadMethod] method of the game's assemblies once. Frame
        /// calls it if nobody did.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Start()
        {
            if (Started)
            {
                return;
            }
            Started = true;
            var methods = new List<MethodInfo>();
            foreach (Assembly assembly in GameAssemblies(Assembly.GetCallingAssembly()))
            {
                foreach (Type type in LoadableTypes(assembly))
                {
                    foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var attribute = method.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                        if (attribute != null && method.GetParameters().Length == 0 && !method.ContainsGenericParameters)
                        {
                            methods.Add(method);
                        }
                    }
                }
            }
            foreach (MethodInfo method in methods)
            {
                try
                {
                    Messages.Invoke(null, method, null);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        /// <summary>
        /// One frame: the clock moves a step; actions posted from other threads and operations
        /// started on earlier frames (scene loads, async loads) complete; Start on scripts that have
        /// not started; Update; due Invokes; coroutines; LateUpdate; end-of-frame coroutines; then
        /// the objects destroyed this frame go.
        /// </summary>
        public static void Frame()
        {
            if (!Started)
            {
                Start();
            }
            FrameCount++;
            UnscaledDeltaTime = Step;
            DeltaTime = Step * TimeScale;
            UnscaledTime += UnscaledDeltaTime;
            ScaledTime += DeltaTime;

            Action action;
            while (posted.TryDequeue(out action))
            {
                Guard(action);
            }
            foreach (var operation in pendingOperations.Where(o => o.Item1 < FrameCount).ToList())
            {
                pendingOperations.Remove(operation);
                Guard(operation.Item2);
            }

            for (int i = 0; i < scripts.Count; i++)
            {
                MonoBehaviour script = scripts[i];
                if (!script.destroyed && !script.started && script.enabledState)
                {
                    script.started = true;
                    Messages.Call(script, "Start");
                }
            }
            CallStarted("Update");
            RunInvokes();
            RunCoroutines(false);
            CallStarted("LateUpdate");
            RunCoroutines(true);

            foreach (var entry in pendingDestroys.Where(d => d.Value <= ScaledTime).ToList())
            {
                pendingDestroys.Remove(entry);
                Lifecycle.DestroyNow(entry.Key);
            }
            objects.RemoveAll(o => o.destroyed);
            scripts.RemoveAll(s => s.destroyed);
            coroutines.RemoveAll(c => c.finished);
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// Runs frames until the condition holds (checked before each frame) or maxFrames have run.
        /// True if the condition held.
        /// </summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !QuitRequested; i++)
            {
                if (condition())
                {
                    return true;
                }
                Frame();
            }
            return condition();
        }

        /// <summary>
        /// Destroys every object (OnDisable and OnDestroy run), forgets coroutines, loaded assets,
        /// registered resources, scenes, PlayerPrefs read from disk and the handlers of
        /// SceneManager.sceneLoaded and Application.logMessageReceived; the clock and Random start
        /// again. The settings stay.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null)
                {
                    Lifecycle.DestroyNow(go);
                }
            }
            objects.Clear();
            scripts.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            pendingInvokes.Clear();
            pendingOperations.Clear();
            Action ignored;
            while (posted.TryDequeue(out ignored))
            {
            }
            AssetStore.Clear();
            PlayerPrefs.Forget();
            Random.Reset();
            SceneManager.Clear();
            Application.ClearLogListeners();
            ScaledTime = UnscaledTime = 0;
            DeltaTime = UnscaledDeltaTime = 0f;
            FrameCount = 0;
            TimeScale = 1f;
            Started = false;
            QuitRequested = false;
        }

        /// <summary>
        /// Makes an asset Resources.Load returns for that path (without extension), e.g. a prefab
        /// built with CreatePrefab.
        /// </summary>
        public static void AddResource(string path, Object asset) { AssetStore.Register(path, asset); }

        /// <summary>
        /// A GameObject that is an asset, not in a scene, like a prefab: its scripts stay asleep
        /// until Instantiate copies it into the scene.
        /// </summary>
        public static GameObject CreatePrefab(string name)
        {
            var prefab = new GameObject(name);
            prefab.isAsset = true;
            return prefab;
        }

        internal static void AddObject(GameObject go) { objects.Add(go); }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(o => !o.destroyed && o.IsInScene).ToList();
        }

        internal static void Register(MonoBehaviour script) { scripts.Add(script); }
        internal static void AddCoroutine(Coroutine coroutine) { coroutines.Add(coroutine); }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == owner && which(c))
                {
                    c.Stop();
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroys.Add(new KeyValuePair<Object, double>(obj, ScaledTime + delay));
        }

        internal static void ScheduleInvoke(MonoBehaviour script, string methodName, float delay)
        {
            pendingInvokes.Add(Tuple.Create(script, methodName, ScaledTime + delay));
        }

        internal static bool IsInvoking(MonoBehaviour script, string methodName)
        {
            return pendingInvokes.Any(i => i.Item1 == script && i.Item2 == methodName);
        }

        internal static void CancelInvoke(MonoBehaviour script, string methodName)
        {
            pendingInvokes.RemoveAll(i => i.Item1 == script && i.Item2 == methodName);
        }

        /// <summary>
        /// Runs the work at the start of the next frame (an AsyncOperation completing).
        /// </summary>
        internal static void NextFrame(Action work) { pendingOperations.Add(Tuple.Create(FrameCount, work)); }

        private static void CallStarted(string message)
        {
            int count = scripts.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour script = scripts[i];
                if (!script.destroyed && script.started && script.enabledState)
                {
                    Messages.Call(script, message);
                }
            }
        }

        private static void RunInvokes()
        {
            foreach (var invoke in pendingInvokes.Where(i => i.Item3 <= ScaledTime).ToList())
            {
                pendingInvokes.Remove(invoke);
                MonoBehaviour script = invoke.Item1;
                if (script.destroyed)
                {
                    continue;
                }
                if (Messages.Find(script.GetType(), invoke.Item2, 0) == null)
                {
                    Debug.LogError("Trying to Invoke method: " + script.GetType().Name + "." + invoke.Item2 + " couldn't be called.");
                    continue;
                }
                Messages.Call(script, invoke.Item2);
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            int count = coroutines.Count;
            for (int i = 0; i < count; i++)
            {
                Coroutine coroutine = coroutines[i];
                if (coroutine.IsDue(endOfFrame))
                {
                    coroutine.Advance();
                }
            }
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // The caller's assembly and the non-framework assemblies it references, transitively.
        private static IEnumerable<Assembly> GameAssemblies(Assembly caller)
        {
            var seen = new Dictionary<string, Assembly>();
            var queue = new Queue<Assembly>();
            foreach (Assembly a in new[] { caller, Assembly.GetEntryAssembly() }.Concat(AppDomain.CurrentDomain.GetAssemblies()))
            {
                if (a != null && !IsFramework(a.GetName()) && !seen.ContainsKey(a.FullName))
                {
                    seen[a.FullName] = a;
                    queue.Enqueue(a);
                }
            }
            while (queue.Count > 0)
            {
                foreach (AssemblyName reference in queue.Dequeue().GetReferencedAssemblies())
                {
                    if (IsFramework(reference) || seen.ContainsKey(reference.FullName))
                    {
                        continue;
                    }
                    try
                    {
                        Assembly loaded = Assembly.Load(reference);
                        seen[reference.FullName] = loaded;
                        queue.Enqueue(loaded);
                    }
                    catch (Exception)
                    {
                        seen[reference.FullName] = null;
                    }
                }
            }
            return seen.Values.Where(a => a != null).Distinct();
        }

        private static bool IsFramework(AssemblyName name)
        {
            string n = name.Name ?? string.Empty;
            return n == "mscorlib" || n == "netstandard" || n.StartsWith("System", StringComparison.Ordinal)
                || n.StartsWith("Microsoft", StringComparison.Ordinal) || n.StartsWith("xunit", StringComparison.Ordinal)
                || n.StartsWith("Newtonsoft", StringComparison.Ordinal) || n.StartsWith("protobuf", StringComparison.Ordinal);
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        private static string Read(string variable, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(variable);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        private static float ReadFloat(string variable, float fallback)
        {
            float value;
            return float.TryParse(Environment.GetEnvironmentVariable(variable), NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value > 0f ? value : fallback;
        }
    }
}
