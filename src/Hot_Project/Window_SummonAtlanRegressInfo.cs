/*
 * Shows one summon banner as a horizontally snapping hero carousel, along with its token cost,
 * balance and a single or ten-pull button. OnOpen takes a banner index from the window data and
 * reads both the server summon entry and its config. It then sets up the looping list once,
 * centres it, loads the background and subscribes to notifications that OnClose later removes.
 * LateUpdate scales and fades the visible cards by their distance from the snap centre, and
 * advances the carousel by one card whenever five unscaled seconds pass with no drag.
 * OnSnapNearestChanged fills the hero detail panel for whichever card sits nearest the centre.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using msg;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using SuperScrollView;

namespace Hot_Project
{
    public class Window_SummonAtlanRegressInfo : UIWindow
    {
        /// <summary>
        /// Page count for the looping list. It is large enough that the carousel seems endless,
        /// since OnOpen starts in the middle at index 5,000,000 and GetGroupHeroIndex maps any page
        /// to a hero.
        /// </summary>
        private int mPageCount = 10000000;

        public LoopListView2 mLoopListView;

        private GameButton GameButton_Close;
        private GameButton GameButton_Details;
        private TextMeshProUGUI text_Title;
        private TextMeshProUGUI text_SummonDesc;
        private List<GameObject> StarList = new List<GameObject>();
        private List<LemuriaFeatureCard> FeatrueHeroList = new List<LemuriaFeatureCard>();

        private TextMeshProUGUI ListDescTxt;
        private TextMeshProUGUI AtkTxt;
        private TextMeshProUGUI DefTxt;
        private TextMeshProUGUI HpTxt;
        private TextMeshProUGUI NameTxt;
        private TextMeshProUGUI MaxDescTxt;

        private GameButton OneBtn;

        private Image Image_Background;

        private TextMeshProUGUI OneCostDescTxt;
        private Image OneTokenImage;
        private TextMeshProUGUI OneCostTokenNum;

        private Image OneTokenImage2;
        private TextMeshProUGUI OneCostTokenNum2;

        /// <summary>
        /// Config for the banner being shown. It is set in OnOpen, and most handlers read it
        /// without a null check, so they depend on OnOpen having run first.
        /// </summary>
        private ConfSummonGroups confSummonGroups;
        private int HeroId;

        private Toggle Toggle_FastSummon;

        private Image HeroRelutionImg;

        private GameObject Rect_Hero_Att2;

        private DSummonInfo serverData;
        /// <summary>
        /// Index into SummonInfo.summons. It is kept across openings, so a reopen with no Data,
        /// such as from the shop close callback, shows the same banner again.
        /// </summary>
        private int oldIndex;

        private bool isInit = false;
        /// <summary>
        /// Unscaled time of the last drag start or auto advance. LateUpdate compares it with the
        /// current time to decide when to step the carousel.
        /// </summary>
        private float DragTime = 0f;

        private GameButton HeroInfoBtn;

        private GameButton DropTipBtn;

        /// <summary>
        /// Set when the hero info window opens, to pause auto advance. It is cleared only by the
        /// ApplicationCMD_CLOSE_SUMMON_CHECK notification.
        /// </summary>
        private bool IsStopAutoRun;

        private GameButton Rect_SummonToken;
        private GameButton GameButton_SummonToken;
        private UnityEngine.UI.Text Text_SummonTokenNum;
        private Image Image_SummonToken;

        private Image Image_FamilyIcon;
        private GameObject Family_Rect;

        private float oldTime;
        protected override bool IsFullScreen => true;

        /// <summary>
        /// Toggled by the ApplicationCMD_SUMMON_AUTO_RUN notification. Auto advance also needs this
        /// flag to be true.
        /// </summary>
        private bool canAutoRun = true;
        protected override void OnInit()
        {
            base.OnInit();
            mLoopListView = FindChildComponent<LoopListView2>("ScrollView");
            // Subscribes LateUpdate to the global timer. It runs every frame for as long as the
            // subscription lasts, so LateUpdate returns early while ViewRoot is inactive.
            RunTimer.Instance.OnLateUpdate += LateUpdate;
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            GameButton_Details = FindChildComponent<GameButton>("Rect_Top/GameButton_Details");
            text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/text_Title");
            text_SummonDesc = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Title/SummonDescText");
            Text_SummonTokenNum = FindChildComponent<Text>("Rect_Top/Rect_SummonToken/Text_SummonTokenNum");
            Rect_SummonToken = FindChildComponent<GameButton>("Rect_Top/Rect_SummonToken");
            GameButton_SummonToken = FindChildComponent<GameButton>("Rect_Top/Rect_SummonToken/GameButton_SummonToken");
            Image_SummonToken = FindChildComponent<Image>("Rect_Top/Rect_SummonToken/Image_SummonToken");
            Image_Background = FindChildComponent<Image>("Image_Background");
            // Closing hides this window and returns to the main summon window. NoRequest is set so
            // that window opens without asking the server again, and OnBack does the same.
            GameButton_Close.AddListener((p) =>
            {
                WindowManager.HideWindow(HotWindowType.Window_SummonAtlanRegressInfo);
                WindowManager.ShowWindow(WindowID.WindowID_Summon, new Window_Summon.Param { IsHomeScreenEnter = true, NoRequest = true });
            });

            DropTipBtn = FindChildComponent<GameButton>("Rect_Top/DropTipBtn");
            var StarListTrans = FindChildComponent<Transform>("Rect_Down/StarObj");
            // Collects every child of StarObj in order. OnSnapNearestChanged indexes the first
            // five, so the prefab needs at least five star children.
            for (var i = 0; i < StarListTrans.childCount; i++)
            {
                StarList.Add(StarListTrans.GetChild(i).gameObject);
            }

            HeroInfoBtn = FindChildComponent<GameButton>("Rect_Down/HeroInfoBtn");
            ListDescTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/ListDescTxt");
            AtkTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Hero_Att/AtkTxt");
            DefTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Hero_Att/DefTxt");
            HpTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/Rect_Hero_Att/HpTxt");
            Rect_Hero_Att2 = FindChild("Rect_Down/Rect_Hero_Att2");
            NameTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/NameTxt");
            MaxDescTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/MaxDescTxt");

            OneBtn = FindChildComponent<GameButton>("Rect_Down/OneBtn");
            OneCostDescTxt = FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/Txt");
            OneCostTokenNum = FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/HaveToken/CostTokenNum");
            OneTokenImage = FindChildComponent<Image>("Rect_Down/OneBtn/HaveToken/TokenImage");
            OneCostTokenNum2 = FindChildComponent<TextMeshProUGUI>("Rect_Down/OneBtn/HaveToken/CostTokenNum2");
            OneTokenImage2 = FindChildComponent<Image>("Rect_Down/OneBtn/HaveToken/TokenImage2");

            Toggle_FastSummon = FindChildComponent<Toggle>("Rect_Down/Spam");

            HeroRelutionImg = FindChildComponent<Image>("Rect_Down/HeroRelutionImg");

            Image_FamilyIcon = FindChildComponent<Image>("Rect_Down/FamilyRect/Image_FamilyIcon");
            Family_Rect = FindChild("Rect_Down/FamilyRect");

            // Looks up four feature cards named FeatureHero1 to FeatureHero4. OnOpen fills them
            // from otherFeatureHeroId.
            for (int i = 1; i <= 4; i++)
            {
                var FeatureHero = FindChildComponent<LemuriaFeatureCard>($"FeatureHero/FeatureHero{i}");
                FeatrueHeroList.Add(FeatureHero);
            }

            OneBtn.AddListener(OnOneBtn);
            HeroInfoBtn.AddListener(OnHeroInfoBtn);
            DropTipBtn.AddListener(OnDropTipBtn);
            GameButton_Details.AddListener(OnGameButton_Details);

            Rect_SummonToken.onEnableClick.AddListener(onHandleTokenTips);
            GameButton_SummonToken.onEnableClick.AddListener(onHandleSummonTokenBtn);
            Toggle_FastSummon.onValueChanged.AddListener(OnTokenToggleValueChanged);
        }

        /// <summary>
        /// Opens the shop on its token page. The close callback reopens this window without Data,
        /// so OnOpen reuses oldIndex and the balance refreshes.
        /// </summary>
        private void onHandleSummonTokenBtn()
        {
            WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param
            {
                OpenShopType = OpenShopType.Token,
                CloseCallBack = () =>
                {
                    WindowManager.ShowWindow(HotWindowType.Window_SummonAtlanRegressInfo);
                }
            });
        }

        /// <summary>
        /// Shows the item tip for the banner's token next to the token counter. The item is built
        /// with quantity 1, and the tip is offset down and to the left of the button.
        /// </summary>
        private void onHandleTokenTips()
        {
            if (confSummonGroups == null)
            {
                return;
            }

            var mConfItem = ConfItem.Get(confSummonGroups.tokenSn);
            if (mConfItem != null)
            {
                ItemData itemData = new ItemData();
                itemData.InitDataBySn(mConfItem.sn, 1);
                TipManager.Instance.ShowItemTip(itemData, new Vector2(Rect_SummonToken.transform.position.x - 0.4f,
                    Rect_SummonToken.transform.position.y - 0.7f));
            }
        }
        /// <summary>
        /// Saves the ten-pull choice under a key made from the player ID and SUMMON_TOKEN_TEN,
        /// storing 1 for on and 0 for off. It then calls RefreshBtn so the cost text switches
        /// between the single and ten-pull amounts.
        /// </summary>
        private void OnTokenToggleValueChanged(bool isOn)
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
        
        /// <summary>
        /// Updates the top token icon and balance. It runs on open and on every
        /// ApplicationCMD_REFRESH_TOKEN notification. If the player has no entry for the token, it
        /// shows 0 and hides the ten-pull toggle.
        /// </summary>
        private void InitTokenUI()
        {
            if (confSummonGroups == null)
            {
                return;
            }

            var mConfItem = ConfItem.Get(confSummonGroups.tokenSn);
            if (mConfItem != null)
            {
                Image_SummonToken.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ItemIcon, mConfItem.icon);
                m_needUnload.AddUnloadSprite(IconType.ItemIcon);
            }

            var data = ItemModel.Instance.GetDataByKey(confSummonGroups.tokenSn);
            if (data == null)
            {
                Text_SummonTokenNum.text = "0";
                Toggle_FastSummon.gameObject.SetActive(false);
                return;
            }

            Text_SummonTokenNum.text = data.Num.ToString();
            Toggle_FastSummon.gameObject.SetActive(GetMaxSummonCount() >= 10); //足够抽十次才显示
        }

        /// <summary>
        /// Expects Data to be an int index into the server summon list. The list view is created
        /// only on the first open, and later opens reuse it and only recentre it.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            if (Data != null)
            {
                oldIndex = (int)Data;
            }

            serverData = Singleton<global::SummonModel>.Instance.SummonInfo.summons[oldIndex];
            confSummonGroups = ConfSummonGroups.Get(serverData.summonSn);

            if (!isInit)
            {
                LoopListViewInitParam initParam = LoopListViewInitParam.CopyDefaultInitParam();
                // Sets mSnapVecThreshold on the init parameters. The drag and snap callbacks below
                // are attached before InitListView, so they are in place when the list first
                // builds.
                initParam.mSnapVecThreshold = 99999;
                mLoopListView.mOnBeginDragAction = OnBeginDrag;
                mLoopListView.mOnDragingAction = OnDraging;
                mLoopListView.mOnEndDragAction = OnEndDrag;
                mLoopListView.mOnSnapNearestChanged = OnSnapNearestChanged;
                mLoopListView.InitListView(mPageCount, OnGetItemByIndex, initParam);
                isInit = true;
            }

            // Starts in the middle of the page range so the player can scroll far in either
            // direction.
            int centerIndex = mPageCount / 2;

            // For these banner kinds, the scan moves the start forward to the first page showing
            // the first feature hero. It checks up to dropCount pages, which defaults to 100 or is
            // the size of the banner's drop troop list when one exists. If no page matches, the
            // centre index stays as it was.
            if (confSummonGroups.mutex > 3 ||
                (confSummonGroups.mutex == 3 && confSummonGroups.priority == 400))
            {
                int dropCount = 100;
                if (Singleton<global::SummonModel>.Instance.SummonResultDropTroopDic.ContainsKey(confSummonGroups.sn))
                {
                    dropCount = Singleton<global::SummonModel>.Instance.SummonResultDropTroopDic[confSummonGroups.sn].Count;
                }

                for (int i = centerIndex; i < centerIndex + dropCount; i++)
                {
                    if (Singleton<global::SummonModel>.Instance.GetGroupHeroIndex(i, confSummonGroups.sn) ==
                        confSummonGroups.featureHeroId[0])
                    {
                        centerIndex = i;
                        break;
                    }
                }
            }

            // Cleared first, so LoadAssetCallback2 and the unload list only use a dictionary name
            // set during this open.
            IconObjectDictionaryName = string.Empty;
            if (!string.IsNullOrEmpty(confSummonGroups.bgImage))
            {
                //新增Event类型判断，为变动图片
                var shortName = confSummonGroups.bgImage;
                // Takes the text after the last underscore as a month suffix. For example,
                // "Ui_summon_bg_event_7" gives "7" and loads the asset dictionary
                // "SummonMonthAddEvent_7" asynchronously. The background stays hidden until
                // LoadAssetCallback2 assigns the sprite. With no underscore, LastIndexOf returns
                // -1, so the whole name is tested and TryParse fails.
                var lIndex = shortName.LastIndexOf("_") + 1;
                var month = shortName.Substring(lIndex, shortName.Length - lIndex);
                if (shortName.StartsWith("Ui_summon_bg_event") && int.TryParse(month, out var monthNum))
                {
                    Image_Background.gameObject.SetActive(false);
                    IconObjectDictionaryName = string.Format("SummonMonthAddEvent_{0}", monthNum);
                    AssetItemManager_IconObjectDictionary.Instance.LoadOneAssetItemAsync(IconObjectDictionaryName,
                        LoadAssetCallback2);
                }
                else
                {
                    Image_Background.gameObject.SetActive(true);
                    Image_Background.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Background, confSummonGroups.bgImage);
                    m_needUnload.AddUnloadSprite(IconType.Background);
                }
            }
            else
            {
                Image_Background.gameObject.SetActive(false);
            }

            // Jumps to the chosen card and finishes the snap at once, so the window opens already
            // centred with no scroll animation.
            mLoopListView.MovePanelToItemIndex(centerIndex, 0);
            mLoopListView.FinishSnapImmediately();
            #region Token

            InitTokenUI();
            // Registers notification handlers on every open. OnClose removes each one so they do
            // not pile up across openings.
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", InitTokenUI);
            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_SUMMON_BUTTON", RefreshBtn);
            #endregion

            // Resets the auto-advance timer so the first automatic step comes five seconds after
            // opening.
            DragTime = Time.unscaledTime;
            text_Title.text = LanguageManager.Instance.GetLanguageText(confSummonGroups.name);
            text_SummonDesc.text = LanguageManager.Instance.GetLanguageText(confSummonGroups.tip);
            ListDescTxt.text = LanguageManager.Instance.GetLanguageText(confSummonGroups.resultLanguage);
            // Fills the feature cards up to the shorter of the config array and the four cards.
            // Any extra cards keep whatever they last showed.
            for (int i = 0; i < confSummonGroups.otherFeatureHeroId.Length && i < FeatrueHeroList.Count; i++)
            {
                FeatrueHeroList[i].Init(confSummonGroups.otherFeatureHeroId[i]);
            }

            RefreshBtn();
            // Called directly with a null item so the hero detail panel matches the centred card
            // before any snap event fires. Only listView is read, so a null item is fine.
            OnSnapNearestChanged(mLoopListView, null);

            NotificationManager.Instance.Add("ApplicationCMD_SUMMON_AUTO_RUN", OnAutoRun);
            NotificationManager.Instance.Add("ApplicationCMD_CLOSE_SUMMON_CHECK", OnCloseShowPanel);
        }

        public void OnAutoRun(object auto)
        {
            // The payload must be a boxed bool, because the cast throws for anything else.
            canAutoRun = (bool)auto;
        }

        /// <summary>
        /// Updates the summon button's cost and the "have/need" text. The count is raised to at
        /// least 1, so an empty balance still shows the single-pull price. For example, with
        /// tokenCnt 3 and ten-pull active, the count is 10, so the button shows "x30", and a
        /// balance of 30 or more turns the ratio text green.
        /// </summary>
        private void RefreshBtn()
        {
            int count = Mathf.Max(1, GetSummonCount());
            OneCostTokenNum.text = $"x{confSummonGroups.tokenCnt * count}";
            OneCostDescTxt.text = $"{LanguageManager.Instance.GetLanguageText("summon_main_panel_title_001")}";

            var data = ItemModel.Instance.GetDataByKey(confSummonGroups.tokenSn);
            if (data != null)
            {
                OneCostTokenNum2.text =
                    $"{data.Num}/{NumHelper.ToTokenSummonNumberString(confSummonGroups.tokenCnt * count)}";
                if (data.Num >= confSummonGroups.tokenCnt * count)
                {
                    OneCostTokenNum2.color = new Color32(173, 255, 49, 255);
                }
                else
                {
                    OneCostTokenNum2.color = new Color32(238, 187, 187, 255);
                }
            }
            else
            {
                // When there is no item entry, the text shows 0 against a single pull's cost and
                // uses the shortage colour.
                OneCostTokenNum2.text = $"{0}/{confSummonGroups.tokenCnt}";
                OneCostTokenNum2.color = new Color32(238, 187, 187, 255);
            }

            // Both cost icons use the token item's icon, and each assignment registers the
            // ItemIcon sprite type for unloading.
            var mConfItem = ConfItem.Get(confSummonGroups.tokenSn);
            if (mConfItem != null)
            {
                OneTokenImage.sprite =
                    AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ItemIcon,
                        mConfItem.icon);
                m_needUnload.AddUnloadSprite(IconType.ItemIcon);

                OneTokenImage2.sprite =
                    AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.ItemIcon,
                        mConfItem.icon);
                m_needUnload.AddUnloadSprite(IconType.ItemIcon);
            }
        }

        /// <summary>
        /// 抽卡次数通过Toggle和当前Token数量计算
        /// </summary>
        private int GetSummonCount()
        {
            // Result by whole affordable pulls, with N = Num / tokenCnt. If N is from 1 to 9, it
            // returns 1. If N is 10 or more, it returns 10 when the toggle is on and 1 when it is
            // off, through Math.Min. If N is 0, it returns 0. For example, 25 tokens at a cost of
            // 2 gives N = 12, so 10 with the toggle on or 1 with it off.
            if (confSummonGroups == null)
            {
                return 0;
            }

            var data = ItemModel.Instance.GetDataByKey(confSummonGroups.tokenSn);
            if (data == null)
            {
                return 0;
            }

            int result = data.Num / confSummonGroups.tokenCnt;
            if (result > 0 && result < 10)
            {
                return 1;
            }

            if (Toggle_FastSummon.isOn && result >= 10)
            {
                return 10;
            }

            return Math.Min(data.Num / confSummonGroups.tokenCnt, 1);
        }

        /// <summary>
        /// 抽卡次数
        /// </summary>
        private int GetMaxSummonCount()
        {
            if (confSummonGroups == null)
            {
                return 0;
            }

            var data = ItemModel.Instance.GetDataByKey(confSummonGroups.tokenSn);
            if (data == null)
            {
                return 0;
            }

            // Integer division, so partial pulls are dropped. For example, 19 tokens at a cost of
            // 2 gives 9, which is one short of showing the ten-pull toggle.
            int result = data.Num / confSummonGroups.tokenCnt;
            return result;
        }

        private void OnCloseShowPanel()
        {
            IsStopAutoRun = false;
        }

        /// <summary>
        /// A count of 0 means not even one pull is affordable, so only a confirm dialog is shown.
        /// Otherwise the summon request is sent with the same type 2 that is stored in SummonType,
        /// along with the count from GetSummonCount.
        /// </summary>
        private void OnOneBtn(object obj)
        {
            var count = GetSummonCount();
            if (count == 0)
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param
                {
                    OK = null,
                    TitleID = LanguageManager.Instance.GetLanguageText("insufficient_resources_title_001"),
                    InfoID = LanguageManager.Instance.GetLanguageText("UI_window_valhallatoken_desc_001"),
                    OpenType = OpenTwiceNotarizeType.OnlyConfirmBtn,
                    OKID = "UI_Window_HeroLevelUpResult_04",
                });
            }
            else
            {
                Singleton<global::SummonModel>.Instance.SummonType = 2;
                Singleton<global::SummonModel>.Instance.SendSummon(confSummonGroups.sn, 2, count);
            }
        }

        /// <summary>
        /// Hero sn of the centred card. It is rewritten by OnSnapNearestChanged and by
        /// OnHeroInfoBtn.
        /// </summary>
        private int herosn;

        private void OnHeroInfoBtn(object obj)
        {
            // Pauses auto advance first so the carousel does not move while hero info is open. The
            // hero is then built at the last entry of titleLv and maxTitle, with the other two
            // arguments 0 and 1. Priority 600 opens the info window in the swirl mode, and every
            // other priority uses the Lemuria mode.
            IsStopAutoRun = true;
            herosn = GetDataByIndex(mLoopListView.CurSnapNearestItemIndex);
            ConfHero confHero = ConfHero.Get(herosn);
            if (confHero != null)
            {
                HeroData heroData = new HeroData();
                heroData.InitDataBySn(herosn, confHero.titleLv[confHero.titleLv.Length - 1], confHero.maxTitle, 0, 1);
                if (confSummonGroups.priority == 600) //漩涡
                {
                    WindowManager.ShowWindow(WindowID.WindowID_HeroInfo,
                        new Window_HeroInfoScript.Param
                        {
                            HeroData = heroData,
                            OpenHeroInfoType = OpenHeroInfoType.SummonResultSwirl
                        });
                }
                else
                {
                    WindowManager.ShowWindow(WindowID.WindowID_HeroInfo,
                        new Window_HeroInfoScript.Param
                        {
                            HeroData = heroData,
                            OpenHeroInfoType = OpenHeroInfoType.SummonResultLemuria
                        });
                }
            }
        }

        private void OnGameButton_Details(object obj)
        {
            TipManager.Instance.ShowCommonTip(
                LanguageManager.Instance.GetLanguageText("summon_atlan_regress_details_title"),
                LanguageManager.Instance.GetLanguageText("summon_atlan_regress_details_desc"),
                new Vector2(GameButton_Details.transform.position.x + 0.8f,
                    GameButton_Details.transform.position.y - 0.2f));
        }

        /// <summary>
        /// Fills two title and description pairs for the drop-rate tip, one for the rate and one
        /// for the monthly rate. Each description is a format string that gets its config value.
        /// The last text pair is passed empty, and the tip appears to the right of the button.
        /// </summary>
        private void OnDropTipBtn(object obj)
        {
            TipManager.Instance.ShowSummonTip(
                LanguageManager.Instance.GetLanguageText(confSummonGroups.rateTipsTitle),
                string.Format(LanguageManager.Instance.GetLanguageText(confSummonGroups.rateTipsDesc),
                    confSummonGroups.rateTipsValue),
                LanguageManager.Instance.GetLanguageText(confSummonGroups.monthRateTitle),
                string.Format(LanguageManager.Instance.GetLanguageText(confSummonGroups.monthRateDesc),
                    confSummonGroups.monthRateValue),
                "", "",
                new Vector2(DropTipBtn.transform.position.x + 1.2f,
                    DropTipBtn.transform.position.y - 0.2f));
        }

        private void OnSnapNearestChanged(LoopListView2 listView, LoopListViewItem2 item)
        {
            // Refreshes the detail panel for the card nearest the centre. If the sn has no
            // ConfHero entry, the panel keeps its previous contents.
            herosn = GetDataByIndex(listView.CurSnapNearestItemIndex);
            ConfHero confHero = ConfHero.Get(herosn);
            if (confHero != null)
            {
                Rect_Hero_Att2.SetActive(true);
                AtkTxt.transform.parent.gameObject.SetActive(true);
                HeroRelutionImg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.HeroDecorate, $"{confHero.relation}_1");
                m_needUnload.AddUnloadSprite(IconType.HeroDecorate);
                // Shows the first confHero.star stars out of five. For example, star 4 turns on
                // stars 0 to 3 and hides star 4.
                for (int i = 0; i < 5; i++)
                {
                    StarList[i].SetActive(i < confHero.star);
                }

                // Stats are computed at the hero's highest title level and maxTitle, with the
                // other two arguments 0, matching the HeroData built in OnHeroInfoBtn.
                int titleLv = confHero.titleLv[confHero.titleLv.Length - 1];
                NameTxt.text = LanguageManager.Instance.GetLanguageText(confHero.name);
                AtkTxt.text = BattleLogic.BattleLogicUtils.getBaseAtk(confHero, confHero.maxTitle, titleLv, 0, 0).ToString();
                DefTxt.text = BattleLogic.BattleLogicUtils.getBaseDef(confHero, confHero.maxTitle, titleLv, 0, 0).ToString();
                HpTxt.text = BattleLogic.BattleLogicUtils.getBaseHp(confHero, confHero.maxTitle, titleLv, 0, 0).ToString();
                // A family value of 0 or less hides the family badge. Otherwise the icon comes
                // from the ConfFamily entry.
                if (confHero.family > 0)
                {
                    Family_Rect.SetActive(true);
                    var ConfFamilyItem = ConfFamily.Get(confHero.family);
                    Image_FamilyIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.HeroIconFamily, ConfFamilyItem.icon);
                    m_needUnload.AddUnloadSprite(IconType.HeroIconFamily);
                }
                else
                {
                    Family_Rect.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Item factory for the looping list. It returns null for out-of-range pages and for pages
        /// whose mapped hero has no ConfHero entry. Each call overwrites the HeroId field with the
        /// hero of the last page built.
        /// </summary>
        LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int pageIndex)
        {
            if (pageIndex < 0 || pageIndex >= mPageCount)
            {
                return null;
            }

            HeroId = GetDataByIndex(pageIndex);

            if (ConfHero.Get(HeroId) != null)
            {
                LoopListViewItem2 item = listView.NewListViewItem("ItemHero");
                item.GetComponent<SummonCardItem>().Init(HeroId, confSummonGroups.sn);
                return item;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Maps a page index to a hero sn through the summon model for this banner. Every view of
        /// the same page therefore shows the same hero.
        /// </summary>
        private int GetDataByIndex(int pageIndex)
        {
            return Singleton<global::SummonModel>.Instance.GetGroupHeroIndex(pageIndex, confSummonGroups.sn);
        }

        public string IconObjectDictionaryName;

        /// <summary>
        /// Runs when the month event asset dictionary finishes loading. A null asset leaves the
        /// background hidden, and on success the bgImage sprite is read from that dictionary.
        /// </summary>
        private void LoadAssetCallback2(LoadAssetItem assetItem)
        {
            if (assetItem.Obj == null)
            {
                return;
            }

            Image_Background.gameObject.SetActive(true);
            Image_Background.sprite =
                AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconObjectDictionaryName,
                    confSummonGroups.bgImage);
            m_needUnload.AddUnloadSprite(IconObjectDictionaryName);
        }

        /// <summary>
        /// Each visible card is scaled by its distance d from the snap centre. The scale is 1 -
        /// |d|/1000, clamped to between 0.5 and 1. For example, d = 200 gives 0.8, and the effect
        /// is scaled by 1.5 times that, or 1.2.
        /// </summary>
        void LateUpdate()
        {
            if (!ViewRoot.activeSelf)
            {
                return;
            }

            mLoopListView.UpdateAllShownItemSnapData();
            var count = mLoopListView.ShownItemCount;
            for (int i = 0; i < count; i++)
            {
                LoopListViewItem2 item = mLoopListView.GetShownItemByIndex(i);
                SummonCardItem card = item.GetComponent<SummonCardItem>();
                if (card)
                {
                    float percent =
                        1 - Mathf.Abs(item.DistanceWithViewPortSnapCenter) / 1000f; //distanceWithViewPortSnapCenter
                    percent = Mathf.Clamp(percent, 0.5f, 1);
                    card.mContentRootObj.transform.localScale = new Vector3(percent, percent, 1);
                    card.EffectObj.transform.localScale = new Vector3(percent * 1.5f, percent * 1.5f, 1);
                    card.UpdateColor(percent);
                    // The canvas order is switched to 24 when |d| is below 100 and to 23 when |d|
                    // is 500 or more. Between those, the card keeps its last order, which avoids
                    // switching back and forth near one threshold.
                    if (percent > 0.9f)
                    {
                        card.UpdateCanvas(24);
                    }

                    if (percent <= 0.5f)
                    {
                        card.UpdateCanvas(23);
                    }
                }
                else
                {
                    // Items without a SummonCardItem are treated as troop items. Their effect
                    // alpha uses the same formula clamped to between 0 and 1, so it can fade fully
                    // out. For example, d = 700 gives alpha 0.3, while the content scale stays at
                    // its 0.5 floor.
                    var cardTroop = item.GetComponent<SummonTroopItem>();
                    float percent =
                        1 - Mathf.Abs(item.DistanceWithViewPortSnapCenter) / 1000; //distanceWithViewPortSnapCenter
                    percent = Mathf.Clamp(percent, 0.5f, 1);
                    cardTroop.mContentRootObj.transform.localScale = new Vector3(percent, percent, 1);
                    float percentAlpha =
                        1 - Mathf.Abs(item.DistanceWithViewPortSnapCenter) / 1000; //distanceWithViewPortSnapCenter
                    percentAlpha = Mathf.Clamp(percentAlpha, 0f, 1);
                    cardTroop.EffectObj.GetComponent<CanvasGroup>().alpha = percentAlpha;
                    cardTroop.EffectObj.transform.localScale =
                        new Vector3(percentAlpha * 1.5f, percentAlpha * 1.5f, 1);
                }
            }

            // Auto advance moves one card to the right every five unscaled seconds. Dragging
            // resets the timer, and it needs both the hero info pause to be off and canAutoRun to
            // be on.
            if (Time.unscaledTime - DragTime > 5f && !IsStopAutoRun && canAutoRun)
            {
                DragTime = Time.unscaledTime;
                mLoopListView.SetSnapTargetItemIndex(mLoopListView.CurSnapNearestItemIndex + 1);
            }
        }

        /// <summary>
        /// Restarting the timer on drag start stops auto advance from jumping while the player is
        /// scrolling.
        /// </summary>
        void OnBeginDrag()
        {
            DragTime = Time.unscaledTime;
        }

        void OnDraging()
        {
        }

        /// <summary>
        /// Picks the snap target when a drag ends. If the nearest item is not shown, the snap is
        /// cleared. If the horizontal speed is under 60, it snaps back to the nearest item.
        /// Otherwise it uses the item's left-top corner x: when x is positive, positive velocity
        /// goes to index - 1 and negative velocity stays. When x is negative, positive velocity
        /// stays and negative velocity goes to index + 1. When x is exactly 0, the velocity sign
        /// alone picks index - 1 or index + 1.
        /// </summary>
        void OnEndDrag()
        {
            float velocity = mLoopListView.ScrollRect.velocity.x;
            int index = mLoopListView.CurSnapNearestItemIndex;
            LoopListViewItem2 item = mLoopListView.GetShownItemByItemIndex(index);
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

            Vector3 itemPos = mLoopListView.GetItemCornerPosInViewPort(item, ItemCornerEnum.LeftTop);
            if (itemPos.x > 0)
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
            else if (itemPos.x < 0)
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
        /// Removes the four notification handlers added in OnOpen, then releases the sprites
        /// recorded in m_needUnload through OnCloseClearRes.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", InitTokenUI);
            NotificationManager.Instance.Remove("ApplicationCMD_CLOSE_SUMMON_CHECK", OnCloseShowPanel);
            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_SUMMON_BUTTON", RefreshBtn);
            NotificationManager.Instance.Remove("ApplicationCMD_SUMMON_AUTO_RUN", OnAutoRun);
            OnCloseClearRes();
        }

        /// <summary>
        /// The back action matches the close button: it hides this window and opens the summon
        /// window without a new request.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            WindowManager.HideWindow(Id);
            WindowManager.ShowWindow(WindowID.WindowID_Summon, new Window_Summon.Param { IsHomeScreenEnter = true, NoRequest = true });
        }
    }
}
