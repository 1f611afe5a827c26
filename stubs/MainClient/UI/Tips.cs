// Stand-in for the main client's tips: a tip shown is kept as the last title and text; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LayerType { POPUP }
public enum PageTipType { None, PageTipType_1, PageTipType_2, PageTip_WithGladrTips, PageTip_WithGladrTipsAndBtn, VICTORY_BUILD, Formation }

public partial class TipManager : Singleton<TipManager> {
    public static readonly Dictionary<int, GameObject> uiMap = new Dictionary<int, GameObject>();
    public static GameObject TipBack;
    public string LastTitle, LastContent;
    public bool DialogShown;

    public static void addUIElement(int id, string path, LayerType layer) { uiMap[id] = Resources.Load<GameObject>(path); }
    public static void HideAllTips() { Instance.LastTitle = Instance.LastContent = null; }

    void Show(string title, string content) { LastTitle = title; LastContent = content; }
    public void ShowCommonTip(string title, string content, Vector2 pos = default, float pivot = 0.5f, bool isClose = true) { Show(title, content); }
    public void ShowBigCommonTip(string title, string content, Vector2 pos = default) { Show(title, content); }
    public void ShowSummonTip(string title, string content, Vector2 pos = default, float pivot = 0.5f) { Show(title, content); }
    public void ShowSummonTip(string title1, string content1, string title2, string content2, string title3, string content3, Vector2 pos = default, float scale = 1f) { Show(title1, content1); }
    public void ShowFamilyTip(string title, string content, Vector2 pos = default) { Show(title, content); }
    public void ShowAllianceTip(string title, string content, Vector2 pos = default) { Show(title, content); }
    public void ShowMissionBoxTip(string title, Vector2 pos, Action onOk, float scale = 1, int cost = 0) { Show(title, cost.ToString()); }
    public void ShowBTBlessTip(string title, Vector2 pos = default, float pivot = 0.5f) { Show(title, null); }
    public void ShowUseItemTip(string icon, string content) { Show(icon, content); }
    public void ShowErrorTip(string key, float delay = 0, bool isKey = true) { Show(null, isKey ? LanguageManager.Instance.GetLanguageText(key) : key); }
    public void HideErrorTip() { LastContent = null; }
    public void ShowItemTip(object item, Vector2 pos = default, int type = 0, bool isClose = true, PageTipType page = PageTipType.None) { Show(null, item?.ToString()); }
    public void HeadItemTips(int id, Vector2 pos = default, int type = 0) { Show(null, id.ToString()); }
    public void ShowMonsterBigSkillTip(string name, string skillName, object impacts, int level, Vector2 pos = default, int atk = 0, float pivot = 0.5f, bool autoAdjust = false) { Show(name, skillName); }
    public void ShowQuestMenuTips(Vector2 pos, Action first, Action second, Action third = null, int type = 0) { }
    public void HideQuestMenuTips() { }
    public void Dialog(string title, string content, string button, Action onOk, bool closable = true) { Show(title, content); DialogShown = true; }
    public void HideDialog() { DialogShown = false; }
}
