// Stand-in for the main client's UI widgets: buttons, skins that name their parts, loop lists,
// red dots, tweens and the shared item views. They keep what is set on them; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

// A button that answers a click with onEnableClick while enabled, else with onUnEnableClick.
public partial class GameButton : MonoBehaviour {
    public UnityEvent onEnableClick = new UnityEvent();
    public UnityEvent onUnEnableClick = new UnityEvent();
    public bool IsPlayAnim = true;
    public int MusicIndex;
    bool buttonEnable = true;
    readonly List<Action<object>> listeners = new List<Action<object>>();

    public void SetButtonEnable(bool b) { buttonEnable = b; }
    public bool IsButtonEnable { get { return buttonEnable; } set { buttonEnable = value; } }
    public void SetMusicIndex(int index) { MusicIndex = index; }
    public void AddListener(Action<object> call) { listeners.Add(call); }
    public void AddListener(Action<object> call, object arg) { AddListener(call); }
    public void ClearAllListener() { listeners.Clear(); onEnableClick.RemoveAllListeners(); onUnEnableClick.RemoveAllListeners(); }
    public void Click() {
        if (!buttonEnable) { onUnEnableClick.Invoke(); return; }
        onEnableClick.Invoke();
        foreach (var l in listeners.ToArray()) l(this);
    }
}

// A prefab's root that names its parts; a part not found is looked up by path below the root. On a
// blank placeholder a missing part is made in a holder of its own, as a prefab's part sits in its
// panel, so that hiding the part's parent hides only that holder.
public partial class MonoSkin : MonoBehaviour {
    public object bindData;
    public Action OnDestoryEvent;
    public Action OnUpdateEvent;
    public Action<string> OnReceiveUnityMessageEvent;

    public GameObject GetGameObject(string name) {
        var t = gameObject.placeholder && !name.Contains("/") ? FindDeep(transform, name) ?? transform.Find(name + "Holder/" + name)
            : transform.Find(name) ?? FindDeep(transform, name);
        return t == null ? null : t.gameObject;
    }
    static Transform FindDeep(Transform root, string name) {
        foreach (Transform c in root) {
            if (c.name == name) return c;
            var t = FindDeep(c, name);
            if (t != null) return t;
        }
        return null;
    }
    public T GetComponentInMonoSkin<T>(string name) {
        var go = GetGameObject(name);
        return go == null ? default : go.GetComponent<T>();
    }
    public Component GetComponent(string name, Type type) {
        var go = GetGameObject(name);
        return go == null ? null : go.GetComponent(type);
    }
    public void Update() { OnUpdateEvent?.Invoke(); }
    public void OnDestroy() { OnDestoryEvent?.Invoke(); }
}

// Shows a count, or just a dot, when its point has any.
public partial class RedDot : MonoBehaviour {
    public int Count;
    public void RefreshPoint(int count) { Count = count; gameObject.SetActive(count > 0); }
}

// Size follower of a layout; the layout is not computed here.
public partial class UILayoutResize : MonoBehaviour { public void ForceRebuildLayout() { } }

// A click-through mask over the screen.
public partial class UIMask : MonoBehaviour {
    public bool HasRange;
    public void RefreshRange() { HasRange = true; }
    public void ClearRange() { HasRange = false; }
}

// Tweens of the main client: playing one calls onFinished after its delay and duration, on a later
// frame of the host's loop; playing again starts the wait anew.
public partial class UTweener : MonoBehaviour {
    public float duration, delay;
    public Action onFinished;
    public bool m_reverse;
    public float m_duration;
    public Transform m_transform;
    Coroutine playing;
    void Awake() { m_transform = transform; }
    public void PlayForward() { m_reverse = false; Begin(); }
    public void PlayBackward() { m_reverse = true; Begin(); }
    public void Play(bool forward) { if (forward) PlayForward(); else PlayBackward(); }
    void Begin() { StopCoroutine(playing); playing = StartCoroutine(Finish()); }
    System.Collections.IEnumerator Finish() { yield return new WaitForSeconds(delay + duration); onFinished?.Invoke(); }
    public void ResetToBeginning() { }
}
public partial class UTweenAlpha : UTweener { public float from, to = 1; public UnityEngine.UI.Graphic[] m_graphics; }
public partial class UTweenPosition : UTweener { public Vector3 from, to; }
public partial class UTweenScale : UTweener { public Vector3 from = Vector3.one, to = Vector3.one; }

// Shared item views the windows fill.
public partial class AvatarItem : MonoBehaviour { }
public partial class AwardItemScript1 : MonoBehaviour { }
public partial class BoxRewardScript : MonoBehaviour { }
public partial class TroopPropertyRect : MonoBehaviour { }
public partial class WindowDownloadTip : MonoBehaviour { }

// A looping list that reuses a fixed number of item objects.
public partial class ScrollViewLoop : MonoBehaviour {
    public int MaxCount;
}
