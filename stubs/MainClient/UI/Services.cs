// Stand-in for the main client's services: singletons, notifications, language texts,
// the frame timer, red dots, sound, shaders, logging and the game settings.
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class Singleton<T> where T : class, new() {
    static T instance;
    public static T Instance { get { return instance ?? (instance = new T()); } set { instance = value; } }
}

namespace Hot_Project.BattleLogic {
    public partial class ManagerBase<T> where T : class, new() {
        static T instance;
        public static T Instance { get { return instance ?? (instance = new T()); } }
        public static T inst() { return Instance; }
    }
}

// Listeners kept by event name; Notify calls them in the order added.
public partial class NotificationManager : Singleton<NotificationManager> {
    public delegate void MsgCallback(object data);
    public delegate void MsgCallbackForVoid();
    readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

    void AddListener(string name, Delegate d) {
        if (!listeners.TryGetValue(name, out var list)) listeners[name] = list = new List<Delegate>();
        if (!list.Contains(d)) list.Add(d);
    }
    void RemoveListener(string name, Delegate d) { if (listeners.TryGetValue(name, out var list)) list.Remove(d); }
    public void Add(string name, MsgCallback callback) { AddListener(name, callback); }
    public void Add(string name, MsgCallbackForVoid callback) { AddListener(name, callback); }
    public void Remove(string name, MsgCallback callback) { RemoveListener(name, callback); }
    public void Remove(string name, MsgCallbackForVoid callback) { RemoveListener(name, callback); }

    // One argument reaches a listener as itself, several as the array.
    public void Notify(string name, params object[] args) {
        if (!listeners.TryGetValue(name, out var list)) return;
        object data = args == null || args.Length == 0 ? null : args.Length == 1 ? args[0] : args;
        foreach (var d in list.ToArray()) {
            if (d is MsgCallback c) c(data);
            else ((MsgCallbackForVoid)d)();
        }
    }
    public void NotifyImmediate(string name, params object[] args) { Notify(name, args); }
}

// Texts by key from a table the host fills; a missing key reads as itself.
public partial class LanguageManager : Singleton<LanguageManager> {
    public readonly Dictionary<string, string> Texts = new Dictionary<string, string>();
    public string GetLanguageText(string key) { return key != null && Texts.TryGetValue(key, out var t) ? t : key; }
    public string GetLanguageText(string key, params object[] args) { return string.Format(GetLanguageText(key), args); }
}

// The frame loop's hooks; the host calls Update and LateUpdate once a frame.
public partial class RunTimer : Singleton<RunTimer> {
    public Action OnUpdate;
    public Action OnLateUpdate;
    public float UnscaledTime { get { return Time.unscaledTime; } }
    public void Update() { TimerManager.Update(Time.deltaTime); OnUpdate?.Invoke(); }
    public void LateUpdate() { OnLateUpdate?.Invoke(); }
}

// Red-dot counts by point id, with the dots shown for them.
public partial class RedDotManager : Singleton<RedDotManager> {
    readonly Dictionary<int, int> points = new Dictionary<int, int>();
    readonly Dictionary<int, List<RedDot>> dots = new Dictionary<int, List<RedDot>>();
    public int GetPoint(int id) { return points.TryGetValue(id, out var n) ? n : 0; }
    // opt 1 adds count to the point, 2 takes it off, anything else sets it.
    public void SetPoint(int id, int count = 0, int opt = 0) {
        points[id] = opt == 1 ? GetPoint(id) + count : opt == 2 ? GetPoint(id) - count : count;
        count = points[id];
        if (dots.TryGetValue(id, out var list)) foreach (var d in list) d.RefreshPoint(count);
    }
    public void AddPoint(int id, RedDot dot) {
        if (!dots.TryGetValue(id, out var list)) dots[id] = list = new List<RedDot>();
        list.Add(dot);
        dot.RefreshPoint(GetPoint(id));
    }
    public void RemovePoint(int id, RedDot dot) { if (dots.TryGetValue(id, out var list)) list.Remove(dot); }
    public int GetPoint(RedDotType type) { return GetPoint((int)type); }
    public void SetPoint(RedDotType type, int count, int extra = 0) { SetPoint((int)type, count, extra); }
    public void AddPoint(RedDotType type, RedDot dot) { AddPoint((int)type, dot); }
    public void AddPoint<T>(int id, T dot) where T : RedDot { AddPoint(id, (RedDot)dot); }
    public void RemovePoint<T>(int id, T dot) where T : RedDot { RemovePoint(id, (RedDot)dot); }
    public void RemovePoint(RedDotType type, RedDot dot) { RemovePoint((int)type, dot); }
}

// Sound plays nothing; the last sound and music asked for are kept.
public partial class SoundManager : Singleton<SoundManager> {
    public int LastSound, CurrentMusic;
    public void PlaySound(int id) { LastSound = id; }
    public void StopSound(int id) { }
    public void PlayMusic(int id) { CurrentMusic = id; }
    public void StopMusic() { CurrentMusic = 0; }
}

public static partial class ShaderManager {
    public static void SetEffect(Transform target, ShaderType type = ShaderType.Normal, bool includeChildren = true) { }
}

public partial class GameConfigManager : Singleton<GameConfigManager> {
    public bool IsFightingMsg, IsFightingMsgLog, TestPattern, FightPveTest;
}

public enum LogLevel { None, Log }
public static partial class LogUtil {
    public static LogLevel allowedLevel = LogLevel.Log;
    public static void LogInfo(object message) { Debug.Log(message); }
    public static void LogFormat(string format, params object[] args) { Debug.Log(string.Format(format, args)); }
    public static void LogWarning(object message) { Debug.LogWarning(message); }
    public static void LogError(object message) { Debug.LogError(message); }
    public static void LogErrorFormat(string format, params object[] args) { Debug.LogError(string.Format(format, args)); }
}

// Shader looks a UI part can take; nothing is drawn here.
public enum ShaderType { 改变颜色, Bright, BrokenMask, Common, Culling_Turn, Default, DisableState, Flash, FriendGray, GRAY, GRAY_SCALE, Gray, GrayScaleEffect, GrayShader, GrayWhite, Grayscale, GreyAndBright, LOCK, NONE, NORMAL, None, Normal, Null, ReadOnly, ReadOnlyReadOnly, ReadyboardGray, SPINE_GRAY, ShadderBlackish, Stink_Phase, UIGray, UIGrayScaleAlpha, UI_Gray, White, simple, vein }

// Sound ids the windows play by name (2002 as its name says; the others are free values).
public static partial class ConstSound { public const int POP_COMMON = 2001, UI_WIN_OPEN = 2004, UI_commonCommon = 2005, SOUND_ID_2002 = 2002; }
