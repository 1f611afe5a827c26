using TMPro;
using UnityEngine;

// A shown window's root, and a button pressed or a text read on it by path.
static class ShownWindows {
    public static GameObject Root(int id) { return ((UIView)WindowManager.GetWindow(id)).ViewRoot; }

    public static void Click(int id, string path) { Root(id).transform.Find(path).GetComponent<GameButton>().Click(); }

    public static string Text(int id, string path) { return Root(id).transform.Find(path).GetComponent<TextMeshProUGUI>().text; }
}

// One of the main client's own windows (a confirm or notice window), registered as the host
// registers it, so that showing it opens it with its parameters; Drop takes it out again.
static class HostWindows {
    public static void Regist<T>(int id) where T : UIWindow { WindowManager.RegistWindow<T>(id, null, null, true, true, AlignType.Center, false, 1, false, typeof(T).FullName); }

    public static T Param<T>(int id) { return (T)WindowManager.GetWindow(id).Data; }

    public static void Drop(int id) { ((UIView)WindowManager.GetWindow(id))?.Dispose(); WindowManager.Registered.Remove(id); }
}
