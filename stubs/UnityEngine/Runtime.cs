// Stand-in for the Unity engine's runtime services (UnityEngine): time, logging, application
// paths, PlayerPrefs kept in memory, screen size, resource loading of blank placeholders, and
// coroutines, which the host's frame loop (HostLoop below) steps.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public static partial class Time {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get { return (float)HostLoop.clock.Elapsed.TotalSeconds; } }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public partial class Logger {
        public bool logEnabled { get; set; } = true;
        public LogType filterLogType { get; set; } = LogType.Log;
    }

    // Logs go to standard error, so that a host writing its own output keeps it clean.
    public static partial class Debug {
        public static Logger unityLogger { get; } = new Logger();
        public static bool isDebugBuild { get { return false; } }
        static void Write(LogType type, object message) {
            if (!unityLogger.logEnabled) return;
            Console.Error.WriteLine("[" + type + "] " + message);
        }
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogException(Exception e) { Write(LogType.Exception, e); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum SystemLanguage { English = 10, Unknown = 43 }

    public static partial class Application {
        // The data folder is the host's setting; by default a folder under the system's temp.
        public static string persistentDataPath { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "hot-data");
        public static string dataPath { get; set; } = AppContext.BaseDirectory;
        public static string streamingAssetsPath { get; set; } = AppContext.BaseDirectory;
        public static string temporaryCachePath { get; set; } = System.IO.Path.GetTempPath();
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return false; } }
        public static string identifier { get; set; } = "";
        public static string version { get; set; } = "";
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static int targetFrameRate { get; set; } = 60;
        public static void OpenURL(string url) { }
        public static void Quit() { }
    }

    public static partial class PlayerPrefs {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { prefs.Remove(key); }
        public static void DeleteAll() { prefs.Clear(); }
        public static void Save() { }
    }

    public partial struct Resolution { public int width, height; }
    public static partial class SleepTimeout {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static partial class Screen {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 160;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static Rect safeArea { get { return new Rect(0, 0, width, height); } }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    // The game's art is absent: a load by path gives a blank placeholder of the asked type.
    public static partial class Resources {
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static Object Load(string path, Type type) {
            if (type == typeof(GameObject) || type == typeof(Object)) return new GameObject(System.IO.Path.GetFileName(path)) { placeholder = true };
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = System.IO.Path.GetFileName(path);
            return o;
        }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static void UnloadAsset(Object asset) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    public partial class YieldInstruction { }

    public partial class WaitForSeconds : YieldInstruction {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed partial class WaitForEndOfFrame : YieldInstruction { }
    public sealed partial class WaitForFixedUpdate : YieldInstruction { }

    public abstract partial class CustomYieldInstruction : IEnumerator {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public sealed partial class WaitForSecondsRealtime : CustomYieldInstruction {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
    }
    public sealed partial class WaitUntil : CustomYieldInstruction {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public sealed partial class WaitWhile : CustomYieldInstruction {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    public partial class AsyncOperation : YieldInstruction {
        public bool isDone { get; internal set; }
        public float progress { get { return isDone ? 1 : 0; } }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    // A started coroutine: its owner and a stack of enumerators (a yielded IEnumerator runs
    // nested, to its end, before the outer one goes on).
    public sealed partial class Coroutine : YieldInstruction {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        float wait;
        object waitingOn;
        internal bool done;

        Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; stack.Push(routine); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine) {
            var c = new Coroutine(owner, routine);
            HostLoop.running.Add(c);
            c.Step(0);
            return c;
        }
        internal void Stop() { done = true; }
        internal static void StopRoutine(MonoBehaviour owner, IEnumerator routine) {
            foreach (var c in HostLoop.running) if (c.owner == owner && c.routine == routine) c.done = true;
        }
        internal static void StopAll(MonoBehaviour owner) {
            foreach (var c in HostLoop.running) if (c.owner == owner) c.done = true;
        }

        // Advances one frame: counts down a wait, else runs the routine to its next yield.
        internal void Step(float dt) {
            if (done) return;
            if (ReferenceEquals(owner, null) == false && (!owner || !owner.gameObject.activeInHierarchy)) { done = true; return; }
            if (wait > 0) { wait -= dt; if (wait > 0) return; }
            if (waitingOn != null) {
                if (waitingOn is Coroutine c && !c.done) return;
                if (waitingOn is AsyncOperation a && !a.isDone) return;
                if (waitingOn is CustomYieldInstruction y && y.keepWaiting) return;
                waitingOn = null;
            }
            while (stack.Count > 0) {
                var e = stack.Peek();
                if (!e.MoveNext()) { stack.Pop(); continue; }
                var cur = e.Current;
                if (cur is WaitForSeconds w) wait = w.seconds;
                else if (cur is Coroutine || cur is AsyncOperation || cur is CustomYieldInstruction) waitingOn = cur;
                else if (cur is IEnumerator inner) { stack.Push(inner); continue; }
                return;
            }
            done = true;
        }
    }

    // The host's side, not part of the engine's interface: the frame loop that a program
    // hosting the hot assembly drives. Each frame advances the clocks by the frame time and
    // steps every running coroutine once.
    public static partial class HostLoop {
        internal static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        // Coroutines still running.
        public static int Waiting { get { running.RemoveAll(c => c.done); return running.Count; } }

        // Runs one frame of the given length in seconds.
        public static void RunFrame(float frameTime) {
            Time.frameCount++;
            Time.deltaTime = frameTime * Time.timeScale;
            Time.unscaledDeltaTime = frameTime;
            Time.time += Time.deltaTime;
            Time.unscaledTime += frameTime;
            foreach (var c in running.ToArray()) c.Step(Time.deltaTime);
            running.RemoveAll(c => c.done);
        }

        // Runs frames until no coroutine waits, or maxFrames have run; returns the frames run.
        public static int RunUntilIdle(float frameTime, int maxFrames = 100000) {
            int n = 0;
            while (Waiting > 0 && n < maxFrames) { RunFrame(frameTime); n++; }
            return n;
        }
    }
}
