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
    public void SetData(int type, int itemId, long count, int flag = 0, float scale = 1, int style = 1) { SetItemData(type, itemId, count, scale, style); }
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
    RectTransform _content;
    // On a blank placeholder the missing content is an empty child, made when first read.
    public RectTransform content {
        get { return _content ?? (gameObject.placeholder ? _content = (RectTransform)transform.Find("Content") : null); }
        set { _content = value; }
    }
    public int GroupSize = 1, UpIndex;
    public Vector2 ChildSize;
    public float Spacing;
    public bool LoopState;
    public Action<int, GameObject> OnUpdateItem;
    // Binds every item view to an index from the start index (kept within the list), its row becoming
    // the top one; a view bound past MaxCount is the caller's to hide.
    public void InitScrollView(int startIndex = 0, bool resetPosition = true, bool keepIndex = false) {
        if (OnUpdateItem == null || content == null) return;
        int n = content.childCount;
        startIndex = Math.Max(0, Math.Min(startIndex, MaxCount - n));
        UpIndex = startIndex / GroupSize;
        for (int i = 0; i < n; i++) OnUpdateItem(startIndex + i, content.GetChild(i).gameObject);
    }
    public void ChangePosition(float offset) { }
}

public partial class UTweener { public void Play() { PlayForward(); } public void Reset() { ResetToBeginning(); } }
public partial class UTweenPosition { public void ResetPosition(bool isFrom) { transform.localPosition = isFrom ? from : to; } }

public partial class RedDot { public int Point; public void SetData(int point) { Point = point; RefreshPoint(RedDotManager.Instance.GetPoint(point)); } }
public partial class RunTimer { public Coroutine StartCoroutine(IEnumerator routine) { return UtilCoroutineRunner.Instance.StartCoroutine(routine); } }
public partial class UIView { public bool IsActive { get { return IsOpen && ViewRoot != null && ViewRoot.activeSelf; } } }
public partial class UIView {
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
public enum StopwatchUseType { COROUTINE_LEFT }
// Measures how long a piece of work has run, to spread it over frames.
public partial class StopwatchItem {
    public StopwatchUseType UseType;
    public StopwatchItem(StopwatchUseType useType) { UseType = useType; }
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
// Drags and scales a map root within its bounds; set flags tell it an element took the touch.
public partial class ScreenMoveCtl {
    public class MoveParam { public float springbackMoveMinSpeed; }
    public static bool isClickElement, isElementOperate;
    public GameObject Root; public Vector2 ScaleRange, XRange, YRange; public float Speed;
    public Vector2 Point; public MoveParam moveParam = new MoveParam();
    public bool IsScale, IsCanMove = true, Open;
    public float CurrentScale = 1;
    public ScreenMoveCtl(RectTransform root, Vector2 scaleRange, Vector2 xRange, Vector2 yRange, float speed) { Root = root.gameObject; ScaleRange = scaleRange; XRange = xRange; YRange = yRange; Speed = speed; }
    public void SetScale(float scale) { CurrentScale = Mathf.Clamp(scale, ScaleRange.x, ScaleRange.y); }
    public void UpdatePosition(bool animate, bool clamp) { }
    public void OnOpen() { Open = true; }
    public void OnClose() { Open = false; }
    public void Dispose() { Root = null; }
}
// Counts the text of the input field on its object: each change tells OnCharactersLeft the length and what is left of the limit.
public partial class ValidateInput {
    public int LimitLength;
    public Action<int, int> OnCharactersLeft;
    public void SetLimitLength(int length) { LimitLength = length; }
    void Awake() { GetComponent<TMPro.TMP_InputField>()?.onValueChanged.AddListener(text => OnCharactersLeft?.Invoke(text.Length, LimitLength - text.Length)); }
}
public partial class UIImageSlider { public float Value; public void SetData(float value) { Value = value; } }
public partial class SliderProgress { public bool Playing; public void Play(List<int> max, List<int> start, List<int> end, int index = 0) { Playing = false; } public void Stop() { Playing = false; } }
public partial class SliderProgressScript { public void Init() { } public void StopAnim() { } }
public partial class TroopPropertyRect { public object Conf; public void Init(object confTroops) { Conf = confTroops; } }

// Summon reveal effects: the end call runs at once.
public partial class SummonHeroColorControl { public void InitMaterial(Material material, object skeleton) { } public void PlayAnimation(Action onEnd) { onEnd?.Invoke(); } public void JumpAnim() { } }
public partial class SummonTroopColorControl { public void PlayAnimation(Action onEnd) { onEnd?.Invoke(); } public void JumpAnim() { } }
public partial class SummonItemColorControl { public void PlayAnimation(Action onEnd) { onEnd?.Invoke(); } public void JumpAnim() { } }
public partial class SummonAirtfactColorControl { public void PlayAnimation(Action onEnd) { onEnd?.Invoke(); } public void JumpAnim() { } }

public partial class HeroDisplayHandle { public object Conf; public void SetData(object confHero) { Conf = confHero; } public void SetMaskEnable(bool on) { } public void SetSkeletonFreeze(bool on) { } public void Dispose() { Conf = null; } }
// Loads the hero's figure (a blank one here) under itself and hands it back, with its SkeletonGraphic, through onLoaded.
public partial class HeroDisplayHandlePool : MonoBehaviour { public Spine.Unity.SkeletonGraphic skeletonGraphic; public object Conf; public void SetData(object confHero, Action onLoaded = null) { Conf = confHero; if (skeletonGraphic == null) skeletonGraphic = ItemViews.Make<Spine.Unity.SkeletonGraphic>(transform); onLoaded?.Invoke(); } public void DestroySpine() { Conf = null; } public void ResetParentPos(Vector2 pos) { } }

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
public partial class AllianceWarsScript : AlliancePanel { public AllianceWarData AllianceWarData; public AllianceWarsScript(GameObject root, int windowId) : base(root, windowId) { } }

// The featured heroes of a summon window, built on its root.
public partial class SummonFeatureHeroGroup { public GameObject Root; public object Conf; public SummonFeatureHeroGroup(GameObject root, object conf) { Root = root; Conf = conf; } }

// The team-name editor of the team window.
public partial class EditTeamChangeName {
    public GameObject Root; public bool Open; Action<string> onChange;
    // The name typed into the input field goes to the window's callback when editing ends.
    public EditTeamChangeName(GameObject root) { Root = root; root.GetComponentInChildren<TMPro.TMP_InputField>().onEndEdit.AddListener(name => onChange?.Invoke(name)); }
    public void OnOpen(Action<string> onChange, TMPro.TextMeshProUGUI text) { Open = true; this.onChange = onChange; }
    public void OnClose() { Open = false; }
}
public partial class EditTeamAllianceWarEnemy { public long PlayerId; public void Open(long playerId) { PlayerId = playerId; } public void PlayTween(bool show) { } }

public partial class LevelEnemyItemScript { public object Conf; public bool Boss; public Action OnClick; public void SetData(object confMonster, bool boss, Action onClick = null) { Conf = confMonster; Boss = boss; OnClick = onClick; } }
public partial class TournamentRuleItem { public string Content; public void SetData(string content, Action refresh = null) { Content = content; } }
public partial class SummonHeroItemScript {
    public object Data; public int Count; public bool Extra;
    public void SetData(object conf) { Data = conf; gameObject.SetActive(true); }
    public void SetTroopData(object conf) { SetData(conf); }
    public void SetArtifactData(object conf) { SetData(conf); }
    public void SetItemData(object confItem, int count, bool isDrop = false) { SetData(confItem); Count = count; }
    public void SetExtraSummonText(bool extra) { Extra = extra; }
    public void Hide() { gameObject.SetActive(false); }
}
public partial class TroopsItemForBagScript {
    public TroopData Data; public int ID;
    public static TroopsItemForBagScript GetTroopsItemForBag(GameObject parent) { return ItemViews.Make<TroopsItemForBagScript>(parent.transform); }
    public void InitUI(TroopData data) { Data = data; }
}
public partial class ArtifactItemForBagScript {
    public ArtifactData Data; public Action OnClick;
    public static ArtifactItemForBagScript GetArtifactItemForBag(GameObject parent) { return ItemViews.Make<ArtifactItemForBagScript>(parent.transform); }
    public void SetData(ArtifactData data, Action onClick = null) { Data = data; OnClick = onClick; }
}
public partial class ArtifactItem1Script { public ArtifactData Data; public void SetData(ArtifactData data) { Data = data; } }
public partial class TrainGiftPropItem { public int Type; public long Amount; public void Init() { } public void SetData(int type, long amount) { Type = type; Amount = amount; } }
public partial class TrainGiftHeroItem { public int Type; public long Amount; public void Init() { } public void SetData(int type, long amount) { Type = type; Amount = amount; } }
public partial class LemuriaFeatureCard { public int HeroId; public void Init(int heroId) { HeroId = heroId; } }
public partial class ArtifactFeatureCard { public int HeroId; public void Init(int heroId) { HeroId = heroId; } }
public partial class AllianceTitanBossItemButtonScript { public float Alpha = 1; public void OpenData() { } public void CrossFadeAlpha(float alpha, bool play = false, float duration = 0.2f) { Alpha = alpha; } }
public partial class AdaptiveCostButton1 { public void Init() { } }
public partial class AnniversaryGiftItem { public int Day, Sn, Status; public object Pos; public bool Picked; public void SetData(int day, object pos, int sn, int status, bool picked) { Day = day; Pos = pos; Sn = sn; Status = status; Picked = picked; } }
public partial class AlchemyLabCraftFirstItemScript { public void IniteData() { } }
public partial class AlchemyLabCraftItemScript { public object Formula; public void IniteData(object formula, object building, int buildingLevel, bool isLock, params object[] rest) { Formula = formula; } }
public partial class ItemBoxScript {
    public object Data; public int Need; public ShowTextType TextType;
    public static ItemBoxScript GetItem(GameObject parent) { return ItemViews.Make<ItemBoxScript>(parent.transform); }
    public void Init(object data, ShowTextType textType) { Data = data; TextType = textType; }
    public void RefreshData(int need, ShowTextType textType) { Need = need; TextType = textType; }
}
public partial class HeroBreakUpItem {
    public object Conf; public int Num;
    public static HeroBreakUpItem GetItem(GameObject parent) { return ItemViews.Make<HeroBreakUpItem>(parent.transform); }
    public void SetData(object conf) { Conf = conf; }
    public void ChangeItemNum(int delta) { Num += delta; }
    public void ShowInfo() { }
}
public partial class HangoverScript { public int Relation; public void InitData(int relation) { Relation = relation; } }
public partial class TournamentBoxRewardItemScript { public object Data; public int Index; public bool randomState; public void SetItemData(object data, int index) { Data = data; Index = index; } public void RefreshDropsInfo() { } }
public partial class SliderProgressScript { public void PlayNewAnim(params object[] args) { } }

// Pointer events on an object: Get adds the listener once; the host's input calls Click, Down, Up.
public partial class UIEventListener : MonoBehaviour {
    public delegate void VoidDelegate(GameObject go);
    public delegate void ParamDelegate(GameObject go, object parameter);
    public delegate void EventDelegate(GameObject go, UnityEngine.EventSystems.PointerEventData eventData);
    public VoidDelegate onClick, onDown, onUp, onBeginDrag;
    public ParamDelegate onClickWithParam;
    public EventDelegate onDownEvent, onUpEvent, onDrag;
    public object parameter;
    public static UIEventListener Get(GameObject go) { return UnityUtil.TouchComponent<UIEventListener>(go); }
    public static UIEventListener Get(GameObject go, object parameter) { var l = Get(go); l.parameter = parameter; return l; }
    public void Click() { onClick?.Invoke(gameObject); onClickWithParam?.Invoke(gameObject, parameter); }
    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) { Click(); }
}

// The object kept across scenes that runs the client's long coroutines.
public partial class GameObject_DonotDestroyOnLoadScript : MonoBehaviour {
    static GameObject_DonotDestroyOnLoadScript instance;
    public static GameObject_DonotDestroyOnLoadScript Instance {
        get { return instance != null ? instance : (instance = new GameObject("DonotDestroyOnLoad").AddComponent<GameObject_DonotDestroyOnLoadScript>()); }
    }
}

public partial class AwardItemScript : MonoBehaviour { public enum ShowType { NORMAL, BG } }

// Asset paths by kind, and loads by kind that give blank placeholders.
public static partial class AssetPathManager { public static string GetAssetRelativePath(AssetType type, string name) { return type + "/" + name; } }
public partial class AssetManager : Singleton<AssetManager> {
    public T GetAssetItem<T>(AssetType type, string name) where T : UnityEngine.Object { return Resources.Load<T>(AssetPathManager.GetAssetRelativePath(type, name)); }
}

// Open data of the screens, read by key.
public partial class Screen_AllianceWarMap : UIScreen { public partial class Param : Hashtable { public int ScreenId; public bool IsBattle; } }
// Base of the windows' open parameters.
public partial class UnitySetParamBase { }

// Keeps a window's bottom clear of a drifting screen edge; the screen here has none.
public partial class DriftScreenBottomHelper : MonoBehaviour { public void UpdateDrift() { } }
public partial class DriftScreenRevertHelper : MonoBehaviour { public void UpdateDrift() { } }
public partial class EffectObject : MonoBehaviour { public int SortingLayer; public void setParticleSystemSortingLayerByActor2(int layer) { SortingLayer = layer; } }
public partial class AllianceIconItemScript : MonoBehaviour { public Sprite Icon; public void SetImageSprite(Sprite icon) { Icon = icon; } public void SetLocalScale(float scale) { transform.localScale = new Vector3(scale, scale, 1); } }

// Summon cards of the summon windows' lists: a content root and an effect, scaled and tinted as the list moves.
public partial class SummonListCard : MonoBehaviour {
    public GameObject mContentRootObj, EffectObj;
    public float Color = 1;
    public int HeroId, GroupSn;
    void Awake() {
        mContentRootObj = new GameObject("ContentRoot"); mContentRootObj.transform.SetParent(transform, false);
        EffectObj = new GameObject("Effect"); EffectObj.transform.SetParent(transform, false); EffectObj.AddComponent<CanvasGroup>();
    }
    public void UpdateColor(float value) { Color = value; }
}
public partial class SummonCardItem : SummonListCard { public int SortingOrder; public void Init(int heroId, int groupSn, bool flag = false) { HeroId = heroId; GroupSn = groupSn; } public void UpdateCanvas(int order) { SortingOrder = order; } }
public partial class SummonTroopItem : SummonListCard { public void Init(int heroId, int groupSn) { HeroId = heroId; GroupSn = groupSn; } }
public partial class SummonArtifactItem : SummonListCard { public void Init(int heroId) { HeroId = heroId; } }

public partial class ItemForEditTeam_New : MonoBehaviour {
    public int Index; public object Data; public Action OnClick;
    public static ItemForEditTeam_New GetItemForEdit(GameObject parent) { return ItemViews.Make<ItemForEditTeam_New>(parent.transform); }
    public void InitUI(int index, object data, Action onClick) { Index = index; Data = data; OnClick = onClick; }
}
public partial class AtlanTitleCard : MonoBehaviour { public int HeroId, Sn; public int Year; public void Init(int heroId, int sn, int year) { HeroId = heroId; Sn = sn; Year = year; } }
public partial class TavernTitleCard : MonoBehaviour { public int HeroId, Sn; public int Year; public void Init(int heroId, int sn, int year) { HeroId = heroId; Sn = sn; Year = year; } }
public partial class YearCardObj : MonoBehaviour { public int HeroId; public int Year; public void Init(int heroId, int year) { HeroId = heroId; Year = year; } }
public partial class MonthCardObj : MonoBehaviour { public int HeroId; public void Init(int heroId) { HeroId = heroId; } }
public partial class SummonListItem : MonoBehaviour { public object Data; public int Index; public void Init(object data, int index) { Data = data; Index = index; } }
public partial class ChatListItemMain : MonoBehaviour { public object Data; public int Index; public void SetItemData(object data, int index) { Data = data; Index = index; } }
public partial class RaidBoxRewardItem : MonoBehaviour { public object Data; public int Index; public void SetItemData(object data, int index) { Data = data; Index = index; } }
public partial class SevenDayGiftItem : MonoBehaviour { public object Data; public int Index; public void SetData(object data, int index) { Data = data; Index = index; } }
public partial class MineBattleReadyBonusItemScript : MonoBehaviour { public object Data; public void SetData(object data) { Data = data; } }

// Skill rows of the artifact evolve views.
public partial class ArtifactEvolveSkillItem1Script : MonoBehaviour { public TMPro.TextMeshProUGUI Text_Desc, Text_Index; public UnityEngine.UI.Image Image_Bg; public RectTransform Rect_Item; }
public partial class ArtifactEvolveSkillItem2Script : MonoBehaviour {
    public TMPro.TextMeshProUGUI Text_Desc, Text_Index; public UnityEngine.UI.Image Image_Bg, Image_Selected, Image_Effect; public GameObject Rect_Effect, Rect_Level;
}
public partial class PvpPlayerInfoAutoSize : MonoBehaviour { public int ImageId, MedalLevel; public object AvatarInfo; public string Name; public void SetContent(int imageId, object avatarInfo, int medalLevel, string name) { ImageId = imageId; AvatarInfo = avatarInfo; MedalLevel = medalLevel; Name = name; } }
public partial class GiftBagButton : MonoBehaviour { public void Init() { } }
// Day cells of the calendar gift windows.
public partial class CalendarGiftItem : MonoBehaviour {
    public int Id, Num, Sn, Status; public bool Double;
    public static CalendarGiftItem GetItem(GameObject parent) { return ItemViews.Make<CalendarGiftItem>(parent.transform); }
    public void SetData(int id, int num, int sn, int status, bool isDouble) { Id = id; Num = num; Sn = sn; Status = status; Double = isDouble; }
}
public partial class AllianceCalendarGiftItem : MonoBehaviour {
    public object Conf, Pos; public int Num, Sn, Status; public bool More;
    public static AllianceCalendarGiftItem GetItem(GameObject parent) { return ItemViews.Make<AllianceCalendarGiftItem>(parent.transform); }
    public void SetData(object conf, int num, object pos, int sn, int status, bool more) { Conf = conf; Num = num; Pos = pos; Sn = sn; Status = status; More = more; }
}
public partial class ChristmasGiftItem : MonoBehaviour {
    public int Day, Status; public object Pos; public bool Vip, More;
    public static ChristmasGiftItem GetItem(GameObject parent) { return ItemViews.Make<ChristmasGiftItem>(parent.transform); }
    public void SetData(int day, object pos, int status, bool vip, bool more) { Day = day; Pos = pos; Status = status; Vip = vip; More = more; }
}
