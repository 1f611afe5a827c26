// Stand-in for the main client's extension methods on engine and plug-in types: child lookups,
// sprites, colours, anchored positions, localized texts; each calls the helper that holds the logic.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class UIExtensions {
    public static GameObject FindChild(this GameObject root, string path) { return GameObjectUtil.FindChild(root, path); }
    public static T FindChildComponent<T>(this GameObject root, string path) { return GameObjectUtil.FindChildComponent<T>(root, path); }
    public static T TouchComponent<T>(this GameObject go) where T : Component { return UnityUtil.TouchComponent<T>(go); }
    public static void SetGameActive(this GameObject go, bool active) { UGUIHelper.SetGameActive(go, active); }
    public static GameObject AddChild(this GameObject parent, GameObject prefab) { return UGUIHelper.AddChild(parent, prefab); }
    public static void ClearChildrenImmediate(this Transform parent) { UnityUtil.ClearChildrenImmediate(parent); }
    public static void SetAnchorPositionX(this Transform t, float x) { ExtendUtils.SetAnchorPositionX(t, x); }
    public static void SetAnchorPositionY(this Transform t, float y) { ExtendUtils.SetAnchorPositionY(t, y); }
    public static void SetSprite(this Image image, IconType iconType, string name) { ExtendUtils.SetSprite(image, iconType, name); }
    public static Color GetColorFromHtml(this string html) { return CommonUtil.GetColorFromHtml(html); }
    // The text shown is the language text of the key.
    public static void SetI18N(this TextMeshProUGUI text, string key) { text.text = LanguageManager.Instance.GetLanguageText(key); }
    public static string ToTimeText4(this int seconds) { return TimeHelper.ToTimeText4(seconds); }
}

// Stopping a timer; it fires OnComplete only when asked to.
public partial class TimerClock {
    public void Stop(bool complete = false) { if (complete) Complete(); else Stopped = true; }
}

public partial class UIEventListener {
    public VoidDelegate onMove;
}
