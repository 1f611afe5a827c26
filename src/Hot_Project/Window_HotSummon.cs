/*
 * Drives a full-screen summon window: a scrolling list that holds an optional gem-summon card, one
 * title card and one card per summon group, plus a gem counter and a hero-exchange progress
 * button. OnInit binds child widgets and click handlers once. OnOpen subscribes to token, summon
 * and hero-exchange notifications, fills the counters and builds the list. OnClose undoes those
 * subscriptions and the per-frame hook. OnUpdateSummonData and OnGetItemByIndex share totalLen and
 * _isYearHero: the first sets the item count, and the second maps each list index to a card type
 * and its data.
 */
using UnityEngine;
using UnityEngine.UI;
using SuperScrollView;
using System;
using System.Collections.Generic;
using Spine.Unity;
using Spine;
using DG.Tweening;
using TMPro;

namespace Hot_Project
{
    /// <summary>
    /// Window whose list row count and row contents are both derived from SummonModel,
    /// SummonGemsModel and HeroExchangeModel state at the moment the list builds or refreshes.
    /// </summary>
    public class Window_HotSummon : UIWindow
    {
        LoopListView2 ScrollView;
        GameButton GameButton_Close;
        Text Text_GemNum;
        GameButton Rect_Gem;
        GameButton GemBtn;
        GameButton GameButton_HeroExchange;
        GameObject HeroExchangeOpenEffect;
        TextMeshProUGUI Text_HeroExchangeProgress;
        Slider Slider_HeroExchangeProgress;
        /// <summary>
        /// Set once the list view has been created with InitListView; later data updates only
        /// refresh or resize it, including after the window is closed and reopened.
        /// </summary>
        bool isInit = false;
        /// <summary>
        /// Open parameters; OnData reads NoRequest, IsHomeScreenEnter and CloseAc from it when Data
        /// is present.
        /// </summary>
        Window_Summon.Param param;
        /// <summary>
        /// Row count last given to the list; OnGetItemByIndex rejects any index outside
        /// 0..totalLen-1.
        /// </summary>
        int totalLen;
        protected override bool IsFullScreen
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Looks up child widgets by hierarchy path and wires click handlers; these paths must
        /// match the window prefab or the lookups fail.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            ScrollView = FindChildComponent<LoopListView2>("ScrollView");
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            Text_GemNum = FindChildComponent<Text>("Rect_Top/Rect_Gem/Text_GemNum");
            Rect_Gem = FindChildComponent<GameButton>("Rect_Top/Rect_Gem");
            GemBtn = FindChildComponent<GameButton>("Rect_Top/Rect_Gem/GemBtn");
            GameButton_HeroExchange = FindChildComponent<GameButton>("Rect_Top/Rect_HeroExchange");
            HeroExchangeOpenEffect = FindChild("Rect_Top/Rect_HeroExchange/summon_effect_light");
            Slider_HeroExchangeProgress = FindChildComponent<Slider>("Rect_Top/Rect_HeroExchange/Slider_SummonProgress");
            Text_HeroExchangeProgress = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_HeroExchange/Text_SummonProgress");
            GameButton_Close.AddListener((obj) => { onHandleClickClose(); });
            Rect_Gem.onEnableClick.AddListener(onHandleGemTips);
            GemBtn.onEnableClick.AddListener(onHandleGemBtn);
        }

        /// <summary>
        /// Casts Data to the summon parameters; with no Data it clears CloseAc so
        /// onHandleClickClose has no callback to fire.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            if (Data != null)
            {
                param = (Window_Summon.Param)Data;
            }
            else
            {
                param.CloseAc = null;
            }
        }

        /// <summary>
        /// Starts hidden, then shows the list once OnUpdateSummonData has a row count; the
        /// hero-exchange button stays hidden unless InitHeroExchangeUI finds the feature open.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            totalLen = 0;
            ScrollView.gameObject.SetActive(false);
            GameButton_HeroExchange.gameObject.SetActive(false);
            // These three subscriptions must match the Remove calls in OnClose, or handlers would
            // pile up across repeated opens.
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_REFRESH_TOKEN, InitTokenUI);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_UPDATE_SUMMON_DATA, OnUpdateSummonData);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_UPDATE_HERO_EXCHANGE_DATA, InitHeroExchangeUI);
            InitTokenUI();
            InitHeroExchangeUI();
            // With NoRequest or offline guide data the list is built only from model state already
            // held; in the last branch the list is built now, and then summon and gem-summon info
            // is requested from the server.
            if (Data != null && param.NoRequest)
            {
                OnUpdateSummonData();
            }
            else if (GuideOfflineManager.IsUseLocalData())
            {
                OnUpdateSummonData();
            }
            else
            {
                OnUpdateSummonData();
                global::SummonModel.Instance.RequestSummonInfo();
                HotSingleton<SummonGemsModel>.Instance.SendCSGemSummonInit();
            }
            // Polls hero-exchange availability every frame so the button can appear or vanish
            // without a notification.
            RunTimer.Instance.OnUpdate += UpdateHeroExchangeUI;
        }
        /// <summary>
        /// Opens the shop on its gem tab; when the shop closes, the summon window reopens with
        /// NoRequest set, so it builds from cached data and skips the server requests, keeping the
        /// original IsHomeScreenEnter.
        /// </summary>
        private void onHandleGemBtn()
        {
            WindowManager.ShowWindow(
                WindowID.WindowID_Shop,
                new Window_ShopScript.Param
                {
                    OpenShopType = OpenShopType.Gem,
                    CloseCallBack = () =>
                    {
                        WindowManager.ShowWindow(WindowID.WindowID_Summon,
                            new Window_Summon.Param { IsHomeScreenEnter = param.IsHomeScreenEnter, NoRequest = true });
                    }
                });
        }
        /// <summary>
        /// Shows the gem tooltip anchored to the gem counter, shifted 0.4 left and 0.7 down in
        /// world units from its position.
        /// </summary>
        private void onHandleGemTips()
        {
            TipManager.Instance.ShowCommonTip(
            LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems"),
            LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems"),
            new Vector2((Rect_Gem.transform.position.x - 0.4f), Rect_Gem.transform.position.y - 0.7f));
        }
        /// <summary>
        /// Hero id for the year-hero title card, or 0 when no year-hero card should appear.
        /// </summary>
        int _isYearHero = 0;
        /// <summary>
        /// Recomputes the row count and rebuilds or refreshes the list. Example: gem summons open
        /// and 5 summon groups give 1 + 1 + 5 = 7 rows.
        /// </summary>
        private void OnUpdateSummonData()
        {
            _isYearHero = 0;
            // The year-hero id is looked up only when this application flag is set; a missing
            // config row leaves it at 0.
            if (ApplicationModel.Instance.YearHeroSummonClose)
            {
                ConfYearHero con = ConfYearHero.Get(global::SummonModel.Instance.YearMonthSn);
                _isYearHero = con?.heroId ?? 0;
            }
            // Reset to 0 then add 1 for the title card, which is always present.
            totalLen = 0;
            totalLen++;
            if (HotSingleton<SummonGemsModel>.Instance.IsSummonGemsOpen())
            {
                totalLen++;
            }
            ScrollView.gameObject.SetActive(true);
            totalLen += global::SummonModel.Instance.SummonInfo.summons.Count;
            // The first call creates the list; later calls redraw in place when the count is
            // unchanged and resize otherwise.
            if (!isInit)
            {
                ScrollView.InitListView(totalLen, OnGetItemByIndex);
                isInit = true;
            }
            else
            {
                if (ScrollView.ItemTotalCount == totalLen)
                {
                    ScrollView.RefreshAllShownItem();
                }
                else
                {
                    ScrollView.SetListItemCount(totalLen);
                }

            }
            // For these guide steps the list jumps to a fixed row: the last row, or the third row
            // from the end (row 4 of 7 in the example above).
            if(Singleton<GuideManager>.Instance.Id == 120003 || Singleton<GuideManager>.Instance.Id == 1051003)
            {
                ScrollView.MovePanelToItemIndex(totalLen - 1);
            }else if(Singleton<GuideManager>.Instance.Id == 160003)
            {
                ScrollView.MovePanelToItemIndex(totalLen - 3);
            }
            // Manual vertical scrolling is turned off while any guide is running, so the player
            // cannot scroll away from the guided row.
            ScrollView.ScrollRect.vertical = !Singleton<GuideManager>.Instance.IsGuide;
        }
        private void InitTokenUI()
        {
            Text_GemNum.text = PlayerModel.Instance.Gem.ToString();
        }
        /// <summary>
        /// Fills the progress text, slider and ready effect, and shows the button; when the feature
        /// is closed it hides the button and drops its click listeners.
        /// </summary>
        private void InitHeroExchangeUI()
        {
            if (!HotSingleton<HeroExchangeModel>.Instance.IsHeroExchangeOpen())
            {
                GameButton_HeroExchange.gameObject.SetActive(false);
                GameButton_HeroExchange.onEnableClick.RemoveAllListeners();
                return;
            }
            var heroExchangePointProgress = HotSingleton<HeroExchangeModel>.Instance.GetHeroExchangePointProgress();
            var heroExchangePointProgressUpperLimit = HotSingleton<HeroExchangeModel>.Instance.GetHeroExchangePointProgressUpperLimit();
            var isHeroExchangeProgressEnough = HotSingleton<HeroExchangeModel>.Instance.IsHeroExchangeProgressEnough();
            var heroEchangePointPropgressRate = HotSingleton<HeroExchangeModel>.Instance.GetHeroExchangePointProgressRate();
            Text_HeroExchangeProgress.text = string.Format("{0}/{1}", heroExchangePointProgress, heroExchangePointProgressUpperLimit);
            Slider_HeroExchangeProgress.value = heroEchangePointPropgressRate;
            HeroExchangeOpenEffect.SetActive(isHeroExchangeProgressEnough);
            GameButton_HeroExchange.gameObject.SetActive(true);
            // Removing before adding keeps exactly one click listener, since this runs again on
            // every hero-exchange notification.
            GameButton_HeroExchange.onEnableClick.RemoveListener(OnHandleHeroExchange);
            GameButton_HeroExchange.onEnableClick.AddListener(OnHandleHeroExchange);
            // With no selectable hero the display is forced to 0 of the upper limit with no
            // effect, whatever progress the model holds.
            if (!HotSingleton<HeroExchangeModel>.Instance.IsAnyHeroSelectable())
            {
                Text_HeroExchangeProgress.text = string.Format("{0}/{1}", 0, heroExchangePointProgressUpperLimit);
                Slider_HeroExchangeProgress.value = 0;
                HeroExchangeOpenEffect.SetActive(false);
            }
        }
        /// <summary>
        /// Per-frame check that only acts on a change: it hides the button when the feature closes
        /// while shown, and runs a full InitHeroExchangeUI when it opens while hidden.
        /// </summary>
        private void UpdateHeroExchangeUI()
        {
            if (!HotSingleton<HeroExchangeModel>.Instance.IsHeroExchangeOpen() && GameButton_HeroExchange.gameObject.activeInHierarchy)
            {
                GameButton_HeroExchange.gameObject.SetActive(false);
                GameButton_HeroExchange.onEnableClick.RemoveAllListeners();
                return;
            }

            if (HotSingleton<HeroExchangeModel>.Instance.IsHeroExchangeOpen() && !GameButton_HeroExchange.gameObject.activeInHierarchy)
            {
                InitHeroExchangeUI();
            }
        }
        private void OnHandleHeroExchange()
        {
            WindowManager.ShowWindow(HotWindowType.Window_HeroExchange);
        }
        /// <summary>
        /// Row layout with gem summons open: 0 is the gem card, 1 the title card, 2 and up are
        /// summons[index-2]; with them closed: 0 is the title card, 1 and up are summons[index-1].
        /// Example: gems open, index 4 gives summons[2], which is shown as number 3.
        /// </summary>
        private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0 || index >= totalLen)
            {
                return null;
            }
            LoopListViewItem2 item = null;
            int itemGemsIndex = -1;
            int firstSummonIndex = 0;
            // The gem and title rows give a negative summonIndex here, which is never used to
            // index summons because those rows are handled before the else branch.
            int summonIndex = index - 1;
            if (HotSingleton<SummonGemsModel>.Instance.IsSummonGemsOpen())
            {
                itemGemsIndex = 0;
                firstSummonIndex = 1;
                summonIndex = index - 2;
            }
            else
            {
                itemGemsIndex = -1;
                firstSummonIndex = 0;
                summonIndex = index - 1;
            }
            
            if (summonIndex >= global::SummonModel.Instance.SummonInfo.summons.Count)
            {//出界了
                return null;
            }
            if (itemGemsIndex >= 0 && index == itemGemsIndex)
            {
                //获取宝石
                item = listView.NewListViewItem("ItemSummonGems");
                CardObj_SummonGems itemScript = CardObj_SummonGems.GetByComponent(item.gameObject);
                if(itemScript != null)
                {
                    itemScript.SetData();
                }
            }
            else if(firstSummonIndex >= 0 && index == firstSummonIndex)
            {
                // Title card choice goes in this order: a top summon group with mutex 5 gives the
                // Atlan card, then a non-zero year-hero id gives the year card, then mutex 7 gives
                // the tavern card, and otherwise the month card.
                ConfSummonGroups conf = global::SummonModel.Instance.TopSummonInfo == null ? null : ConfSummonGroups.Get(global::SummonModel.Instance.TopSummonInfo.summonSn);
                if (conf != null && conf.mutex == 5)
                {
                    item = listView.NewListViewItem("ItemAtlan");
                    AtlanTitleCard itemScript = item.GetComponent<AtlanTitleCard>();
                    if (itemScript != null)
                    {
                        itemScript.Init(global::SummonModel.Instance.SummonInfo.monthHeroSn, conf.sn, _isYearHero);
                    }
                    LogUtil.LogInfo("Window_summon============ItemAtlan");

                }
                else if (_isYearHero > 0)
                {
                    item = listView.NewListViewItem("ItemYear");
                    YearCardObj itemScript = item.GetComponent<YearCardObj>();
                    if (itemScript != null)
                    {
                        itemScript.Init(global::SummonModel.Instance.SummonInfo.monthHeroSn, _isYearHero);
                    }
                    LogUtil.LogInfo("Window_summon============ItemYear");

                }
                else if (conf != null && conf.mutex == 7)
                {
                    item = listView.NewListViewItem("ItemTavern");
                    TavernTitleCard itemScript = item.GetComponent<TavernTitleCard>();
                    if (itemScript != null)
                    {
                        itemScript.Init(global::SummonModel.Instance.SummonInfo.monthHeroSn, conf.sn, _isYearHero);
                    }
                    LogUtil.LogInfo("Window_summon============ItemTavern");

                }
                else
                {
                    item = listView.NewListViewItem("Item2");
                    MonthCardObj itemScript = item.GetComponent<MonthCardObj>();
                    if (itemScript != null)
                    {
                        itemScript.Init(global::SummonModel.Instance.SummonInfo.monthHeroSn);
                    }
                    LogUtil.LogInfo("Window_summon============Item2");

                }
            }
            else
            {
                // A summon group with no config row produces no item.
                ConfSummonGroups conf = ConfSummonGroups.Get(global::SummonModel.Instance.SummonInfo.summons[summonIndex].summonSn);
                if (conf == null)
                {
                    return null;
                }
                // Groups with these mutex values are shown only while their matching application
                // switch is on; any other mutex value is always shown.
                if (conf.mutex == 19)
                {
                    if (!ApplicationModel.Instance.TroopStart5SummonSwitch)
                    {
                        return null;
                    }
                }
                else if (conf.mutex == 15)
                {
                    if (!ApplicationModel.Instance.SuperElementSummonSwitch)
                    {
                        return null;
                    }
                }else if (conf.mutex == 17)
                {
                    if (!HotSingleton<HotApplicationModel>.Instance.BlackBirthdaySummon)
                    {
                        return null;
                    }
                }
                else if (conf.mutex == 18)
                {
                    if (!HotSingleton<HotApplicationModel>.Instance.HarvestSummon)
                    {
                        return null;
                    }
                }
                else if (conf.mutex == 20)
                {
                    if (!HotSingleton<HotApplicationModel>.Instance.ValhallaRegressionSummon)
                    {
                        return null;
                    }
                }
                else if (conf.mutex == 21)
                {
                    if (!HotSingleton<HotApplicationModel>.Instance.WildernessSummon)
                    {
                        return null;
                    }
                }
                else if (conf.mutex == 22)
                {
                    if (!HotSingleton<HotApplicationModel>.Instance.AnniversarySummon)
                    {
                        return null;
                    }
                }

                // The shown number passed to the card is the 1-based position among the summon
                // groups, not the list index.
                item = listView.NewListViewItem("Item");
                SummonListItem itemScript = item.GetComponent<SummonListItem>();
                if (itemScript != null)
                {
                    itemScript.Init(global::SummonModel.Instance.SummonInfo.summons[summonIndex],summonIndex+1);
                }
            }

            return item;
        }
        /// <summary>
        /// Hides leftover Atlan and tavern title clones by name, so a different title card type on
        /// the next open does not leave a stale one showing.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            var tavern = FindChild("ScrollView/Viewport/Content/ItemTavern(Clone)");
            if(tavern != null)
            {
                tavern.SetActive(false);
            }
            var atlan = FindChild("ScrollView/Viewport/Content/ItemAtlan(Clone)");
            if (atlan != null)
            {
                atlan.SetActive(false);
            }
            // Unsubscribes everything OnOpen registered, including the per-frame hook, then
            // removes the guide steps this window handles before the message queue check and
            // resource cleanup.
            totalLen = 0;
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_REFRESH_TOKEN, InitTokenUI);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_UPDATE_SUMMON_DATA, OnUpdateSummonData);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_UPDATE_HERO_EXCHANGE_DATA, InitHeroExchangeUI);
            RunTimer.Instance.OnUpdate -= UpdateHeroExchangeUI;

            Singleton<GuideManager>.Instance.Remove(120003);
            Singleton<GuideManager>.Instance.Remove(1051003);
            Singleton<GuideManager>.Instance.Remove(160003);

            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(Id);
            OnCloseClearRes();
        }
        /// <summary>
        /// Hides the window, updates red dot 501 with the current free-summon count, and then runs
        /// any close callback passed in when the window opened.
        /// </summary>
        private void onHandleClickClose()
        {
            WindowManager.HideWindow(WindowID.WindowID_Summon);

            int count = global::SummonModel.Instance.GetFreeSummonNum();
            Singleton<RedDotManager>.Instance.SetPoint(501, count, 0);

            if (param.CloseAc != null)
            {
                EventHelper.Instance.Do(param.CloseAc);
            }
        }
    }
}
