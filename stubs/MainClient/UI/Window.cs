// Stand-in for the main client's window framework: views, windows, screens and their managers.
// Showing an id creates the registered type on a blank placeholder root and runs its life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum AlignType { Default, Center, Screen, Left, Right, Top, Max, UIMask }
public enum UILayer { UI }

// Where a window class says its prefab is and how it loads.
[AttributeUsage(AttributeTargets.Class)]
public class WindowAttribute : Attribute {
    public UILayer Layer; public string location; public bool isAsync;
    public WindowAttribute(UILayer layer) { Layer = layer; }
}

public interface IWindow { int Id { get; } object Data { get; } bool IsOpen { get; } }
public interface IScreen { }

// Scale-in effect a window plays on open; nothing to draw here.
public partial class ScaleBackEffect { }

// Runs a view's coroutines on its own object, so StopAllCoroutine stops only that view's.
public class ViewCoroutineRunner : MonoBehaviour { }

public partial class UIView {
    public int Id { get; set; }
    public object Data { get; set; }
    public GameObject ViewRoot { get; set; }
    public string LayoutPath { get; set; }
    public bool IsOpen { get; protected set; }
    public RecordUnloadAssetsTable m_needUnload = new RecordUnloadAssetsTable();
    bool inited;
    ViewCoroutineRunner runner;

    internal void Build(int id, string path) {
        Id = id;
        LayoutPath = path;
        ViewRoot = new GameObject(path ?? GetType().Name) { placeholder = true };
    }

    // A view runs OnInit once, before it is first shown or opened.
    void Init() { if (!inited) { inited = true; OnInit(); } }

    // Every open sets the data, then OnData and OnOpen.
    internal void Open(object data) {
        Data = data;
        ViewRoot.SetActive(true);
        Init();
        OnData();
        IsOpen = true;
        OnOpen();
        OnLaterOpen();
    }

    public virtual void Show(Transform parent) {
        if (parent != null) ViewRoot.transform.SetParent(parent, false);
        Init();
        ViewRoot.SetActive(true);
    }
    // Closing: closed, OnClose, hidden. The window manager closes a window itself and then calls
    // Hide, which a window may override as a hook.
    internal void Close() {
        if (!IsOpen) return;
        IsOpen = false;
        OnClose();
        ViewRoot.SetActive(false);
    }
    public virtual void Hide() { Close(); }
    // A disposed window or screen leaves its manager, so its next show builds it anew.
    public virtual void Dispose() {
        Close();
        if (WindowManager.GetWindow(Id) == this) WindowManager.windows.Remove(Id);
        if (ScreenManager.GetScreen(Id) == this) ScreenManager.screens.Remove(Id);
        OnDispose();
        StopAllCoroutine();
        UnityEngine.Object.Destroy(ViewRoot);
    }
    public void Dispose(object arg) { Dispose(); }
    public virtual void OnBack() { }
    protected virtual void OnInit() { }
    protected virtual void OnData() { }
    protected virtual void OnOpen() { }
    protected virtual void OnLaterOpen() { }
    protected virtual void OnPrepare() { }
    protected virtual void OnClose() { }
    protected virtual void OnDispose() { }

    public GameObject FindChild(string path) { return FindChild(path, ViewRoot); }
    // Without a parent the search starts at the window's own root.
    public GameObject FindChild(string path, GameObject root) {
        if (root == null) root = ViewRoot;
        var t = root == null ? null : root.transform.Find(path);
        return t == null ? null : t.gameObject;
    }
    public T FindChildComponent<T>(string path) { return FindChildComponent<T>(path, ViewRoot); }
    public T FindChildComponent<T>(string path, GameObject gameObject) {
        var go = FindChild(path, gameObject);
        return go == null ? default : go.GetComponent<T>();
    }
    public T FindComponent<T>() where T : Component { return ViewRoot.GetComponent<T>(); }

    ViewCoroutineRunner Runner {
        get {
            if (runner == null) runner = new GameObject(GetType().Name + "Coroutines").AddComponent<ViewCoroutineRunner>();
            return runner;
        }
    }
    public Coroutine StartCoroutine(IEnumerator routine) { return Runner.StartCoroutine(routine); }
    public void StopCoroutine(Coroutine routine) { if (routine != null) Runner.StopCoroutine(routine); }
    public void StopCoroutine(IEnumerator routine) { if (routine != null) Runner.StopCoroutine(routine); }
    public void StopAllCoroutine() { if (runner != null) runner.StopAllCoroutines(); }
    public Coroutine SetTimeout(Action action, float seconds = 0f) { return StartCoroutine(Delay(action, seconds)); }
    public Coroutine SetTimeout(float seconds, Action action) { return SetTimeout(action, seconds); }
    static IEnumerator Delay(Action action, float seconds) {
        yield return new WaitForSeconds(seconds);
        action?.Invoke();
    }
}

public partial class UIWindow : UIView, IWindow {
    public ScaleBackEffect Effect { get; set; }
    public AlignType Align { get; set; }
    Action<IWindow> onOpen, onClose;

    public virtual bool IsAutoClose { get { return true; } }
    protected virtual bool IsFullScreen { get { return false; } }

    public virtual void PreInit(Transform parent, object data, AlignType align = AlignType.Default,
        Action<IWindow> onOpen = null, Action<IWindow> onClose = null) {
        Data = data;
        Align = align;
        this.onOpen = onOpen;
        this.onClose = onClose;
        if (parent != null) ViewRoot.transform.SetParent(parent, false);
        OnPrepare();
    }
    protected override void OnOpen() { onOpen?.Invoke(this); }
    protected override void OnClose() { onClose?.Invoke(this); }
    public void OnCloseClearRes() { m_needUnload.UnloadAll(); }
}

public partial class UIScreen : UIView, IScreen { }

// Where windows and screens hang, and the screen's aspect figures.
public partial class LayerManager : Singleton<LayerManager> {
    public GameObject UIRoot = new GameObject("UIRoot");
    public AspectRatioInfo UIAspectRatioInfo = new AspectRatioInfo();
    // The UI root hangs under the scene's Canvas, scaled from the standard resolution.
    public LayerManager() {
        var canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<UnityEngine.UI.CanvasScaler>().referenceResolution = UIAspectRatioInfo.StandardResolution;
        UIRoot.transform.SetParent(canvas.transform, false);
    }
    public void AddToLayer(GameObject go, UILayer layer = UILayer.UI) { go.transform.SetParent(UIRoot.transform, false); }
    public static void AddToLayer(LayerType layer, GameObject go, bool worldPositionStays) { if (go != null) go.transform.SetParent(Instance.UIRoot.transform, worldPositionStays); }

    public class AspectRatioInfo {
        public Vector2 StandardResolution = new Vector2(1080, 1920);
        public Vector2 NowResolution = new Vector2(1080, 1920);
        public float NowAspectRatioValue { get { return NowResolution.x / NowResolution.y; } }
        public float StandardAspectRatioValue { get { return StandardResolution.x / StandardResolution.y; } }
        public float RealMultiple = 1f, EnlargeMultiple = 1f;
        public bool IsEnlargeWidth;
    }
}

public static partial class WindowManager {
    public class Registration {
        public int Id; public string ResourceId, ResourcePath; public bool HasModal, ModalAutoHide, ManualCloseOnly, IsHot;
        public AlignType Align; public int Level; public Type Type; public string TypeName;
    }
    public static readonly Dictionary<int, Registration> Registered = new Dictionary<int, Registration>();
    internal static readonly Dictionary<int, UIWindow> windows = new Dictionary<int, UIWindow>();

    public static void RegistWindow<T>(int id, string resourceId, string resourcePath, bool hasModal, bool modalAutoHide,
        AlignType align, bool manualCloseOnly, int level, bool isHot, string typeName) {
        Registered[id] = new Registration { Id = id, ResourceId = resourceId, ResourcePath = resourcePath, HasModal = hasModal,
            ModalAutoHide = modalAutoHide, Align = align, ManualCloseOnly = manualCloseOnly, Level = level, IsHot = isHot,
            Type = typeof(T), TypeName = typeName };
    }

    static UIWindow Create(int id) {
        if (windows.TryGetValue(id, out var w)) return w;
        if (!Registered.TryGetValue(id, out var reg)) return null;
        w = (UIWindow)Activator.CreateInstance(reg.Type);
        w.Build(id, reg.ResourcePath);
        windows[id] = w;
        return w;
    }

    public static void PreInitWindow(int id) { Create(id); }

    public static IWindow ShowWindow(int id, object data = null, Action<IWindow> onOpen = null, int layer = -1,
        AlignType align = AlignType.Default, Action<IWindow> onClose = null) {
        var w = Create(id);
        if (w == null) return null;
        w.PreInit(LayerManager.Instance.UIRoot.transform, data, align, onOpen, onClose);
        w.Open(data);
        return w;
    }
    public static IWindow ShowWindow(int id, object data, AlignType align) { return ShowWindow(id, data, null, -1, align); }
    public static IWindow ShowWindow<T>(object data = null) where T : UIWindow {
        foreach (var reg in Registered.Values) if (reg.Type == typeof(T)) return ShowWindow(reg.Id, data);
        return null;
    }
    public static void HideWindow(int id) { if (windows.TryGetValue(id, out var w)) { w.Close(); w.Hide(); } }
    public static void HideWindow(IWindow window) { if (window != null) HideWindow(window.Id); }
    public static void HideWindow(int id, bool immediately) { HideWindow(id); }
    public static void HideWindow<T>() where T : UIWindow { foreach (var w in new List<UIWindow>(windows.Values)) if (w is T) HideWindow(w.Id); }
    public static void HideAllWindow() { foreach (var w in new List<UIWindow>(windows.Values)) HideWindow(w.Id); }
    public static IWindow GetWindow(int id) { return windows.TryGetValue(id, out var w) ? w : null; }
    public static bool IsOpen(int id) { return windows.TryGetValue(id, out var w) && w.IsOpen; }
    public static bool IsActive(int id) { return IsOpen(id); }
}

public static partial class ScreenManager {
    class Registration { public string ResourcePath; public AlignType Align; public Type Type; public string TypeName; }
    static readonly Dictionary<int, Registration> registered = new Dictionary<int, Registration>();
    internal static readonly Dictionary<int, UIView> screens = new Dictionary<int, UIView>();
    public static int CurrentScreen { get; private set; }
    public static int PreviousScreen { get; private set; }

    public static void RegistScreen<T>(int id, string resourceId, string resourcePath, AlignType align, bool isHot, string typeName) {
        registered[id] = new Registration { ResourcePath = resourcePath, Align = align, Type = typeof(T), TypeName = typeName };
    }
    public static UIView ShowScreen(int id, object data = null) {
        if (!screens.TryGetValue(id, out var s)) {
            if (!registered.TryGetValue(id, out var reg)) return null;
            s = (UIView)Activator.CreateInstance(reg.Type);
            s.Build(id, reg.ResourcePath);
            screens[id] = s;
        }
        PreviousScreen = CurrentScreen;
        CurrentScreen = id;
        s.Show(LayerManager.Instance.UIRoot.transform);
        s.Open(data);
        return s;
    }
    public static void HideScreen(int id, bool dispose = false) {
        if (!screens.TryGetValue(id, out var s)) return;
        s.Hide();
        if (dispose) { s.Dispose(); screens.Remove(id); }
        if (CurrentScreen == id) CurrentScreen = PreviousScreen;
    }
    public static void DisposeWindow(int id) { HideScreen(id, true); }
    // Entering one of the main client's screens (home, map, quest; not here) hides the current
    // screen and makes the entered one current.
    internal static void Enter(int id) {
        int from = CurrentScreen;
        HideScreen(from);
        PreviousScreen = from;
        CurrentScreen = id;
    }
    public static string GetS2MapResourcePath() { return "WorldMap/S2Map"; }
    public static string GetS3MapResourcePath() { return "WorldMap/S3Map"; }
    public static string GetS4MapResourcePath() { return "WorldMap/S4Map"; }
    public static string GetS5MapResourcePath() { return "WorldMap/S5Map"; }
    public static UIView GetScreen(int id) { return screens.TryGetValue(id, out var s) ? s : null; }
    public static bool IsOpen(int id) { return screens.TryGetValue(id, out var s) && s.IsOpen; }
    public static bool IsActive(int id) { return IsOpen(id); }
}

// Goes from one window to another and back: hiding the second through here shows the first again
// with the data it had.
public static partial class WindowMemoryManager {
    static readonly Dictionary<int, KeyValuePair<int, object>> back = new Dictionary<int, KeyValuePair<int, object>>();
    public static IWindow ShowWindow(int fromId, object fromData, int toId, object toData = null) {
        back[toId] = new KeyValuePair<int, object>(fromId, fromData);
        WindowManager.HideWindow(fromId);
        return WindowManager.ShowWindow(toId, toData);
    }
    public static void HideWindow(int id) {
        WindowManager.HideWindow(id);
        if (back.TryGetValue(id, out var from)) { back.Remove(id); WindowManager.ShowWindow(from.Key, from.Value); }
    }
}

// The order of panels put over the screen; the last one added is the top one.
public static partial class WindowNavigator {
    public enum CommonPanels { WindowEnergy_Notarize_Panel = 1 }
    public static readonly List<int> Panels = new List<int>();
    public static void AddCanvas(int panel) { Panels.Add(panel); }
    public static void RemoveCanvas() { if (Panels.Count > 0) Panels.RemoveAt(Panels.Count - 1); }
}
