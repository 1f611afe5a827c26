/*
 * Shows the detail page of one summon event: a snapping horizontal carousel of hero and troop
 * cards, the stats of the card nearest the centre, summon buttons paid with gems or tokens, and a
 * box progress bar that fills once every getGiftNum summons. OnInit finds the UI children by path
 * and wires the listeners. OnOpen reads the server entry at oldIndex and its config row, then sets
 * the background, positions the carousel, fills the box and cost texts, and registers
 * notifications. RefreshBtn and GetTokenSummonCount decide whether the single-summon button spends
 * tokens and how many summons it sends, through fields the click handlers read. Every frame,
 * LateUpdate scales cards by their distance from the snap centre, auto-advances after five idle
 * seconds and counts down the box cooldown, while the drag callbacks pick the snap target.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using SuperScrollView;
using UnityEngine.UI;
using UnityEngine.Events;
using Hot_Project;
using TMPro;
using UnityEngine.EventSystems;

namespace Hot_Project
{
    /// <summary>
    /// Nearly every handler reads serverData and confSummonGroups, which OnOpen reassigns, so the
    /// handlers assume OnOpen has already run for the current summon.
    /// </summary>
    public class Window_SummonHarvestInfo : UIWindow
    {
        /// <summary>
        /// Number of virtual pages given to the loop list. OnOpen starts at mPageCount / 2 =
        /// 5,000,000, so the player can scroll far in both directions. OnGetItemByIndex returns
        /// null for any page outside [0, mPageCount).
        /// </summary>
        private int mPageCount = 10000000;


        private GameButton GameButton_Close;
        private GameButton GameButton_Details;
        //左上角的gem货币显示
        private Text Text_GemNum;
        //当前召唤活动名称
        private TextMeshProUGUI text_Title;
        //当前召唤活动数据
        public LoopListView2 mLoopListView;

        /// <summary>
        /// Config row of the current summon, looked up from serverData.summonSn in every OnOpen.
        /// </summary>
        private ConfSummonGroups confSummonGroups;
        /// <summary>
        /// Id resolved by the last OnGetItemByIndex call; it is overwritten for every item the list
        /// builds.
        /// </summary>
        private int HeroId = 0;
        /// <summary>
        /// Guards InitListView so it runs only on the first OnOpen; later opens only move the
        /// existing list to a new index.
        /// </summary>
        private bool isInit = false;
        /// <summary>
        /// Unscaled time of the last drag start, window open or auto-advance; LateUpdate advances
        /// the carousel once more than 5 seconds have passed since it.
        /// </summary>
        private float DragTime = 0;

        private TextMeshProUGUI SummonDescText;

        //召唤信息
        private List<GameObject> StarList = new List<GameObject>();
        private GameButton HeroInfoBtn;
        private TextMeshProUGUI ListDescTxt;
        private TextMeshProUGUI AtkTxt, DefTxt, HpTxt;
        private TextMeshProUGUI NameTxt;
        private TextMeshProUGUI MaxDescTxt;


        /// <summary>
        /// OneBtn sends a token summon when enough tokens are held and a gem summon otherwise;
        /// TenBtn and Ten3Btn always spend gems (diamond10Cost and diamond30Cost).
        /// </summary>
        private GameButton OneBtn;
        private GameButton TenBtn;
        private GameButton Ten3Btn;
        private Image Image_Gem;
        private TextMeshProUGUI OneCostTxt;
        private TextMeshProUGUI TenCostTxt;
        private TextMeshProUGUI Ten3CostTxt;

        private TextMeshProUGUI OneCostDescTxt;
        private TextMeshProUGUI TenCostDescTxt;
        private TextMeshProUGUI Ten3CostDescTxt;

        /// <summary>
        /// TokenImage and CostTokenNum show the token price on OneBtn; TokenImage2 and
        /// CostTokenNum2 show the held amount against the needed amount.
        /// </summary>
        private Image TokenImage;
        private TextMeshProUGUI CostTokenNum;
        private Image TokenImage2;
        private TextMeshProUGUI CostTokenNum2;

        /// <summary>
        /// Relation icon of the centred card, chosen from conf.relation + "_1" in
        /// OnSnapNearestChanged.
        /// </summary>
        private Image HeroRelutionImg;
        /// <summary>
        /// The hero attribute block and the troop property rect are mutually exclusive;
        /// OnSnapNearestChanged shows one and hides the other depending on whether the centred id
        /// is a hero.
        /// </summary>
        private GameObject Rect_Hero_Att2;
        private TroopPropertyRect Rect_TroopProperty;

        /// <summary>
        /// Server state of this summon, taken from SummonModel.SummonInfo.summons[oldIndex];
        /// LateUpdate decrements its epicBoxCdTime in place once per second.
        /// </summary>
        private msg.DSummonInfo serverData;

        private Image Image_Mainbg;

        /// <summary>
        /// Box progress widgets: the slider shows signBoxTimes % getGiftNum out of getGiftNum, or 0
        /// while sold out or cooling down.
        /// </summary>
        private Slider Slider_Box;
        private Image BoxIconImage;
        private TextMeshProUGUI Text_BoxProgressNums;
        private TextMeshProUGUI Text_BoxNum;
        private TextMeshProUGUI DropBoxDesc;
        //掉落概率按钮
        private GameButton DropTipBtn;
        /// <summary>
        /// Rect_BoxBtn only shows the box tip, while clicks on the icon itself go to OnClickBox;
        /// the light effect is shown while boxNum &gt; 0.
        /// </summary>
        private GameButton Rect_BoxBtn;
        private GameObject box_effect_reward_light;

        private GameButton Rect_Gem;
        private GameButton GemBtn;

        /// <summary>
        /// Family widgets are shown only when the centred hero has conf.family &gt; 0.
        /// </summary>
        private Image Image_FamilyIcon;
        private GameObject Family_Rect;

        //600新增;
        private Image TokenImage2_600;

        private TextMeshProUGUI CostTokenNum2_600;


        /// <summary>
        /// Its state is stored in PlayerPrefs per player id; it is shown only when a token summon
        /// is possible and the affordable batch reaches 10.
        /// </summary>
        private Toggle Toggle_Token;
        /// <summary>
        /// Rebuilt on each OnOpen with the current config row.
        /// </summary>
        private SummonFeatureHeroGroup _featureHeroGroup;
        /// <summary>
        /// Number of summons OneBtn requests in token mode; OnOpen resets it to 0 and RefreshBtn
        /// sets it through GetTokenSummonCount. It is also used to build the needed-token texts.
        /// </summary>
        private int CanSummonCount;
        /// <summary>
        /// Allowed token batch sizes parsed from the SUMMON_TOKEN_NUMDIV constant;
        /// GetTokenSummonCount stops at the first unaffordable entry, so the list is read as
        /// ascending.
        /// </summary>
        private List<int> TokenSummonList = new List<int>();
        /// <summary>
        /// True when the held token count is at least tokenCnt; OnOneBtn then sends a token summon
        /// without any gem check or confirmation.
        /// </summary>
        private bool IsCanFreeSummon;

        /// <summary>
        /// Written by GetTokenSummonCount and read at the end of RefreshBtn to decide whether
        /// Toggle_Token is visible.
        /// </summary>
        private bool IsShowTokenToggle = false;

        /// <summary>
        /// Number of unopened boxes, initially signBoxTimes / getGiftNum; OnClickBox decrements it
        /// locally after each open request.
        /// </summary>
        private int boxNum;
        /// <summary>
        /// Index into SummonInfo.summons; it is kept from the previous open when Data is null, and
        /// starts at 0.
        /// </summary>
        private int oldIndex = 0;

        //暂停自动滚动
        private bool IsStopAutoRun = false;
        /// <summary>
        /// Set from the ApplicationCMD_SUMMON_AUTO_RUN notification payload; auto-advance needs it
        /// true and IsStopAutoRun false.
        /// </summary>
        private bool canAutoRun = true;//是否自动播放可以执行, 

        //埋点信息
        private bool clickHeroInfo, clickDropTip, clickFunctionDescription;

        protected override bool IsFullScreen => true;
        /// <summary>
        /// Looks up each child by path and attaches the click, toggle and list listeners that the
        /// rest of the window relies on.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            // Created lazily because OnOpen, RefreshBtn and OnSnapNearestChanged register icon
            // types on it through AddUnloadSprite.
            if (m_needUnload == null)
            {
                m_needUnload = new RecordUnloadAssetsTable();
            }
            // SafeArea() is split on '&' and its second field is parsed as an integer; the shadow
            // image is moved down by that many units. For example "0&44" lowers the shadow by 44.
            if (SDKManager.Instance.IsDriftScreen)
            {
                string[] tSafeArea = SDKManager.Instance.SafeArea().Split('&');
                RectTransform shadow = FindChild("shadowImage").GetComponent<RectTransform>();
                Vector2 pos = shadow.localPosition;
                pos.y -= Convert.ToInt32(tSafeArea[1]) / 1;
                shadow.localPosition = pos;
            }

            mLoopListView = FindChildComponent<LoopListView2>("ScrollView");

            // LateUpdate is driven by RunTimer's OnLateUpdate event rather than by Unity, and it
            // returns early while ViewRoot is inactive.
            RunTimer.Instance.OnLateUpdate += LateUpdate;
            //左上角关闭;
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            //left-gem资源;
            Text_GemNum = FindChildComponent<Text>("Rect_Top/Rect_Gem/Text_GemNum");
            text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/text_Title");
            Rect_Gem = FindChildComponent<GameButton>("Rect_Top/Rect_Gem");
            GemBtn = FindChildComponent<GameButton>("Rect_Top/Rect_Gem/GemBtn");
            GameButton_Details = FindChildComponent<GameButton>("Rect_Top/GameButton_Details");
            // Existing listeners are removed first so that OnCloseUI is the only close handler.
            GameButton_Close.onEnableClick.RemoveAllListeners();
            GameButton_Close.onEnableClick.AddListener(OnCloseUI);

            SummonDescText = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Title/SummonDescText");

            DropTipBtn = FindChildComponent<GameButton>("Rect_Top/DropTipBtn");
            // Stars are collected in child order; OnSnapNearestChanged indexes StarList[0..4], so
            // at least five children are required.
            Transform tTransStarBase = FindChildComponent<Transform>("Rect_Down/StarObj");
            StarList.Clear();
            for (int i = 0; i < tTransStarBase.childCount; i++)
            {
                StarList.Add(tTransStarBase.GetChild(i).gameObject);
            }
            HeroInfoBtn = FindChildComponent<GameButton>("Rect_Down/HeroInfoBtn");
            ListDescTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/ListDescTxt");
            AtkTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Hero_Att/AtkTxt");
            DefTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Hero_Att/DefTxt");
            HpTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Hero_Att/HpTxt");
            Rect_Hero_Att2 = FindChild("Rect_Down/Rect_Hero_Att2");
            Rect_TroopProperty = FindChildComponent<TroopPropertyRect>("Rect_Down/Rect_TroopProperty");
            NameTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/NameTxt");
            MaxDescTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/MaxDescTxt");

            OneBtn = FindChildComponent<GameButton>("Rect_Down/OneBtn");
            OneCostTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/TxtNum");

            CostTokenNum2_600 = FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/HaveToken/CostTokenNum2");
            TokenImage2_600 = FindChildComponent<Image>("Rect_Down/OneBtn/HaveToken/TokenImage2");


            Image_Mainbg = FindChildComponent<Image>("Image_Background");

            TenBtn = FindChildComponent<GameButton>("Rect_Down/TenBtn");
            Image_Gem = FindChildComponent<Image>("Rect_Down/OneBtn/Image_Gem");
            TenCostTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/TenBtn/TxtNum");
            OneCostDescTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/Txt");
            TenCostDescTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/TenBtn/Txt");
            Ten3CostDescTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/Ten3Btn/Txt");

            Toggle_Token = FindChildComponent<Toggle>("Rect_Down/Spam");

            Ten3Btn = FindChildComponent<GameButton>("Rect_Down/Ten3Btn");
            Ten3CostTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/Ten3Btn/TxtNum");
            CostTokenNum = FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/HaveToken/CostTokenNum");
            TokenImage = FindChildComponent<Image>("Rect_Down/OneBtn/HaveToken/TokenImage");

            HeroRelutionImg = FindChildComponent<Image>("Rect_Down/HeroRelutionImg");
            // CostTokenNum2 and TokenImage2 use the same child paths as CostTokenNum2_600 and
            // TokenImage2_600 looked up above.
            CostTokenNum2 = FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/HaveToken/CostTokenNum2");
            TokenImage2 = FindChildComponent<Image>("Rect_Down/OneBtn/HaveToken/TokenImage2");

            Slider_Box = FindChildComponent<Slider>("Rect_Down/Rect_Box/Slider_Box");
            BoxIconImage = FindChildComponent<Image>("Rect_Down/Rect_Box/BoxIconImage");
            Text_BoxProgressNums = FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Box/Text_BoxProgressNums");
            Text_BoxNum = FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Box/Text_BoxNum");
            DropBoxDesc = FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Box/DropBoxDesc");
            Rect_BoxBtn = FindChildComponent<GameButton>("Rect_Down/Rect_Box");
            box_effect_reward_light = FindChild("Rect_Down/Rect_Box/box_effect_reward_light");

            Image_FamilyIcon = FindChildComponent<Image>("Rect_Down/FamilyRect/Image_FamilyIcon");
            Family_Rect = FindChild("Rect_Down/FamilyRect");



            OneBtn.AddListener(OnOneBtn);
            TenBtn.AddListener(OnTenBtn);
            Ten3Btn.AddListener(OnTen3Btn);
            HeroInfoBtn.AddListener(OnHeroInfoBtn);
            DropTipBtn.AddListener(OnDropTipBtn);
            // The box icon gets a raw click handler that opens a box when one is ready; otherwise
            // OnClickBox falls back to the same tip as Rect_BoxBtn.
            AddMouseClick(BoxIconImage.gameObject, OnClickBox);
            Rect_BoxBtn.AddListener(OnRect_BoxBtn);
            Rect_Gem.onEnableClick.AddListener(onHandleGemTips);
            GemBtn.onEnableClick.AddListener(onHandleGemBtn);
            GameButton_Details.AddListener(OnGameButton_Details);
            Toggle_Token.onValueChanged.AddListener(OnTokenToggleValueChanged);



            // The list is parsed only when the constant contains a comma after its first
            // character. For example "1,10,30" gives [1, 10, 30]; a single value with no comma
            // leaves the list empty, so GetTokenSummonCount returns 1. A non-numeric entry makes
            // int.Parse throw.
            TokenSummonList.Clear();
            ConfConstants tokenConf = ConfConstants.Get("SUMMON_TOKEN_NUMDIV");
            if (tokenConf != null && tokenConf.value.IndexOf(",") > 0)
            {
                string[] numDivide = tokenConf.value.Split(',');
                for (int i = 0; i < numDivide.Length; i++)
                {
                    TokenSummonList.Add(int.Parse(numDivide[i]));
                }
            }

        }

        /// <summary>
        /// On drift screens, ensures a DriftScreenBottomHelper exists on ViewRoot and refreshes it
        /// on every open.
        /// </summary>
        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();
            if (SDKManager.Instance.IsDriftScreen)
            {
                DriftScreenBottomHelper helper = ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if (null == helper)
                {
                    helper = ViewRoot.AddComponent<DriftScreenBottomHelper>();
                }
                helper.UpdateDrift();
            }
        }

        /// <summary>
        /// Hides this window and reopens the main summon window with NoRequest set, passing whether
        /// the current screen index is 3.
        /// </summary>
        private void OnCloseUI()
        {
            WindowManager.HideWindow(WindowID.WindowId_Summon_Info);
            WindowManager.ShowWindow(WindowID.WindowID_Summon, new Window_Summon.Param
            {
                IsHomeScreenEnter = ScreenManager.CurrentScreen == 3,
                NoRequest = true,
            });
        }

        /// <summary>
        /// Back navigation takes the same path as the close button.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            OnCloseUI();
        }

        /// <summary>
        /// The key "{playerId}_{SUMMON_TOKEN_TEN}" stores 1 or 0, and GetTokenSummonCount reads it,
        /// so RefreshBtn runs right after the write to recompute CanSummonCount and the button
        /// texts.
        /// </summary>
        private void OnTokenToggleValueChanged(bool isOn)
        {
            if (isOn == true)
            {
                PlayerPrefs.SetInt(string.Format("{0}_{1}", PlayerModel.Instance.ID, GlobalConstants.SUMMON_TOKEN_TEN), 1);
            }
            else
            {
                PlayerPrefs.SetInt(string.Format("{0}_{1}", PlayerModel.Instance.ID, GlobalConstants.SUMMON_TOKEN_TEN), 0);
            }
            RefreshBtn();
        }

        /// <summary>
        /// Shows the function description tip next to the button; the first click after each open
        /// is also reported with the summon sn.
        /// </summary>
        private void OnGameButton_Details(object obj)
        {
            TipManager.Instance.ShowCommonTip(
                LanguageManager.Instance.GetLanguageText("summon_rank_func_title"),
                LanguageManager.Instance.GetLanguageText("summon_extra_func_desc"),
                new Vector2(GameButton_Details.transform.position.x + 0.8f, GameButton_Details.transform.position.y - 0.2f), 1);
            if (!clickFunctionDescription)
            {
                clickFunctionDescription = true;
                DataCollectionManager.Instance.SummonClickDataCollection(80803, confSummonGroups.sn, "Click FunctionDescription");
            }
        }


        //到钻石商店;
        private void onHandleGemBtn()
        {
            // The shop is opened with a close callback that shows this window again, and then this
            // window is hidden, so leaving the shop returns here.
            WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param
            {
                OpenShopType = OpenShopType.Gem,
                CloseCallBack = () =>
                {
                    WindowManager.ShowWindow(WindowID.WindowId_Summon_Info);
                }
            });
            WindowManager.HideWindow(WindowID.WindowId_Summon_Info);
        }

        //头顶钻石提示;
        private void onHandleGemTips()
        {
            TipManager.Instance.ShowCommonTip(
                LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems"),
                LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems"),
                new Vector2(Rect_Gem.transform.position.x - 0.4f, Rect_Gem.transform.position.y - 0.7f), 0.5f);
        }

        /// <summary>
        /// Opens one ready box: it sends the open request, updates the model's box data, decrements
        /// boxNum locally and redraws the box widgets without waiting for the server. For example,
        /// with signBoxTimes 25 and getGiftNum 10, boxNum goes from 2 to 1, the light stays on, the
        /// count text clears and the bar shows "5/10" at 0.5.
        /// </summary>
        private void OnClickBox()
        {
            if (boxNum > 0)
            {
                Functions.Net.Send(new msg.CSSummonOpenSignBox()
                {
                    sign = confSummonGroups.sign,
                });
                Singleton<global::SummonModel>.Instance.RefreshSummonBox(confSummonGroups.dropId, confSummonGroups.getGiftNum, confSummonGroups.sign);
                boxNum--;
                box_effect_reward_light.SetActive(boxNum > 0);
                // The multiplier text appears only for two or more boxes; one box shows no count.
                if (boxNum > 1)
                {
                    Text_BoxNum.text = $"x{boxNum}";
                }
                else
                {
                    Text_BoxNum.text = "";
                }
                // Sold out: the bar is zeroed and greyed, and the icon is greyed too once no
                // opened-but-unclaimed boxes remain.
                if (CanShowSoldOut)
                {
                    Slider_Box.value = 0;
                    Text_BoxProgressNums.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    ShaderManager.SetEffect(Slider_Box.transform, ShaderType.GrayShader);
                    if (boxNum <= 0)
                    {
                        ShaderManager.SetEffect(BoxIconImage.transform, ShaderType.GrayShader);
                    }
                }
                else
                {
                    // While the cooldown runs, the progress text is not written here; LateUpdate
                    // overwrites it with the countdown each second.
                    if (serverData.epicBoxCdTime <= 0)
                    {
                        Text_BoxProgressNums.text = $"{serverData.signBoxTimes % confSummonGroups.getGiftNum}/{confSummonGroups.getGiftNum}";
                    }
                    else if (boxNum <= 0)
                    {
                        ShaderManager.SetEffect(BoxIconImage.transform, ShaderType.GrayShader);
                    }
                    Slider_Box.value = (float)(serverData.signBoxTimes % confSummonGroups.getGiftNum) / (float)confSummonGroups.getGiftNum;
                }
                return;
            }
            // No box is ready, so the click shows the box description tip instead.
            OnRect_BoxBtn(null);
        }

        /// <summary>
        /// Sold out means the server reports no boxes left; the property is virtual so a subclass
        /// can change the test.
        /// </summary>
        protected virtual bool CanShowSoldOut => serverData.leftSlotMachineBoxs == 0;

        /// <summary>
        /// Refreshes only the gem counter; it also runs whenever ApplicationCMD_REFRESH_TOKEN is
        /// posted.
        /// </summary>
        private void InitTokenUI()
        {
            Text_GemNum.text = PlayerModel.Instance.Gem.ToString();
        }

        /// <summary>
        /// Rebuilds the whole page for the summon selected by Data; the order matters because
        /// RefreshBtn and OnSnapNearestChanged read the config row and the list position set
        /// earlier.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            // Data, when given, is the int index of the summon entry.
            if (Data != null)
            {
                oldIndex = (int)Data;
            }

            serverData = Singleton<global::SummonModel>.Instance.SummonInfo.summons[oldIndex];
            confSummonGroups = ConfSummonGroups.Get(serverData.summonSn);
            text_Title.text = LanguageManager.Instance.GetLanguageText(confSummonGroups.name);
            CanSummonCount = 0;
            //设置背景
            if (Singleton<global::SummonModel>.Instance.HideHeroList.Count == 0)
            {
                // The hidden hero list is taken from the config only when it is empty, so a list
                // already in the model is kept.
                Singleton<global::SummonModel>.Instance.HideHeroList = confSummonGroups.hideHeroId.ToList();
            }
            // Cleared so that LoadAssetCallback2 and later lookups use a dictionary name only when
            // this summon has an event background.
            IconObjectDictionaryName = "";
            if (!string.IsNullOrEmpty(confSummonGroups.bgImage))
            {
                string tBgStr = confSummonGroups.bgImage;
                // The suffix after the last '_' is parsed as a number. For example
                // "Ui_summon_bg_event_7" gives 7 and loads the "SummonMonthAddEvent_7" dictionary
                // asynchronously, with the image hidden until the callback; any other name loads
                // synchronously from the summon background icons.
                int tIndex = tBgStr.LastIndexOf("_") + 1;
                string tNumStr = tBgStr.Substring(tIndex, tBgStr.Length - tIndex);
                if (tBgStr.StartsWith("Ui_summon_bg_event") && int.TryParse(tNumStr, out int tNum))
                {
                    Image_Mainbg.gameObject.SetActive(false);
                    IconObjectDictionaryName = string.Format("SummonMonthAddEvent_{0}", tNum);
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(IconObjectDictionaryName, LoadAssetCallback2);
                }
                else
                {
                    Image_Mainbg.gameObject.SetActive(true);
                    Image_Mainbg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconType_SummonBg, confSummonGroups.bgImage);
                    m_needUnload.AddUnloadSprite(IconType.IconType_SummonBg);
                }
            }
            else
            {
                Image_Mainbg.gameObject.SetActive(false);
            }
            if (!isInit)
            {
                LoopListViewInitParam tParam = LoopListViewInitParam.CopyDefaultInitParam();
                tParam.mSnapVecThreshold = 99999;//加大滑动快速滑动阈值，保证快速滑动时不会切换页面
                // Drag and snap callbacks are assigned before InitListView so that the first snap
                // already reaches OnSnapNearestChanged.
                mLoopListView.mOnBeginDragAction = this.OnBeginDrag;
                mLoopListView.mOnDragingAction = this.OnDraging;
                mLoopListView.mOnEndDragAction = this.OnEndDrag;
                mLoopListView.mOnSnapNearestChanged = OnSnapNearestChanged;
                mLoopListView.InitListView(mPageCount, this.OnGetItemByIndex, tParam);

                isInit = true;
            }

            //特殊召唤，碎片召唤，初始化卡片索引
            int index = mPageCount / 2;
            if (confSummonGroups.mutex > 3 || (confSummonGroups.mutex == 3 && confSummonGroups.priority == 400))
            {
                int groupCount = 100;
                if (Singleton<global::SummonModel>.Instance.SummonResultDropTroopDic.ContainsKey(confSummonGroups.sn))
                {
                    groupCount = Singleton<global::SummonModel>.Instance.SummonResultDropTroopDic[confSummonGroups.sn].Count;
                }
                for (int i = index; i < index + groupCount; i++)
                {
                    if (Singleton<global::SummonModel>.Instance.GetGroupHeroIndex(i, confSummonGroups.sn) == confSummonGroups.featureHeroId[0])
                    {
                        index = i;
                        break;
                    }
                }
            }

            // The snap is finished immediately so that CurSnapNearestItemIndex is settled before
            // the manual OnSnapNearestChanged call below.
            mLoopListView.MovePanelToItemIndex(index, 0);
            mLoopListView.FinishSnapImmediately();

            InitTokenUI();
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", InitTokenUI);
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_SUMMON_BUTTON", RefreshBtn);

            // Restarting the idle timer delays the first auto-advance until 5 seconds after
            // opening.
            DragTime = Time.unscaledTime;
            SummonDescText.text = LanguageManager.Instance.GetLanguageText(confSummonGroups.tip);
            ListDescTxt.text = LanguageManager.Instance.GetLanguageText(confSummonGroups.resultLanguage);
            Slider_Box.transform.parent.gameObject.SetActive(true);
            DropBoxDesc.text = string.Format(LanguageManager.Instance.GetLanguageText("summon_panel_desc_004"), confSummonGroups.getGiftNum);
            // Integer division counts full boxes; for example 23 / 10 gives 2. A getGiftNum of 0
            // would throw DivideByZeroException here and in the modulo below.
            boxNum = serverData.signBoxTimes / confSummonGroups.getGiftNum;
            box_effect_reward_light.SetActive(boxNum > 0);
            if (boxNum > 1)
            {
                Text_BoxNum.text = $"x{boxNum}";
            }
            else
            {
                Text_BoxNum.text = "";
            }

            if (CanShowSoldOut)
            {
                Slider_Box.value = 0;
                Text_BoxProgressNums.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                ShaderManager.SetEffect(Slider_Box.transform, ShaderType.GrayShader);
                if (boxNum <= 0)
                {
                    ShaderManager.SetEffect(BoxIconImage.transform, ShaderType.GrayShader);
                }
            }
            else
            {
                // While a cooldown runs, the progress text is left for LateUpdate, which writes
                // the countdown within a second.
                if (serverData.epicBoxCdTime <= 0)
                {
                    Text_BoxProgressNums.text = $"{serverData.signBoxTimes % confSummonGroups.getGiftNum}/{confSummonGroups.getGiftNum}";
                }
                else if (boxNum <= 0)
                {
                    ShaderManager.SetEffect(BoxIconImage.transform, ShaderType.GrayShader);
                }
                Slider_Box.value = (float)(serverData.signBoxTimes % confSummonGroups.getGiftNum) / (float)confSummonGroups.getGiftNum;
            }
            // Restores the saved toggle; assigning isOn fires onValueChanged when the value
            // changes, which rewrites the same pref and calls RefreshBtn an extra time.
            Toggle_Token.isOn = PlayerPrefs.GetInt(string.Format("{0}_{1}", PlayerModel.Instance.ID, GlobalConstants.SUMMON_TOKEN_TEN), 0) == 1;
            // RefreshBtn decides which OneBtn cost widgets are visible; the gem cost texts below
            // are filled regardless.
            RefreshBtn();


            OneCostTxt.text = confSummonGroups.diamondCost.ToString();
            TenCostTxt.text = confSummonGroups.diamond10Cost.ToString();
            Ten3CostTxt.text = confSummonGroups.diamond30Cost.ToString();

            TenCostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")} x10";
            Ten3CostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")} x30";

            // Called by hand with a null item so that the stats panel matches the first centred
            // card.
            OnSnapNearestChanged(mLoopListView, null);

            //token不足时，关闭抽卡
            NotificationManager.Instance.Add("ApplicationCMD_CLOSE_SUMMON_CHECK", OnCloseShowPanel);

            //引导;
            Singleton<GuideManager>.Instance.Add(120004, OneBtn.GetComponent<RectTransform>());
            // OneBtn is registered under three guide ids, and OnClose removes each of them.
            Singleton<GuideManager>.Instance.Add(160004, OneBtn.GetComponent<RectTransform>());
            Singleton<GuideManager>.Instance.Add(1051004, OneBtn.GetComponent<RectTransform>());

            //打开自动滚动开关
            NotificationManager.Instance.Add("ApplicationCMD_SUMMON_AUTO_RUN", OnAutoRun);
            //火焰召唤英雄
            _featureHeroGroup = new SummonFeatureHeroGroup(ViewRoot, confSummonGroups);

            //埋点
            clickHeroInfo = false;
            clickDropTip = false;
            clickFunctionDescription = false;
        }

        /// <summary>
        /// The payload is cast to bool, so any other type throws InvalidCastException.
        /// </summary>
        public void OnAutoRun(object auto)
        {
            canAutoRun = (bool)auto;
        }



        /// <summary>
        /// Name of the event background dictionary set in OnOpen; it is empty when the background
        /// comes from the regular summon icons.
        /// </summary>
        public string IconObjectDictionaryName;
        /// <summary>
        /// Runs when the event background asset has loaded; if no object came back, the background
        /// stays hidden. Otherwise the sprite named bgImage is taken from that dictionary.
        /// </summary>
        private void LoadAssetCallback2(LoadAssetItem assetItem)
        {
            if (assetItem.Obj == null) return;
            Image_Mainbg.gameObject.SetActive(true);
            Image_Mainbg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconObjectDictionaryName, confSummonGroups.bgImage);
            m_needUnload.AddUnloadSprite(IconObjectDictionaryName);
        }

        /// <summary>
        /// Chooses between two looks for OneBtn. With at least tokenCnt tokens it shows the token
        /// icon and price, sets CanSummonCount and enables the free path. Otherwise it shows the
        /// gem icon and price and hides the token group. For example, with 1500 tokens and a list
        /// of [1, 10, 30] and the toggle on, the button reads "x10" and the price is formatted from
        /// 1000.
        /// </summary>
        private void RefreshBtn()
        {
            IsCanFreeSummon = false;//每次刷新状态前先默认不可免费召唤；
            ItemData itemData = ItemModel.Instance.GetDataByKey(confSummonGroups.tokenSn);
            if (itemData != null && itemData.Num >= confSummonGroups.tokenCnt)
            {
                Image_Gem.gameObject.SetActive(false);
                OneCostTxt.gameObject.SetActive(false);
                TokenImage.transform.parent.gameObject.SetActive(true);
                TokenImage.gameObject.SetActive(true);
                CostTokenNum.gameObject.SetActive(true);

                TokenImage.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconType_Goods, itemData.ConfItem.icon);
                m_needUnload.AddUnloadSprite(IconType.IconType_Goods);
                CanSummonCount = GetTokenSummonCount(itemData.Num);
                if (CanSummonCount > 1)
                {
                    OneCostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")} x{CanSummonCount}";
                }
                else
                {
                    OneCostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")}";
                }
                CostTokenNum.text = $"x{NumHelper.ToTokenSummonNumberString(CanSummonCount * 100, 10000)}";
                IsCanFreeSummon = true;
            }
            else
            {
                OneCostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")}";
                Image_Gem.gameObject.SetActive(true);
                OneCostTxt.gameObject.SetActive(true);
                TokenImage.transform.parent.gameObject.SetActive(true);
                TokenImage.gameObject.SetActive(false);
                CostTokenNum.gameObject.SetActive(false);
                // The token group is switched on and then off, so it ends up hidden.
                TokenImage.transform.parent.gameObject.SetActive(false);
            }
            // The secondary token icon comes from the item config, so it is set even when the
            // player holds none of the item.
            ConfItem itemConf = ConfItem.Get(confSummonGroups.tokenSn);
            if (itemConf != null)
            {
                TokenImage2.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconType_Goods, itemConf.icon);
            }
            m_needUnload.AddUnloadSprite(IconType.IconType_Goods);

            // Shows "held/needed", where needed is CanSummonCount * 100; the text is green when
            // held covers it and pink otherwise. In the gem branch CanSummonCount is not
            // recomputed, so it keeps the last token-branch value or the 0 set by OnOpen.
            if (itemData != null)
            {
                CostTokenNum2.text = $"{itemData.Num }/{NumHelper.ToTokenSummonNumberString(CanSummonCount * 100, 1000)}";
                if (itemData.Num >= CanSummonCount * 100)
                {
                    CostTokenNum2.color = new Color32(173, 255, 49, 255);
                }
                else
                {
                    CostTokenNum2.color = new Color32(238, 187, 187, 255);
                }
            }
            else
            {
                CostTokenNum2.text = $"{0}/{confSummonGroups.tokenCnt}";
                CostTokenNum2.color = new Color32(238, 187, 187, 255);
            }
            // The toggle needs both a token summon to be possible and a reachable batch of 10 or
            // more, as last judged by GetTokenSummonCount.
            Toggle_Token.gameObject.SetActive(IsCanFreeSummon && IsShowTokenToggle);
        }

        /// <summary>
        /// Walks TokenSummonList while the player holds entry * 100 tokens and keeps the last
        /// affordable entry. It returns that entry only when it is at least 10 and the toggle pref
        /// is 1; otherwise it returns 1. For example, 2500 tokens with [1, 10, 30] gives 10, and
        /// with the pref off it returns 1 but still shows the toggle. An empty list gives 1 and
        /// hides the toggle.
        /// </summary>
        private int GetTokenSummonCount(int mPlayerTokenNum)
        {
            int tTempCount = 1;
            if (TokenSummonList != null)
            {
                for (int i = 0; i < TokenSummonList.Count; i++)
                {
                    if (mPlayerTokenNum >= (TokenSummonList[i] * 100))
                    {
                        tTempCount = TokenSummonList[i];
                    }
                    else
                    {
                        break;
                    }
                }
            }
            if (tTempCount >= 10)
            {
                IsShowTokenToggle = true;
                if (PlayerPrefs.GetInt(string.Format("{0}_{1}", PlayerModel.Instance.ID, GlobalConstants.SUMMON_TOKEN_TEN), 0) == 1)
                {
                    return tTempCount;
                }
            }
            else
            {
                IsShowTokenToggle = false;
            }
            return 1;
        }

        /// <summary>
        /// Resumes auto-advance once the ApplicationCMD_CLOSE_SUMMON_CHECK notification arrives;
        /// OnHeroInfoBtn is what pauses it.
        /// </summary>
        private void OnCloseShowPanel()
        {
            IsStopAutoRun = false;
        }

        /// <summary>
        /// The token path sends summon type 2 with CanSummonCount and no confirmation. The gem path
        /// checks the balance, sets SummonType 1 and sends type 3 only after the confirm dialog.
        /// </summary>
        private void OnOneBtn(object obj)
        {
            if (IsCanFreeSummon == true)
            {
                Singleton<global::SummonModel>.Instance.SummonType = 2;
                Singleton<global::SummonModel>.Instance.SendSummon(confSummonGroups.sn, 2, CanSummonCount);
                return;
            }
            if (GemIsEnu(confSummonGroups.diamondCost) == false)
            {
                return;
            }
            Singleton<global::SummonModel>.Instance.SummonType = 1;


            WindowManager.ShowWindow(WindowID.WindowID_TwiceTokenConfirm, new Window_TwiceTokenConfirmScript.Param
            {
                Action_Confirm = () =>
                {
                    Singleton<global::SummonModel>.Instance.SendSummon(confSummonGroups.sn, 3);
                },
                NeedGemNum = confSummonGroups.diamondCost
            });
        }

        /// <summary>
        /// Gem-only batch summon: it checks diamond10Cost and sends type 4 after confirmation.
        /// </summary>
        private void OnTenBtn(object obj)
        {
            if (GemIsEnu(confSummonGroups.diamond10Cost) == false)
            {
                return;
            }
            Singleton<global::SummonModel>.Instance.SummonType = 1;

            WindowManager.ShowWindow(WindowID.WindowID_TwiceTokenConfirm, new Window_TwiceTokenConfirmScript.Param
            {
                Action_Confirm = () =>
                {
                    Singleton<global::SummonModel>.Instance.SendSummon(confSummonGroups.sn, 4);
                },
                NeedGemNum = confSummonGroups.diamond10Cost
            });
        }

        /// <summary>
        /// Gem-only batch summon: it checks diamond30Cost and sends type 5 after confirmation.
        /// </summary>
        private void OnTen3Btn(object obj)
        {
            if (GemIsEnu(confSummonGroups.diamond30Cost) == false)
            {
                return;
            }
            Singleton<global::SummonModel>.Instance.SummonType = 1;

            WindowManager.ShowWindow(WindowID.WindowID_TwiceTokenConfirm, new Window_TwiceTokenConfirmScript.Param
            {
                Action_Confirm = () =>
                {
                    Singleton<global::SummonModel>.Instance.SendSummon(confSummonGroups.sn, 5);
                },
                NeedGemNum = confSummonGroups.diamond30Cost
            });
        }


        /// <summary>
        /// Pauses auto-advance and opens the info window for the centred id. A hero is shown at its
        /// last titleLv entry and maxTitle, with a separate info type when priority is 600. Any
        /// other id is treated as a troop at maxLevel, and a missing troop config would throw.
        /// </summary>
        private void OnHeroInfoBtn(object obj)
        {
            IsStopAutoRun = true;
            herosn = GetDataByIndex(mLoopListView.CurSnapNearestItemIndex);
            ConfHero conf = ConfHero.Get(herosn);

            if (conf != null)
            {
                HeroData tHeroData = new HeroData();
                tHeroData.InitDataBySn(herosn, conf.titleLv[conf.titleLv.Length - 1], conf.maxTitle, 0, 1);
                if (confSummonGroups.priority == 600)
                {
                    WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param
                    {
                        HeroData = tHeroData,
                        OpenHeroInfoType = OpenHeroInfoType.ChoiceSummon6HeroInfo,
                    });
                }
                else
                {
                    WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param
                    {
                        HeroData = tHeroData,
                        OpenHeroInfoType = OpenHeroInfoType.SummonHeroInfo,
                    });

                }
            }
            else
            {
                ConfTroops tTroop = ConfTroops.Get(herosn);
                TroopData troopData = new TroopData();
                troopData.InitDataByListID(herosn, tTroop.maxLevel);
                int tId = WindowID.WindowId_HarvestTroopInfo;
                WindowManager.ShowWindow((int)tId, new Window_TroopInfoScript.Param
                {
                    TroopData = troopData,
                    OpenTroopInfoType = OpenTroopInfoType.SummonTroopInfo
                });
            }
            if (!clickHeroInfo)
            {
                clickHeroInfo = true;
                DataCollectionManager.Instance.SummonClickDataCollection(80803, confSummonGroups.sn, "Click HeroInfo", 0, herosn);
            }
        }

        /// <summary>
        /// The box tip is filled with getGiftNum and the number of boxes the server says are left.
        /// </summary>
        private void OnRect_BoxBtn(object obj)
        {
            TipManager.Instance.ShowCommonTip(
                LanguageManager.Instance.GetLanguageText("summon_reward_title_001"),
                string.Format(LanguageManager.Instance.GetLanguageText("summon_item_chest_tips_desc_008"), confSummonGroups.getGiftNum, serverData.leftSlotMachineBoxs),
             new Vector2(BoxIconImage.transform.position.x + 0.2f, BoxIconImage.transform.position.y + 0.2f), 0f);
        }

        /// <summary>
        /// Summons with mutex 1 or 2 show only the base rate section; every other mutex also fills
        /// the month and secret rate sections.
        /// </summary>
        private void OnDropTipBtn(object obj)
        {
            if (confSummonGroups.mutex == 1 || confSummonGroups.mutex == 2)//选碎随机召唤碎片
            {
                TipManager.Instance.ShowSummonTip(
                    LanguageManager.Instance.GetLanguageText(confSummonGroups.rateTipsTitle),
                    string.Format(LanguageManager.Instance.GetLanguageText(confSummonGroups.rateTipsDesc), confSummonGroups.rateTipsValue),
                    "", "", "", "",
                    new Vector2(DropTipBtn.transform.position.x + 1.2f, DropTipBtn.transform.position.y - 0.2f), 1);
            }
            else
            {
                TipManager.Instance.ShowSummonTip(
                    LanguageManager.Instance.GetLanguageText(confSummonGroups.rateTipsTitle),
                    string.Format(LanguageManager.Instance.GetLanguageText(confSummonGroups.rateTipsDesc), confSummonGroups.rateTipsValue),
                    LanguageManager.Instance.GetLanguageText(confSummonGroups.monthRateTitle),
                    string.Format(LanguageManager.Instance.GetLanguageText(confSummonGroups.monthRateDesc), confSummonGroups.monthRateValue),
                    LanguageManager.Instance.GetLanguageText(confSummonGroups.secretRateTitle),
                    string.Format(LanguageManager.Instance.GetLanguageText(confSummonGroups.secretRateDesc), confSummonGroups.secretRateValue),
                    new Vector2(DropTipBtn.transform.position.x + 1.2f, DropTipBtn.transform.position.y - 0.2f), 1);
            }


            if (!clickDropTip)
            {
                clickDropTip = true;
                DataCollectionManager.Instance.SummonClickDataCollection(80803, confSummonGroups.sn, "Click DropTip");
            }
        }

        //钻石不足弹框
        private bool GemIsEnu(int costGem)
        {
            // Returns true when the balance covers costGem. Otherwise it opens a not-enough-funds
            // dialog whose OK goes to the gem shop and returns here on close; it returns false at
            // once, so the caller stops without summoning.
            if (PlayerModel.Instance.Gem >= costGem)
            {
                return true;
            }
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
            {
                OK = () =>
                {
                    WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param
                    {
                        OpenShopType = OpenShopType.Gem,
                        CloseCallBack = () =>
                        {
                            WindowManager.ShowWindow(WindowID.WindowId_Summon_Info);
                        }
                    });
                    WindowManager.HideWindow(WindowID.WindowId_Summon_Info);
                },
                TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12"),
                InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13"),
                OpenType = OpenTwiceNotarizeType.NotEnoughFund,
                OKID = "insufficient_gems_panel_btn_001"
            });
            return false;
        }

        /// <summary>
        /// 滚动选中的卡片
        /// </summary>
        int herosn;
        /// <summary>
        /// Refreshes the lower panel for the centred card. Any id with a ConfHero row counts as a
        /// hero, and anything else is loaded as a troop, so a missing troop row would throw. herosn
        /// is shared with OnHeroInfoBtn, which re-reads it.
        /// </summary>
        private void OnSnapNearestChanged(LoopListView2 listView, LoopListViewItem2 item)
        {
            herosn = GetDataByIndex(listView.CurSnapNearestItemIndex);

            ConfHero conf = ConfHero.Get(herosn);
            if (conf != null)
            {
                Rect_TroopProperty.gameObject.SetActive(false);
                Rect_Hero_Att2.SetActive(true);
                AtkTxt.transform.parent.gameObject.SetActive(true);
                HeroRelutionImg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconType_ZYUEREN, conf.relation + "_1");
                m_needUnload.AddUnloadSprite(IconType.IconType_ZYUEREN);
                // Exactly five star slots are toggled; for example star 3 shows the first three.
                for (int i = 0; i < 5; i++)
                {
                    StarList[i].SetActive(i < conf.star);
                }
                // Stats are computed at the hero's maximum title, using the last titleLv entry.
                int tTitle = conf.titleLv[conf.titleLv.Length - 1];
                NameTxt.text = LanguageManager.Instance.GetLanguageText(conf.name);
                AtkTxt.text = BattleLogic.BattleLogicUtils.getBaseAtk(conf, conf.maxTitle, tTitle, 0, 0).ToString();
                DefTxt.text = BattleLogic.BattleLogicUtils.getBaseDef(conf, conf.maxTitle, tTitle, 0, 0).ToString();
                HpTxt.text = BattleLogic.BattleLogicUtils.getBaseHp(conf, conf.maxTitle, tTitle, 0, 0).ToString();

                if (conf.family > 0)
                {
                    Family_Rect.SetActive(true);
                    ConfFamily fConf = ConfFamily.Get(conf.family);
                    Image_FamilyIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconType_Friendship, fConf.icon);
                    m_needUnload.AddUnloadSprite(IconType.IconType_Friendship);
                    // The hero config is passed as the click parameter, and OnFamilyClick reads
                    // the family from it.
                    UIEventListener.Get(Image_FamilyIcon.gameObject, conf).onClickWithParam = OnFamilyClick;
                }
                else
                {
                    Family_Rect.SetActive(false);
                }
            }
            else
            {
                Rect_TroopProperty.gameObject.SetActive(true);
                Rect_Hero_Att2.SetActive(false);
                AtkTxt.transform.parent.gameObject.SetActive(false);
                ConfTroops tTroop = ConfTroops.Get(herosn);
                HeroRelutionImg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconType_ZYUEREN, tTroop.relation + "_1");
                m_needUnload.AddUnloadSprite(IconType.IconType_ZYUEREN);
                for (int i = 0; i < 5; i++)
                {
                    StarList[i].SetActive(i < tTroop.star);
                }
                Rect_TroopProperty.Init(tTroop);

                NameTxt.text = LanguageManager.Instance.GetLanguageText(tTroop.name);
            }
        }

        /// <summary>
        /// Builds the family tip text from the description, bonusDes2 and the bonus lines, and
        /// ignores clicks whose parameter is not a ConfHero.
        /// </summary>
        private void OnFamilyClick(GameObject go, object parameter)
        {
            ConfHero mHero = parameter as ConfHero;
            if (mHero == null) { return; }
            ConfFamily conf = ConfFamily.Get(mHero.family);
            if (conf != null)
            {
                string tText = string.Empty;
                tText = LanguageManager.Instance.GetLanguageText("family_tip_description");
                tText += "\r\n\n";
                tText += LanguageManager.Instance.GetLanguageText(conf.bonusDes2);
                tText += "\r\n";
                if (conf.sn == 10)//处理龙杀者技能描述
                {
                    string[] tKeys = { "DRAGONSLAYER_GEM_SKILL_VFAST_RATE", "DRAGONSLAYER_GEM_SKILL_FAST_RATE", "DRAGONSLAYER_GEM_SKILL_AVG_RATE", "DRAGONSLAYER_GEM_SKILL_SLOW_RATE" };//0非常快, 1快，2适中，3慢
                    List<string> LeverArr = ConfigExtend.GetStringArr(ConfConstants.Get("DRAGONSLAYER_GEM_SKILL_KEY"));//混合奖励倍率等级
                    // ManaSpeed's result indexes tKeys, so it must be 0 to 3; the chosen constant
                    // must hold at least five integers because indices 1 to 4 are read.
                    int speedLevel = ConfigExtend.ManaSpeed(mHero);
                    List<int> speedInfoArr = ConfigExtend.GetIntegerArr(ConfConstants.Get(tKeys[speedLevel]));
                    // Level is star - 3, clamped to the level list; for example star 5 with three
                    // levels gives index 2, and star 2 gives 0.
                    int lvLevel = Mathf.Clamp(mHero.star - 3, 0, LeverArr.Count - 1);
                    if (!string.IsNullOrEmpty(conf.bonus1))
                    {
                        tText += "\r\n· ";
                        tText += string.Format(LanguageManager.Instance.GetLanguageText(conf.bonus1), speedInfoArr[1], speedInfoArr[2], speedInfoArr[3], speedInfoArr[4], LeverArr[lvLevel]);
                    }
                    if (!string.IsNullOrEmpty(conf.bonus2))
                    {
                        tText += "\r\n· ";
                        tText += LanguageManager.Instance.GetLanguageText(conf.bonus2);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(conf.bonus1))
                    {
                        tText += "\r\n· ";
                        tText += LanguageManager.Instance.GetLanguageText(conf.bonus1);
                    }
                    if (!string.IsNullOrEmpty(conf.bonus2))
                    {
                        tText += "\r\n· ";
                        tText += LanguageManager.Instance.GetLanguageText(conf.bonus2);
                    }
                }
                // The family tip is placed at a fixed screen position rather than next to the
                // icon.
                TipManager.Instance.ShowFamilyTip(LanguageManager.Instance.GetLanguageText(conf.name), tText, new Vector2(254.0f, -271.0f));
            }
        }

        /// <summary>
        /// 这个函数会在列表中的任何一个item变为shown成mask状态(要显示前，或者已经不显示了)时被自动地调用，
        /// 此时可以根据参数传入的pageIndex,来更新item对应的ui显示内容。
        /// 只有item的gameobject在显示前，或者显示之后(直到被重新移动到缓冲池中)
        /// 才能根据listView.GetShownItemByIndex(pageIndex)获取到这个item的引用
        /// </summary>
        /// <param name="listView"></param>
        /// <param name="itemIndex">index是0,1,2,3等。如果列表一共有N个数据，那么index的范围就是[0,N-1]，不会越界</param>
        /// <returns></returns>

        LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int pageIndex)
        {
            // Pages outside the virtual range get no item.
            if (pageIndex < 0 || pageIndex >= mPageCount)
                return null;
            HeroId = GetDataByIndex(pageIndex);
            LoopListViewItem2 item;
            // The prefab is chosen by whether the id has a hero config, so the list must hold both
            // "ItemHero" and "ItemTroop" prefabs.
            if (ConfHero.Get(HeroId) != null)
            {
                item = listView.NewListViewItem("ItemHero");
                SummonCardItem cardItem = item.GetComponent<SummonCardItem>();
                cardItem.Init(HeroId, confSummonGroups.sn);
            }
            else
            {
                item = listView.NewListViewItem("ItemTroop");
                SummonTroopItem cardTroop = item.GetComponent<SummonTroopItem>();
                cardTroop.Init(HeroId, confSummonGroups.sn);
            }
            return item;
        }

        /// <summary>
        /// Maps a page index to an id through SummonModel, using a different source for each mutex.
        /// The id may be a hero or a troop sn, and every caller tells them apart with ConfHero.Get.
        /// </summary>
        private int GetDataByIndex(int pageIndex)
        {
            if (confSummonGroups.mutex == 1)//选碎随机，先遍历碎片
            {
                return Singleton<global::SummonModel>.Instance.GetGroupHeroAndTroopIndex(pageIndex, confSummonGroups.sn, confSummonGroups.troopGroupId);
            }
            else if (confSummonGroups.mutex == 2)//选碎顺序，只遍历碎片
            {
                return Singleton<global::SummonModel>.Instance.GetGroupTroopIndex(pageIndex, confSummonGroups.troopGroupId);
            }
            else
            {
                return Singleton<global::SummonModel>.Instance.GetGroupHeroIndex(pageIndex, confSummonGroups.sn);
            }
        }

        /// <summary>
        /// Per-frame card styling, auto-advance and box cooldown countdown.
        /// </summary>
        private void LateUpdate()
        {
            if (!ViewRoot.activeSelf)
            {
                return;
            }
            mLoopListView.UpdateAllShownItemSnapData();
            int count = mLoopListView.ShownItemCount;
            for (int i = 0; i < count; i++)
            {
                LoopListViewItem2 item = mLoopListView.GetShownItemByIndex(i);
                SummonCardItem cardItem = item.GetComponent<SummonCardItem>();


                if (cardItem)
                {
                    // Scale is 1 - |distance| / 1000, clamped to [0.5, 1]; for example a distance
                    // of 200 gives 0.8, and 600 gives 0.4, clamped to 0.5. The effect is drawn at
                    // 1.5 times that scale. The canvas order is 24 above 0.9 and 23 at 0.5 or
                    // below, and in between the previous order is kept.
                    float scale = 1 - Mathf.Abs(item.DistanceWithViewPortSnapCenter) / 1000;
                    scale = Mathf.Clamp(scale, 0.5f, 1);
                    cardItem.mContentRootObj.transform.localScale = new Vector3(scale, scale, 1f);
                    cardItem.EffectObj.transform.localScale = new Vector3(scale * 1.5f, scale * 1.5f, 1f);

                    cardItem.UpdateColor(scale);
                    if (scale > 0.9)
                    {
                        cardItem.UpdateCanvas(24);
                    }
                    if (scale <= 0.5)
                    {
                        cardItem.UpdateCanvas(23);
                    }
                }
                else
                {
                    // Troop cards use the same scale plus an effect alpha of 1 - |distance| / 500,
                    // clamped to [0, 1]; for example 250 gives 0.5, and 500 or more hides it.
                    SummonTroopItem cardTroop = item.GetComponent<SummonTroopItem>();
                    float scale1 = 1 - Mathf.Abs(item.DistanceWithViewPortSnapCenter) / 1000;
                    scale1 = Mathf.Clamp(scale1, 0.5f, 1);
                    cardTroop.mContentRootObj.transform.localScale = new Vector3(scale1, scale1, 1f);
                    cardTroop.EffectObj.transform.localScale = new Vector3(scale1 * 1.5f, scale1 * 1.5f, 1f);
                    cardTroop.UpdateColor(scale1);
                    float scale2 = 1 - Mathf.Abs(item.DistanceWithViewPortSnapCenter) / 500;
                    scale2 = Mathf.Clamp(scale2, 0f, 1);
                    cardTroop.EffectObj.GetComponent<CanvasGroup>().alpha = scale2;
                }
            }
            //自动播放
            if (Time.unscaledTime - DragTime > 5 && IsStopAutoRun == false && canAutoRun == true)
            {
                // After 5 idle seconds the carousel snaps to the next index and the timer
                // restarts, giving one step per 5 seconds.
                DragTime = Time.unscaledTime;
                mLoopListView.SetSnapTargetItemIndex(mLoopListView.CurSnapNearestItemIndex + 1);
            }
            // The cooldown ticks once per second and is kept in thousandths of a second: 1000 is
            // subtracted per tick and it is divided by 1000 for the text. For example 5000 becomes
            // 4000 and shows 4 seconds; at 0 or below the text resets to "0/getGiftNum".
            if (Time.unscaledTime - oldTime >= 1)
            {
                oldTime = Time.unscaledTime;
                if (serverData.epicBoxCdTime > 0)
                {
                    serverData.epicBoxCdTime -= 1000;
                    Slider_Box.value = 0;
                    Text_BoxProgressNums.text = TimeHelper.ToTimeText4((int)(serverData.epicBoxCdTime / 1000));
                    if (serverData.epicBoxCdTime <= 0)
                    {
                        Text_BoxProgressNums.text = $"{0}/{confSummonGroups.getGiftNum}";
                    }
                }
            }
        }

        /// <summary>
        /// Restarts the idle timer and records the pointer x at drag start.
        /// </summary>
        private void OnBeginDrag()
        {
            DragTime = Time.unscaledTime;
            startPosX = UnityUtil.GetInputPos().x;
        }

        private void OnDraging()
        {
        }
        /// <summary>
        /// Unscaled time of the last cooldown tick in LateUpdate.
        /// </summary>
        private float oldTime = 0;
        private float startPosX;

        /// <summary>
        /// Picks the snap target at drag end, since the huge snap threshold set in OnOpen stops the
        /// list from changing page on its own. Slow drags under 60 snap back. Otherwise the nearest
        /// item's left-top corner and the velocity sign decide: a positive corner with positive
        /// velocity goes back one; a negative corner with negative velocity goes forward one; a
        /// mixed pair stays; a zero corner follows the velocity. For example a velocity of -200
        /// with a corner at -30 moves to index + 1.
        /// </summary>
        private void OnEndDrag()
        {
            startPosX = startPosX - UnityUtil.GetInputPos().x;
            float velocity = mLoopListView.ScrollRect.velocity.x;
            int index = mLoopListView.CurSnapNearestItemIndex;
            LoopListViewItem2 item = mLoopListView.GetShownItemByItemIndex(index);
            // When the nearest item is not shown, no target can be chosen, so the pending snap is
            // cleared.
            if (item == null)
            {
                mLoopListView.ClearSnapData();
                return;
            }
            if (Mathf.Abs(velocity) < 60)
            {
                mLoopListView.SetSnapTargetItemIndex(index);
                return;
            }
            Vector3 pos = mLoopListView.GetItemCornerPosInViewPort(item, ItemCornerEnum.LeftTop);
            if (pos.x > 0)//向右滑动
            {
                if (velocity > 0)
                {
                    mLoopListView.SetSnapTargetItemIndex(index - 1);
                }
                else
                {
                    mLoopListView.SetSnapTargetItemIndex(index);
                }
            }
            else if (pos.x < 0)//向左滑动
            {
                if (velocity > 0)
                {
                    mLoopListView.SetSnapTargetItemIndex(index);
                }
                else
                {
                    mLoopListView.SetSnapTargetItemIndex(index + 1);
                }
            }
            else
            {
                if (velocity > 0)
                {
                    mLoopListView.SetSnapTargetItemIndex(index - 1);
                }
                else
                {
                    mLoopListView.SetSnapTargetItemIndex(index + 1);
                }
            }
        }

        /// <summary>
        /// Removes the three guide registrations and the auto-run listener, then releases the
        /// window's resources through OnCloseClearRes.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            Singleton<GuideManager>.Instance.Remove(120004);
            Singleton<GuideManager>.Instance.Remove(160004);
            Singleton<GuideManager>.Instance.Remove(1051004);
            base.OnCloseClearRes();
            NotificationManager.Instance.Remove("ApplicationCMD_SUMMON_AUTO_RUN", OnAutoRun);
        }

    }

}
