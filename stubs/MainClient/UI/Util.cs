// Stand-in for the main client's UI helpers: child objects, delayed calls, colours and times.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;

// Runs the helpers' delayed calls; stepped with the other coroutines by the host's frame loop.
public class UtilCoroutineRunner : MonoBehaviour {
    static UtilCoroutineRunner instance;
    public static UtilCoroutineRunner Instance {
        get { return instance != null ? instance : (instance = new GameObject("UtilCoroutines").AddComponent<UtilCoroutineRunner>()); }
    }
}

public static partial class UnityUtil {
    static IEnumerator AfterSeconds(float seconds, Action action) { yield return new WaitForSeconds(seconds); action?.Invoke(); }
    static IEnumerator AfterFrames(int frames, Action action) { for (int i = 0; i < frames; i++) yield return null; action?.Invoke(); }
    static MonoBehaviour Runner(MonoBehaviour owner) { return owner != null ? owner : UtilCoroutineRunner.Instance; }

    public static Coroutine SetTimeOut(float seconds, Action action, int tag = 0) { return UtilCoroutineRunner.Instance.StartCoroutine(AfterSeconds(seconds, action)); }
    public static Coroutine SetFrameOut(int frames, Action action, int tag = 0) { return UtilCoroutineRunner.Instance.StartCoroutine(AfterFrames(frames, action)); }
    public static Coroutine DelayTimeCall(float seconds, MonoBehaviour owner, Action action, object tag = null) { return Runner(owner).StartCoroutine(AfterSeconds(seconds, action)); }
    public static Coroutine DelayFrameCall(int frames, MonoBehaviour owner, Action action, object tag = null) { return Runner(owner).StartCoroutine(AfterFrames(frames, action)); }
    public static void StopCoroution(Coroutine c) { if (c != null) UtilCoroutineRunner.Instance.StopCoroutine(c); }
    public static WaitForEndOfFrame GetWaitForEndOfFrame() { return new WaitForEndOfFrame(); }

    // Destroys the children of a parent, keeping the one given (a template) if any.
    public static void ClearChildren(Transform parent, GameObject keep = null) {
        if (parent == null) return;
        for (int i = parent.childCount - 1; i >= 0; i--) {
            var c = parent.GetChild(i).gameObject;
            if (c != keep) UnityEngine.Object.Destroy(c);
        }
    }
    public static void ClearChildrenImmediate(Transform parent) { ClearChildren(parent); }
    public static void DestoryAllChild(Transform parent) { ClearChildren(parent); }
    public static void ActiveChildren(Transform parent, bool active = true) {
        foreach (Transform c in parent) c.gameObject.SetActive(active);
    }
    public static T TouchComponent<T>(GameObject go) where T : Component { return go.GetComponent<T>() ?? go.AddComponent<T>(); }
    public static void RemoveComponent<T>(GameObject go) where T : Component { var c = go.GetComponent<T>(); if (c != null) UnityEngine.Object.Destroy(c); }
    public static GameObject CreateObject(GameObject prefab, Transform parent, bool active = true) {
        var go = UnityEngine.Object.Instantiate(prefab, parent);
        go.SetActive(active);
        return go;
    }
    public static T CreateObject<T>(GameObject prefab, Transform parent, bool active = true) where T : Component { return CreateObject(prefab, parent, active).GetComponent<T>(); }
    public static Sprite Texture2DToSprite(Texture2D texture) {
        return texture == null ? null : Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }
    public static Vector3 GetInputPos() { return Vector3.zero; }
    public static Camera GetCamera(string name) { return Camera.main; }
}

public static partial class UGUIHelper {
    // A copy of the template under the parent, shown.
    public static GameObject AddChild(GameObject parent, GameObject prefab, bool isRectTransform = true) {
        var go = UnityEngine.Object.Instantiate(prefab, parent.transform, false);
        go.SetActive(true);
        return go;
    }
    public static void SetGameActive(GameObject go, bool active) { if (go != null && go.activeSelf != active) go.SetActive(active); }
    public static void SetTMPDropdownAction(TMPro.TMP_Dropdown dropdown, UnityAction<int> action) {
        dropdown.onValueChanged.RemoveAllListeners();
        dropdown.onValueChanged.AddListener(action);
    }
}

public static partial class CommonUtil {
    // "#RRGGBB" or "#RRGGBBAA"; a text that is no colour reads as white.
    public static Color GetColorFromHtml(string html) {
        var hex = (html ?? "").TrimStart('#');
        if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var v)) return Color.white;
        if (hex.Length == 6) v = (v << 8) | 0xFF;
        return new Color((v >> 24) / 255f, ((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f);
    }
}

// Times as the server sends them (milliseconds since 1970, UTC) and as the windows show them.
public static partial class TimeHelper {
    static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    public static DateTime JavaLongTimeToDateTime(long ms) { return Epoch.AddMilliseconds(ms); }
    public static long DateTimeToJavaLongTime(DateTime time) { return (long)(time.ToUniversalTime() - Epoch).TotalMilliseconds; }
    public static DateTime TimeStampToDateTime(long seconds) { return Epoch.AddSeconds(seconds); }
    public static long GetCurrentTimeUnixUTC(DateTime time) { return DateTimeToJavaLongTime(time); }
    public static long GetCurDay24() { return DateTimeToJavaLongTime(DateTime.UtcNow.Date.AddDays(1)); }
    public static long StringDataTimeToTimestamp(string text) {
        return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var t)
            ? DateTimeToJavaLongTime(t) / 1000 : 0;
    }
    public static string GetDateText3(DateTime time) { return time.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); }
    // Seconds as hh:mm:ss, with the days in front when there are any.
    public static string ToTimeText4(long seconds) {
        var t = TimeSpan.FromSeconds(Math.Max(0, seconds));
        return t.Days > 0 ? $"{t.Days}d {t.Hours:D2}:{t.Minutes:D2}:{t.Seconds:D2}" : $"{t.Hours:D2}:{t.Minutes:D2}:{t.Seconds:D2}";
    }
    public static string ToTimeText5(long seconds) { return ToTimeText4(seconds); }
    public static string ToTimeText6(long seconds) { return ToTimeText4(seconds); }
    public static string ToTimeText8(long seconds) { return ToTimeText4(seconds); }
    public static string ToTimeText9(long seconds) { return ToTimeText4(seconds); }
    public static string ToTimeText10(long seconds) { return ToTimeText4(seconds); }
}
