/*
 * Shows one summon pool as a full-screen window: a horizontally snapping carousel of the pool's
 * artifacts and troops, the centred entry's stats and skills, and the free, token and gem summon
 * buttons. OnInit binds child objects and handlers once, and OnOpen picks the pool from
 * SummonModel's SummonInfo by the index passed as Data. OnOpen also builds the carousel on first
 * open, centres it, and registers notifications and guide targets that OnClose removes.
 * OnSnapNearestChanged refreshes the detail panel when the centred item changes, and RefreshBtn
 * decides which summon buttons appear from free count, token stock and a per-player token-ten
 * setting in PlayerPrefs. LateUpdate, driven by RunTimer, scales cards by distance from centre,
 * steps the carousel forward after five idle seconds and ticks the box and free-summon countdowns
 * once per second.
 */
using System.Collections.Generic;
using TMPro;
using Hot_Project;
using msg;
using SuperScrollView;
using Utils;
using UnityEngine;
using UnityEngine.UI;

public class Window_HotSummonArtifactInfo : UIWindow
{
  public LoopListView2 mLoopListView;
  /// <summary>
  /// Item count given to the carousel. OnOpen starts at the middle, 5,000,000, so the list can be
  /// swiped far in either direction, and GetDataByIndex turns each index into an artifact or troop
  /// ID.
  /// </summary>
  private int mPageCount = 10000000;
  private GameButton GameButton_Close;
  private Text Text_GemNum;
  /// <summary>
  /// Star icons, taken in child order from Rect_Down/StarObj. OnSnapNearestChanged indexes the
  /// first five, so that node needs at least five children.
  /// </summary>
  private List<GameObject> StarList = new List<GameObject>();
  private TextMeshProUGUI text_Title;
  /// <summary>
  /// Skill IDs of the centred artifact, rebuilt by UpdateSkillData and read by OnSkillItemByIndex.
  /// Its count is the skill list's item count.
  /// </summary>
  private List<int> m_SkillIds = new List<int>();
  /// <summary>
  /// The FeatureArtifact1 to FeatureArtifact4 cards in order. OnOpen shows card i only while the
  /// pool has an i-th otherFeatureHeroId.
  /// </summary>
  private List<ArtifactFeatureCard> FeatrueHeroList = new List<ArtifactFeatureCard>();
  private ConfSummonGroups confSummonGroups;
  /// <summary>
  /// Scratch ID written by OnGetItemByIndex for each item it builds, so it holds the last item
  /// created, not the centred one.
  /// </summary>
  private int HeroId;
  /// <summary>
  /// Guards the one-time carousel setup in OnOpen, so InitListView runs only on the first open.
  /// </summary>
  private bool isInit = false;
  /// <summary>
  /// Unscaled time of the last open, drag start or auto-advance. LateUpdate advances the carousel
  /// once 5 seconds have passed since it.
  /// </summary>
  private float DragTime;
  private TextMeshProUGUI SummonDescText;
  private GameButton HeroInfoBtn;
  private TextMeshProUGUI ListDescTxt;
  private TextMeshProUGUI AtkTxt;
  private TextMeshProUGUI DefTxt;
  private TextMeshProUGUI HpTxt;
  private TextMeshProUGUI NameTxt;
  private TextMeshProUGUI MaxDescTxt;
  private TextMeshProUGUI FreeTimeTxt;
  private TextMeshProUGUI FreeBtnTimeTxt;
  private GameButton OneBtn;
  private GameButton TenBtn;
  private GameButton FreeBtn;
  private TextMeshProUGUI OneCostTxt;
  private TextMeshProUGUI TenCostTxt;
  private TextMeshProUGUI FreeText;
  private TextMeshProUGUI FreeCostDescTxt;
  private TextMeshProUGUI OneCostDescTxt;
  private TextMeshProUGUI TenCostDescTxt;
  private Image TokenImage;
  private TextMeshProUGUI CostTokenNum;
  private Image TokenImage2;
  private TextMeshProUGUI CostTokenNum2;
  private Image HeroRelutionImg;
  private GameObject Rect_Hero_Att2;
  private TroopPropertyRect Rect_TroopProperty;
  /// <summary>
  /// Server state of the shown pool, taken from SummonModel in OnOpen. LateUpdate counts its
  /// epicBoxCdTime and leftTime down by 1000 per second in place.
  /// </summary>
  private DSummonInfo serverData;
  private Slider Slider_Box;
  private Image BoxIconImage;
  private TextMeshProUGUI Text_BoxProgressNums;
  private TextMeshProUGUI Text_BoxNum;
  private TextMeshProUGUI DropBoxDesc;
  private GameButton DropTipBtn;
  private GameButton Rect_BoxBtn;
  private GameObject box_effect_reward_light;
  private Image MonthCardImage;
  private GameButton Rect_Gem;
  private GameButton GemBtn;
  private Toggle Toggle_Token;
  private LoopListView2 LoopListView2_Skill;
  private ConfArtifacts m_ConfArtifacts;
  /// <summary>
  /// Number of summons one token press asks for. GetTokenSummonCount sets it to 1 or to a tier of
  /// 10 or more, and OnOpen resets it to 0.
  /// </summary>
  private int CanSummonCount = 0;
  /// <summary>
  /// True only when RefreshBtn found enough tokens for a token summon. OnOneBtn and OnFreeBtn use
  /// it to choose the token request over gems.
  /// </summary>
  private bool IsCanFreeSummon = false;
  /// <summary>
  /// Tier values parsed from the SUMMON_TOKEN_NUMDIV constant. A tier t is reached with t * 100
  /// tokens.
  /// </summary>
  private List<int> TokenSummonList = new List<int>();
  /// <summary>
  /// Set by GetTokenSummonCount when the token stock reaches a tier of 10 or more. RefreshBtn shows
  /// the toggle only when both this and IsCanFreeSummon are true.
  /// </summary>
  private bool IsShowTokenToggle = false;
  /// <summary>
  /// Boxes waiting to be opened. OnClickBox opens one per click while this is above zero and shows
  /// the box tip otherwise.
  /// </summary>
  private int boxNum = 0;
  /// <summary>
  /// Index into SummonInfo.summons. It is kept across openings, so an open with null Data shows the
  /// same pool again.
  /// </summary>
  private int oldIndex = 0;
  /// <summary>
  /// Set when OnHeroInfoBtn opens an info window, pausing auto-advance until the
  /// ApplicationCMD_CLOSE_SUMMON_CHECK notification clears it.
  /// </summary>
  private bool IsStopAutoRun = false;
  private string IconObjectDictionaryName;
  /// <summary>
  /// ID of the centred entry, rewritten on each snap change and before an info window opens.
  /// </summary>
  private int herosn = 0;
  /// <summary>
  /// Unscaled time of the last once-per-second countdown tick in LateUpdate.
  /// </summary>
  private float oldTime;
  private float startPosX;
  /// <summary>
  /// Set from the ApplicationCMD_SUMMON_AUTO_RUN notification. False stops auto-advance,
  /// independently of IsStopAutoRun.
  /// </summary>
  private bool canAutoRun = true;

  protected override bool IsFullScreen => true;

  protected override void OnInit()
  {
    base.OnInit();
    // On drift-screen devices the SafeArea string is split on '&', and its second field, read as
    // an integer, is subtracted from the shadow image's local y. The string therefore needs at
    // least two fields.
    if (SDKManager.Instance.IsDriftScreen)
    {
      string[] strArray = SDKManager.Instance.SafeArea().Split('&');
      RectTransform shadowRect = this.FindChild("shadowImage").GetComponent<RectTransform>();
      Vector2 shadowPos = shadowRect.localPosition;
      shadowPos.y -= (float) System.Convert.ToInt32(strArray[1]);
      shadowRect.localPosition = (Vector3) shadowPos;
    }
    this.mLoopListView = this.FindChildComponent<LoopListView2>("ScrollView");
    this.MonthCardImage = this.FindChildComponent<Image>("ScrollView/MonthCardImage");
    // LateUpdate is driven by RunTimer rather than by Unity itself, and it returns early while
    // ViewRoot is inactive.
    RunTimer.Instance.OnLateUpdate += new System.Action(this.LateUpdate);
    this.GameButton_Close = this.FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
    this.Text_GemNum = this.FindChildComponent<Text>("Rect_Top/Rect_Gem/Text_GemNum");
    this.Rect_Gem = this.FindChildComponent<GameButton>("Rect_Top/Rect_Gem");
    this.GemBtn = this.FindChildComponent<GameButton>("Rect_Top/Rect_Gem/GemBtn");
    this.text_Title = this.FindChildComponent<TextMeshProUGUI>("Rect_Top/text_Title");
    // Existing listeners are cleared first, so the close handler is bound only once on this
    // button.
    this.GameButton_Close.onEnableClick.RemoveAllListeners();
    this.GameButton_Close.onEnableClick.AddListener(new UnityEngine.Events.UnityAction(this.OnCloseUI));
    this.SummonDescText = this.FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Title/SummonDescText");
    this.DropTipBtn = this.FindChildComponent<GameButton>("Rect_Top/DropTipBtn");
    Transform transform1 = this.FindChildComponent<Transform>("Rect_Down/StarObj");
    for (int index = 0; index < transform1.childCount; ++index)
      this.StarList.Add(transform1.GetChild(index).gameObject);
    this.HeroInfoBtn = this.FindChildComponent<GameButton>("Rect_Down/HeroInfoBtn");
    this.ListDescTxt = this.FindChildComponent<TextMeshProUGUI>("Rect_Down/ListDescTxt");
    this.AtkTxt = this.FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Hero_Att/AtkTxt");
    this.DefTxt = this.FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Hero_Att/DefTxt");
    this.HpTxt = this.FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Hero_Att/HpTxt");
    this.Rect_Hero_Att2 = this.FindChild("Rect_Down/Rect_Hero_Att2");
    this.Rect_TroopProperty = this.FindChildComponent<TroopPropertyRect>("Rect_Down/Rect_TroopProperty");
    this.NameTxt = this.FindChildComponent<TextMeshProUGUI>("Rect_Down/NameTxt");
    this.MaxDescTxt = this.FindChildComponent<TextMeshProUGUI>("Rect_Down/MaxDescTxt");
    this.FreeTimeTxt = this.FindChildComponent<TextMeshProUGUI>("Rect_Down/NextFreeTimeObj/FreeTimeTxt");
    this.FreeBtnTimeTxt = this.FindChildComponent<TextMeshProUGUI>("Rect_Down/FreeBtnTimeTxt");
    this.OneBtn = this.FindChildComponent<GameButton>("Rect_Down/OneBtn");
    this.OneCostTxt = this.FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/TxtNum");
    this.TenBtn = this.FindChildComponent<GameButton>("Rect_Down/TenBtn");
    this.TenCostTxt = this.FindChildComponent<TextMeshProUGUI>("Rect_Down/TenBtn/TxtNum");
    this.FreeBtn = this.FindChildComponent<GameButton>("Rect_Down/FreeBtn");
    this.FreeText = this.FindChildComponent<TextMeshProUGUI>("Rect_Down/FreeBtn/TxtNum");
    this.FreeCostDescTxt = this.FindChildComponent<TextMeshProUGUI>("Rect_Down/FreeBtn/Txt");
    this.OneCostDescTxt = this.FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/Txt");
    this.TenCostDescTxt = this.FindChildComponent<TextMeshProUGUI>("Rect_Down/TenBtn/Txt");
    this.Toggle_Token = this.FindChildComponent<Toggle>("Rect_Down/Spam");
    this.CostTokenNum = this.FindChildComponent<TextMeshProUGUI>("Rect_Down/FreeBtn/HaveToken/CostTokenNum");
    this.TokenImage = this.FindChildComponent<Image>("Rect_Down/FreeBtn/HaveToken/TokenImage");
    this.HeroRelutionImg = this.FindChildComponent<Image>("Rect_Down/HeroRelutionImg");
    this.CostTokenNum2 = this.FindChildComponent<TextMeshProUGUI>("Rect_Down/FreeBtn/HaveToken/CostTokenNum2");
    this.TokenImage2 = this.FindChildComponent<Image>("Rect_Down/FreeBtn/HaveToken/TokenImage2");
    this.Slider_Box = this.FindChildComponent<Slider>("Rect_Down/Rect_Box/Slider_Box");
    this.BoxIconImage = this.FindChildComponent<Image>("Rect_Down/Rect_Box/BoxIconImage");
    this.Text_BoxProgressNums = this.FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Box/Text_BoxProgressNums");
    this.Text_BoxNum = this.FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Box/Text_BoxNum");
    this.DropBoxDesc = this.FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Box/DropBoxDesc");
    this.Rect_BoxBtn = this.FindChildComponent<GameButton>("Rect_Down/Rect_Box");
    this.box_effect_reward_light = this.FindChild("Rect_Down/Rect_Box/box_effect_reward_light");
    this.LoopListView2_Skill = this.FindChildComponent<LoopListView2>("Rect_Down/Rect_Skills/LoopListView");
    // Cards are named from 1 to 4, so list index 0 holds FeatureArtifact1.
    for (int index = 1; index < 5; ++index)
    {
      ArtifactFeatureCard childComponent = this.FindChildComponent<ArtifactFeatureCard>($"FeatureHeros/FeatureArtifact{index}");
      this.FeatrueHeroList.Add(childComponent);
    }
    this.FreeBtn.AddListener(new System.Action<object>(this.OnFreeBtn));
    this.OneBtn.AddListener(new System.Action<object>(this.OnOneBtn));
    this.TenBtn.AddListener(new System.Action<object>(this.OnTenBtn));
    this.HeroInfoBtn.AddListener(new System.Action<object>(this.OnHeroInfoBtn));
    this.DropTipBtn.AddListener(new System.Action<object>(this.OnDropTipBtn));
    this.AddMouseClick(this.BoxIconImage.gameObject, new UnityEngine.Events.UnityAction(this.OnClickBox));
    this.Rect_BoxBtn.AddListener(new System.Action<object>(this.OnRect_BoxBtn));
    this.Rect_Gem.onEnableClick.AddListener((UnityEngine.Events.UnityAction) (() => this.onHandleGemTips()));
    this.GemBtn.onEnableClick.AddListener((UnityEngine.Events.UnityAction) (() => this.onHandleGemBtn()));
    this.Toggle_Token.onValueChanged.AddListener(new UnityEngine.Events.UnityAction<bool>(this.OnTokenToggleValueChanged));
    // The skill list starts with a count of -1 and gets its real count from UpdateSkillData once
    // an artifact is centred.
    this.LoopListView2_Skill.InitListView(-1, new System.Func<LoopListView2, int, LoopListViewItem2>(this.OnSkillItemByIndex), CommonUtil.GetSuperListViewInitParam(300));
    this.TokenSummonList.Clear();
    ConfConstants tokenNumDiv = ConfConstants.Get("SUMMON_TOKEN_NUMDIV");
    // Tiers are read only when a comma appears after the first character. A single value without a
    // comma leaves the list empty, and then GetTokenSummonCount always returns 1. Each part goes
    // through int.Parse, so a non-numeric part throws; for example, "1,5,10" gives tiers 1, 5 and
    // 10.
    if (tokenNumDiv != null && tokenNumDiv.value.IndexOf(",") > 0)
    {
      string[] strArray = tokenNumDiv.value.Split(',');
      for (int index = 0; index < strArray.Length; ++index)
        this.TokenSummonList.Add(int.Parse(strArray[index]));
    }
  }

  protected override void OnLaterOpen()
  {
    base.OnLaterOpen();
    // The bottom drift adjustment applies only on drift-screen devices. The helper is added to
    // ViewRoot the first time and reused after that.
    if (!SDKManager.Instance.IsDriftScreen)
      return;
    DriftScreenBottomHelper driftHelper = this.ViewRoot.GetComponent<DriftScreenBottomHelper>();
    if ((Object) driftHelper == (Object) null)
      driftHelper = this.ViewRoot.AddComponent<DriftScreenBottomHelper>();
    driftHelper.UpdateDrift();
  }

  private void OnCloseUI()
  {
    // Returns to the main summon window with NoRequest set. IsHomeScreenEnter is true when
    // ScreenManager.CurrentScreen is 3.
    WindowManager.HideWindow(WindowID.WindowIDSummon_Artifact);
    WindowManager.ShowWindow(WindowID.WindowID_Summon, (object) new Window_Summon.Param()
    {
      IsHomeScreenEnter = ScreenManager.CurrentScreen == 3,
      NoRequest = true
    });
  }

  public override void OnBack()
  {
    base.OnBack();
    // Back takes the same path as the close button, so it also reopens the summon window.
    this.OnCloseUI();
  }

  private void onHandleGemBtn()
  {
    // The shop is shown before this window hides. Its close callback shows this window again with
    // no data, so OnOpen keeps the previous oldIndex.
    WindowManager.ShowWindow(WindowID.WindowID_Shop, (object) new Window_ShopScript.Param()
    {
      OpenShopType = OpenShopType.Gem,
      CloseCallBack = (System.Action) (() => WindowManager.ShowWindow(WindowID.WindowIDSummon_Artifact))
    });
    WindowManager.HideWindow(WindowID.WindowIDSummon_Artifact);
  }

  private void onHandleGemTips()
  {
    // The tip is placed 0.4 left of and 0.7 below the gem counter's world position.
    TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems"), LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems"), new Vector2(((Component) this.Rect_Gem).transform.position.x - 0.4f, ((Component) this.Rect_Gem).transform.position.y - 0.7f), 0.5f);
  }

  private void OnClickBox()
  {
    // With no box in hand, a click shows the box tip instead of sending anything.
    if (this.boxNum > 0)
    {
      // Sends the open request for this pool's sign, then updates SummonModel and the local count
      // at once without waiting for a reply.
      Functions.Net.Send((msg_base) new CSSummonOpenSignBox()
      {
        sign = this.confSummonGroups.sign
      }, true);
      Singleton<SummonModel>.Instance.RefreshSummonBox(this.confSummonGroups.dropId, this.confSummonGroups.getGiftNum, this.confSummonGroups.sign);
      --this.boxNum;
      this.box_effect_reward_light.SetActive(this.boxNum > 0);
      // The count badge appears only for two or more boxes; a single box shows no number.
      if (this.boxNum > 1)
        this.Text_BoxNum.text = $"x{this.boxNum}";
      else
        this.Text_BoxNum.text = "";
      // With no cooldown running, the label shows progress to the next box as signBoxTimes modulo
      // getGiftNum. For example, 7 summons with getGiftNum 5 show "2/5" and set the slider to 0.4.
      // During a cooldown the label is left to LateUpdate, and the icon turns gray once no boxes
      // remain. getGiftNum must be non-zero, since the code divides by it.
      if (this.serverData.epicBoxCdTime <= 0L)
        this.Text_BoxProgressNums.text = $"{(int) ((long) this.serverData.signBoxTimes % (long) this.confSummonGroups.getGiftNum)}/{this.confSummonGroups.getGiftNum}";
      else if (this.boxNum <= 0)
        ShaderManager.SetEffect(this.BoxIconImage.transform, ShaderType.Gray);
      this.Slider_Box.value = (float) ((int) ((long) this.serverData.signBoxTimes % (long) this.confSummonGroups.getGiftNum)) / (float) this.confSummonGroups.getGiftNum;
    }
    else
      this.OnRect_BoxBtn((object) null);
  }

  /// <summary>
  /// Shows the player's gem total. It also runs on the ApplicationCMD_REFRESH_TOKEN notification.
  /// </summary>
  private void InitTokenUI() => this.Text_GemNum.text = PlayerModel.Instance.Gem.ToString();

  protected override void OnOpen()
  {
    base.OnOpen();
    // Data, when given, is the index into SummonInfo.summons; otherwise the index from the last
    // open is reused.
    if (this.Data != null)
      this.oldIndex = (int) this.Data;
    this.serverData = Singleton<SummonModel>.Instance.SummonInfo.summons[this.oldIndex];
    this.confSummonGroups = ConfSummonGroups.Get(this.serverData.summonSn);
    this.text_Title.text = LanguageManager.Instance.GetLanguageText(this.confSummonGroups.name);
    // Cleared so that a token count from an earlier pool is not shown before RefreshBtn sets it.
    this.CanSummonCount = 0;
    if (!this.isInit)
    {
      LoopListViewInitParam copyDefaultInitParam = LoopListViewInitParam.CopyDefaultInitParam();
      // A threshold of 99999 is above normal drag speeds, so velocity does not hold back snapping.
      // OnEndDrag picks the target item.
      copyDefaultInitParam.mSnapVecThreshold = 99999f;
      this.mLoopListView.mOnBeginDragAction = new System.Action(this.OnBeginDrag);
      this.mLoopListView.mOnDragingAction = new System.Action(this.OnDraging);
      this.mLoopListView.mOnEndDragAction = new System.Action(this.OnEndDrag);
      this.mLoopListView.mOnSnapNearestChanged = new System.Action<LoopListView2, LoopListViewItem2>(this.OnSnapNearestChanged);
      // Drag and snap callbacks are attached before InitListView, and this whole setup runs only
      // on the first open.
      this.mLoopListView.InitListView(this.mPageCount, new System.Func<LoopListView2, int, LoopListViewItem2>(this.OnGetItemByIndex), copyDefaultInitParam);
      this.isInit = true;
    }
    // The default start is the middle of the list; the search below may move it forward.
    int startItemIndex = this.mPageCount / 2;
    // For mutex above 3, or mutex 3 with priority 400, the start moves to the first index from the
    // middle whose entry is the pool's first otherFeatureHeroId. The search covers as many indexes
    // as the pool's entry in SummonResultDropTroopDic holds, or 100 if there is none. With no
    // match the middle is kept.
    if (this.confSummonGroups.mutex > 3 || this.confSummonGroups.mutex == 3 && this.confSummonGroups.priority == 400)
    {
      if (this.confSummonGroups.otherFeatureHeroId.Length != 0)
      {
        int searchCount = 100;
        if (Singleton<SummonModel>.Instance.SummonResultDropTroopDic.ContainsKey(this.confSummonGroups.sn))
          searchCount = Singleton<SummonModel>.Instance.SummonResultDropTroopDic[this.confSummonGroups.sn].Count;
        for (int groupIdx = startItemIndex; groupIdx < startItemIndex + searchCount; ++groupIdx)
        {
          if (Singleton<SummonModel>.Instance.GetGroupHeroIndex(groupIdx, this.confSummonGroups.sn) == this.confSummonGroups.otherFeatureHeroId[0])
          {
            startItemIndex = groupIdx;
            break;
          }
        }
      }
    }
    // Jumps without animation and finishes the snap at once, so the carousel opens already centred
    // on that item.
    this.mLoopListView.MovePanelToItemIndex(startItemIndex, 0.0f);
    this.mLoopListView.FinishSnapImmediately();
    this.InitTokenUI();
    // These notification handlers are removed again in OnClose.
    NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", new NotificationManager.MsgCallbackForVoid(this.InitTokenUI));
    NotificationManager.Instance.Add("ApplicationCMD_REFRESH_SUMMON_BUTTON", new NotificationManager.MsgCallbackForVoid(this.RefreshBtn));
    // Starts the 5-second auto-advance wait from the moment of opening.
    this.DragTime = Time.unscaledTime;
    this.SummonDescText.text = LanguageManager.Instance.GetLanguageText(this.confSummonGroups.tip);
    this.ListDescTxt.text = LanguageManager.Instance.GetLanguageText(this.confSummonGroups.resultLanguage);
    // The box panel is hidden for every pool type. Feature cards are set only for pools whose
    // mutex is neither 1 nor 2, and only while featureHeroId is non-empty.
    if (this.confSummonGroups.mutex == 1 || this.confSummonGroups.mutex == 2)
    {
      this.Slider_Box.transform.parent.gameObject.SetActive(false);
    }
    else
    {
      this.Slider_Box.transform.parent.gameObject.SetActive(false);
      for (int index = 0; index < 4; ++index)
      {
        if (index < this.confSummonGroups.otherFeatureHeroId.Length && this.confSummonGroups.featureHeroId.Length != 0)
        {
          this.FeatrueHeroList[index].gameObject.SetActive(true);
          this.FeatrueHeroList[index].Init(this.confSummonGroups.otherFeatureHeroId[index]);
        }
        else
          this.FeatrueHeroList[index].gameObject.SetActive(false);
      }
    }
    // The description title row shows only for pools without feature heroes.
    this.SummonDescText.transform.parent.gameObject.SetActive(this.confSummonGroups.featureHeroId.Length == 0);
    // Restores this player's token-ten choice. When this changes isOn, Unity fires
    // OnTokenToggleValueChanged, which writes the same value back and runs RefreshBtn before the
    // explicit call below.
    this.Toggle_Token.isOn = PlayerPrefs.GetInt($"{(object) PlayerModel.Instance.ID}_{GlobalConstants.SUMMON_TOKEN_TEN}", 0) == 1;
    this.RefreshBtn();
    this.TenCostTxt.text = this.confSummonGroups.diamond10Cost.ToString();
    if (!string.IsNullOrEmpty(this.confSummonGroups.bgImage))
    {
      string bgImage = this.confSummonGroups.bgImage;
      // The suffix is the text after the last underscore. Without any underscore, LastIndexOf
      // gives -1, so the suffix is the whole name.
      int startIndex = bgImage.LastIndexOf("_") + 1;
      string suffix = bgImage.Substring(startIndex, bgImage.Length - startIndex);
      int result;
      // An event background with a numeric suffix loads an icon dictionary asynchronously and
      // keeps the image hidden until LoadAssetCallback2 fills it; for example, a suffix of 3 loads
      // SummonMonthAddEvent_3. Any other name is looked up directly among the Img_Prop_Box icons.
      if (bgImage.StartsWith("Ui_summon_bg_event") && int.TryParse(suffix, out result))
      {
        this.MonthCardImage.gameObject.SetActive(false);
        this.IconObjectDictionaryName = $"SummonMonthAddEvent_{result}";
        AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(this.IconObjectDictionaryName, new System.Action<LoadAssetItem>(this.LoadAssetCallback2));
      }
      else
      {
        this.MonthCardImage.gameObject.SetActive(true);
        this.MonthCardImage.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Img_Prop_Box, this.confSummonGroups.bgImage);
        this.m_needUnload.AddUnloadSprite(IconType.Img_Prop_Box);
      }
    }
    else
      this.MonthCardImage.gameObject.SetActive(false);
    this.TenCostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")} x10";
    // Called directly so the stats and skills of the opening item fill in now. A null item is
    // passed because only the list's nearest index is read.
    this.OnSnapNearestChanged(this.mLoopListView, (LoopListViewItem2) null);
    NotificationManager.Instance.Add("ApplicationCMD_CLOSE_SUMMON_CHECK", new NotificationManager.MsgCallbackForVoid(this.OnCloseShowPanel));
    // Registers OneBtn as the target of three guide steps. OnClose removes the same IDs.
    Singleton<GuideManager>.Instance.Add(120004, this.OneBtn.GetComponent<RectTransform>(), (System.Action) null);
    Singleton<GuideManager>.Instance.Add(160004, this.OneBtn.GetComponent<RectTransform>(), (System.Action) null);
    Singleton<GuideManager>.Instance.Add(1051004, this.OneBtn.GetComponent<RectTransform>(), (System.Action) null);
    NotificationManager.Instance.Add("ApplicationCMD_SUMMON_AUTO_RUN", new NotificationManager.MsgCallback(this.OnAutoRun));
  }

  /// <summary>
  /// The notification payload must be a bool; any other type makes the cast throw.
  /// </summary>
  public void OnAutoRun(object auto) => this.canAutoRun = (bool) auto;

  private void LoadAssetCallback2(LoadAssetItem assetItem)
  {
    // If the asset failed to load, the method returns and the image stays hidden.
    if ((UnityEngine.Object) assetItem.Obj == (UnityEngine.Object) null)
      return;
    this.MonthCardImage.gameObject.SetActive(true);
    this.MonthCardImage.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(this.IconObjectDictionaryName, this.confSummonGroups.bgImage);
    this.m_needUnload.AddUnloadSprite(this.IconObjectDictionaryName);
  }

  private void RefreshBtn()
  {
    // Starts with the countdown hidden and IsCanFreeSummon false; each branch then turns on what
    // applies to it.
    this.FreeTimeTxt.transform.parent.gameObject.SetActive(false);
    this.FreeBtnTimeTxt.gameObject.SetActive(false);
    this.IsCanFreeSummon = false;
    // Free and token summons exist only for mutex 6 or priority 100, 200, 300 or 400. All other
    // pools get just the gem button.
    if (this.confSummonGroups.mutex == 6 || this.confSummonGroups.priority == 100 || this.confSummonGroups.priority == 200 || this.confSummonGroups.priority == 300 || this.confSummonGroups.priority == 400)
    {
      // A remaining free summon, or an active guide, replaces OneBtn with FreeBtn showing free
      // text. The time label under it is hidden during a guide.
      if (this.serverData.leftFreeTimes > 0 || Singleton<GuideManager>.Instance.IsGuide)
      {
        this.FreeBtn.gameObject.SetActive(true);
        this.OneBtn.gameObject.SetActive(false);
        this.FreeText.gameObject.SetActive(true);
        this.TokenImage.transform.parent.gameObject.SetActive(false);
        this.FreeTimeTxt.transform.parent.gameObject.SetActive(false);
        this.FreeBtnTimeTxt.gameObject.SetActive(!Singleton<GuideManager>.Instance.IsGuide);
        if (PlayerModel.Instance.IsVip)
        {
          // The VIP text shows VIP_DAILY_SUMMON_NUMBER plus one; for example, a constant of 2
          // shows 3. The value goes through int.Parse.
          int freeSummonCount = int.Parse(ConfConstants.Get("VIP_DAILY_SUMMON_NUMBER").value) + 1;
          this.FreeText.text = LanguageManager.Instance.GetLanguageText("summon_free_txt_002", (object) freeSummonCount);
        }
        else
          this.FreeText.text = LanguageManager.Instance.GetLanguageText("building_button_free_txt_001");
      }
      else
      {
        // Otherwise tokens are checked. Owning at least tokenCnt of tokenSn turns FreeBtn into a
        // token button, and CanSummonCount comes from GetTokenSummonCount.
        ItemData itemData = ItemModel.Instance.GetDataByKey(this.confSummonGroups.tokenSn);
        if (itemData != null && itemData.Num >= this.confSummonGroups.tokenCnt)
        {
          this.FreeBtn.gameObject.SetActive(true);
          this.OneBtn.gameObject.SetActive(false);
          this.FreeText.gameObject.SetActive(false);
          this.TokenImage.transform.parent.gameObject.SetActive(true);
          this.TokenImage.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Prop, itemData.ConfItem.icon);
          this.m_needUnload.AddUnloadSprite(IconType.Prop);
          this.FreeTimeTxt.transform.parent.gameObject.SetActive(false);
          this.CanSummonCount = this.GetTokenSummonCount(itemData.Num);
          // Counts above 1 add an "xN" suffix to both summon labels, such as x10.
          if (this.CanSummonCount > 1)
          {
            this.OneCostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")} x{(object) this.CanSummonCount}";
            this.FreeCostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")} x{(object) this.CanSummonCount}";
          }
          else
          {
            this.OneCostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")}";
            this.FreeCostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")}";
          }
          // The shown cost is CanSummonCount * 100 tokens, formatted by NumHelper.
          this.CostTokenNum.text = $"x{NumHelper.ToTokenSummonNumberString(this.CanSummonCount * 100, 10000)}";
          this.IsCanFreeSummon = true;
        }
        else
        {
          // When there are not enough tokens, the gem button shows diamondCost. Pools with mutex 1
          // also show the next free-summon time, converted from milliseconds to seconds.
          this.OneCostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")}";
          this.FreeCostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")}";
          this.FreeBtn.gameObject.SetActive(false);
          this.OneBtn.gameObject.SetActive(true);
          this.OneCostTxt.text = this.confSummonGroups.diamondCost.ToString();
          if (this.confSummonGroups.mutex == 1)
          {
            this.FreeTimeTxt.transform.parent.gameObject.SetActive(true);
            this.FreeTimeTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_desc_003")} {TimeHelper.ToTimeText4((int) (this.serverData.nextFreeSummonTime / 1000L))}";
          }
        }
        // The second token readout shows stock over CanSummonCount * 100, in light green when the
        // stock covers it and light red when not. CanSummonCount holds the value from the last
        // token branch, or 0 if none has run since the window opened.
        if (itemData != null)
        {
          this.TokenImage2.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Prop, itemData.ConfItem.icon);
          this.m_needUnload.AddUnloadSprite(IconType.Prop);
          this.CostTokenNum2.text = $"{itemData.Num}/{NumHelper.ToTokenSummonNumberString(this.CanSummonCount * 100, 1000)}";
          if (itemData.Num >= this.CanSummonCount * 100)
            this.CostTokenNum2.color = (Color) new Color32((byte) 173, (byte) byte.MaxValue, (byte) 49, byte.MaxValue);
          else
            this.CostTokenNum2.color = (Color) new Color32((byte) 238, (byte) 187, (byte) 187, byte.MaxValue);
        }
      }
    }
    else
    {
      this.FreeTimeTxt.transform.parent.gameObject.SetActive(false);
      this.FreeBtn.gameObject.SetActive(false);
      this.OneBtn.gameObject.SetActive(true);
      this.OneCostTxt.text = this.confSummonGroups.diamondCost.ToString();
    }
    // The token-ten toggle appears only when a token summon is available and the stock reaches a
    // tier of 10 or more.
    this.Toggle_Token.gameObject.SetActive(this.IsCanFreeSummon && this.IsShowTokenToggle);
  }

  private int GetTokenSummonCount(int mPlayerTokenNum)
  {
    // Walks the tiers in list order and keeps the last one the stock covers, stopping at the first
    // it does not. For example, with tiers 1, 5 and 10, 1200 tokens reach 10 and 600 reach 5.
    int result = 1;
    if (this.TokenSummonList != null)
    {
      for (int index = 0; index < this.TokenSummonList.Count && mPlayerTokenNum >= this.TokenSummonList[index] * 100; ++index)
        result = this.TokenSummonList[index];
    }
    // Tiers under 10 are never returned. The result is 1 unless a tier of 10 or more is reached
    // and the player has turned the token-ten toggle on. So 600 tokens give 1, and 1200 give 10
    // only with the toggle on. IsShowTokenToggle is set as a side effect, and RefreshBtn reads it
    // next.
    if (result >= 10)
    {
      this.IsShowTokenToggle = true;
      if (PlayerPrefs.GetInt($"{(object) PlayerModel.Instance.ID}_{GlobalConstants.SUMMON_TOKEN_TEN}", 0) == 1)
        return result;
      return 1;
    }
    this.IsShowTokenToggle = false;
    return 1;
  }

  private void OnCloseShowPanel() => this.IsStopAutoRun = false;

  private void OnFreeBtn(object obj)
  {
    // On the free path, SummonType is set to 0 and the request is sent with arguments 1 and 0. On
    // the token path, which runs only when RefreshBtn found enough tokens, SummonType is 2 and the
    // arguments are 2 and CanSummonCount.
    if (this.serverData.leftFreeTimes > 0 || Singleton<GuideManager>.Instance.IsGuide)
    {
      Singleton<SummonModel>.Instance.SummonType = 0;
      Singleton<SummonModel>.Instance.SendSummon(this.confSummonGroups.sn, 1, 0);
    }
    else
    {
      if (!this.IsCanFreeSummon)
        return;
      Singleton<SummonModel>.Instance.SummonType = 2;
      Singleton<SummonModel>.Instance.SendSummon(this.confSummonGroups.sn, 2, this.CanSummonCount);
    }
  }

  private void OnOneBtn(object obj)
  {
    // When tokens suffice, this button sends the same token request as FreeBtn. Otherwise it
    // checks gems against diamondCost and sends argument 3 only after the confirm window is
    // accepted. SummonType is set to 1 before that window opens.
    if (this.IsCanFreeSummon)
    {
      Singleton<SummonModel>.Instance.SummonType = 2;
      Singleton<SummonModel>.Instance.SendSummon(this.confSummonGroups.sn, 2, this.CanSummonCount);
    }
    else
    {
      if (!this.GemIsEnu(this.confSummonGroups.diamondCost))
        return;
      Singleton<SummonModel>.Instance.SummonType = 1;
      WindowManager.ShowWindow(WindowID.WindowID_TwiceTokenConfirm, (object) new Window_TwiceTokenConfirmScript.Param()
      {
        Action_Confirm = (System.Action) (() => Singleton<SummonModel>.Instance.SendSummon(this.confSummonGroups.sn, 3, 0)),
        NeedGemNum = this.confSummonGroups.diamondCost
      });
    }
  }

  private void OnTenBtn(object obj)
  {
    // Follows the same gem flow as the single gem summon, using diamond10Cost and argument 4.
    if (!this.GemIsEnu(this.confSummonGroups.diamond10Cost))
      return;
    Singleton<SummonModel>.Instance.SummonType = 1;
    WindowManager.ShowWindow(WindowID.WindowID_TwiceTokenConfirm, (object) new Window_TwiceTokenConfirmScript.Param()
    {
      Action_Confirm = (System.Action) (() => Singleton<SummonModel>.Instance.SendSummon(this.confSummonGroups.sn, 4, 0)),
      NeedGemNum = this.confSummonGroups.diamond10Cost
    });
  }

  private void OnTokenToggleValueChanged(bool isOn)
  {
    // The choice is stored per player ID, so each account keeps its own setting. RefreshBtn then
    // recomputes CanSummonCount under the new setting.
    if (isOn)
      PlayerPrefs.SetInt($"{(object) PlayerModel.Instance.ID}_{GlobalConstants.SUMMON_TOKEN_TEN}", 1);
    else
      PlayerPrefs.SetInt($"{(object) PlayerModel.Instance.ID}_{GlobalConstants.SUMMON_TOKEN_TEN}", 0);
    this.RefreshBtn();
  }

  private void OnHeroInfoBtn(object obj)
  {
    // Auto-advance stays paused from here until OnCloseShowPanel runs.
    this.IsStopAutoRun = true;
    this.herosn = this.GetDataByIndex(this.mLoopListView.CurSnapNearestItemIndex);
    // IDs found in ConfArtifacts open the artifact info at max level and evolve. Any other ID is
    // read as a troop and opened at its max level, so ConfTroops must contain it.
    ConfArtifacts confArtifacts = ConfArtifacts.Get(this.herosn);
    if (confArtifacts != null)
    {
      ArtifactData artifactData = new ArtifactData();
      artifactData.SetArtifactDataBySn(confArtifacts.sn, confArtifacts.maxLevel, confArtifacts.maxEvolve);
      WindowManager.ShowWindow(WindowID.WindowID_Window_ArtifactInfo, (object) new Window_ArtifactInfoScript.Param()
      {
        ArtifactInfoType = ArtifactInfoType.ArtifactInfo,
        ArtifactData = artifactData,
        IsFromSummon = true
      });
    }
    else
    {
      ConfTroops confTroops = ConfTroops.Get(this.herosn);
      TroopData troopData = new TroopData();
      troopData.InitDataByListID(this.herosn, confTroops.maxLevel);
      WindowManager.ShowWindow(WindowID.WindowID_TroopInfo, (object) new Window_TroopInfoScript.Param()
      {
        TroopData = troopData,
        OpenTroopInfoType = OpenTroopInfoType.Summon
      });
    }
  }

  private void OnRect_BoxBtn(object obj)
  {
    // The tip text is filled with getGiftNum, the EPIC_CHEST_BOX_NUMBER value and the current box
    // count, in that order. The constant must exist.
    ConfConstants confConstants = ConfConstants.Get("EPIC_CHEST_BOX_NUMBER");
    TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("summon_reward_title_001"), string.Format(LanguageManager.Instance.GetLanguageText("summon_item_chest_tips_desc_003"), (object) this.confSummonGroups.getGiftNum, (object) confConstants.value, (object) this.boxNum), new Vector2(((Component) this.Rect_BoxBtn).transform.position.x - 0.4f, ((Component) this.Rect_BoxBtn).transform.position.y + 0.2f), 0.0f);
  }

  private void OnDropTipBtn(object obj)
  {
    // Pools with mutex 1, 2 or 6 show only the rate lines; all others add the month-rate title and
    // text. Every case places the tip 1.2 right of and 0.2 below the button.
    if (this.confSummonGroups.mutex == 1 || this.confSummonGroups.mutex == 2)
      TipManager.Instance.ShowSummonTip(LanguageManager.Instance.GetLanguageText(this.confSummonGroups.rateTipsTitle), string.Format(LanguageManager.Instance.GetLanguageText(this.confSummonGroups.rateTipsDesc), this.confSummonGroups.rateTipsValue), "", "", "", "", new Vector2(((Component) this.DropTipBtn).transform.position.x + 1.2f, ((Component) this.DropTipBtn).transform.position.y - 0.2f), 1f);
    else if (this.confSummonGroups.mutex == 6)
      TipManager.Instance.ShowSummonTip(LanguageManager.Instance.GetLanguageText(this.confSummonGroups.rateTipsTitle), string.Format(LanguageManager.Instance.GetLanguageText(this.confSummonGroups.rateTipsDesc), this.confSummonGroups.rateTipsValue), "", "", "", "", new Vector2(((Component) this.DropTipBtn).transform.position.x + 1.2f, ((Component) this.DropTipBtn).transform.position.y - 0.2f), 1f);
    else
      TipManager.Instance.ShowSummonTip(LanguageManager.Instance.GetLanguageText(this.confSummonGroups.rateTipsTitle), string.Format(LanguageManager.Instance.GetLanguageText(this.confSummonGroups.rateTipsDesc), this.confSummonGroups.rateTipsValue), LanguageManager.Instance.GetLanguageText(this.confSummonGroups.monthRateTitle), string.Format(LanguageManager.Instance.GetLanguageText(this.confSummonGroups.monthRateDesc), this.confSummonGroups.monthRateValue), "", "", new Vector2(((Component) this.DropTipBtn).transform.position.x + 1.2f, ((Component) this.DropTipBtn).transform.position.y - 0.2f), 1f);
  }

  /// <summary>
  /// Returns true when gems cover the cost. Otherwise it offers the gems shop; that window reopens
  /// this screen when it closes, and this screen is hidden.
  /// </summary>
  private bool GemIsEnu(int costGem)
  {
    if (PlayerModel.Instance.Gem >= costGem)
      return true;
    WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, (object) new Window_TwiceNotarizeScript.Param()
    {
      OK = (System.Action) (() =>
      {
        WindowManager.ShowWindow(WindowID.WindowID_Shop, (object) new Window_ShopScript.Param()
        {
          OpenShopType = OpenShopType.Gem,
          CloseCallBack = (System.Action) (() => WindowManager.ShowWindow(WindowID.WindowIDSummon_Artifact))
        });
        WindowManager.HideWindow(WindowID.WindowIDSummon_Artifact);
      }),
      TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12"),
      InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13"),
      OpenType = OpenTwiceNotarizeType.Gem,
      OKID = "insufficient_gems_panel_btn_001"
    });
    return false;
  }

  private void OnSnapNearestChanged(LoopListView2 listView, LoopListViewItem2 item)
  {
    // herosn follows the centred index. Only artifact IDs refresh the panel, so a centred troop
    // leaves the previous artifact's stats, name and skills on screen.
    this.herosn = this.GetDataByIndex(listView.CurSnapNearestItemIndex);
    ConfArtifacts confArtifacts = ConfArtifacts.Get(this.herosn);
    if (confArtifacts != null)
    {
      this.Rect_TroopProperty.gameObject.SetActive(false);
      this.Rect_Hero_Att2.SetActive(true);
      ((Component) this.AtkTxt.transform.parent).gameObject.SetActive(true);
      // The relation icon name is the relation value with "_1" appended; for example, relation 2
      // gives "2_1".
      this.HeroRelutionImg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Power_Group, string.Format("{0}_1", (object) confArtifacts.relation));
      this.m_needUnload.AddUnloadSprite(IconType.Power_Group);
      // Lights the first star-count stars of five. A star value above 5 still shows five.
      for (int index = 0; index < 5; ++index)
        this.StarList[index].SetActive(index < confArtifacts.star);
      // Stats are shown at maxLevel - 1, which is passed to the BattleLogicUtils stat calls.
      int statLevel = confArtifacts.maxLevel - 1;
      this.NameTxt.text = LanguageManager.Instance.GetLanguageText(confArtifacts.name);
      this.AtkTxt.text = Hot_Project.BattleLogic.BattleLogicUtils.getArtifactBaseAtk(confArtifacts, statLevel).ToString();
      this.DefTxt.text = Hot_Project.BattleLogic.BattleLogicUtils.getArtifactBaseDef(confArtifacts, statLevel).ToString();
      this.HpTxt.text = Hot_Project.BattleLogic.BattleLogicUtils.getArtifactBaseHp(confArtifacts, statLevel).ToString();
      this.m_ConfArtifacts = confArtifacts;
      this.UpdateSkillData();
    }
  }

  private void UpdateSkillData()
  {
    // Up to four skills are collected, and zero or negative IDs are skipped, so the list holds
    // only set slots, in slot order. The view scrolls back to the first skill each time.
    this.m_SkillIds.Clear();
    if (this.m_ConfArtifacts.skill1 > 0)
      this.m_SkillIds.Add(this.m_ConfArtifacts.skill1);
    if (this.m_ConfArtifacts.skill2 > 0)
      this.m_SkillIds.Add(this.m_ConfArtifacts.skill2);
    if (this.m_ConfArtifacts.skill3 > 0)
      this.m_SkillIds.Add(this.m_ConfArtifacts.skill3);
    if (this.m_ConfArtifacts.skill4 > 0)
      this.m_SkillIds.Add(this.m_ConfArtifacts.skill4);
    this.LoopListView2_Skill.SetListItemCount(this.m_SkillIds.Count, false);
    this.LoopListView2_Skill.RefreshAllShownItem();
    this.LoopListView2_Skill.MovePanelToItemIndex(0, 0.0f);
  }

  private LoopListViewItem2 OnSkillItemByIndex(LoopListView2 listView, int index)
  {
    // Out-of-range indexes return null, which ends the list.
    if (index < 0 || index >= this.m_SkillIds.Count)
      return (LoopListViewItem2) null;
    LoopListViewItem2 listItem = listView.NewListViewItem("Item");
    ArtifactEvolveSkillItem1Script skillItem = listItem.GetComponent<ArtifactEvolveSkillItem1Script>();
    // The flag only marks the item; nothing else runs on its first use.
    if (!listItem.IsInitHandlerCalled)
      listItem.IsInitHandlerCalled = true;
    // The description is built from a fresh ArtifactData at rank 4 and the skill's 1-based
    // position in m_SkillIds. That position differs from the slot number when an earlier slot is
    // empty.
    ArtifactData artifactData = new ArtifactData();
    artifactData.Rank = 4;
    HotBattleUtils.UpdateArtifactSkillDescView(skillItem, index + 1, artifactData, this.m_ConfArtifacts, HotConfArtifactSkill.Get(this.m_SkillIds[index]), true);
    return listItem;
  }

  private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int pageIndex)
  {
    // Indexes outside 0 to mPageCount - 1 return null.
    if (pageIndex < 0 || pageIndex >= this.mPageCount)
      return (LoopListViewItem2) null;
    this.HeroId = this.GetDataByIndex(pageIndex);
    LoopListViewItem2 itemByIndex;
    // Artifact IDs use the "Item" prefab with SummonArtifactItem. Other IDs use "ItemTroop" with
    // SummonTroopItem, which also gets the pool sn.
    if (ConfArtifacts.Get(this.HeroId) != null)
    {
      itemByIndex = listView.NewListViewItem("Item");
      ((Component) itemByIndex).GetComponent<SummonArtifactItem>().Init(this.HeroId);
    }
    else
    {
      itemByIndex = listView.NewListViewItem("ItemTroop");
      ((Component) itemByIndex).GetComponent<SummonTroopItem>().Init(this.HeroId, this.confSummonGroups.sn);
    }
    return itemByIndex;
  }

  private int GetDataByIndex(int pageIndex)
  {
    // Pools with mutex 1 draw from heroes and the troop group together, mutex 2 from the troop
    // group only, and all others from the pool's hero list.
    if (this.confSummonGroups.mutex == 1)
      return Singleton<SummonModel>.Instance.GetGroupHeroAndTroopIndex(pageIndex, this.confSummonGroups.sn, this.confSummonGroups.troopGroupId);
    if (this.confSummonGroups.mutex == 2)
      return Singleton<SummonModel>.Instance.GetGroupTroopIndex(pageIndex, this.confSummonGroups.troopGroupId);
    return Singleton<SummonModel>.Instance.GetGroupHeroIndex(pageIndex, this.confSummonGroups.sn);
  }

  private void LateUpdate()
  {
    if (!this.ViewRoot.activeSelf)
      return;
    // Snap data is updated first so that each item's DistanceWithViewPortSnapCenter is current.
    this.mLoopListView.UpdateAllShownItemSnapData();
    int shownItemCount = this.mLoopListView.ShownItemCount;
    for (int index = 0; index < shownItemCount; ++index)
    {
      // Items without a SummonArtifactItem component are left at their own scale.
      SummonArtifactItem cardItem = this.mLoopListView.GetShownItemByIndex(index).GetComponent<SummonArtifactItem>();
      if ((bool) (Object) cardItem)
      {
        // Scale falls from 1 at the centre by 0.001 per unit of distance and is clamped to the
        // range 0.5 to 1; at 250 units it is 0.75, and from 500 units on it is 0.5. The effect is
        // drawn at 1.5 times that scale.
        float rawScale = (float) (1.0 - (double) Mathf.Abs(this.mLoopListView.GetShownItemByIndex(index).DistanceWithViewPortSnapCenter) / 1000.0);
        float scale = Mathf.Clamp(rawScale, 0.5f, 1f);
        cardItem.mContentRootObj.transform.localScale = new Vector3(scale, scale, 1f);
        cardItem.EffectObj.transform.localScale = new Vector3(scale * 1.5f, scale * 1.5f, 1f);
        cardItem.UpdateColor(scale);
        // Effect alpha fades twice as fast, as 1 - distance / 500: 0.5 at 250 units and 0 from 500
        // units on.
        cardItem.EffectObj.GetComponent<CanvasGroup>().alpha = Mathf.Clamp((float) (1.0 - (double) Mathf.Abs(this.mLoopListView.GetShownItemByIndex(index).DistanceWithViewPortSnapCenter) / 500.0), 0.0f, 1f);
      }
    }
    // After 5 unscaled seconds without a drag, and with neither pause flag set, the carousel snaps
    // one item forward and the timer restarts.
    if ((double) Time.unscaledTime - (double) this.DragTime > 5.0 && !this.IsStopAutoRun && this.canAutoRun)
    {
      this.DragTime = Time.unscaledTime;
      this.mLoopListView.SetSnapTargetItemIndex(this.mLoopListView.CurSnapNearestItemIndex + 1);
    }
    // Everything below runs at most once per second of unscaled time.
    if ((double) Time.unscaledTime - (double) this.oldTime < 1.0)
      return;
    this.oldTime = Time.unscaledTime;
    // epicBoxCdTime counts down by 1000 per tick and is shown in seconds, with the slider empty
    // meanwhile. When it reaches zero, the label resets to 0 over getGiftNum.
    if (this.serverData.epicBoxCdTime > 0L)
    {
      this.serverData.epicBoxCdTime -= 1000L;
      this.Slider_Box.value = 0.0f;
      this.Text_BoxProgressNums.text = TimeHelper.ToTimeText4((int) (this.serverData.epicBoxCdTime / 1000L));
      if (this.serverData.epicBoxCdTime <= 0L)
        this.Text_BoxProgressNums.text = $"{0}/{this.confSummonGroups.getGiftNum}";
    }
    // Only mutex 1 pools update the free-summon label, and only while nextFreeSummonTime or
    // leftTime is above zero. leftTime is decreased here, while the label is drawn from
    // nextFreeSummonTime.
    if (this.confSummonGroups.mutex != 1 || this.serverData.nextFreeSummonTime <= 0L && this.serverData.leftTime <= 0L)
      return;
    this.serverData.leftTime -= 1000L;
    this.FreeTimeTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_desc_003")} {TimeHelper.ToTimeText4((int) (this.serverData.nextFreeSummonTime / 1000L))}";
  }

  private void OnBeginDrag()
  {
    // Restarting DragTime here delays auto-advance until 5 seconds after the latest drag start.
    this.DragTime = Time.unscaledTime;
    this.startPosX = UnityUtil.GetInputPos().x;
  }

  private void OnDraging()
  {
  }

  private void OnEndDrag()
  {
    this.startPosX -= (float) UnityUtil.GetInputPos().x;
    float x = this.mLoopListView.ScrollRect.velocity.x;
    int curSnapNearestItemIndex = this.mLoopListView.CurSnapNearestItemIndex;
    LoopListViewItem2 itemByItemIndex = this.mLoopListView.GetShownItemByItemIndex(curSnapNearestItemIndex);
    // If the nearest item is not on screen, snap data is cleared and no target is set.
    if ((UnityEngine.Object) itemByItemIndex == (UnityEngine.Object) null)
    {
      this.mLoopListView.ClearSnapData();
    }
    else
    {
      // Slow releases, under 60 in horizontal velocity, settle on the nearest item.
      if ((double) Mathf.Abs(x) < 60.0)
      {
        this.mLoopListView.SetSnapTargetItemIndex(curSnapNearestItemIndex);
      }
      else
      {
        // Faster releases choose the target from the nearest item's left-top corner in the
        // viewport and the velocity sign. With the corner right of 0, positive velocity targets
        // the previous item and negative keeps the nearest. With it left of 0, positive keeps the
        // nearest and negative targets the next. With the corner exactly at 0, positive goes back
        // one item and negative goes forward one.
        Vector3 itemCornerPosInViewPort = this.mLoopListView.GetItemCornerPosInViewPort(itemByItemIndex, ItemCornerEnum.LeftTop);
        if ((double) itemCornerPosInViewPort.x > 0.0)
        {
          if ((double) x > 0.0)
            this.mLoopListView.SetSnapTargetItemIndex(curSnapNearestItemIndex - 1);
          else
            this.mLoopListView.SetSnapTargetItemIndex(curSnapNearestItemIndex);
        }
        else if ((double) itemCornerPosInViewPort.x < 0.0)
        {
          if ((double) x > 0.0)
            this.mLoopListView.SetSnapTargetItemIndex(curSnapNearestItemIndex);
          else
            this.mLoopListView.SetSnapTargetItemIndex(curSnapNearestItemIndex + 1);
        }
        else if ((double) x > 0.0)
          this.mLoopListView.SetSnapTargetItemIndex(curSnapNearestItemIndex - 1);
        else
          this.mLoopListView.SetSnapTargetItemIndex(curSnapNearestItemIndex + 1);
      }
    }
  }

  protected override void OnClose()
  {
    base.OnClose();
    // Removes the same handlers OnOpen added, then the three guide targets, and finally frees
    // loaded sprites through OnCloseClearRes.
    NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", new NotificationManager.MsgCallbackForVoid(this.InitTokenUI));
    NotificationManager.Instance.Remove("ApplicationCMD_CLOSE_SUMMON_CHECK", new NotificationManager.MsgCallbackForVoid(this.OnCloseShowPanel));
    NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_SUMMON_BUTTON", new NotificationManager.MsgCallbackForVoid(this.RefreshBtn));
    NotificationManager.Instance.Remove("ApplicationCMD_SUMMON_AUTO_RUN", new NotificationManager.MsgCallback(this.OnAutoRun));
    Singleton<GuideManager>.Instance.Remove(120004);
    Singleton<GuideManager>.Instance.Remove(160004);
    Singleton<GuideManager>.Instance.Remove(1051004);
    this.OnCloseClearRes();
  }
}
