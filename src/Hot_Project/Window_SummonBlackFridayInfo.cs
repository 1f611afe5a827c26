/*
 * Runs a full-screen summon window for one summon group. On open it takes the group's server state
 * by index from the summon model, looks up its config, and centres an effectively endless card
 * carousel on the group's first featured hero. It also fills the box-progress, cost and token
 * areas. Each time the snapped card changes, the name, star and stat panel is rewritten.
 * RefreshBtn picks token or gem buttons from the player's item count and a per-player PlayerPrefs
 * flag, and the free, one and ten buttons send summons with different type codes. LateUpdate
 * scales cards by their distance from the snap centre, auto-advances after idle time and counts
 * the box cooldown down once per second.
 */
using System;
using System.Collections.Generic;
using TMPro;
using SuperScrollView;
using msg;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace Hot_Project
{
    /// <summary>
    /// Closing this window, by button or back, hides it and reopens the main summon window without
    /// a new request, so this window only ever acts as a detail view entered from there.
    /// </summary>
    public class Window_SummonBlackFridayInfo : UIWindow
    {
        /// <summary>
        /// 滚动列表
        /// </summary>
        public LoopListView2 mLoopListView;

        private GameButton GameButton_Close;
        private Text Text_GemNum;
        private TextMeshProUGUI text_Title;
        private ConfSummonGroups confSummonGroups;
        private ConfFamily _confFamily;
        /// <summary>
        /// Overwritten with the card id of every item built by OnGetItemByIndex, so it only holds
        /// the id of the last item created, not of the snapped one.
        /// </summary>
        private int HeroId = 0;
        /// <summary>
        /// Guards the carousel setup so drag callbacks and InitListView run only on the first open;
        /// later opens just reposition the existing list.
        /// </summary>
        private bool isInit = false;
        /// <summary>
        /// Time of the last drag start, auto-advance or open, on the unscaled clock; LateUpdate
        /// advances the carousel once five seconds have passed since it.
        /// </summary>
        float DragTime = 0;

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
        private List<GameObject> StarList = new List<GameObject>();
        private Image HeroRelutionImg;
        private GameObject Rect_Hero_Att2;
        private TroopPropertyRect Rect_TroopProperty;
        /// <summary>
        /// Entry from SummonModel's summons list for the shown group; LateUpdate decrements its
        /// epicBoxCdTime in place once per second.
        /// </summary>
        private DSummonInfo serverData;
        private Slider Slider_Box;
        private Image BoxIconImage;
        private TextMeshProUGUI Text_BoxProgressNums;
        private TextMeshProUGUI Text_BoxNum;
        private TextMeshProUGUI DropBoxDesc;

        private GameButton DropTipBtn;
        private GameButton FamilyBtn;
        private Image img_family;
        private TextMeshProUGUI txt_family;
        private GameButton Rect_BoxBtn;
        private GameObject box_effect_reward_light;
        protected override bool IsFullScreen => true;
        private Image MonthCardImage;
        private GameButton Rect_Gem;
        private GameButton GemBtn;
        private Image TokenImage2_600;
        private TextMeshProUGUI CostTokenNum2_600;
        private Toggle Toggle_Token;//600抽十连的toggle
        private SummonFeatureHeroGroup _featureHeroGroup;

        /// <summary>
        /// Number of summons one token press performs, set by GetTokenSummonCount; OnOpen resets it
        /// to 0 and only the token branch of RefreshBtn recomputes it.
        /// </summary>
        private int CanSummonCount = 0;//没有门票10连，需要替代的门票数量
        private bool IsCanFreeSummon = false;//是否可以免费召唤
        private bool IsShowTokenToggle = false;//是否显示toggle开关
        /// <summary>
        /// Ascending tiers parsed from the SUMMON_TOKEN_NUMDIV constant; a tier n is affordable
        /// when the player has at least n * 100 tokens.
        /// </summary>
        private List<int> TokenSummonList = new List<int>();//每10门票召唤一次列表
        /// <summary>
        /// Unopened boxes, derived as signBoxTimes / getGiftNum in OnOpen and decreased locally by
        /// one per OnClickBox.
        /// </summary>
        private int boxNum = 0; //宝箱数量
        protected virtual GroupType EnableGroup { get { return GroupType.Realm; } }
        /// <summary>
        /// Kept across opens, so reopening without Data (as the shop callbacks do with
        /// ShowWindow(Id)) shows the same group again.
        /// </summary>
        private int oldIndex;
        /// <summary>
        /// Unscaled time of the last once-per-second cooldown tick in LateUpdate.
        /// </summary>
        private float oldTime;

        protected enum GroupType
        {
            /// <summary>
            /// 羁绊列表
            /// </summary>
            Realm,
            /// <summary>
            /// 职业列表
            /// </summary>
            Family
        }

        /// <summary>
        /// Runs once per window instance: it caches every widget by hierarchy path, wires button
        /// and toggle listeners and parses the token tiers, so the paths must match the prefab or
        /// the lookups fail.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            // Created lazily; every sprite load in this window registers its icon type here so
            // OnCloseClearRes can release it.
            if (m_needUnload == null)
            {
                m_needUnload = new RecordUnloadAssetsTable();
            }

            if (SDKManager.Instance.IsDriftScreen)
            {
                // On drift screens the shadow image is moved down by the second '&'-separated
                // field of SafeArea; Convert.ToInt32 throws if that field is missing or not
                // numeric.
                string[] SafeArea = SDKManager.Instance.SafeArea().Split('&');
                RectTransform shadowImage = FindChild("shadowImage").GetComponent<RectTransform>();
                Vector2 posShadow = shadowImage.localPosition;
                posShadow.y = posShadow.y - Convert.ToInt32(SafeArea[1]);
                shadowImage.localPosition = posShadow;
            }

            mLoopListView = FindChildComponent<LoopListView2>("ScrollView");
            MonthCardImage = FindChildComponent<Image>("MonthCardImage");

            // Subscribed for the life of the instance, so LateUpdate runs every frame even while
            // the window is hidden, which is why it checks ViewRoot.activeSelf first.
            RunTimer.Instance.OnLateUpdate += LateUpdate;

            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            Text_GemNum = FindChildComponent<Text>("Rect_Top/Rect_Gem/Text_GemNum");
            Rect_Gem = FindChildComponent<GameButton>("Rect_Top/Rect_Gem");
            GemBtn = FindChildComponent<GameButton>("Rect_Top/Rect_Gem/GemBtn");
            text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/text_Title");
            // Clears earlier listeners first so OnCloseUI is attached exactly once.
            GameButton_Close.onEnableClick.RemoveAllListeners();
            GameButton_Close.onEnableClick.AddListener(OnCloseUI);

            SummonDescText = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Title/SummonDescText");
            DropTipBtn = FindChildComponent<GameButton>("Rect_Top/DropTipBtn");

            FamilyBtn = FindChildComponent<GameButton>("Rect_Down/img_family");
            img_family = FindChildComponent<Image>("Rect_Down/img_family");
            txt_family = FindChildComponent<TextMeshProUGUI>("Rect_Down/img_family/txt_des");

            Transform starTran = FindChildComponent<Transform>("Rect_Down/StarObj");
            // Stars are collected in child order; OnSnapNearestChanged indexes the first five, so
            // StarObj needs at least five children.
            StarList.Clear();
            for (int i = 0; i < starTran.childCount; i++)
            {
                StarList.Add(starTran.GetChild(i).gameObject);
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
            FreeTimeTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/NextFreeTimeObj/FreeTimeTxt");
            FreeBtnTimeTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/FreeBtnTimeTxt");

            //普通召唤
            OneBtn = FindChildComponent<GameButton>("Rect_Down/OneBtn");
            OneCostTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/TxtNum");
            //600抽10连
            Toggle_Token = FindChildComponent<Toggle>("Rect_Down/Spam");
            CostTokenNum2_600 = FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/HaveToken/CostTokenNum2");
            TokenImage2_600 = FindChildComponent<Image>("Rect_Down/OneBtn/HaveToken/TokenImage2");


            //十连抽
            TenBtn = FindChildComponent<GameButton>("Rect_Down/TenBtn");
            TenCostTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/TenBtn/TxtNum");

            //免费召唤
            FreeBtn = FindChildComponent<GameButton>("Rect_Down/FreeBtn");
            FreeText = FindChildComponent<TextMeshProUGUI>("Rect_Down/FreeBtn/TxtNum");
            FreeCostDescTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/FreeBtn/Txt");
            OneCostDescTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/Txt");
            TenCostDescTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/TenBtn/Txt");
            CostTokenNum = FindChildComponent<TextMeshProUGUI>("Rect_Down/FreeBtn/HaveToken/CostTokenNum");
            TokenImage = FindChildComponent<Image>("Rect_Down/FreeBtn/HaveToken/TokenImage");
            HeroRelutionImg = FindChildComponent<Image>("Rect_Down/HeroRelutionImg");

            CostTokenNum2 = FindChildComponent<TextMeshProUGUI>("Rect_Down/FreeBtn/HaveToken/CostTokenNum2");
            TokenImage2 = FindChildComponent<Image>("Rect_Down/FreeBtn/HaveToken/TokenImage2");


            Slider_Box = FindChildComponent<Slider>("Rect_Down/Rect_Box/Slider_Box");
            BoxIconImage = FindChildComponent<Image>("Rect_Down/Rect_Box/BoxIconImage");
            Text_BoxProgressNums = FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Box/Text_BoxProgressNums");
            Text_BoxNum = FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Box/Text_BoxNum");
            DropBoxDesc = FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Box/DropBoxDesc");
            Rect_BoxBtn = FindChildComponent<GameButton>("Rect_Down/Rect_Box");
            box_effect_reward_light = FindChild("Rect_Down/Rect_Box/box_effect_reward_light");

            FreeBtn.AddListener(OnFreeBtn);
            OneBtn.AddListener(OnOneBtn);
            TenBtn.AddListener(OnTenBtn);
            HeroInfoBtn.AddListener(OnHeroInfoBtn);
            DropTipBtn.AddListener(OnDropTipBtn);
            FamilyBtn.AddListener(OnFamilyBtn);
            // The box icon and the surrounding box rect have separate handlers: the icon opens a
            // waiting box and falls back to the rect's info tip when none is waiting.
            AddMouseClick(BoxIconImage.gameObject, OnClickBox);
            Rect_BoxBtn.AddListener(OnRect_BoxBtn);
            Rect_Gem.onEnableClick.AddListener(onHandleGemTips);
            GemBtn.onEnableClick.AddListener(onHandleGemBtn);
            Toggle_Token.onValueChanged.AddListener(OnTokenToggleValueChanged);

            // Tiers are rebuilt from config, e.g. "1,10,20" gives [1, 10, 20]; IndexOf(",") > 0
            // means a value without a comma leaves the list empty, and int.Parse throws on any
            // non-numeric entry.
            TokenSummonList.Clear();
            ConfConstants _constants = ConfConstants.Get("SUMMON_TOKEN_NUMDIV");
            if (_constants != null && _constants.value.IndexOf(",") > 0)
            {
                string[] _list = _constants.value.Split(',');
                for (int i = 0; i < _list.Length; i++)
                {
                    TokenSummonList.Add(int.Parse(_list[i]));
                }
            }
        }

        /// <summary>
        /// 查看羁绊详情
        /// </summary>
        /// <param name="obj"></param>
        private void OnFamilyBtn(object obj)
        {
            // herosn is the card last set by OnSnapNearestChanged or OnHeroInfoBtn; FamilyBtn is
            // only activated for hero cards with a family config, so this reads that hero's
            // family.
            _confFamily = ConfFamily.Get(ConfHero.Get(herosn).family);
            if (_confFamily != null)
            {
                string desc = string.Empty;
                // The tip text is built as the shared intro line, the family's bonusDes2 text, and
                // then one bulleted line for each non-empty bonus key, in bonus1 then bonus2
                // order.
                desc = LanguageManager.Instance.GetLanguageText("family_tip_description") + "\r\n\n" +
                    LanguageManager.Instance.GetLanguageText(_confFamily.bonusDes2) + "\r\n";
                if (!string.IsNullOrEmpty(_confFamily.bonus1))
                {
                    desc += "\r\n· ";
                    desc += LanguageManager.Instance.GetLanguageText(_confFamily.bonus1);
                }
                if (!string.IsNullOrEmpty(_confFamily.bonus2))
                {
                    desc += "\r\n· ";
                    desc += LanguageManager.Instance.GetLanguageText(_confFamily.bonus2);
                }
                TipManager.Instance.ShowFamilyTip(LanguageManager.Instance.GetLanguageText(_confFamily.name), desc, new Vector2(254, -271));
            }
        }

        /// <summary>
        /// On drift screens it makes sure a DriftScreenBottomHelper exists on ViewRoot, adding one
        /// on the first open only, and calls UpdateDrift on every open.
        /// </summary>
        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();
            if (SDKManager.Instance.IsDriftScreen)
            {
                DriftScreenBottomHelper helper = ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if (helper == null)
                {
                    helper = ViewRoot.AddComponent<DriftScreenBottomHelper>();
                }
                helper.UpdateDrift();
            }
        }

        private void OnCloseUI()
        {
            // Hides first, then shows the main summon window; IsHomeScreenEnter is passed as
            // whether the current screen is 3, and NoRequest is set.
            WindowManager.HideWindow(Id);
            WindowManager.ShowWindow(WindowID.WindowID_Summon, new Window_Summon.Param() { IsHomeScreenEnter = ScreenManager.CurrentScreen == 3, NoRequest = true });
        }

        public override void OnBack()
        {
            base.OnBack();
            OnCloseUI();
        }

        /// <summary>
        /// Stores the ten-summon choice per player under the key "{playerId}_{SUMMON_TOKEN_TEN}",
        /// the same key GetTokenSummonCount reads, then refreshes so the count and labels follow
        /// the new value.
        /// </summary>
        private void OnTokenToggleValueChanged(bool isOn)
        {
            if (isOn)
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
        /// 前往商店
        /// </summary>
        void onHandleGemBtn()
        {
            // Opens the shop on its token tab with a close callback that reshows this window, then
            // hides this window; Data is not passed again, so oldIndex picks the group.
            WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param()
            {
                OpenShopType = OpenShopType.Token,
                CloseCallBack = () =>
                   {
                       WindowManager.ShowWindow(Id);
                   }
            });
            WindowManager.HideWindow(Id);
        }

        /// <summary>
        /// Tip提示加号的代币说明
        /// </summary>
        void onHandleGemTips()
        {
            // The tip is anchored at a fixed offset below and left of the gem rect's world
            // position.
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems"), LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems"), new Vector2(Rect_Gem.transform.position.x - 0.4f, Rect_Gem.transform.position.y - 0.7f), 0.5f);
        }

        /// <summary>
        /// Opens one waiting box, or shows the box info tip when none is waiting, and redraws the
        /// box area with the same rules OnOpen uses.
        /// </summary>
        private void OnClickBox()
        {
            if (boxNum > 0)
            {
                // The open request carries the group's sign, and SummonModel is told to refresh
                // the box with the group's drop id, gift threshold and sign.
                Functions.Net.Send(new CSSummonOpenSignBox()
                {
                    sign = confSummonGroups.sign
                }, true);
                Singleton<global::SummonModel>.Instance.RefreshSummonBox(confSummonGroups.dropId, confSummonGroups.getGiftNum, confSummonGroups.sign);

                // The count is decreased locally before any reply; the badge shows only above one,
                // e.g. 3 to 2 shows "x2", while 2 to 1 clears the text.
                boxNum -= 1;
                box_effect_reward_light.SetActive(boxNum > 0);
                if (boxNum > 1)
                {
                    Text_BoxNum.text = $"x{boxNum}";
                }
                else
                {
                    Text_BoxNum.text = "";
                }

                // With no boxes left on the server side the slider is greyed at zero with the
                // sold-out text, and the icon also turns grey once no local box remains.
                if (serverData.leftFridayBoxs == 0)
                {
                    Slider_Box.value = 0;
                    Text_BoxProgressNums.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt"); //售罄
                    ShaderManager.SetEffect(Slider_Box.transform, ShaderType.Gray);
                    if (boxNum <= 0)
                    {
                        ShaderManager.SetEffect(BoxIconImage.transform, ShaderType.Gray);
                    }
                }
                else
                {
                    //冷却中 宝箱倒计时
                    if (serverData.epicBoxCdTime <= 0)
                    {
                        // Progress is the remainder toward the next box, e.g. signBoxTimes 7 with
                        // getGiftNum 3 shows "1/3"; signBoxTimes is not changed here, so the
                        // remainder stays the same after opening.
                        Text_BoxProgressNums.text = $"{serverData.signBoxTimes % confSummonGroups.getGiftNum}/{confSummonGroups.getGiftNum}";
                    }
                    else
                    {
                        // During a cooldown the progress text is left to the LateUpdate countdown,
                        // and the icon is greyed only once no local box is left.
                        if (boxNum <= 0)
                        {
                            ShaderManager.SetEffect(BoxIconImage.transform, ShaderType.Gray);
                        }
                    }
                    // Integer remainder first, then a float divide, e.g. 7 % 3 = 1 gives 0.333; a
                    // getGiftNum of 0 throws DivideByZeroException on the remainder.
                    Slider_Box.value = (float)(serverData.signBoxTimes % confSummonGroups.getGiftNum) / confSummonGroups.getGiftNum;
                }
            }
            else
            {
                OnRect_BoxBtn(null);
            }
        }

        private void InitTokenUI()
        {
            Text_GemNum.text = PlayerModel.Instance.Gem.ToString();
        }

        /// <summary>
        /// Order matters here: serverData and confSummonGroups must be set before the list, box
        /// area, buttons and info panel are built from them.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();

            // Data, when given, is the index into SummonModel's summons list; otherwise the
            // previous oldIndex is reused.
            if (Data != null)
            {
                oldIndex = (int)Data;
            }
            serverData = Singleton<global::SummonModel>.Instance.SummonInfo.summons[oldIndex];
            confSummonGroups = ConfSummonGroups.Get(serverData.summonSn);
            text_Title.text = LanguageManager.Instance.GetLanguageText(confSummonGroups.name);
            // Reset so a stale count from an earlier group is not shown before RefreshBtn
            // recomputes it.
            CanSummonCount = 0;

            if (!isInit)
            {
                LoopListViewInitParam initParam = LoopListViewInitParam.CopyDefaultInitParam();
                initParam.mSnapVecThreshold = 99999;

                mLoopListView.mOnBeginDragAction = OnBeginDrag;
                mLoopListView.mOnDragingAction = OnDraging;
                mLoopListView.mOnEndDragAction = OnEndDrag;
                mLoopListView.mOnSnapNearestChanged = OnSnapNearestChanged;
                // The list is given mPageCount (10,000,000) items so it behaves as endless;
                // GetDataByIndex maps each index to a card id.
                mLoopListView.InitListView(mPageCount, OnGetItemByIndex, initParam);
                isInit = true;
            }

            // The search starts in the middle so the user can scroll far both ways. It scans up to
            // itemCount indices forward (the group's drop-list size, or 100 when there is none)
            // for the first card matching featureHeroId[0], and stays at the middle if none
            // matches.
            int defaultIndex = mPageCount / 2;
            int itemCount = 100;
            if (Singleton<global::SummonModel>.Instance.SummonResultDropTroopDic.ContainsKey(confSummonGroups.sn))
            {
                itemCount = Singleton<global::SummonModel>.Instance.SummonResultDropTroopDic[confSummonGroups.sn].Count;
            }

            for (int i = defaultIndex; i < defaultIndex + itemCount; i++)
            {
                if (Singleton<global::SummonModel>.Instance.GetGroupHeroIndex(i, confSummonGroups.sn) == confSummonGroups.featureHeroId[0])
                {
                    defaultIndex = i;
                    break;
                }
            }
            // Moving and then finishing the snap at once places the card without an animated snap
            // on open.
            mLoopListView.MovePanelToItemIndex(defaultIndex, 0);
            mLoopListView.FinishSnapImmediately();

            InitTokenUI();

            // Token and button-refresh notifications are registered on every open, so token
            // changes elsewhere update the gem text and buttons while this window is shown.
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", InitTokenUI);
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_SUMMON_BUTTON", RefreshBtn);

            // Resetting the idle timer makes the first auto-advance wait five seconds after
            // opening.
            DragTime = Time.unscaledTime;
            SummonDescText.text = LanguageManager.Instance.GetLanguageText(confSummonGroups.tip);
            ListDescTxt.text = LanguageManager.Instance.GetLanguageText(confSummonGroups.resultLanguage);
            Slider_Box.transform.parent.gameObject.SetActive(true);
            DropBoxDesc.text = string.Format(LanguageManager.Instance.GetLanguageText("summon_panel_desc_004"), confSummonGroups.getGiftNum);
            // Integer division gives the number of full boxes, e.g. signBoxTimes 7 and getGiftNum
            // 3 gives 2 boxes and the badge "x2".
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
            if (serverData.leftFridayBoxs == 0)
            {
                Slider_Box.value = 0;
                Text_BoxProgressNums.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt"); //售罄
                ShaderManager.SetEffect(Slider_Box.transform, ShaderType.Gray);
                if (boxNum <= 0)
                {
                    ShaderManager.SetEffect(BoxIconImage.transform, ShaderType.Gray);
                }
            }
            else
            {
                //冷却中 宝箱倒计时
                if (serverData.epicBoxCdTime <= 0)
                {
                    Text_BoxProgressNums.text = $"{serverData.signBoxTimes % confSummonGroups.getGiftNum}/{confSummonGroups.getGiftNum}";
                }
                else
                {
                    if (boxNum <= 0)
                    {
                        ShaderManager.SetEffect(BoxIconImage.transform, ShaderType.Gray);
                    }
                }
                Slider_Box.value = (float)(serverData.signBoxTimes % confSummonGroups.getGiftNum) / confSummonGroups.getGiftNum;
            }

            // Restores the stored per-player choice; Unity's Toggle fires onValueChanged only when
            // the value changes, so RefreshBtn is called explicitly to cover the unchanged case.
            Toggle_Token.isOn = (PlayerPrefs.GetInt(string.Format("{0}_{1}", PlayerModel.Instance.ID, GlobalConstants.SUMMON_TOKEN_TEN), 0) == 1);
            RefreshBtn();

            // The ten-summon gem cost is written once per open; RefreshBtn writes only the
            // single-summon cost.
            TenCostTxt.text = confSummonGroups.diamond10Cost.ToString();
            if (!string.IsNullOrEmpty(confSummonGroups.bgImage))
            {
                // A background named "Ui_summon_bg_event_<n>" with a numeric suffix, e.g.
                // "Ui_summon_bg_event_12" with suffix 12, is loaded asynchronously from the
                // "SummonMonthAddEvent_12" dictionary and stays hidden until the callback. Any
                // other name uses the Activity icon set right away.
                string _image = confSummonGroups.bgImage;
                // With no underscore, LastIndexOf returns -1, so _index is 0 and the whole name
                // becomes the suffix.
                int _index = _image.LastIndexOf("_") + 1;
                string _last = _image.Substring(_index, _image.Length - _index);
                if (_image.StartsWith("Ui_summon_bg_event") && int.TryParse(_last, out int _event))
                {
                    MonthCardImage.gameObject.SetActive(false);

                    IconObjectDictionaryName = string.Format("SummonMonthAddEvent_{0}", _event);
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(IconObjectDictionaryName, LoadAssetCallback2);
                }
                else
                {
                    MonthCardImage.gameObject.SetActive(true);
                    MonthCardImage.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Activity, confSummonGroups.bgImage);
                    m_needUnload.AddUnloadSprite(IconType.Activity);
                }
            }
            else
            {
                MonthCardImage.gameObject.SetActive(false);
            }

            TenCostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")} x10";
            // The info panel is filled for the card placed above by calling the snap handler
            // directly; it only reads listView, so a null item is accepted.
            OnSnapNearestChanged(mLoopListView, null);

            NotificationManager.Instance.Add("ApplicationCMD_CLOSE_SUMMON_CHECK", OnCloseShowPanel);

            // OneBtn is registered as the target for these guide steps; OnClose removes the same
            // ids.
            Singleton<GuideManager>.Instance.Add(120004, OneBtn.GetComponent<RectTransform>());
            Singleton<GuideManager>.Instance.Add(160004, OneBtn.GetComponent<RectTransform>());
            Singleton<GuideManager>.Instance.Add(1051004, OneBtn.GetComponent<RectTransform>());

            NotificationManager.Instance.Add("ApplicationCMD_SUMMON_AUTO_RUN", OnAutoRun);
            // A new feature-hero group is built from the current ViewRoot and config on each open.
            _featureHeroGroup = new SummonFeatureHeroGroup(ViewRoot, confSummonGroups);
        }

        bool canAutoRun = true;
        /// <summary>
        /// Toggled through the SUMMON_AUTO_RUN notification; the payload must be a boxed bool, or
        /// the cast throws.
        /// </summary>
        public void OnAutoRun(object auto)
        {
            canAutoRun = (bool)auto;
        }


        private string IconObjectDictionaryName;
        /// <summary>
        /// If the asynchronous load produced no object, the image stays hidden as set in OnOpen;
        /// otherwise the sprite comes from the dictionary named in IconObjectDictionaryName.
        /// </summary>
        private void LoadAssetCallback2(LoadAssetItem assetItem)
        {
            if (assetItem.Obj == null)
            {
                return;
            }
            MonthCardImage.gameObject.SetActive(true);
            MonthCardImage.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconObjectDictionaryName, confSummonGroups.bgImage);
            m_needUnload.AddUnloadSprite(IconObjectDictionaryName);
        }

        /// <summary>
        /// Resets the free-time texts and the separate token row, then picks one of two layouts.
        /// When the player holds at least tokenCnt tokens, FreeBtn replaces OneBtn as a token
        /// summon. Otherwise OneBtn shows the gem cost, with an extra token count row for groups
        /// with priority 600.
        /// </summary>
        private void RefreshBtn()
        {
            FreeTimeTxt.transform.parent.gameObject.SetActive(false);
            FreeBtnTimeTxt.gameObject.SetActive(false);
            IsCanFreeSummon = false;


            TokenImage2_600.transform.parent.gameObject.SetActive(false);

            ItemData _item = ItemModel.Instance.GetDataByKey(confSummonGroups.tokenSn);
            if (_item != null && _item.Num >= confSummonGroups.tokenCnt)
            {
                FreeBtn.gameObject.SetActive(true);
                OneBtn.gameObject.SetActive(false);
                FreeText.gameObject.SetActive(false);
                TokenImage.transform.parent.gameObject.SetActive(true);
                TokenImage.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Item, _item.ConfItem.icon);
                m_needUnload.AddUnloadSprite(IconType.Item);

                FreeTimeTxt.transform.parent.gameObject.SetActive(false);

                // With tiers [1, 10, 20], 1500 tokens and the ten toggle on, CanSummonCount is 10
                // and both labels read "... x10"; with the toggle off it is 1 and the labels carry
                // no count.
                CanSummonCount = GetTokenSummonCount(_item.Num);
                if (CanSummonCount > 1)
                {
                    OneCostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")} x{CanSummonCount}";
                    FreeCostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")} x{CanSummonCount}";
                }
                else
                {
                    OneCostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")}";
                    FreeCostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")}";
                }
                CostTokenNum.text = $"x{NumHelper.ToTokenSummonNumberString(CanSummonCount * 100, 10000)}";
                // This flag makes OnFreeBtn and OnOneBtn take the token path and lets the ten
                // toggle appear.
                IsCanFreeSummon = true;
            }
            else
            {
                if (confSummonGroups.priority == 600)
                {
                    // ConfItem is looked up directly because _item may be null when the player
                    // holds none of the token; the count then shows 0 against tokenCnt.
                    string _iconStr = ConfItem.Get(confSummonGroups.tokenSn).icon;
                    int _myTokenNum = 0;
                    if (_item != null)
                    {
                        _myTokenNum = _item.Num;
                    }

                    TokenImage2_600.transform.parent.gameObject.SetActive(true);
                    TokenImage2_600.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Item, _iconStr);
                    CostTokenNum2_600.text = $"{_myTokenNum}/{confSummonGroups.tokenCnt}";
                    // The count is drawn in one colour when the player has enough tokens and in
                    // another colour when short.
                    if (_myTokenNum >= confSummonGroups.tokenCnt)
                    {
                        CostTokenNum2_600.color = new Color32(173, 255, 49, 255);
                    }
                    else
                    {
                        CostTokenNum2_600.color = new Color32(238, 187, 187, 255);
                    }
                }
                else
                {
                    TokenImage2_600.transform.parent.gameObject.SetActive(false);
                }

                OneCostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")}";
                FreeCostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")}";
                FreeBtn.gameObject.SetActive(false);
                OneBtn.gameObject.SetActive(true);
                OneCostTxt.text = confSummonGroups.diamondCost.ToString();
            }

            // This row is updated whenever the item exists. In the gem branch CanSummonCount is
            // not recomputed, so it uses the value from OnOpen's reset or the previous refresh.
            if (_item != null)
            {
                TokenImage2.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Item, _item.ConfItem.icon);
                m_needUnload.AddUnloadSprite(IconType.Item);

                CostTokenNum2.text = $"{_item.Num}/{NumHelper.ToTokenSummonNumberString(CanSummonCount * 100, 1000)}";

                if (_item.Num >= CanSummonCount * 100)
                {
                    CostTokenNum2.color = new Color32(173, 255, 49, 255);
                }
                else
                {
                    CostTokenNum2.color = new Color32(238, 187, 187, 255);
                }
            }

            //用门票召唤出来的10连toggle开关
            Toggle_Token.gameObject.SetActive(IsCanFreeSummon && IsShowTokenToggle);
        }

        /// <summary>
        /// Walks the tiers in order and keeps the last tier n with n * 100 &lt;= tokens, stopping
        /// at the first unaffordable tier, so the list must be ascending. With [1, 10, 20] and 1500
        /// tokens, 1 and 10 pass and 20 fails, giving 10; an empty list gives 1.
        /// </summary>
        private int GetTokenSummonCount(int mPlayerTokenNum)
        {
            int _maxCount = 1;
            if (TokenSummonList != null)
            {
                for (int i = 0; i < TokenSummonList.Count; i++)
                {
                    if (mPlayerTokenNum < TokenSummonList[i] * 100)
                    {
                        break;
                    }
                    else
                    {
                        _maxCount = TokenSummonList[i];
                    }
                }
            }

            // Reaching a tier of ten or more shows the toggle, but the tier is only used when the
            // stored per-player flag is 1; otherwise a single summon is made.
            if (_maxCount >= 10)
            {
                //门票超过10个，需要开启Toggle
                IsShowTokenToggle = true;
                if (PlayerPrefs.GetInt(string.Format("{0}_{1}", PlayerModel.Instance.ID, GlobalConstants.SUMMON_TOKEN_TEN), 0) == 1)
                {
                    return _maxCount;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                IsShowTokenToggle = false;
                return 1;
            }
        }

        private bool IsStopAutoRun = false;
        /// <summary>
        /// Re-enables auto-advance when the summon check panel closes, undoing the stop set by
        /// OnHeroInfoBtn.
        /// </summary>
        private void OnCloseShowPanel()
        {
            IsStopAutoRun = false;
        }

        private void OnFreeBtn(object obj)
        {
            // Free summons left on the server, or a running guide, take priority over tokens. In
            // offline guide mode a prepared result for the current guide id is fed to the model
            // and nothing is sent; otherwise a type-1 request with count 0 is sent.
            if (serverData.leftFreeTimes > 0 || Singleton<GuideManager>.Instance.IsGuide)
            {
                if (GuideOfflineManager.IsUseLocalData())
                {
                    SCSummonHero _scSummonHero = GuideOfflineManager.GetSCSummonHero(Singleton<GuideManager>.Instance.Id);
                    Singleton<global::SummonModel>.Instance.InitSCSummonHero(_scSummonHero);
                }
                else
                {
                    Singleton<global::SummonModel>.Instance.SummonType = 0;
                    Singleton<global::SummonModel>.Instance.SendSummon(confSummonGroups.sn, 1, 0);
                }
                return;
            }

            // With no free summon left, the button spends tokens as a type-2 request for
            // CanSummonCount summons; if neither path applies, the press does nothing.
            if (IsCanFreeSummon)
            {
                Singleton<global::SummonModel>.Instance.SummonType = 2;
                Singleton<global::SummonModel>.Instance.SendSummon(confSummonGroups.sn, 2, CanSummonCount);
                return;
            }
        }

        private void OnOneBtn(object obj)
        {
            // Tokens are used first when available, so gems are only checked when the player lacks
            // enough tokens.
            if (IsCanFreeSummon)
            {
                Singleton<global::SummonModel>.Instance.SummonType = 2;
                Singleton<global::SummonModel>.Instance.SendSummon(confSummonGroups.sn, 2, CanSummonCount);
                return;
            }

            if (!GemIsEnu(confSummonGroups.diamondCost))
            {
                return;
            }

            // SummonType is set before the confirm dialog, so it stays set even if the player
            // cancels; the type-3 request is sent only from Action_Confirm.
            Singleton<global::SummonModel>.Instance.SummonType = 1;
            WindowManager.ShowWindow(WindowID.WindowID_TwiceTokenConfirm, new Window_TwiceTokenConfirmScript.Param()
            {
                Action_Confirm = () =>
                {
                    Singleton<global::SummonModel>.Instance.SendSummon(confSummonGroups.sn, 3, 0);
                },
                NeedGemNum = confSummonGroups.diamondCost
            });
        }

        private void OnTenBtn(object obj)
        {
            // The ten-summon button has no token path: it always needs diamond10Cost gems and,
            // after confirmation, sends a type-4 request.
            if (!GemIsEnu(confSummonGroups.diamond10Cost))
            {
                return;
            }

            Singleton<global::SummonModel>.Instance.SummonType = 1;
            WindowManager.ShowWindow(WindowID.WindowID_TwiceTokenConfirm, new Window_TwiceTokenConfirmScript.Param()
            {
                Action_Confirm = () =>
                {
                    Singleton<global::SummonModel>.Instance.SendSummon(confSummonGroups.sn, 4, 0);
                },
                NeedGemNum = confSummonGroups.diamond10Cost
            });
        }

        /// <summary>
        /// Card id of the snapped card, shared by OnSnapNearestChanged, OnHeroInfoBtn and
        /// OnFamilyBtn.
        /// </summary>
        private int herosn;

        private void OnHeroInfoBtn(object obj)
        {
            // Auto-advance stops so the carousel keeps its place while the info window is open;
            // only OnCloseShowPanel turns it back on.
            IsStopAutoRun = true;
            herosn = GetDataByIndex(mLoopListView.CurSnapNearestItemIndex);
            ConfHero conf = ConfHero.Get(herosn);
            if (conf != null)
            {
                HeroData _heroData = new HeroData();
                // The preview hero is built at the last titleLv entry and maxTitle; an empty
                // titleLv array throws IndexOutOfRangeException here, unlike OnSnapNearestChanged,
                // which falls back to 0.
                _heroData.InitDataBySn(herosn, conf.titleLv[conf.titleLv.Length - 1], conf.maxTitle);
                if (confSummonGroups.priority == 600)
                {
                    WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param()
                    {
                        HeroData = _heroData,
                        OpenHeroInfoType = OpenHeroInfoType.OpenType_Summon600
                    });
                }
                else
                {
                    WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param()
                    {
                        HeroData = _heroData,
                        OpenHeroInfoType = OpenHeroInfoType.OpenType_Summon
                    });
                }
            }
            else
            {
                // A card that is not a hero is treated as a troop and shown at its config's
                // maxLevel.
                ConfTroops _troopConf = ConfTroops.Get(herosn);
                {
                    TroopData _troopData = new TroopData();
                    _troopData.InitDataByListID(herosn, _troopConf.maxLevel);
                    WindowManager.ShowWindow(WindowID.WindowID_TroopInfo,
                        new Window_TroopInfoScript.Param()
                        {
                            TroopData = _troopData,
                            OpenTroopInfoType = OpenTroopInfoType.Opentype_Summon,
                        });
                }
            }
        }

        /// <summary>
        /// Takes a null argument too, as OnClickBox passes; the tip text formats getGiftNum and
        /// leftFridayBoxs into the localized template.
        /// </summary>
        private void OnRect_BoxBtn(object obj)
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("summon_reward_title_001"),
                string.Format(LanguageManager.Instance.GetLanguageText("summon_item_chest_tips_desc_007"),
                confSummonGroups.getGiftNum, serverData.leftFridayBoxs),
                new Vector2(BoxIconImage.transform.position.x + 0.2f, BoxIconImage.transform.position.y + 0.2f)
            );
        }

        private void OnDropTipBtn(object obj)
        {
            // Shows two title and description pairs, with the rate values formatted into their
            // templates, and leaves the third pair empty.
            TipManager.Instance.ShowSummonTip(LanguageManager.Instance.GetLanguageText(confSummonGroups.rateTipsTitle),
                string.Format(LanguageManager.Instance.GetLanguageText(confSummonGroups.rateTipsDesc), confSummonGroups.rateTipsValue),
                LanguageManager.Instance.GetLanguageText(confSummonGroups.monthRateTitle),
                string.Format(LanguageManager.Instance.GetLanguageText(confSummonGroups.monthRateDesc), confSummonGroups.monthRateValue),
                "",
                "",
                new Vector2(DropTipBtn.transform.position.x + 1.2f, DropTipBtn.transform.position.y - 0.2f), 1);
        }

        /// <summary>
        /// Returns true when the player holds enough gems. Otherwise it opens the insufficient-gems
        /// dialog and returns false so the caller stops; the dialog's OK opens the token shop,
        /// hides this window and reshows it when the shop closes.
        /// </summary>
        bool GemIsEnu(int costGem)
        {
            if (PlayerModel.Instance.Gem >= costGem)
            {
                return true;
            }

            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
            {
                //打开的类别
                OpenType = OpenTwiceNotarizeType.TokenMissing,


                //提示标题Id
                TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12"),

                //提示内容Id
                InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13"),

                //按钮二
                OKID = "insufficient_gems_panel_btn_001",
                OK = () =>
                {
                    //打开商城界面并且直接打开代币页签
                    WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param()
                    {
                        OpenShopType = OpenShopType.Token,
                        CloseCallBack = () =>
                        {
                            WindowManager.ShowWindow(Id);
                        }
                    });

                    //销毁当前界面
                    WindowManager.HideWindow(Id);
                }
            });
            return false;
        }

        /// <summary>
        /// Whether a card is a hero is decided only by ConfHero.Get returning a config; any other
        /// id is read as a troop, with a different property panel and no family button.
        /// </summary>
        void OnSnapNearestChanged(LoopListView2 listView, LoopListViewItem2 item)
        {
            herosn = GetDataByIndex(listView.CurSnapNearestItemIndex);
            ConfHero conf = ConfHero.Get(herosn);
            if (conf != null)
            {
                Rect_TroopProperty.gameObject.SetActive(false);
                Rect_Hero_Att2.SetActive(true);
                AtkTxt.transform.parent.gameObject.SetActive(true);
                HeroRelutionImg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Race, conf.relation + "_1");
                m_needUnload.AddUnloadSprite(IconType.Race);
                // The first five star objects are switched by rank, e.g. star 3 turns on indices 0
                // to 2 and hides 3 and 4.
                for (int i = 0; i < 5; i++)
                {
                    StarList[i].SetActive(i < conf.star);
                }
                // Uses the last titleLv entry as the title level, or 0 when the array is empty,
                // and the stats are computed at maxTitle with that level.
                int titleLevel = conf.titleLv.Length > 0 ? conf.titleLv[Mathf.Max(0, conf.titleLv.Length - 1)] : 0;
                NameTxt.text = LanguageManager.Instance.GetLanguageText(conf.name);
                AtkTxt.text = BattleLogic.BattleLogicUtils.getBaseAtk(conf, conf.maxTitle, titleLevel, 0, 0).ToString();
                DefTxt.text = BattleLogic.BattleLogicUtils.getBaseDef(conf, conf.maxTitle, titleLevel, 0, 0).ToString();
                HpTxt.text = BattleLogic.BattleLogicUtils.getBaseHp(conf, conf.maxTitle, titleLevel, 0, 0).ToString();

                _confFamily = ConfFamily.Get(ConfHero.Get(herosn).family);

                bool _isShow = _confFamily != null;
                FamilyBtn.gameObject.SetActive(_isShow);
                if (_isShow)
                {
                    img_family.SetSprite(IconType.Feat, _confFamily.icon);
                    txt_family.text = LanguageManager.Instance.GetLanguageText(_confFamily.name);
                }
            }
            else
            {
                Rect_TroopProperty.gameObject.SetActive(true);
                Rect_Hero_Att2.SetActive(false);
                AtkTxt.transform.parent.gameObject.SetActive(false);
                ConfTroops _confTroops = ConfTroops.Get(herosn);
                HeroRelutionImg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Race, _confTroops.relation + "_1");
                m_needUnload.AddUnloadSprite(IconType.Race);
                for (int i = 0; i < 5; i++)
                {
                    StarList[i].SetActive(i < _confTroops.star);
                }
                Rect_TroopProperty.Init(_confTroops);
                NameTxt.text = LanguageManager.Instance.GetLanguageText(_confTroops.name);

                FamilyBtn.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The item prefab is chosen by card kind, and the card sitting at the current snap index
        /// is flagged to its Init through mSetting1.
        /// </summary>
        LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int pageIndex)
        {
            LoopListViewItem2 item;
            bool mSetting1 = false;
            if (pageIndex == listView.CurSnapNearestItemIndex)
            {
                mSetting1 = true;
            }
            HeroId = GetDataByIndex(pageIndex);
            ConfHero con = ConfHero.Get(HeroId);
            if (con != null)
            {
                item = listView.NewListViewItem("ItemHero");
                SummonCardItem itemBase = item.GetComponent<SummonCardItem>();
                itemBase.Init(HeroId, confSummonGroups.sn, mSetting1);
                itemBase.name = $"ItemHero_{HeroId}";
            }
            else
            {
                item = listView.NewListViewItem("ItemTroop");
                SummonTroopItem itemBase = item.GetComponent<SummonTroopItem>();
                itemBase.Init(HeroId, confSummonGroups.sn);
                itemBase.name = $"ItemTroop_{HeroId}";
            }
            return item;
        }

        /// <summary>
        /// Item count given to InitListView; large enough that the list acts as endless and OnOpen
        /// can start in its middle.
        /// </summary>
        private int mPageCount = 10000000;

        /// <summary>
        /// Maps an endless-list index to a card id through SummonModel for the current group; the
        /// carousel, the snap handler and OnOpen's search all go through it.
        /// </summary>
        int GetDataByIndex(int pageIndex)
        {
            return Singleton<global::SummonModel>.Instance.GetGroupHeroIndex(pageIndex, confSummonGroups.sn);
        }

        /// <summary>
        /// Skips all work while ViewRoot is inactive, since this is driven by RunTimer rather than
        /// by the window being shown.
        /// </summary>
        void LateUpdate()
        {
            if (!ViewRoot.activeSelf)
            {
                return;
            }
            mLoopListView.UpdateAllShownItemSnapData();
            //这个部分主要是指数缩小
            int count = mLoopListView.ShownItemCount;
            for (int i = 0; i < count; i++)
            {
                LoopListViewItem2 item = mLoopListView.GetShownItemByIndex(i);
                SummonCardItem itemBase = item.GetComponent<SummonCardItem>();
                if (itemBase)
                {
                    // Scale falls off linearly with distance from the snap centre and is clamped
                    // to [0.5, 1], e.g. a distance of 200 gives 0.8 and 600 gives 0.5; the effect
                    // is drawn at 1.5 times that scale.
                    float f = 1 - Mathf.Abs(item.DistanceWithViewPortSnapCenter) / 1000;
                    f = Mathf.Clamp(f, 0.5f, 1);
                    itemBase.mContentRootObj.transform.localScale = new Vector3(f, f, 1);
                    itemBase.EffectObj.transform.localScale = new Vector3(f * 1.5f, f * 1.5f, 1);
                    itemBase.UpdateColor(f);
                    // Near the centre (f above 0.9) the card gets canvas value 24 and at minimum
                    // scale 23; in between the last value is kept.
                    if (f > 0.9f)
                    {
                        itemBase.UpdateCanvas(24);
                    }
                    if (f <= 0.5f)
                    {
                        itemBase.UpdateCanvas(23);
                    }
                }
                else
                {
                    // Troop cards are assumed to carry SummonTroopItem and a CanvasGroup on their
                    // effect object; their effect also fades, e.g. a distance of 250 gives alpha
                    // 0.5 and 500 or more gives 0.
                    SummonTroopItem itemTroop = item.GetComponent<SummonTroopItem>();
                    float f = 1 - Mathf.Abs(item.DistanceWithViewPortSnapCenter) / 1000;
                    f = Mathf.Clamp(f, 0.5f, 1);
                    itemTroop.mContentRootObj.transform.localScale = new Vector3(f, f, 1);
                    itemTroop.EffectObj.transform.localScale = new Vector3(f * 1.5f, f * 1.5f, 1);
                    itemTroop.UpdateColor(f);

                    float f2 = 1 - Mathf.Abs(item.DistanceWithViewPortSnapCenter) / 500;
                    f2 = Mathf.Clamp(f2, 0f, 1);
                    itemTroop.EffectObj.GetComponent<CanvasGroup>().alpha = f2;
                }
            }

            // After five idle seconds the carousel snaps to the next index and the timer restarts,
            // unless the hero info view or the auto-run notification stopped it.
            if (Time.unscaledTime - DragTime > 5 && !IsStopAutoRun && canAutoRun)
            {
                DragTime = Time.unscaledTime;
                mLoopListView.SetSnapTargetItemIndex(mLoopListView.CurSnapNearestItemIndex + 1);
            }

            // Runs at most once per second; each tick takes exactly 1000 ms off epicBoxCdTime,
            // however long the gap actually was.
            if (Time.unscaledTime - oldTime >= 1)
            {
                oldTime = Time.unscaledTime;
                //冷却中 宝箱倒计时
                if (serverData.epicBoxCdTime > 0)
                {
                    serverData.epicBoxCdTime -= 1000;
                    Slider_Box.value = 0;
                    // While cooling down the slider stays at zero and the text shows the remaining
                    // whole seconds; at zero or below it switches to "0/getGiftNum".
                    Text_BoxProgressNums.text = TimeHelper.ToTimeText4((int)(serverData.epicBoxCdTime / 1000));
                    if (serverData.epicBoxCdTime <= 0)
                    {
                        Text_BoxProgressNums.text = $"{0}/{confSummonGroups.getGiftNum}";
                    }
                }
            }
        }

        float startPosX;

        /// <summary>
        /// A drag counts as activity, so auto-advance waits five seconds from here, and the
        /// starting pointer x is recorded.
        /// </summary>
        void OnBeginDrag()
        {
            DragTime = Time.unscaledTime;
            startPosX = UnityUtil.GetInputPos().x;
        }

        void OnDraging()
        {
        }

        /// <summary>
        /// 解决滑动不流畅 而引起偏差的bug
        /// </summary>
        void OnEndDrag()
        {
            // After this line startPosX holds the start x minus the release x.
            startPosX -= UnityUtil.GetInputPos().x;

            float speedX = mLoopListView.ScrollRect.velocity.x;
            int index = mLoopListView.CurSnapNearestItemIndex;
            LoopListViewItem2 item = mLoopListView.GetShownItemByItemIndex(index);
            // If the nearest item is not among the shown items, pending snap data is cleared
            // instead of setting a target.
            if (item == null)
            {
                mLoopListView.ClearSnapData();
                return;
            }

            // A slow release, below 60 in absolute horizontal velocity, simply snaps back to the
            // nearest item.
            if (Mathf.Abs(speedX) < 60)
            {
                mLoopListView.SetSnapTargetItemIndex(index);
                return;
            }

            Vector3 pos = mLoopListView.GetItemCornerPosInViewPort(item, ItemCornerEnum.LeftTop);
            // Corner to the right with positive velocity moves back one index, and corner to the
            // left with negative velocity moves forward one; against the motion it stays, and with
            // the corner exactly at 0 the sign of the velocity alone picks the neighbour.
            if (pos.x > 0)
            {
                if (speedX > 0)
                {
                    mLoopListView.SetSnapTargetItemIndex(index - 1);
                }
                else
                {
                    mLoopListView.SetSnapTargetItemIndex(index);
                }
            }
            else if (pos.x < 0)
            {
                if (speedX > 0)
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
                if (speedX > 0)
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
        /// Undoes the guide targets and auto-run listener added in OnOpen, then releases the
        /// sprites recorded in m_needUnload through OnCloseClearRes.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            Singleton<GuideManager>.Instance.Remove(120004);
            Singleton<GuideManager>.Instance.Remove(160004);
            Singleton<GuideManager>.Instance.Remove(1051004);
            NotificationManager.Instance.Remove("ApplicationCMD_SUMMON_AUTO_RUN", OnAutoRun);
            OnCloseClearRes();
        }
    }
}
