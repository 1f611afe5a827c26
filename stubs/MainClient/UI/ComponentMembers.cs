// Stand-in for the main client's item views and components: the members hot code calls. Each keeps
// what it is given; showing and animating do nothing, and an animation's end call runs at once.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

// Makes a view of type T under a parent, the way the item views' GetX(parent) factories do.
static class ItemViews {
    public static T Make<T>(Transform parent) where T : Component {
        var go = new GameObject(typeof(T).Name) { placeholder = true };
        if (parent != null) go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }
}

public partial class AwardItemScript1 {
    public GameObject Rect_Content;
    public int Type, ItemId, Count;
    public float Scale = 1;
    void Awake() { Rect_Content = new GameObject("Rect_Content"); Rect_Content.transform.SetParent(transform, false); }
    public void SetItemData(int type, int itemId, long count, float scale = 1, int style = 1, bool showName = false, float nameWidth = -1f) {
        Type = type; ItemId = itemId; Count = (int)count; Scale = scale; gameObject.SetActive(true);
    }
    public void SetData(int type, int itemId, long count) { SetItemData(type, itemId, count); }
    public void Hide() { gameObject.SetActive(false); }
}

public partial class AvatarItem {
    public class Param { public object AvatarInfo; public int ImageId, PlayerLevel, MedalLevel; public object OperateAvatarType; }
    public Param Data;
    public GameObject mPlayerPin;
    void Awake() { mPlayerPin = new GameObject("PlayerPin"); mPlayerPin.transform.SetParent(transform, false); }
    public void SetItemData(Param param) { Data = param; }
}

public partial class BoxRewardScript {
    public msg.DDropInfo DropInfo;
    public void OnClickButtonEffectBg(msg.DDropInfo dropInfo) { DropInfo = dropInfo; }
    public IEnumerator RefreshAllContent(msg.DDropInfo dropInfo) { DropInfo = dropInfo; yield break; }
}

public partial class WindowDownloadTip {
    public int Loaded, Total;
    public bool Downloading;
    public void StartDownload() { Downloading = true; }
    public void SetProgress(int loaded, int total) { Loaded = loaded; Total = total; }
    public void StopCheck() { Downloading = false; }
}

// A looping list: the items under content are handed to OnUpdateItem with their data index.
public partial class ScrollViewLoop {
    public RectTransform content;
    public int GroupSize = 1, UpIndex;
    public Vector2 ChildSize;
    public float Spacing;
    public bool LoopState;
    public Action<int, GameObject> OnUpdateItem;
    void Awake() { var go = new GameObject("Content"); go.transform.SetParent(transform, false); content = (RectTransform)go.transform; }
    public void InitScrollView(int count, bool resetPosition = true, bool keepIndex = false) {
        MaxCount = count;
        if (OnUpdateItem == null || content == null) return;
        for (int i = 0; i < content.childCount && i < count; i++) OnUpdateItem(i, content.GetChild(i).gameObject);
    }
    public void ChangePosition(float offset) { }
}

public partial class UTweener { public void Play() { PlayForward(); } public void Reset() { ResetToBeginning(); } }
public partial class UTweenPosition { public void ResetPosition(bool isFrom) { transform.localPosition = isFrom ? from : to; } }

public partial class RedDot { public int Point; public void SetData(RedDotType type) { Point = (int)type; RefreshPoint(RedDotManager.Instance.GetPoint(Point)); } }
public partial class RunTimer { public Coroutine StartCoroutine(IEnumerator routine) { return UtilCoroutineRunner.Instance.StartCoroutine(routine); } }
public partial class UIView { public bool IsActive { get { return IsOpen && ViewRoot != null && ViewRoot.activeSelf; } } }
public partial class UIWindow {
    // A click on the object calls the action; here a GameButton on it carries the click.
    public void AddMouseClick(GameObject go, UnityAction action) { UnityUtil.TouchComponent<GameButton>(go).onEnableClick.AddListener(action); }
}
public partial class ItemBase { public int ReferenceCount; public void increaseReferenceCount() { ReferenceCount++; } }

public partial class AdManager {
    public string LastShown;
    public bool IsReady(string placement) { return false; }
    public void Show(AdType type) { LastShown = type.ToString(); }
}

public partial class MedalNumAutoSize { public void ReSize() { } }
public partial class PlayerEnergyScript { public void Init() { } public void UpdateEnergy() { } }
public partial class StopwatchItem {
    public float Seconds = 1f;
    float start;
    public void ResetAndStart() { start = Time.time; }
    public bool CheckTimeOver { get { return Time.time - start >= Seconds; } }
}
public partial class PageView {
    public int PageCount, Index;
    public Action<int> OnPageChanged;
    public void SetPageViewNum(int count) { PageCount = count; }
    public void SetIndexByOpen(int index) { Index = index; OnPageChanged?.Invoke(index); }
}
public partial class SpriteHolder { public Sprite[] sprites = new Sprite[4]; }
public partial class ScreenMoveCtl { public bool isClickElement, isElementOperate; }
public partial class ValidateInput {
    public int LimitLength;
    public Action<int, int> OnCharactersLeft;
    public void SetLimitLength(int length) { LimitLength = length; }
}
public partial class UIImageSlider { public float Value; public void SetData(float value) { Value = value; } }
public partial class SliderProgress { public bool Playing; public void Play(List<int> max, List<int> start, List<int> end, int index) { Playing = false; } public void Stop() { Playing = false; } }
public partial class SliderProgressScript { public void Init() { } public void StopAnim() { } }
public partial class TroopPropertyRect { public object Conf; public void Init(object confTroops) { Conf = confTroops; } }

// Summon reveal effects: the end call runs at once.
public partial class SummonHeroColorControl { public void InitMaterial(Material material, object skeleton) { } public void PlayAnimation(Action onEnd) { onEnd?.Invoke(); } public void JumpAnim() { } }
public partial class SummonTroopColorControl { public void PlayAnimation(Action onEnd) { onEnd?.Invoke(); } public void JumpAnim() { } }
public partial class SummonItemColorControl { public void PlayAnimation(Action onEnd) { onEnd?.Invoke(); } public void JumpAnim() { } }
public partial class SummonAirtfactColorControl { public void PlayAnimation(Action onEnd) { onEnd?.Invoke(); } public void JumpAnim() { } }

public partial class HeroDisplayHandle { public object Conf; public void SetData(object confHero) { Conf = confHero; } public void SetMaskEnable(bool on) { } public void SetSkeletonFreeze(bool on) { } public void Dispose() { Conf = null; } }
public partial class HeroDisplayHandlePool : MonoBehaviour { public Spine.Unity.SkeletonGraphic skeletonGraphic; public object Conf; public void SetData(object confHero, Action onLoaded = null) { Conf = confHero; onLoaded?.Invoke(); } public void DestroySpine() { Conf = null; } }

// Result rows of battle windows.
public partial class TokenForBattleResult {
    public string Icon; public int Num;
    public static TokenForBattleResult GetTokenItem(Transform parent) { return ItemViews.Make<TokenForBattleResult>(parent); }
    public static TokenForBattleResult GetTokenItem(GameObject parent) { return GetTokenItem(parent.transform); }
    public void InitUI(string icon, int num, bool animate) { Icon = icon; Num = num; }
    public void ShowAdReward() { }
}
public partial class TokenForPvpBattleResult {
    public string Icon; public int Num;
    public static TokenForPvpBattleResult GetTokenItem(Transform parent) { return ItemViews.Make<TokenForPvpBattleResult>(parent); }
    public static TokenForPvpBattleResult GetTokenItem(GameObject parent) { return GetTokenItem(parent.transform); }
    public void InitUI(string icon, int num, bool animate) { Icon = icon; Num = num; }
}
public partial class ItemForBattleResultScript {
    public ReqBaseData Data;
    public static ItemForBattleResultScript GetItemForBattleResult(GameObject parent) { return ItemViews.Make<ItemForBattleResultScript>(parent.transform); }
    public void InitUI(ReqBaseData data, bool animate) { Data = data; }
    public void StartAnimation() { } public void StopAnimation() { }
}
public partial class ItemForMineBattleResultScript {
    public ReqBaseData Data;
    public static ItemForMineBattleResultScript GetItemForBattleResult(Transform parent) { return ItemViews.Make<ItemForMineBattleResultScript>(parent); }
    public static ItemForMineBattleResultScript GetItemForBattleResult(GameObject parent) { return GetItemForBattleResult(parent.transform); }
    public void InitUI(ReqBaseData data, bool animate) { Data = data; }
    public void StartAnimation() { }
}
public partial class ItemForDefeatBattleResultScript {
    public ReqBaseData Data;
    public static ItemForDefeatBattleResultScript GetItemForDefeatBattleResult(Transform parent) { return ItemViews.Make<ItemForDefeatBattleResultScript>(parent); }
    public static ItemForDefeatBattleResultScript GetItemForDefeatBattleResult(GameObject parent) { return GetItemForDefeatBattleResult(parent.transform); }
    public void InitUI(ReqBaseData data) { Data = data; }
}
public partial class HeroOrTroopForBattleResult {
    public HeroData Hero; public TroopData Troop;
    public static HeroOrTroopForBattleResult GetheroOrTroopForBag(GameObject parent) { return ItemViews.Make<HeroOrTroopForBattleResult>(parent.transform); }
    public void InitUI(HeroData hero, TroopData troop, bool animate) { Hero = hero; Troop = troop; }
    public void StartAnimation() { } public void StopAnimation() { }
}

// State the main client's hero windows share with the views that feed them.
public partial class Window_BattlePassScript { public enum MenuType { Main, Store } }
public partial class Window_HeroLevelUpScript { public static List<HeroData> ReturnHeroDatas = new List<HeroData>(); public static bool IsMax, IsNormalHeroLevelUp; }
public partial class Window_HeroEvolutionScript { public static List<HeroData> ReturnHeroDatas = new List<HeroData>(); public static bool IsMax; }
public partial class Window_HeroBreakLevelUp {
    public static List<HeroData> ReturnHeroDatas = new List<HeroData>();
    public static List<ItemBoxScript> ItemBoxs = new List<ItemBoxScript>();
    public static List<ReqBaseData> ReqBaseDatas = new List<ReqBaseData>();
    public static bool IsMax;
}
public partial class Window_MineWarReadyScript { public static int playerSelectTeamId; }

// Panels of the main client's alliance windows, built on the window's root and driven by its life cycle.
public partial class AlliancePanel {
    public GameObject Root; public int WindowId; public object Data; public bool Open;
    public AlliancePanel(GameObject root, int windowId) { Root = root; WindowId = windowId; }
    public void OnInit() { }
    public void OnData(object data) { Data = data; }
    public void OnOpen() { Open = true; }
    public void OnUpdateView() { }
    public void OnClose() { Open = false; }
}
public partial class AllianceInfoScript : AlliancePanel { public AllianceInfoScript(GameObject root, int windowId) : base(root, windowId) { } }
public partial class AllianceMemberListScript : AlliancePanel { public AllianceMemberListScript(GameObject root, int windowId) : base(root, windowId) { } }
public partial class AllianceSearchScript : AlliancePanel { public AllianceSearchScript(GameObject root, int windowId) : base(root, windowId) { } }
public partial class AllianceTitansScript : AlliancePanel { public AllianceTitansScript(GameObject root, int windowId) : base(root, windowId) { } }
public partial class AllianceWarsScript : AlliancePanel { public object AllianceWarData; public AllianceWarsScript(GameObject root, int windowId) : base(root, windowId) { } }

// The featured heroes of a summon window, built on its root.
public partial class SummonFeatureHeroGroup { public GameObject Root; public object Conf; public SummonFeatureHeroGroup(GameObject root, object conf) { Root = root; Conf = conf; } }

// The team-name editor of the team window.
public partial class EditTeamChangeName {
    public GameObject Root; public bool Open;
    public EditTeamChangeName(GameObject root) { Root = root; }
    public void OnOpen(Action<string> onChange, TMPro.TextMeshProUGUI text) { Open = true; }
    public void OnClose() { Open = false; }
}
public partial class EditTeamAllianceWarEnemy { public long PlayerId; public void Open(long playerId) { PlayerId = playerId; } public void PlayTween(bool show) { } }
