// Stand-in for the main client's smaller UI helpers: child lookups, number texts, the face layer,
// logging, frame timers, sprite setting and the object pool's registry.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameObjectUtil {
    public static GameObject FindChild(GameObject root, string path) {
        var t = root == null ? null : root.transform.Find(path);
        return t == null ? null : t.gameObject;
    }
    public static T FindChildComponent<T>(GameObject root, string path) {
        var go = FindChild(root, path);
        return go == null ? default : go.GetComponent<T>();
    }
}

// Numbers as the windows show them: thousands as K, millions as M.
public static partial class NumHelper {
    public static string ToNumberString(long num) {
        if (num >= 1000000) return (num / 1000000f).ToString("0.#", CultureInfo.InvariantCulture) + "M";
        if (num >= 10000) return (num / 1000f).ToString("0.#", CultureInfo.InvariantCulture) + "K";
        return num.ToString(CultureInfo.InvariantCulture);
    }
    public static string ToBoxNumberString(long num) { return ToNumberString(num); }
    // A count kept in hundredths, shown with its fraction below the threshold and whole above it.
    public static string ToTokenSummonNumberString(long num, long wholeFrom = long.MaxValue) {
        return num >= wholeFrom ? ToNumberString(num / 100) : (num / 100f).ToString("0.##", CultureInfo.InvariantCulture);
    }
}

// The main screen's face (top and bottom bars); hidden while a full window is up.
public static partial class UIFaceManager {
    public static bool Shown = true;
    static readonly Dictionary<int, UIView> elements = new Dictionary<int, UIView>();
    public static void Show() { Shown = true; }
    public static void Hide() { Shown = false; }
    public static UIView GetUIElement(int id) {
        if (!elements.TryGetValue(id, out var view)) { elements[id] = view = new UIView(); view.Build(id, "UIFace" + id); }
        return view;
    }
}

public static partial class Log {
    public static void Info(params object[] message) { Debug.Log(string.Join(" ", message)); }
    public static void Error(params object[] message) { Debug.LogError(string.Join(" ", message)); }
}

// A timer of the main client, run by the host's frame: after Delay seconds (none if negative) it fires
// OnUpdate with the run's progress once per Unit ms of game time; a run lasts Interval seconds, and at
// the end of the Repeat-th run it fires OnComplete and stops.
public partial class TimerClock {
    public int Id;
    public float Interval, Delay;
    public int Repeat, Unit;
    public event Action<float> OnUpdate;
    public event Action OnComplete;
    public bool Stopped;
    float waited, run, sinceTick;
    int runs;
    public void Tick(float progress) { OnUpdate?.Invoke(progress); }
    public void Complete() { Stopped = true; OnComplete?.Invoke(); }
    internal void Advance(float seconds) {
        if (waited < Delay) { waited += seconds; if (waited < Delay) return; seconds = waited - Delay; }
        run += seconds; sinceTick += seconds;
        for (; sinceTick >= Unit / 1000f && !Stopped; sinceTick -= Unit / 1000f) Tick(Math.Min(1f, run / Interval));
        for (; run >= Interval && !Stopped; run -= Interval) if (++runs >= Repeat) Complete();
    }
}
public static partial class TimerManager {
    public static readonly Dictionary<int, TimerClock> Timers = new Dictionary<int, TimerClock>();
    // A clock added under an id in use replaces the one there.
    public static TimerClock Add(int id, float interval, float delay, int repeat, int unit = 1000) {
        Remove(id);
        var t = new TimerClock { Id = id, Interval = interval, Delay = delay, Repeat = repeat, Unit = unit };
        Timers[id] = t;
        return t;
    }
    public static void Remove(int id) { if (Timers.TryGetValue(id, out var t)) { t.Stopped = true; Timers.Remove(id); } }
    // One frame of the given game time for every running clock; a stopped one is dropped.
    public static void Update(float seconds) {
        foreach (var t in new List<TimerClock>(Timers.Values)) {
            if (!t.Stopped) t.Advance(seconds);
            if (t.Stopped && Timers.TryGetValue(t.Id, out var now) && now == t) Timers.Remove(t.Id);
        }
    }
}

public static partial class ExtendUtils {
    public static void SetSprite(Image image, IconType iconType, string name) {
        if (image != null) image.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(iconType, name);
    }
    public static void SetAnchorPositionX(Transform t, float x) { var r = (RectTransform)t; r.anchoredPosition = new Vector2(x, r.anchoredPosition.y); }
    public static void SetAnchorPositionY(Transform t, float y) { var r = (RectTransform)t; r.anchoredPosition = new Vector2(r.anchoredPosition.x, y); }
}

// The battle's object pools by resource name, under one holder object.
public partial class PoolManager : MonoBehaviour {
    static PoolManager single;
    public static PoolManager instance { get { return SingleTon(); } }
    public static PoolManager SingleTon() { return single != null ? single : (single = new GameObject("PoolManager").AddComponent<PoolManager>()); }
    public readonly HashSet<string> Pools = new HashSet<string>();
    public bool IsHasPool(string name) { return Pools.Contains(name); }
    public void ClearOnePool(string name) { Pools.Remove(name); }
}

public static partial class TimeUtil { public static Coroutine SetTimeOut(float seconds, Action action, int tag = 0) { return UnityUtil.SetTimeOut(seconds, action); } }

// Screen open data as key/value pairs: "Data", 1, "battleType", 2 ...
public static partial class ToolFuncs {
    public static System.Collections.Hashtable HashMap(params object[] pairs) {
        var h = new System.Collections.Hashtable();
        for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
        return h;
    }
}

// The client's long-lived coroutine runners.
public partial class AppEngine : MonoBehaviour {
    static AppEngine instance;
    public static AppEngine Instance { get { return instance != null ? instance : (instance = new GameObject("AppEngine").AddComponent<AppEngine>()); } }
}
public partial class CoroutineUtil : MonoBehaviour {
    static CoroutineUtil inst;
    public static CoroutineUtil Inst { get { return inst != null ? inst : (inst = new GameObject("CoroutineUtil").AddComponent<CoroutineUtil>()); } }
}

// The black fade between screens; it opens and closes at once here.
public enum TransitionsState { Close, ENTER, Open, EXIT }
public partial class BlackTransitionsManager : Singleton<BlackTransitionsManager> {
    public TransitionsState State = TransitionsState.Close;
    public void HideBlack(Action onHidden = null) { State = TransitionsState.Close; onHidden?.Invoke(); }
}

// Red-dot nodes of the map and the state a dot shows.
public enum RedDotNode { QUESTMAPMINE, MAINLAND }
public enum RedDotDataState { Unvisited, Small }
public enum SortingLayerEnum { UI }
// Timer ids of the windows' loading timers (a free value).
public static partial class WindowTimerType { public const int balanceLoading = 17; }
public partial class Window_SetNameScript : UIWindow { public static int SelctSn; }
