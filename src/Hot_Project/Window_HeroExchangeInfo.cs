/*
 * Drives a full-screen hero exchange window whose every value comes from the HeroExchangeModel
 * singleton: a progress slider toward the exchange point limit, a looping list of heroes to pick
 * from, the gem count, the final exchange month and a live refresh countdown. OnInit caches child
 * widgets by hierarchy path, OnData clears the selected hero to -1, and OnOpen sets the background
 * sprites, fills each section, then subscribes the buttons, the model's update notification and a
 * per-frame timer. OnClose removes those same subscriptions. Picking a hero or receiving new data
 * re-evaluates the exchange button, and pressing it asks for confirmation before the model sends
 * the exchange request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using DG.Tweening;
using System.Linq;
using Hot_Project;

namespace Hot_Project
{
    public class Window_HeroExchangeInfo : UIWindow
    {

        GameButton GameButton_Close;

        GameButton GameButton_Tips;

        TextMeshProUGUI Text_Title;
        Text Text_GemNum;
        GameButton GameButton_GemTip;
        GameButton GameButton_GemRecharge;
        TextMeshProUGUI Text_FinalTime;

        GameObject Effect_HeroExchangeLiget;
        Slider Slider_HeroExchangeProgress;
        TextMeshProUGUI Text_HeroExchangeProgress;
        Image Image_SliderBg;
        TextMeshProUGUI Text_Time;


        GameButton GameButton_HeroExchange;

        ScrollViewLoop ScrollViewLoop_HeroListLoop;

        Image Image_HerosBg;

        Image Image_Bg;

        int summonIndex = 0;

        /// <summary>
        /// Sprite names looked up under IconType.icon_uisettleres in OnOpen and assigned to the
        /// window background, the slider background and the hero list viewport.
        /// </summary>
        const string IMAGE_BG = "Ui_summon_frame_116";
        const string IMAGE_SLIDER_BG = "Ui_summon_frame_113";
        const string IMAGE_HEROS_BG = "Ui_summon_frame_114";

        /// <summary>
        /// Tells the UIWindow base that this window covers the whole screen.
        /// </summary>
        protected override bool IsFullScreen
        {
            get { return true; }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // Keeps an existing unload table and only creates one when the field is still null.
            if (m_needUnload == null)
            {
                m_needUnload = new RecordUnloadAssetsTable();
            }
            Image_Bg = FindChildComponent<Image>("Image_Bg");
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            GameButton_Tips = FindChildComponent<GameButton>("Rect_Top/GameButton_Tip");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_Title");
            Text_GemNum = FindChildComponent<Text>("Rect_Top/Rect_Gem/Text_GemNum");
            // The gem tip button is the Rect_Gem container itself, while the recharge button is
            // its GemBtn child.
            GameButton_GemTip = FindChildComponent<GameButton>("Rect_Top/Rect_Gem");
            GameButton_GemRecharge = FindChildComponent<GameButton>("Rect_Top/Rect_Gem/GemBtn");
            Text_FinalTime = FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_FinalTime");


            Effect_HeroExchangeLiget = FindChild("Rect_Info/Bg/Rect_ReincarnationSummon/summon_effect_light");
            Slider_HeroExchangeProgress = FindChildComponent<Slider>("Rect_Info/Bg/Rect_ReincarnationSummon/Slider_SummonProgress");
            Text_HeroExchangeProgress = FindChildComponent<TextMeshProUGUI>("Rect_Info/Bg/Rect_ReincarnationSummon/Text_SummonProgress");
            Image_SliderBg = FindChildComponent<Image>("Rect_Info/Bg/Rect_ReincarnationSummon/Slider_SummonProgress/Background");
            // The path keeps the space inside "Text_ Time", as the lookup is by exact child name.
            Text_Time = FindChildComponent<TextMeshProUGUI>("Rect_Heros/Bg/Text_ Time");

            GameButton_HeroExchange = FindChildComponent<GameButton>("Rect_Heros/Bg/GameButton_Claim");
            ScrollViewLoop_HeroListLoop = FindChildComponent<ScrollViewLoop>("Rect_Heros/Bg/Rect_HeroList/Bg/Scroll_HeroViewLoop");

            Image_HerosBg = FindChildComponent<Image>("Rect_Heros/Bg/Rect_HeroList/Bg/Scroll_HeroViewLoop/Viewport");
        }
        protected override void OnData()
        {
            base.OnData();

            // 默认为-1
            HotSingleton<HeroExchangeModel>.Instance.CurrentSelectHeroSn = -1;
        }
        protected override void OnOpen()
        {
            base.OnOpen();

            Image_Bg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.icon_uisettleres, IMAGE_BG, null);
            Image_SliderBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.icon_uisettleres, IMAGE_SLIDER_BG, null);
            Image_HerosBg.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.icon_uisettleres, IMAGE_HEROS_BG, null);


            // SetSummonProgress already ends by updating the exchange button; the explicit call
            // after SetGemToken evaluates it again once every section is filled.
            SetFinalEndTime();
            SetHeroList();
            SetSummonProgress();
            SetGemToken();
            SetHeroExchangeButtonState();

            // Each listener added here is removed with the same method in OnClose, so the pair
            // must stay matched when a handler is renamed or added.
            GameButton_Close.onEnableClick.AddListener(CloseUI);
            GameButton_Tips.onEnableClick.AddListener(OnHandleTip);
            GameButton_GemTip.onEnableClick.AddListener(OnHandleGemTip);
            GameButton_GemRecharge.onEnableClick.AddListener(OnHandleGemRecharge);
            GameButton_HeroExchange.onEnableClick.AddListener(OnHandleExchange);

            // The model's update notification refreshes the end month, progress and hero list; the
            // gem count is not refreshed by it, and the countdown is handled by the timer below.
            NotificationManager.Instance.Add("ApplicationCMD_UPDATE_HERO_EXCHANGE_DATA", InitHeroExchangeUI);

            // SetHeroRefreshTime then runs on every RunTimer update while the window is open,
            // keeping the countdown text current.
            RunTimer.Instance.OnUpdate += SetHeroRefreshTime;
        }

        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();

            // Only on drift-screen devices: reuses or adds a DriftScreenBottomHelper on the view
            // root and calls UpdateDrift on it.
            if (SDKManager.Instance.IsDriftScreen)
            {
                DriftScreenBottomHelper driftScreenBottomHelper = ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if (driftScreenBottomHelper == null)
                {
                    driftScreenBottomHelper = ViewRoot.AddComponent<DriftScreenBottomHelper>();
                }
                driftScreenBottomHelper.UpdateDrift();
            }
        }
        protected override void OnClose()
        {
            base.OnClose();
            // Assets are released through OnCloseClearRes before the button, notification and
            // timer subscriptions are torn down.
            OnCloseClearRes();
            GameButton_Close.onEnableClick.RemoveListener(CloseUI);
            GameButton_Tips.onEnableClick.RemoveListener(OnHandleTip);
            GameButton_GemTip.onEnableClick.RemoveListener(OnHandleGemTip);
            GameButton_GemRecharge.onEnableClick.RemoveListener(OnHandleGemRecharge);
            GameButton_HeroExchange.onEnableClick.RemoveListener(OnHandleExchange);

            NotificationManager.Instance.Remove("ApplicationCMD_UPDATE_HERO_EXCHANGE_DATA", InitHeroExchangeUI);

            RunTimer.Instance.OnUpdate -= SetHeroRefreshTime;
        }
        /// <summary>
        /// Back navigation takes the same path as the close button, so it also reopens the summon
        /// window.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            CloseUI();
        }

        /// <summary>
        /// Handler for the model's update notification; it refreshes the three data-driven
        /// sections.
        /// </summary>
        void InitHeroExchangeUI()
        {
            SetFinalEndTime();
            SetSummonProgress();
            SetHeroList();
        }

        /// <summary>
        /// With no hero left to select, shows the "all done" text, an empty slider and no light
        /// effect. Otherwise the text reads value/limit, for example 30/100 when the model reports
        /// 30 and 100, the slider takes the rate computed by the model, and the light shows only
        /// once progress is enough.
        /// </summary>
        void SetSummonProgress()
        {
            if (!HotSingleton<HeroExchangeModel>.Instance.IsAnyHeroSelectable())
            {
                Text_HeroExchangeProgress.text = LanguageManager.Instance.GetLanguageText("all_hero_exchange_done_tip");
                Slider_HeroExchangeProgress.value = 0;
                Effect_HeroExchangeLiget.SetActive(false);
            }
            else
            {
                int heroExchangeValue = HotSingleton<HeroExchangeModel>.Instance.GetHeroExchangePointProgress();
                int heroExchangeValueUpperLimit = HotSingleton<HeroExchangeModel>.Instance.GetHeroExchangePointProgressUpperLimit();
                bool isEnough = HotSingleton<HeroExchangeModel>.Instance.IsHeroExchangeProgressEnough();
                float heroExchangeValueRate = HotSingleton<HeroExchangeModel>.Instance.GetHeroExchangePointProgressRate();

                Text_HeroExchangeProgress.text = $"{heroExchangeValue}/{heroExchangeValueUpperLimit}";
                Slider_HeroExchangeProgress.value = heroExchangeValueRate;
                Effect_HeroExchangeLiget.SetActive(isEnough);
            }

            // Progress feeds one of the exchange button's conditions, so the button is
            // re-evaluated on every progress refresh.
            SetHeroExchangeButtonState();
        }

        void SetGemToken()
        {
            Text_GemNum.text = PlayerModel.Instance.Gem.ToString();
        }
        /// <summary>
        /// 兑换最终时间
        /// </summary>
        void SetFinalEndTime()
        {
            // Only the year and month of the model's final end timestamp are passed to the
            // localized text; day and time of day are dropped.
            DateTime dt = TimeHelper.TimeStampToDateTime(HotSingleton<HeroExchangeModel>.Instance.GetFinalEndTime());
            int year = dt.Year;
            int month = dt.Month;


            Text_FinalTime.text = LanguageManager.Instance.GetLanguageText("hero_exchange_final_time", year.ToString(), month.ToString());
        }
        /// <summary>
        /// 设置兑换英雄刷新时间
        /// </summary>
        void SetHeroRefreshTime()
        {
            // Remaining seconds are the model's end time minus the player's current timestamp; an
            // end of 1000 and a current time of 400 leave 600, which ToTimeText9 formats.
            long timestamp = HotSingleton<HeroExchangeModel>.Instance.GetEndTime() - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            // Once time has run out, the closed text is shown and the button is re-evaluated so
            // IsHeroExchangeOpen can disable it; because this runs every update, the branch
            // repeats each frame after the end.
            if (timestamp <= 0)
            {
                Text_Time.text = LanguageManager.Instance.GetLanguageText("ui_hero_exchange_closed");
                SetHeroExchangeButtonState();
                return;
            }
            Text_Time.text = LanguageManager.Instance.GetLanguageText("hero_exchange_hero_refresh_time", TimeHelper.ToTimeText9(timestamp));
        }

        void SetHeroExchangeButtonState()
        {
            // The button is enabled only when all four conditions hold; OnHandleExchange checks
            // three of them again on click.
            GameButton_HeroExchange.SetButtonEnable(
                HotSingleton<HeroExchangeModel>.Instance.IsSelectAnyHero() &&
                HotSingleton<HeroExchangeModel>.Instance.IsHeroExchangeProgressEnough() &&
                HotSingleton<HeroExchangeModel>.Instance.IsHeroExchangeOpen() &&
                HotSingleton<HeroExchangeModel>.Instance.IsAnyHeroSelectable()
            );
        }

        /// <summary>
        /// Sets up the loop scroll with groups of 5, one cell per hero from the model, 170x200
        /// cells and spacing 5, then makes sure enough cell objects exist.
        /// </summary>
        void SetHeroList()
        {
            ScrollViewLoop_HeroListLoop.LoopState = true;

            ScrollViewLoop_HeroListLoop.GroupSize = 5;
            ScrollViewLoop_HeroListLoop.MaxCount = HotSingleton<HeroExchangeModel>.Instance.GetAllHeroCount();
            ScrollViewLoop_HeroListLoop.Spacing = 5;
            ScrollViewLoop_HeroListLoop.ChildSize = new Vector2(170, 200);

            // At most 30 cells are ever made; with 12 heroes and 4 existing children, indices 4 to
            // 11 create 8 new items, while children already present are reused as they are.
            int childLen = ScrollViewLoop_HeroListLoop.MaxCount > 30 ? 30 : ScrollViewLoop_HeroListLoop.MaxCount;
            for (int i = 0; i < childLen; i++)
            {
                if (i >= ScrollViewLoop_HeroListLoop.content.childCount)
                {
                    var item = HeroItem_HeroExchange.GetHeroItem(ScrollViewLoop_HeroListLoop.content.gameObject);
                    item.gameObject.SetActive(true);
                }
                else
                {
                    var item = ScrollViewLoop_HeroListLoop.content.GetChild(i).gameObject;
                }
            }

            // The item callback is assigned before InitScrollView so the initial fill already
            // binds hero data.
            ScrollViewLoop_HeroListLoop.OnUpdateItem = OnUpdateItemInfo;

            // The start index is UpIndex times GroupSize (UpIndex 3 gives 15), so the rebuild is
            // anchored at UpIndex rather than at index 0.
            ScrollViewLoop_HeroListLoop.InitScrollView(ScrollViewLoop_HeroListLoop.UpIndex * ScrollViewLoop_HeroListLoop.GroupSize);
        }

        /// <summary>
        /// Hides the cell when the hero list is null, the index is past its end, the entry is null,
        /// or ConfHero has no entry for its heroID; otherwise binds the hero config with
        /// OnHandleHero as the item's callback.
        /// </summary>
        void OnUpdateItemInfo(int index, GameObject heroItem)
        {
            var heroConfs = HotSingleton<HeroExchangeModel>.Instance.GetAllHeroList();
            if (heroConfs == null || index >= heroConfs.Count)
            {
                heroItem.SetActive(false);
                return;
            }

            ConfExchangeHeroGroups heroInfo = heroConfs[index];
            if (heroInfo == null)
            {
                heroItem.SetActive(false);
                return;
            }

            ConfHero conf = ConfHero.Get(heroInfo.heroID);
            if (conf == null)
            {
                heroItem.SetActive(false);
                return;
            }

            HeroItem_HeroExchange.GetByComponent(heroItem).SetData(conf, OnHandleHero);
        }

        /// <summary>
        /// Called back by a hero item: rebuilds the list through SetHeroList and re-evaluates the
        /// exchange button.
        /// </summary>
        void OnHandleHero()
        {
            SetHeroList();
            SetHeroExchangeButtonState();
        }

        void OnHandleTip()
        {
            // Without the tip button or its transform there is no position to anchor the tip to,
            // so nothing is shown.
            if (GameButton_Tips == null || GameButton_Tips.transform == null)
            {
                return;
            }
            string title = LanguageManager.Instance.GetLanguageText("hero_exchange_tip_title");
            string context = LanguageManager.Instance.GetLanguageText("hero_exchange_tip_info");
            // The tip is placed 1.2 units right of and 0.2 units below the button's world
            // position.
            TipManager.Instance.ShowSummonTip(title, context, "", "", "", "", new Vector2(GameButton_Tips.transform.position.x + 1.2f, GameButton_Tips.transform.position.y - 0.2f));
        }
        /// <summary>
        /// Opens the gem shop; when the shop closes, its callback shows the hero exchange window
        /// again.
        /// </summary>
        void OnHandleGemRecharge()
        {
            WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param() { OpenShopType = OpenShopType.Gem, CloseCallBack = () => {
                WindowManager.ShowWindow(HotWindowType.Window_HeroExchange, null);
            } });
        }

        void OnHandleGemTip()
        {
            // The gem tip is placed 0.4 units left of and 0.7 units below the gem button.
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems"), LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems"), new Vector2(GameButton_GemTip.transform.position.x - 0.4f, GameButton_GemTip.transform.position.y - 0.7f));
        }

        void OnHandleExchange()
        {
            // These guards repeat the button conditions on click; IsAnyHeroSelectable is not
            // checked again here.
            if (!HotSingleton<HeroExchangeModel>.Instance.IsHeroExchangeProgressEnough())
            {
                return;
            }
            if (!HotSingleton<HeroExchangeModel>.Instance.IsSelectAnyHero())
            {
                return;
            }
            if (!HotSingleton<HeroExchangeModel>.Instance.IsHeroExchangeOpen())
            {
                return;
            }
            // The selected serial number must resolve to a ConfHero, whose localized name is
            // inserted into the confirmation text.
            ConfHero conf = ConfHero.Get(HotSingleton<HeroExchangeModel>.Instance.CurrentSelectHeroSn);
            if (conf == null)
            {
                return;
            }
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
            {
                TitleID = LanguageManager.Instance.GetLanguageText("hero_exchange_title"),
                InfoID = LanguageManager.Instance.GetLanguageText("UI_window_exchangeHero_01", LanguageManager.Instance.GetLanguageText(conf.name)),
                OpenType = OpenTwiceNotarizeType.Content_AU_BU,
                NotarizeID = "UI_Window_HeroLevelUpResult_04",
                CancelID = "UI_Window_TwiceNotarize_04",
                NotarizeAc = () =>
                {
                    // 请求兑换数据
                    HotSingleton<HeroExchangeModel>.Instance.RequestGetExchangeHero();
                    // The confirm dialog is hidden right after the request is sent; the resulting
                    // data update arrives through the notification subscribed in OnOpen.
                    WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                },
                CancelAc = () =>
                {
                    WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                }
            });
        }

        /// <summary>
        /// Hides this window and opens the summon window with NoRequest set, passing
        /// IsHomeScreenEnter as true only when the current screen index is 3.
        /// </summary>
        void CloseUI()
        {
            WindowManager.HideWindow(HotWindowType.Window_HeroExchange);
            WindowManager.ShowWindow(WindowID.WindowID_Summon,new Window_Summon.Param() { IsHomeScreenEnter = ScreenManager.CurrentScreen== 3,NoRequest = true });
        }
    }
}
