// Stand-in for the Unity engine's runtime services (UnityEngine): time, logging, application
// settings, PlayerPrefs kept in memory, screen size, resource loading of blank placeholders, and
// coroutines, which the host's frame loop (HostLoop below) steps.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    // Clocks advanced by the host's frame loop (HostLoop below), not by the wall clock.
    public static partial class Time {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public interface ILogger {
        bool logEnabled { get; set; }
    }

    // Logs go to standard error, so that a host writing its own output keeps it clean.
    public static partial class Debug {
        sealed class UnityLogger : ILogger { public bool logEnabled { get; set; } = true; }
        public static ILogger unityLogger { get; } = new UnityLogger();
        public static bool isDebugBuild { get { return false; } }
        static void Write(string type, object message) {
            if (unityLogger.logEnabled) Console.Error.WriteLine("[" + type + "] " + message);
        }
        public static void Log(object message) { Write("Log", message); }
        public static void LogWarning(object message) { Write("Warning", message); }
        public static void LogError(object message) { Write("Error", message); }
        public static void LogWarningFormat(string format, params object[] args) { Write("Warning", string.Format(format, args)); }
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsPlayer = 2, WindowsEditor = 7, Android = 11, LinuxPlayer = 13 }

    public static partial class Application {
        // Folders are the host's settings; by default under the program's folder and the temp folder.
        public static string persistentDataPath { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "hot-data");
        // dataPath is the game's Assets folder, under the program's folder as in the editor.
        public static string dataPath { get; set; } = System.IO.Path.Combine(AppContext.BaseDirectory, "Assets");
        public static string streamingAssetsPath { get; set; } = AppContext.BaseDirectory;
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string identifier { get; set; } = "";
        public static int targetFrameRate { get; set; } = 60;
        public static void OpenURL(string url) { }
    }

    public static partial class PlayerPrefs {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
    }

    public static partial class SleepTimeout {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static partial class Screen {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    // The game's art is absent: a load by path gives a blank placeholder of the asked type.
    public static partial class Resources {
        public static Object Load(string path, Type type) {
            var name = System.IO.Path.GetFileName(path);
            if (type == typeof(GameObject) || type == typeof(Object)) return new GameObject(name) { placeholder = true, asset = true };
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    public partial class YieldInstruction { }

    public partial class WaitForSeconds : YieldInstruction {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed partial class WaitForEndOfFrame : YieldInstruction { }
    // Counts down by the frame time before the time scale.
    public sealed partial class WaitForSecondsRealtime : YieldInstruction {
        internal float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    // Done may be set from another thread (a web request completing).
    public partial class AsyncOperation : YieldInstruction {
        volatile bool done;
        public bool isDone { get { return done; } internal set { done = value; } }
    }

    // A started coroutine: its owner and a stack of enumerators (a yielded IEnumerator runs
    // nested, to its end, before the outer one goes on).
    public sealed partial class Coroutine : YieldInstruction {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        float wait;
        bool unscaled;
        object waitingOn;
        internal bool done;

        Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; stack.Push(routine); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine) {
            var c = new Coroutine(owner, routine);
            HostLoop.running.Add(c);
            c.Step(0, 0);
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
        internal void Step(float dt, float unscaledDt) {
            if (done) return;
            if (ReferenceEquals(owner, null) == false && (!owner || !owner.gameObject.activeInHierarchy)) { done = true; return; }
            if (wait > 0) { wait -= unscaled ? unscaledDt : dt; if (wait > 0) return; }
            if (waitingOn != null) {
                if (waitingOn is Coroutine c && !c.done) return;
                if (waitingOn is AsyncOperation a && !a.isDone) return;
                waitingOn = null;
            }
            while (stack.Count > 0) {
                var e = stack.Peek();
                bool more;
                // As in the engine, an exception ends the coroutine and is logged.
                try { more = e.MoveNext(); } catch (Exception x) { Debug.LogError(x); done = true; return; }
                if (!more) { stack.Pop(); continue; }
                var cur = e.Current;
                if (cur is WaitForSeconds w) { wait = w.seconds; unscaled = false; }
                else if (cur is WaitForSecondsRealtime r) { wait = r.seconds; unscaled = true; }
                else if (cur is Coroutine || cur is AsyncOperation) waitingOn = cur;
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
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        // Coroutines still running.
        public static int Waiting { get { running.RemoveAll(c => c.done); return running.Count; } }

        // Runs one frame of the given length in seconds.
        public static void RunFrame(float frameTime) {
            Time.frameCount++;
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += frameTime;
            foreach (var c in running.ToArray()) c.Step(Time.deltaTime, frameTime);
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
