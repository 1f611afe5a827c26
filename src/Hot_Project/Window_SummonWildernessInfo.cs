/*
 * Shows one summon pool as a full-screen window: an endlessly scrolling carousel of the heroes or
 * troops the pool can give, a detail panel for the centred entry, cost buttons for one, ten and
 * thirty summons, and a progress bar toward reward boxes. OnInit binds the widgets once. OnOpen
 * reads the pool's server record and config by the index passed as window data, and RefreshBtn
 * chooses token or gem pricing from the player's items and a saved per-player toggle. LateUpdate,
 * hooked to RunTimer, scales visible cards by their distance from the snap centre, auto-advances
 * the carousel and counts down the box cooldown. Summon clicks go to SummonModel, passing through
 * a gem check and a confirmation window when gems are spent.
 */
using System.Collections.Generic;
using System.Linq;
using msg;
using SuperScrollView;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Hot_Project
{
    /// <summary>
    /// Lifecycle hooks run in this order: OnInit once per instance, then OnOpen and OnLaterOpen on
    /// each show, and OnClose on hide. Fields bound in OnInit are reused across every later
    /// opening.
    /// </summary>
    public class Window_SummonWildernessInfo : UIWindow
    {
        public LoopListView2 mLoopListView;
        GameButton GameButton_Close;
        GameButton GameButton_Details;
        Text Text_GemNum;
        TMPro.TextMeshProUGUI text_Title;
        /// <summary>
        /// Number of virtual carousel pages. OnOpen starts at the middle page (5,000,000), so the
        /// player can scroll a very long way in both directions. GetDataByIndex maps each page
        /// index to a hero or troop sn.
        /// </summary>
        int mPageCount = 10000000;
        /// <summary>
        /// Config row of the pool being shown. It is replaced on every OnOpen, and almost every
        /// handler reads it, so none of them should run before the first open.
        /// </summary>
        ConfSummonGroups confSummonGroups;
        private List<GameObject> StarList = new List<GameObject>();
        /// <summary>
        /// Summon-count steps parsed from the SUMMON_TOKEN_NUMDIV constant. GetTokenSummonCount
        /// compares the player's tokens against each step times 100.
        /// </summary>
        private List<int> TokenSummonList = new List<int>();

        private int HeroId;
        private bool isInit = false;
        /// <summary>
        /// Set through the ApplicationCMD_SUMMON_AUTO_RUN notification. When false, LateUpdate
        /// stops advancing the carousel on its own.
        /// </summary>
        private bool canAutoRun = true;
        /// <summary>
        /// Unscaled time of the last drag start or automatic step. LateUpdate advances the carousel
        /// once more than five seconds have passed since this time.
        /// </summary>
        private float DragTime;
        TMPro.TextMeshProUGUI SummonDescText;
        GameButton HeroInfoBtn;
        TMPro.TextMeshProUGUI ListDescTxt;
        TMPro.TextMeshProUGUI AtkTxt;
        TMPro.TextMeshProUGUI DefTxt;
        TMPro.TextMeshProUGUI HpTxt;
        TMPro.TextMeshProUGUI NameTxt;
        TMPro.TextMeshProUGUI MaxDescTxt;
        GameButton OneBtn;
        GameButton TenBtn;
        GameButton Ten3Btn;
        Image Image_Gem;
        TMPro.TextMeshProUGUI OneCostTxt;
        TMPro.TextMeshProUGUI TenCostTxt;
        TMPro.TextMeshProUGUI Ten3CostTxt;
        TMPro.TextMeshProUGUI OneCostDescTxt;
        TMPro.TextMeshProUGUI TenCostDescTxt;
        TMPro.TextMeshProUGUI Ten3CostDescTxt;
        Image TokenImage;
        TMPro.TextMeshProUGUI CostTokenNum;
        Image TokenImage2;
        TMPro.TextMeshProUGUI CostTokenNum2;
        Image HeroRelutionImg;
        GameObject Rect_Hero_Att2;
        TroopPropertyRect Rect_TroopProperty;

        /// <summary>
        /// Server record of this pool, taken from SummonModel.Instance.SummonInfo.summons at
        /// oldIndex. It supplies box counts, box progress and the box cooldown, which LateUpdate
        /// counts down in milliseconds.
        /// </summary>
        private DSummonInfo serverData;

        protected override bool IsFullScreen
        {
            get
            {
                return true;
            }
        }

        
        Image Image_Mainbg;
        Slider Slider_Box;
        Image BoxIconImage;
        TMPro.TextMeshProUGUI Text_BoxProgressNums;
        TMPro.TextMeshProUGUI Text_BoxNum;
        TMPro.TextMeshProUGUI DropBoxDesc;
        GameButton DropTipBtn;
        GameButton Rect_BoxBtn;
        /// <summary>
        /// True once leftWildernessBoxs reaches 0. It is virtual, so a derived window can change
        /// when the box bar switches to the sold-out text.
        /// </summary>
        protected virtual bool CanShowSoldOut
        {
            get
            {
                return (serverData.leftWildernessBoxs == 0);
            }
        }
        GameObject box_effect_reward_light;

        GameButton Rect_Gem;
        GameButton GemBtn;

        Image Image_FamilyIcon;
        GameObject Family_Rect;

        Image TokenImage2_600;
        TMPro.TextMeshProUGUI CostTokenNum2_600;
        Toggle Toggle_Token;
        SummonFeatureHeroGroup _featureHeroGroup;
        /// <summary>
        /// Caches every widget by its hierarchy path and wires all click handlers. The paths must
        /// match the prefab, or FindChildComponent will not find the node.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            if (m_needUnload == null)
            {
                m_needUnload = new RecordUnloadAssetsTable();
            }
            // On drift-screen devices, SafeArea() returns '&'-separated fields. The second field
            // is parsed as an integer and subtracted from the shadow image's y position, and the
            // parse throws if that field is missing or not numeric.
            if (SDKManager.Instance.IsDriftScreen)//适配iphonex
            {
                string[] Safearea = SDKManager.Instance.SafeArea().Split('&');

                var shadowImage = FindChild("shadowImage").GetComponent<RectTransform>();
                var pos = shadowImage.localPosition;
                pos.y -= System.Convert.ToInt32(Safearea[1]);
                shadowImage.localPosition = pos;
            }
            mLoopListView = FindChildComponent<LoopListView2>("ScrollView");
            // LateUpdate is attached to the global RunTimer here, once per instance, so it also
            // fires while the window is hidden. LateUpdate returns early in that case.
            RunTimer.Instance.OnLateUpdate += LateUpdate;


            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            Text_GemNum = FindChildComponent<Text>("Rect_Top/Rect_Gem/Text_GemNum");
            Rect_Gem = FindChildComponent<GameButton>("Rect_Top/Rect_Gem");
            GemBtn = FindChildComponent<GameButton>("Rect_Top/Rect_Gem/GemBtn");

            text_Title = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Top/text_Title");
            GameButton_Details = FindChildComponent<GameButton>("Rect_Top/GameButton_Details");
            GameButton_Close.onEnableClick.RemoveAllListeners();
            GameButton_Close.onEnableClick.AddListener(OnCloseUI);

            SummonDescText = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Top/Rect_Title/SummonDescText");
            DropTipBtn = FindChildComponent<GameButton>("Rect_Top/DropTipBtn");

            var StarTran = FindChildComponent<Transform>("Rect_Down/StarObj");
            // The star icons are collected in child order. OnSnapNearestChanged indexes the first
            // five, so StarObj needs at least five children.
            StarList.Clear();

            for (int i = 0; i < StarTran.childCount; i++)
            {
                this.StarList.Add(StarTran.GetChild(i).gameObject);
            }

            HeroInfoBtn = FindChildComponent<GameButton>("Rect_Down/HeroInfoBtn");
            ListDescTxt = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Down/ListDescTxt");
            AtkTxt = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Down/Rect_Hero_Att/AtkTxt");
            DefTxt = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Down/Rect_Hero_Att/DefTxt");
            HpTxt = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Down/Rect_Hero_Att/HpTxt");
            Rect_Hero_Att2 = FindChild("Rect_Down/Rect_Hero_Att2");
            Rect_TroopProperty = FindChildComponent<TroopPropertyRect>("Rect_Down/Rect_TroopProperty");
            NameTxt = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Down/NameTxt");
            MaxDescTxt = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Down/MaxDescTxt");
            OneBtn = FindChildComponent<GameButton>("Rect_Down/OneBtn");
            OneCostTxt = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Down/OneBtn/TxtNum");
            CostTokenNum2_600 = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Down/OneBtn/HaveToken/CostTokenNum2");
            TokenImage2_600 = FindChildComponent<Image>("Rect_Down/OneBtn/HaveToken/TokenImage2");
            Image_Mainbg = FindChildComponent<Image>("Image_Background");
            TenBtn = FindChildComponent<GameButton>("Rect_Down/TenBtn");
            Image_Gem = FindChildComponent<Image>("Rect_Down/OneBtn/Image_Gem");
            TenCostTxt = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Down/TenBtn/TxtNum");
            OneCostDescTxt = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Down/OneBtn/Txt");
            TenCostDescTxt = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Down/TenBtn/Txt");
            Ten3CostDescTxt = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Down/Ten3Btn/Txt");
            Toggle_Token = FindChildComponent<Toggle>("Rect_Down/Spam");
            Ten3Btn = FindChildComponent<GameButton>("Rect_Down/Ten3Btn");
            Ten3CostTxt = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Down/Ten3Btn/TxtNum");
            CostTokenNum = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Down/OneBtn/HaveToken/CostTokenNum");
            TokenImage = FindChildComponent<Image>("Rect_Down/OneBtn/HaveToken/TokenImage");
            HeroRelutionImg = FindChildComponent<Image>("Rect_Down/HeroRelutionImg");
            CostTokenNum2 = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Down/OneBtn/HaveToken/CostTokenNum2");
            TokenImage2 = FindChildComponent<Image>("Rect_Down/OneBtn/HaveToken/TokenImage2");



            Slider_Box = FindChildComponent<Slider>("Rect_Down/Rect_Box/Slider_Box");
            BoxIconImage = FindChildComponent<Image>("Rect_Down/Rect_Box/BoxIconImage");
            Text_BoxProgressNums = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Down/Rect_Box/Text_BoxProgressNums");
            Text_BoxNum = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Down/Rect_Box/Text_BoxNum");
            DropBoxDesc = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Down/Rect_Box/DropBoxDesc");
            Rect_BoxBtn = FindChildComponent<GameButton>("Rect_Down/Rect_Box");
            box_effect_reward_light = FindChild("Rect_Down/Rect_Box/box_effect_reward_light");

            Image_FamilyIcon = FindChildComponent<Image>("Rect_Down/FamilyRect/Image_FamilyIcon");
            Family_Rect = FindChild("Rect_Down/FamilyRect");

            OneBtn.AddListener(OnOneBtn);
            TenBtn.AddListener(OnTenBtn);
            Ten3Btn.AddListener(OnTen3Btn);
            HeroInfoBtn.AddListener(OnHeroInfoBtn);
            DropTipBtn.AddListener(OnDropTipBtn);
            AddMouseClick(BoxIconImage.gameObject, OnClickBox);
            Rect_BoxBtn.AddListener(OnRect_BoxBtn);
            Rect_Gem.onEnableClick.AddListener(onHandleGemTips);
            GemBtn.onEnableClick.AddListener(onHandleGemBtn);
            GameButton_Details.AddListener(OnGameButton_Details);
            // The details button is wired but hidden here. OnGameButton_Details only runs if some
            // other code activates it.
            GameButton_Details.gameObject.SetActive(false);
            Toggle_Token.onValueChanged.AddListener(OnTokenToggleValueChanged);

            TokenSummonList.Clear();
            ConfConstants SUMMON_TOKEN_NUMDIV = ConfConstants.Get("SUMMON_TOKEN_NUMDIV");
            // The constant is only parsed when its value contains a comma after the first
            // character. For example, "1,10,30" becomes [1, 10, 30], while a single value with no
            // comma leaves the list empty, and then GetTokenSummonCount always yields 1. Each
            // piece must parse as an int, or int.Parse throws.
            if (SUMMON_TOKEN_NUMDIV != null && SUMMON_TOKEN_NUMDIV.value.IndexOf(",") > 0)
            {
                var dd = SUMMON_TOKEN_NUMDIV.value.Split(',');
                for (int i = 0; i < dd.Length; i++)
                {
                    TokenSummonList.Add(int.Parse(dd[i]));
                }
            }
        }

        /// <summary>
        /// On drift-screen devices, makes sure the root has one DriftScreenBottomHelper, adding it
        /// on the first open only, and refreshes it after the window has opened.
        /// </summary>
        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();
            if (SDKManager.Instance.IsDriftScreen)
            {
                var helper = ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if (helper == null)
                {
                    helper = ViewRoot.AddComponent<DriftScreenBottomHelper>();
                }

                helper.UpdateDrift();
            }
        }

        /// <summary>
        /// Hides this window and reopens the main summon window. NoRequest is set in the param, and
        /// IsHomeScreenEnter records whether the current screen is Home.
        /// </summary>
        private void OnCloseUI()
        {
            WindowManager.HideWindow(WindowID.WindowID_WildernessInfo);

            Window_Summon.Param param = new Window_Summon.Param();
            param.IsHomeScreenEnter = ScreenManager.CurrentScreen == ScreenID.Home;
            param.NoRequest = true;
            WindowManager.ShowWindow(WindowID.WindowID_Summon, param);
        }

        public override void OnBack()
        {
            base.OnBack();
            OnCloseUI();
        }
        /// <summary>
        /// Index into SummonInfo.summons. It keeps its last value when the window is reopened
        /// without data, for example from the shop's close callback, so the same pool is shown
        /// again.
        /// </summary>
        int oldIndex = 0;
        /// <summary>
        /// Set while the hero or troop info window is open and cleared by the
        /// ApplicationCMD_CLOSE_SUMMON_CHECK notification. While set, the carousel does not
        /// auto-advance.
        /// </summary>
        bool IsStopAutoRun = false;

        /// <summary>
        /// Saves the toggle as 1 or 0 under the key "{player ID}_{SUMMON_TOKEN_TEN}", so the choice
        /// is kept per player. RefreshBtn then recomputes CanSummonCount, because
        /// GetTokenSummonCount reads this same key.
        /// </summary>
        void OnTokenToggleValueChanged(bool isOn)
        {
            if (isOn)
            {
                PlayerPrefs.SetInt($"{PlayerModel.Instance.ID}_{GlobalConstants.SUMMON_TOKEN_TEN}", 1);
            }
            else
            {
                PlayerPrefs.SetInt($"{PlayerModel.Instance.ID}_{GlobalConstants.SUMMON_TOKEN_TEN}", 0);
            }
            RefreshBtn();
        }

        private void OnGameButton_Details(object obj)
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("summon_rank_func_title"),
                LanguageManager.Instance.GetLanguageText("summon_wilderness_func_desc"),
                new Vector2(GameButton_Details.transform.position.x + 0.8f, GameButton_Details.transform.position.y - 0.2f), 1f, false);
            if (!clickFunctionDescription)
            {
                clickFunctionDescription = true;
                // The analytics event is sent only on the first click after each OnOpen, because
                // OnOpen resets the flag.
                DataCollectionManager.Instance.SummonClickDataCollection(DCEvent.Summon_ClickSummonWildernessPipes, confSummonGroups.sn, "Click FunctionDescription");
            }
        }

        /// <summary>
        /// Opens the gem shop and hides this window. The shop's close callback reopens it without
        /// data, so oldIndex brings back the same pool.
        /// </summary>
        private void onHandleGemBtn()
        {
            WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param
            {
                OpenShopType = OpenShopType.Gem,
                CloseCallBack = () =>
                {
                    WindowManager.ShowWindow(WindowID.WindowID_WildernessInfo);
                }
            });

            WindowManager.HideWindow(WindowID.WindowID_WildernessInfo);
        }

        private void onHandleGemTips()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems"),
            LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems"), new Vector2(Rect_Gem.transform.position.x - 0.4f, Rect_Gem.transform.position.y - 0.7f), 0.5f);
        }

        /// <summary>
        /// Number of whole boxes ready to open, computed in OnOpen as signBoxTimes / getGiftNum. It
        /// is decremented locally on each open request.
        /// </summary>
        int boxNum = 0;

        /// <summary>
        /// With boxes ready, sends CSSummonOpenSignBox for this pool's sign, lets SummonModel
        /// refresh the box drop, and decrements boxNum so the UI updates before any reply. With
        /// none ready, it falls back to the box info tip.
        /// </summary>
        void OnClickBox()
        {
            if (boxNum > 0)
            {
                CSSummonOpenSignBox req = new CSSummonOpenSignBox();
                req.sign = confSummonGroups.sign;
                Functions.Net.Send(req);

                global::SummonModel.Instance.RefreshSummonBox(confSummonGroups.dropId, confSummonGroups.getGiftNum, confSummonGroups.sign);

                boxNum--;

                box_effect_reward_light.SetActive(boxNum > 0);

                // The "xN" badge appears only for two or more boxes. For example, 2 shows "x2",
                // while 1 or 0 shows an empty label.
                if (boxNum > 1)
                {
                    Text_BoxNum.text = string.Format("x{0}", boxNum);
                }
                else
                {
                    Text_BoxNum.text = "";
                }

                // This repeats the box-bar drawing from OnOpen, so a change to one copy needs the
                // same change in the other.
                if (CanShowSoldOut)
                {
                    Slider_Box.value = 0;
                    Text_BoxProgressNums.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                    ShaderManager.SetEffect(Slider_Box.transform, ShaderType.Normal);
                    if (boxNum <= 0)
                    {
                        ShaderManager.SetEffect(BoxIconImage.transform, ShaderType.Normal);
                    }
                }
                else
                {
                    if (serverData.epicBoxCdTime <= 0)
                    {
                        // Progress is the remainder toward the next box. For example, signBoxTimes
                        // 23 with getGiftNum 10 shows "3/10".
                        Text_BoxProgressNums.text = $"{serverData.signBoxTimes % confSummonGroups.getGiftNum}/{confSummonGroups.getGiftNum}";
                    }
                    else if (boxNum <= 0)
                    {
                        ShaderManager.SetEffect(BoxIconImage.transform, ShaderType.Normal);
                    }

                    // With the numbers above, the slider is 3 / 10 = 0.3. The float cast keeps the
                    // division from truncating to 0.
                    Slider_Box.value = (float)(serverData.signBoxTimes % confSummonGroups.getGiftNum) / confSummonGroups.getGiftNum;

                }
            }
            else
            {
                OnRect_BoxBtn(null);
            }
        }

        void InitTokenUI()
        {
            Text_GemNum.text = PlayerModel.Instance.Gem.ToString();
        }

        /// <summary>
        /// Loads the pool chosen by Data (or by the previous oldIndex), builds the background,
        /// carousel, box bar, prices and listeners, and resets the once-per-open analytics flags.
        /// It must run before any handler, because they all read confSummonGroups and serverData.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            if (Data != null)
            {
                // Data is unboxed straight to int, so it must be a boxed int index when it is
                // given.
                oldIndex = (int)Data;
            }
            serverData = global::SummonModel.Instance.SummonInfo.summons[oldIndex];

            confSummonGroups = ConfSummonGroups.Get(serverData.summonSn);
            text_Title.text = LanguageManager.Instance.GetLanguageText(confSummonGroups.name);

            CanSummonCount = 0;

            // The model's hidden-hero list is filled from this pool's config only while it is
            // empty. A list left by an earlier pool is kept.
            if (global::SummonModel.Instance.HideHeroList.Count == 0)
            {
                global::SummonModel.Instance.HideHeroList = confSummonGroups.hideHeroId.ToList();
            }

            IconObjectDictionaryName = "";
            if (!string.IsNullOrEmpty(confSummonGroups.bgImage))
            {
                var bgString = confSummonGroups.bgImage;
                // Takes the text after the last underscore. For example, "Ui_summon_bg_event_7"
                // gives "7", so eventId is 7 and the asset set is "SummonMonthAddEvent_7". With no
                // underscore, LastIndexOf gives -1 and the whole name is tested.
                var pos = bgString.LastIndexOf("_") + 1;
                string result = bgString.Substring(pos, bgString.Length - pos);
                if (bgString.StartsWith("Ui_summon_bg_event") && int.TryParse(result, out int eventId))
                {
                    // Event backgrounds load asynchronously. The image stays hidden until
                    // LoadAssetCallback2 assigns the sprite and shows it.
                    Image_Mainbg.gameObject.SetActive(false);
                    IconObjectDictionaryName = $"SummonMonthAddEvent_{eventId}";
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(IconObjectDictionaryName, LoadAssetCallback2);
                }
                else
                {
                    Image_Mainbg.gameObject.SetActive(true);
                    Image_Mainbg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconType_WindowBG, confSummonGroups.bgImage);
                    m_needUnload.AddUnloadSprite(IconType.IconType_WindowBG);
                }
            }
            else
            {
                Image_Mainbg.gameObject.SetActive(false);
            }

            // The list view is set up only on the first open. Later opens reuse its callbacks and
            // just move to a new index.
            if (!isInit)
            {
                LoopListViewInitParam initParam = LoopListViewInitParam.CopyDefaultInitParam();
                // The very large snap velocity threshold lets snapping start at almost any scroll
                // speed, so OnEndDrag's chosen target takes effect right away.
                initParam.mSnapVecThreshold = 99999;
                mLoopListView.mOnBeginDragAction = OnBeginDrag;
                mLoopListView.mOnDragingAction = OnDraging;
                mLoopListView.mOnEndDragAction = OnEndDrag;
                mLoopListView.mOnSnapNearestChanged = OnSnapNearestChanged;

                mLoopListView.InitListView(mPageCount, OnGetItemByIndex, initParam);
                isInit = true;
            }

            var index = mPageCount / 2;
            // For these pools, the carousel starts at the first featured hero. It scans forward
            // from the middle page over count entries: the drop list's size for this sn, or 100 if
            // there is none. If no entry matches featureHeroId[0], the start stays at the middle
            // page.
            if (confSummonGroups.mutex > 3 || (confSummonGroups.mutex == 3 && confSummonGroups.priority == 400))
            {

                int count = 100;
                if(global::SummonModel.Instance.SummonResultDropTroopDic.ContainsKey(confSummonGroups.sn))
                {
                    count = global::SummonModel.Instance.SummonResultDropTroopDic[confSummonGroups.sn].Count;
                }
                for (int i = index; i < index + count; i++)
                {
                    if (global::SummonModel.Instance.GetGroupHeroIndex(i, confSummonGroups.sn) == confSummonGroups.featureHeroId[0])
                    {
                        index = i;
                        break;
                    }
                }

            }
            // This jumps straight to the start item without animation, so the first
            // OnSnapNearestChanged below reads the correct centred item.
            mLoopListView.MovePanelToItemIndex(index, 0);
            mLoopListView.FinishSnapImmediately();

            InitTokenUI();
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", InitTokenUI);
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_SUMMON_BUTTON", RefreshBtn);
            // Resetting the drag time delays the first automatic step by five seconds after
            // opening.
            DragTime = Time.unscaledTime;
            SummonDescText.text = LanguageManager.Instance.GetLanguageText(confSummonGroups.tip);

            ListDescTxt.text = LanguageManager.Instance.GetLanguageText(confSummonGroups.resultLanguage);

            Slider_Box.transform.parent.gameObject.SetActive(true);
            DropBoxDesc.text = string.Format(LanguageManager.Instance.GetLanguageText("summon_panel_desc_004"), confSummonGroups.getGiftNum);

            // Integer division gives the whole boxes earned. For example, 23 sign times with
            // getGiftNum 10 gives 2 boxes. getGiftNum is used as a divisor here and below, so it
            // must not be 0.
            boxNum = serverData.signBoxTimes / confSummonGroups.getGiftNum;
            box_effect_reward_light.SetActive(boxNum > 0);
            if (boxNum > 1)
            {
                Text_BoxNum.text = string.Format("x{0}", boxNum);
            }
            else
            {
                Text_BoxNum.text = "";
            }

            if (CanShowSoldOut)
            {
                Slider_Box.value = 0;
                Text_BoxProgressNums.text = LanguageManager.Instance.GetLanguageText("hero_summon_sold_out_txt");
                ShaderManager.SetEffect(Slider_Box.transform, ShaderType.Normal);
                if (boxNum <= 0)
                {
                    ShaderManager.SetEffect(BoxIconImage.transform, ShaderType.Normal);
                }
            }
            else
            {
                if (serverData.epicBoxCdTime <= 0)
                {
                    Text_BoxProgressNums.text = $"{serverData.signBoxTimes % confSummonGroups.getGiftNum}/{confSummonGroups.getGiftNum}";
                }
                else if (boxNum <= 0)
                {
                    ShaderManager.SetEffect(BoxIconImage.transform, ShaderType.Normal);
                }
                Slider_Box.value = (float)(serverData.signBoxTimes % confSummonGroups.getGiftNum) / confSummonGroups.getGiftNum;
            }

            // Setting isOn can raise onValueChanged, which writes the same value back and calls
            // RefreshBtn. The explicit RefreshBtn covers the case where the value did not change.
            Toggle_Token.isOn = PlayerPrefs.GetInt($"{PlayerModel.Instance.ID}_{GlobalConstants.SUMMON_TOKEN_TEN}") == 1;
            RefreshBtn();
            OneCostTxt.text = $"{confSummonGroups.diamondCost}";
            TenCostTxt.text = $"{confSummonGroups.diamond10Cost}";
            Ten3CostTxt.text = $"{confSummonGroups.diamond30Cost}";

            TenCostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")} x10";
            Ten3CostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")} x30";
            // Called by hand with a null item so the detail panel matches the start item, because
            // the snap event may not fire for a jump.
            OnSnapNearestChanged(mLoopListView, null);
            NotificationManager.Instance.Add("ApplicationCMD_CLOSE_SUMMON_CHECK",OnCloseShowPanel);
            GuideManager.Instance.Add(GuideType.GuideTypePrimarySummon, OneBtn.GetComponent<RectTransform>());
            GuideManager.Instance.Add(GuideType.GuideTypePrimaryOpen, OneBtn.GetComponent<RectTransform>());
            GuideManager.Instance.Add(GuideType.FormalityStronger, OneBtn.GetComponent<RectTransform>());
            NotificationManager.Instance.Add("ApplicationCMD_SUMMON_AUTO_RUN", OnAutoRun);
            // A new feature-hero group is built on every open for the current pool.
            _featureHeroGroup = new SummonFeatureHeroGroup(ViewRoot, confSummonGroups);
            clickHeroInfo = false;
            clickDropTip = false;
            clickFunctionDescription = false;
        }
        /// <summary>
        /// The notification payload must be a boxed bool. The unboxing cast throws for anything
        /// else.
        /// </summary>
        public void OnAutoRun(object auto)
        {
            canAutoRun = (bool)auto;
        }
        public string IconObjectDictionaryName;

        /// <summary>
        /// Async callback for event backgrounds. It builds the sprite from the
        /// IconObjectDictionaryName in effect when it runs, and does nothing if the load produced
        /// no object.
        /// </summary>
        private void LoadAssetCallback2(LoadAssetItem assetItem)
        {
            if (assetItem.Obj == null)
            {
                return;
            }
            Image_Mainbg.gameObject.SetActive(true);
            Image_Mainbg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconObjectDictionaryName, confSummonGroups.bgImage);
            m_needUnload.AddUnloadSprite(IconObjectDictionaryName);
        }

        /// <summary>
        /// Chooses the single-summon pricing. If the player holds at least tokenCnt of the pool's
        /// token, the button shows the token icon and count and IsCanFreeSummon is set. Otherwise
        /// it shows the gem price. It also fills the second token counter and decides whether the
        /// ten-summon toggle is visible.
        /// </summary>
        void RefreshBtn()
        {
            IsCanFreeSummon = false;
            var token = ItemModel.Instance.GetDataByKey(confSummonGroups.tokenSn);
            if (token != null && token.Num >= confSummonGroups.tokenCnt)
            {
                Image_Gem.gameObject.SetActive(false);
                OneCostTxt.gameObject.SetActive(false);
                TokenImage.transform.parent.gameObject.SetActive(true);
                TokenImage.gameObject.SetActive(true);
                CostTokenNum.gameObject.SetActive(true);

                TokenImage.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconType_Item, token.ConfItem.icon);
                m_needUnload.AddUnloadSprite(IconType.IconType_Item);
                // GetTokenSummonCount also sets IsShowTokenToggle, which the final line of this
                // method reads.
                CanSummonCount = GetTokenSummonCount(token.Num);
                if (CanSummonCount > 1)
                {
                    OneCostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")} x{CanSummonCount}";
                }
                else
                {
                    OneCostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")}";
                }
                // The displayed cost is CanSummonCount * 100 tokens. For example, CanSummonCount
                // 10 gives 1000, formatted by NumHelper.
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
                TokenImage.transform.parent.gameObject.SetActive(false);
            }

            ConfItem confitem = ConfItem.Get(confSummonGroups.tokenSn);
            if (confitem != null)
            {
                TokenImage2.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconType_Item, confitem.icon);
            }
            m_needUnload.AddUnloadSprite(IconType.IconType_Item);
            if (token != null)
            {
                CostTokenNum2.text = $"{token.Num}/{NumHelper.ToTokenSummonNumberString(CanSummonCount * 100, 1000)}";

                // The counter turns the first colour when the held tokens cover CanSummonCount *
                // 100 and the second colour otherwise. CanSummonCount is still 0 here only if the
                // token path has not run since OnOpen.
                if (token.Num >= CanSummonCount * 100)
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

            // The toggle appears only when tokens are enough for a summon and the step search
            // reached 10 or more. IsShowTokenToggle keeps its old value on the gem path, but
            // IsCanFreeSummon being false hides the toggle anyway.
            Toggle_Token.gameObject.SetActive(IsCanFreeSummon && IsShowTokenToggle);
        }

        /// <summary>
        /// Number of summons the token button sends. It is 1 unless the player's tokens reach a
        /// step of 10 or more and the saved toggle is on.
        /// </summary>
        int CanSummonCount;
        bool IsCanFreeSummon = false;
        bool IsShowTokenToggle = false;

        /// <summary>
        /// Walks the ascending steps and keeps the last step the tokens reach at 100 tokens per
        /// unit. For example, with steps [1, 10, 30] and 1500 tokens, it keeps 1, then 10, and
        /// stops at 30 because 1500 &lt; 3000. A result of 10 or more shows the toggle, and the
        /// step is returned only if the saved toggle is 1, otherwise 1.
        /// </summary>
        int GetTokenSummonCount(int mPlayerTokenNum)
        {

            int canSummonCount = 1;

            if (TokenSummonList != null)
            {
                for (int i = 0; i < TokenSummonList.Count; i++)
                {
                    if (mPlayerTokenNum < TokenSummonList[i] * 100)
                        break;
                    else
                        canSummonCount = TokenSummonList[i];
                }
            }
            if (canSummonCount >= 10)
            {
                IsShowTokenToggle = true;
                if (PlayerPrefs.GetInt($"{PlayerModel.Instance.ID}_{GlobalConstants.SUMMON_TOKEN_TEN}", 0) == 1)
                {
                    return canSummonCount;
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

        private void OnCloseShowPanel()
        {
            IsStopAutoRun = false;
        }
        /// <summary>
        /// With enough tokens, summons at once in mode 2 with CanSummonCount and sets SummonType to
        /// 2. Otherwise it checks gems and, after confirmation, sends mode 3 with SummonType 1.
        /// </summary>
        void OnOneBtn(object obj)
        {
            if (IsCanFreeSummon)
            {
                global::SummonModel.Instance.SummonType = 2;
                global::SummonModel.Instance.SendSummon(confSummonGroups.sn, 2, CanSummonCount);
            }
            else
            {
                if (!GemIsEnu(confSummonGroups.diamondCost))
                    return;
                global::SummonModel.Instance.SummonType = 1;
                WindowManager.ShowWindow(WindowID.WindowID_TwiceTokenConfirm, new Window_TwiceTokenConfirmScript.Param
                {
                    Action_Confirm = () =>
                    {
                        global::SummonModel.Instance.SendSummon(confSummonGroups.sn, 3);
                    },
                    NeedGemNum = confSummonGroups.diamondCost
                });
            }
        }

        /// <summary>
        /// Same gem-check and confirmation flow as the single gem summon, using diamond10Cost and
        /// mode 4. The gems are not deducted here. SendSummon is only called from the confirm
        /// action.
        /// </summary>
        void OnTenBtn(object obj)
        {
            if (!GemIsEnu(confSummonGroups.diamond10Cost))
                return;
            global::SummonModel.Instance.SummonType = 1;
            WindowManager.ShowWindow(WindowID.WindowID_TwiceTokenConfirm, new Window_TwiceTokenConfirmScript.Param
            {
                Action_Confirm = () =>
                {
                    global::SummonModel.Instance.SendSummon(confSummonGroups.sn, 4);
                },
                NeedGemNum = confSummonGroups.diamond10Cost
            });
        }

        /// <summary>
        /// Thirty-summon variant of the same flow, using diamond30Cost and mode 5.
        /// </summary>
        void OnTen3Btn(object obj)
        {
            if (!GemIsEnu(confSummonGroups.diamond30Cost))
                return;
            global::SummonModel.Instance.SummonType = 1;
            WindowManager.ShowWindow(WindowID.WindowID_TwiceTokenConfirm, new Window_TwiceTokenConfirmScript.Param
            {
                Action_Confirm = () =>
                {
                    global::SummonModel.Instance.SendSummon(confSummonGroups.sn, 5);
                },
                NeedGemNum = confSummonGroups.diamond30Cost
            });
        }

        /// <summary>
        /// Sn of the centred carousel entry. It is written by OnSnapNearestChanged and
        /// OnHeroInfoBtn, and it may be a hero or a troop sn.
        /// </summary>
        int herosn;
        /// <summary>
        /// These flags are reset in OnOpen, so each analytics event is sent at most once per
        /// opening.
        /// </summary>
        bool clickHeroInfo;
        bool clickDropTip;
        bool clickFunctionDescription;
        /// <summary>
        /// Opens the info window for the centred entry and stops auto-advance until
        /// ApplicationCMD_CLOSE_SUMMON_CHECK clears it. An sn with a ConfHero row is shown as a
        /// hero at its last titleLv and maxTitle, with the view type chosen by priority 600. Any
        /// other sn is looked up as a troop at maxLevel.
        /// </summary>
        void OnHeroInfoBtn(object obj)
        {
            IsStopAutoRun = true;
            this.herosn = GetDataByIndex(mLoopListView.CurSnapNearestItemIndex);
            ConfHero confHero = ConfHero.Get(this.herosn);
            if (confHero != null)
            {
                HeroData heroData = new HeroData();
                var titleLv = confHero.titleLv[confHero.titleLv.Length - 1];

                heroData.InitDataBySn(this.herosn, titleLv, confHero.maxTitle);
                if (confSummonGroups.priority == 600)
                {
                    WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param
                    {
                        HeroData = heroData,
                        OpenHeroInfoType = OpenHeroInfoType.SummonFeature600View
                    });
                }
                else
                {
                    WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param
                    {
                        HeroData = heroData,
                        OpenHeroInfoType = OpenHeroInfoType.SummonFeature500View
                    });
                }
            }
            else
            {
                var confTroop = ConfTroops.Get(this.herosn);
                TroopData troopData = new TroopData();
                troopData.InitDataByListID(this.herosn, confTroop.maxLevel);
                WindowManager.ShowWindow(WindowID.WindowID_TroopInfo, new Window_TroopInfoScript.Param
                {
                    TroopData = troopData,
                    OpenTroopInfoType = OpenTroopInfoType.Summon
                });
            }

            if (!clickHeroInfo)
            {
                clickHeroInfo = true;
                DataCollectionManager.Instance.SummonClickDataCollection(DCEvent.Summon_ClickSummonWildernessPipes, confSummonGroups.sn, "Click HeroInfo", 0, this.herosn);
            }
        }

        /// <summary>
        /// Box tip. The localized format gets getGiftNum and the remaining box count
        /// leftWildernessBoxs.
        /// </summary>
        void OnRect_BoxBtn(object obj)
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("summon_reward_title_001"),
                string.Format(LanguageManager.Instance.GetLanguageText("summon_item_chest_tips_desc_009"), confSummonGroups.getGiftNum, serverData.leftWildernessBoxs),
                new Vector2(BoxIconImage.transform.position.x + 0.2f, BoxIconImage.transform.position.y + 0.2f));
        }

        /// <summary>
        /// Rate tip. Pools with mutex 1 or 2 show only the main rate section, and all others add
        /// the month and secret rate sections.
        /// </summary>
        void OnDropTipBtn(object obj)
        {
            if (confSummonGroups.mutex == 1 || confSummonGroups.mutex == 2)
            {
                TipManager.Instance.ShowSummonTip(LanguageManager.Instance.GetLanguageText(confSummonGroups.rateTipsTitle),
                    string.Format(LanguageManager.Instance.GetLanguageText(confSummonGroups.rateTipsDesc), confSummonGroups.rateTipsValue), "", "", "", "",
                    new Vector2(DropTipBtn.transform.position.x + 1.2f, DropTipBtn.transform.position.y - 0.2f));
            }
            else
            {
                TipManager.Instance.ShowSummonTip(LanguageManager.Instance.GetLanguageText(confSummonGroups.rateTipsTitle),
                    string.Format(LanguageManager.Instance.GetLanguageText(confSummonGroups.rateTipsDesc), confSummonGroups.rateTipsValue),
                    LanguageManager.Instance.GetLanguageText(confSummonGroups.monthRateTitle),
                    string.Format(LanguageManager.Instance.GetLanguageText(confSummonGroups.monthRateDesc), confSummonGroups.monthRateValue),
                    LanguageManager.Instance.GetLanguageText(confSummonGroups.secretRateTitle),
                    string.Format(LanguageManager.Instance.GetLanguageText(confSummonGroups.secretRateDesc), confSummonGroups.secretRateValue),
                    new Vector2(DropTipBtn.transform.position.x + 1.2f, DropTipBtn.transform.position.y - 0.2f));
            }
            if (!clickDropTip)
            {
                clickDropTip = true;
                DataCollectionManager.Instance.SummonClickDataCollection(DCEvent.Summon_ClickSummonWildernessPipes, confSummonGroups.sn, "Click DropTip");
            }
        }


        /// <summary>
        /// Returns true when the player has at least costGem gems, without spending them. When they
        /// fall short, it opens a notice whose OK opens the gem shop, hides this window, and
        /// reopens it when the shop closes, and it returns false so the caller stops.
        /// </summary>
        bool GemIsEnu(int costGem)
        {
            if (PlayerModel.Instance.Gem < costGem)
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
                {
                    OK = () =>
                    {
                        WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param
                        {
                            OpenShopType = OpenShopType.Gem,
                            CloseCallBack = () =>
                            {
                                WindowManager.ShowWindow(WindowID.WindowID_WildernessInfo);
                            }
                        });

                        WindowManager.HideWindow(WindowID.WindowID_WildernessInfo);
                    },
                    TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12"),
                    InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13"),
                    OpenType = OpenTwiceNotarizeType.GemDiffent,
                    OKID = "insufficient_gems_panel_btn_001"
                });
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Redraws the bottom panel for the item nearest the snap centre. A ConfHero row means a
        /// hero: it shows the attack, defence and HP texts, computed at maxTitle and the last
        /// titleLv entry with 0 for the last two arguments, plus the family icon when family &gt;
        /// 0. Otherwise the sn is treated as a troop and Rect_TroopProperty shows its stats, which
        /// assumes ConfTroops has that sn.
        /// </summary>
        void OnSnapNearestChanged(LoopListView2 listView, LoopListViewItem2 item)
        {
            herosn = GetDataByIndex(listView.CurSnapNearestItemIndex);
            ConfHero confHero = ConfHero.Get(this.herosn);
            if (confHero != null)
            {
                Rect_TroopProperty.gameObject.SetActive(false);
                Rect_Hero_Att2.SetActive(true);
                AtkTxt.transform.parent.gameObject.SetActive(true);
                HeroRelutionImg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconType_HeroRelationItem, $"{confHero.relation}_1");
                m_needUnload.AddUnloadSprite(IconType.IconType_HeroRelationItem);
                // Lights the first star count icons of five. For example, star 3 shows icons 0 to
                // 2 and hides 3 and 4.
                for (int i = 0; i < 5; i++)
                {
                    this.StarList[i].SetActive(i < confHero.star);
                }
                int titleLv = confHero.titleLv[confHero.titleLv.Length - 1];
                NameTxt.text = LanguageManager.Instance.GetLanguageText(confHero.name);

                AtkTxt.text = BattleLogic.BattleLogicUtils.getBaseAtk(confHero, confHero.maxTitle, titleLv, 0, 0).ToString();
                DefTxt.text = BattleLogic.BattleLogicUtils.getBaseDef(confHero, confHero.maxTitle, titleLv, 0, 0).ToString();
                HpTxt.text = BattleLogic.BattleLogicUtils.getBaseHp(confHero, confHero.maxTitle, titleLv, 0, 0).ToString();

                if (confHero.family > 0)
                {
                    Family_Rect.SetActive(true);
                    var confFamily = ConfFamily.Get(confHero.family);
                    Image_FamilyIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconType_Family, confFamily.icon);
                    m_needUnload.AddUnloadSprite(IconType.IconType_Family);
                    // The hero config is attached to the icon as the click parameter, so
                    // OnFamilyClick can build the tip without looking up the centred item again.
                    UIEventListener.Get(Image_FamilyIcon.gameObject, confHero).onClickWithParam = OnFamilyClick;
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
                ConfTroops troopsData = ConfTroops.Get(this.herosn);
                HeroRelutionImg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconType_HeroRelationItem, $"{troopsData.relation}_1");
                m_needUnload.AddUnloadSprite(IconType.IconType_HeroRelationItem);
                for (int i = 0; i < 5; i++)
                {
                    this.StarList[i].SetActive(i < troopsData.star);
                }
                Rect_TroopProperty.Init(troopsData);
                NameTxt.text = LanguageManager.Instance.GetLanguageText(troopsData.name);
            }
        }

        /// <summary>
        /// Builds the family tip from localized texts. Family sn 10 formats bonus1 with four rate
        /// values and one skill key; other families show bonus1 and bonus2 as plain text.
        /// </summary>
        void OnFamilyClick(GameObject go, object parameter)
        {
            ConfHero conf = parameter as ConfHero;
            if (conf == null)
            {
                return;
            }
            ConfFamily confFamily = ConfFamily.Get(conf.family);
            if (confFamily != null)
            {
                string tips = string.Empty;
                tips = LanguageManager.Instance.GetLanguageText("family_tip_description") + "\r\n\n";
                tips += LanguageManager.Instance.GetLanguageText(confFamily.bonusDes2) + "\r\n";

                if (confFamily.sn == 10)
                {
                    // 火灵技能特殊处理
                    string[] speedRateKeys = { "DRAGONSLAYER_GEM_SKILL_VFAST_RATE", "DRAGONSLAYER_GEM_SKILL_FAST_RATE", "DRAGONSLAYER_GEM_SKILL_AVG_RATE", "DRAGONSLAYER_GEM_SKILL_SLOW_RATE" };
                    var skillKeys = ConfigExtend.GetStringArr(ConfConstants.Get("DRAGONSLAYER_GEM_SKILL_KEY"));
                    var speedKey = ConfigExtend.ManaSpeed(conf);
                    // ManaSpeed picks one of the four rate constants, so it must return 0 to 3.
                    // The values at indices 1 to 4 are used below, so each constant needs at least
                    // five entries.
                    var effectValues = ConfigExtend.GetIntegerArr(ConfConstants.Get(speedRateKeys[speedKey]));
                    // Maps the hero's star to a skill key, clamped to the list. For example, star
                    // 5 gives index 2, and star 2 or lower gives index 0.
                    var index = Mathf.Clamp(conf.star - 3, 0, skillKeys.Count - 1);
                    // bonus1
                    if (!string.IsNullOrEmpty(confFamily.bonus1))
                    {
                        tips += "\r\n· ";
                        tips += string.Format(LanguageManager.Instance.GetLanguageText(confFamily.bonus1), effectValues[1],
                        effectValues[2], effectValues[3], effectValues[4], skillKeys[index]);
                    }

                    // bonus2
                    if (!string.IsNullOrEmpty(confFamily.bonus2))
                    {
                        tips += "\r\n· ";
                        tips += LanguageManager.Instance.GetLanguageText(confFamily.bonus2);
                    }
                }
                else
                {
                    // bonus1
                    if (!string.IsNullOrEmpty(confFamily.bonus1))
                    {
                        tips += "\r\n· ";
                        tips += LanguageManager.Instance.GetLanguageText(confFamily.bonus1);
                    }

                    // bonus2
                    if (!string.IsNullOrEmpty(confFamily.bonus2))
                    {
                        tips += "\r\n· ";
                        tips += LanguageManager.Instance.GetLanguageText(confFamily.bonus2);

                    }
                }

                TipManager.Instance.ShowFamilyTip(LanguageManager.Instance.GetLanguageText(confFamily.name), tips, new Vector2(254, -271));
            }
        }


        /// <summary>
        /// Supplies carousel items. Indexes outside 0 to mPageCount - 1 return null. Entries with a
        /// ConfHero row use the "ItemHero" prefab, and all others use "ItemTroop", so both prefab
        /// names must be registered on the list view.
        /// </summary>
        LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int pageIndex)
        {
            if (pageIndex < 0 || pageIndex >= mPageCount)
            {
                return null;
            }
            HeroId = GetDataByIndex(pageIndex);
            LoopListViewItem2 item;
            if (ConfHero.Get(HeroId) != null)
            {
                item = listView.NewListViewItem("ItemHero");
                item.GetComponent<SummonCardItem>().Init(HeroId, confSummonGroups.sn, false);
            }
            else
            {
                item = listView.NewListViewItem("ItemTroop");
                item.GetComponent<SummonTroopItem>().Init(HeroId, confSummonGroups.sn);
            }

            return item;
        }

        /// <summary>
        /// Turns a page index into an entry sn through SummonModel. Mutex 1 passes both the pool sn
        /// and the troop group, mutex 2 only the troop group, and any other value only the pool sn.
        /// Callers decide hero or troop by whether ConfHero.Get finds the sn.
        /// </summary>
        int GetDataByIndex(int pageIndex)
        {
            if (confSummonGroups.mutex == 1)
            {
                return global::SummonModel.Instance.GetGroupHeroAndTroopIndex(pageIndex, confSummonGroups.sn, confSummonGroups.troopGroupId);
            }
            else if (confSummonGroups.mutex == 2)
            {
                return global::SummonModel.Instance.GetGroupTroopIndex(pageIndex, confSummonGroups.troopGroupId);
            }
            return global::SummonModel.Instance.GetGroupHeroIndex(pageIndex, confSummonGroups.sn);
        }

        float oldTime = 0;
        private float startPosX;//开始拖拽时拖拽的初始位置
        /// <summary>
        /// Runs every frame through RunTimer. It first refreshes snap distances so the scaling
        /// below uses this frame's positions.
        /// </summary>
        void LateUpdate()
        {
            if (!base.ViewRoot.activeSelf)
            {
                return;
            }
            mLoopListView.UpdateAllShownItemSnapData();
            var count = mLoopListView.ShownItemCount;
            for (int i = 0; i < count; i++)
            {
                var item = mLoopListView.GetShownItemByIndex(i);
                var cardItem = item.GetComponent<SummonCardItem>();
                if (cardItem)//如果item是表示抽到的hero
                {
                    // Scale falls by 0.001 per unit of distance from the snap centre and is
                    // clamped to 0.5 to 1. For example, 200 units gives 0.8, and 600 units gives
                    // 0.4, which becomes 0.5.
                    float scale = 1 - Mathf.Abs(item.DistanceWithViewPortSnapCenter) / 1000; //缩放
                    scale = Mathf.Clamp(scale, 0.5f, 1f);
                    cardItem.mContentRootObj.transform.localScale = new Vector3(scale, scale, 1);
                    cardItem.EffectObj.transform.localScale = new Vector3(scale * 1.5f, scale * 1.5f, 1);
                    cardItem.UpdateColor(scale);
                    // The canvas order changes only at the edges: 24 above scale 0.9, and 23 at
                    // 0.5. Between those, the card keeps its last setting.
                    if (scale > 0.9f)
                    {
                        cardItem.UpdateCanvas(24);
                    }
                    if (scale <= 0.5f)
                    {
                        cardItem.UpdateCanvas(23);
                    }
                }
                else//如果item是表示抽到的troop或weapon
                {
                    var troopItem = item.GetComponent<SummonTroopItem>();
                    float scale1 = 1 - Mathf.Abs(item.DistanceWithViewPortSnapCenter) / 1000; //缩放
                    scale1 = Mathf.Clamp(scale1, 0.5f, 1f);
                    troopItem.mContentRootObj.transform.localScale = new Vector3(scale1, scale1, 1);
                    troopItem.EffectObj.transform.localScale = new Vector3(scale1 * 1.5f, scale1 * 1.5f, 1);
                    troopItem.UpdateColor(scale1);

                    //缩放同时为item增加渐变
                    float alpha1 = 1 - Mathf.Abs(item.DistanceWithViewPortSnapCenter) / 500;
                    // Troop effects fade twice as fast as they shrink. For example, 250 units
                    // gives alpha 0.5, and 500 or more gives 0.
                    alpha1 = Mathf.Clamp(alpha1, 0f, 1f);
                    troopItem.EffectObj.GetComponent<CanvasGroup>().alpha = alpha1;
                }
            }

            // Auto-advance moves the snap target one item forward every five unscaled seconds.
            // Resetting DragTime keeps it from firing on every later frame.
            if (Time.unscaledTime - DragTime > 5 && !IsStopAutoRun && canAutoRun)
            {
                DragTime = Time.unscaledTime;
                mLoopListView.SetSnapTargetItemIndex(mLoopListView.CurSnapNearestItemIndex + 1);
            }

            // This block runs at most once per unscaled second. The cooldown is in milliseconds
            // and drops by 1000 per tick, so 3500 becomes 2500, shown as 2 seconds because of the
            // integer division by 1000. When it reaches 0 or less, the label resets to
            // "0/getGiftNum".
            if (Time.unscaledTime - oldTime >= 1f)
            {
                oldTime = Time.unscaledTime;


                if (serverData.epicBoxCdTime > 0)
                {
                    serverData.epicBoxCdTime -= 1000;
                    Slider_Box.value = 0;
                    Text_BoxProgressNums.text = TimeHelper.ToTimeText4((int)(serverData.epicBoxCdTime / 1000));
                    if (serverData.epicBoxCdTime <= 0)
                    {
                        Text_BoxProgressNums.text = string.Format("{0}/{1}", 0, confSummonGroups.getGiftNum);
                    }
                }
            }
        }

        /// <summary>
        /// Restarts the five-second auto-advance delay whenever the player starts dragging.
        /// </summary>
        void OnBeginDrag()
        {
            DragTime = Time.unscaledTime;
            //获取当前鼠标或者手指的位置
            startPosX = UnityUtil.GetInputPos().x;
        }

        void OnDraging()
        {

        }

        /// <summary>
        /// Chooses the snap target from the horizontal release velocity and the current item's
        /// left-top corner in the viewport. Speeds under 60 snap back to the current item.
        /// Otherwise a positive velocity moves to index - 1 and a negative one to index + 1, unless
        /// the corner lies on the side the swipe is leaving, in which case the current item is
        /// kept.
        /// </summary>
        void OnEndDrag()
        {
            startPosX -= UnityUtil.GetInputPos().x;//计算拖拽的距离
            var speedX = mLoopListView.ScrollRect.velocity.x;
            int index = mLoopListView.CurSnapNearestItemIndex;
            LoopListViewItem2 currentitem = mLoopListView.GetShownItemByItemIndex(index);
            if (currentitem == null)//如果获取不到这里面的东西
            {
                // With no shown item at the nearest index, snap data is cleared so no target is
                // pursued.
                mLoopListView.ClearSnapData();
                return;
            }
            if (Mathf.Abs(speedX) < 60)//如果移动速度小于60就归中 （水平拖拽）
            {
                mLoopListView.SetSnapTargetItemIndex(index);
                return;
            }

            Vector3 pos = mLoopListView.GetItemCornerPosInViewPort(currentitem, ItemCornerEnum.LeftTop);

            if (pos.x > 0)//item在视野左边
            {
                if (speedX > 0)//右滑
                {
                    mLoopListView.SetSnapTargetItemIndex(index - 1);

                }
                else if (speedX < 0)
                {
                    mLoopListView.SetSnapTargetItemIndex(index);
                }
            }
            else if (pos.x < 0)//item在视野右边 
            {
                if (speedX > 0)//右滑
                {
                    mLoopListView.SetSnapTargetItemIndex(index);

                }
                else if (speedX < 0)
                {
                    mLoopListView.SetSnapTargetItemIndex(index + 1);
                }
            }
            else
            {
                if (speedX > 0)//右滑
                {
                    mLoopListView.SetSnapTargetItemIndex(index - 1);

                }
                else if (speedX < 0)
                {
                    mLoopListView.SetSnapTargetItemIndex(index + 1);
                }
            }
        }

        /// <summary>
        /// Removes the guide targets registered on the one-summon button, releases the sprites
        /// recorded in m_needUnload through OnCloseClearRes, and drops the auto-run listener added
        /// in OnOpen.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            GuideManager.Instance.Remove(GuideType.GuideTypePrimarySummon);
            GuideManager.Instance.Remove(GuideType.GuideTypePrimaryOpen);
            GuideManager.Instance.Remove(GuideType.FormalityStronger);
            base.OnCloseClearRes();
            NotificationManager.Instance.Remove("ApplicationCMD_SUMMON_AUTO_RUN", OnAutoRun);
        }
    }
}
