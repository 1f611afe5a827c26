/*
 * Runs the summon-gems info window, which shows the gem count, a countdown, progress toward the
 * points limit, a looping list of award goods and a claim button. OnInit finds the widgets by path
 * once. OnOpen wires the buttons, fills the view, and subscribes to the progress notification and
 * the timer update. OnClose removes exactly those listeners and subscriptions before clearing
 * resources, so every addition in OnOpen needs a matching removal there. A progress notification
 * refreshes the whole view through UpdateUI. Claiming checks that the mode is open and that a
 * selectable award remains, and only then sends the request through SummonGemsModel. Closing the
 * window reopens the Summon window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

namespace Hot_Project
{
    /// <summary>
    /// 召唤转宝石玩法介绍界面
    /// </summary>
    public class Window_SummonGemsInfo : UIWindow
    {
        /// <summary>
        /// These widget fields are found once in OnInit and are reused across every open and close.
        /// </summary>
        private GameButton GameButton_Close;
        private GameButton GameButton_Tip;
        private TextMeshProUGUI Text_Time;
        private Text Text_GemNum;
        private GameButton GameButton_GemTip;
        private GameButton GameButton_GemRecharge;
        private Slider Slider_SummonProgress;
        private TextMeshProUGUI Text_SummonProgress;
        private TextMeshProUGUI Text_Info;
        private ScrollViewLoop ScrollViewLoop_HeroListLoop;
        private GameButton GameButton_Claim;
        private TextMeshProUGUI Text_Claim;

        protected override void OnInit()
        {
            base.OnInit();
            // The unload table is created only if the base class has not already supplied one.
            if (null == m_needUnload)
            {
                m_needUnload = new RecordUnloadAssetsTable();
            }
            this.GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            this.GameButton_Tip = FindChildComponent<GameButton>("Rect_Top/GameButton_Tip");
            this.Text_Time = FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_Time");
            this.Text_GemNum = FindChildComponent<Text>("Rect_Top/Rect_Gem/Text_GemNum");
            // The gem tip button is the Rect_Gem container itself, while the recharge button is
            // its GemBtn child, so the two clicks don't overlap.
            this.GameButton_GemTip = FindChildComponent<GameButton>("Rect_Top/Rect_Gem");
            this.GameButton_GemRecharge = FindChildComponent<GameButton>("Rect_Top/Rect_Gem/GemBtn");
            this.Slider_SummonProgress = FindChildComponent<Slider>("Rect_Info/Bg/Rect_ReincarnationSummon/Slider_SummonProgress");
            this.Text_SummonProgress = FindChildComponent<TextMeshProUGUI>("Rect_Info/Bg/Rect_ReincarnationSummon/Text_SummonProgress");
            this.Text_Info = FindChildComponent<TextMeshProUGUI>("Rect_Info/Bg/Text_Info");
            this.ScrollViewLoop_HeroListLoop = FindChildComponent<ScrollViewLoop>("Rect_Heros/Bg/Rect_HeroList/Bg/Scroll_HeroViewLoop");
            this.GameButton_Claim = FindChildComponent<GameButton>("Rect_Heros/Bg/GameButton_Claim");
            this.Text_Claim = FindChildComponent<TextMeshProUGUI>("Rect_Heros/Bg/Text_Claim");
        }

        protected override void OnData()
        {
            base.OnData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Listeners are added on every open and removed in OnClose. Without those removals,
            // reopening the window would stack duplicate handlers.
            this.GameButton_Close.onEnableClick.AddListener(CloseUI);
            this.GameButton_Tip.onEnableClick.AddListener(OnHandleTip);
            this.GameButton_GemTip.onEnableClick.AddListener(OnHandleGemTip);
            this.GameButton_GemRecharge.onEnableClick.AddListener(OnHandleGemRecharge);
            this.GameButton_Claim.onEnableClick.AddListener(OnHandleClaim);

            this.Text_GemNum.text = PlayerModel.Instance.Gem.ToString();
            // Hidden until SetSummonProgress below decides whether the claim text should show.
            Text_Claim.gameObject.SetActive(false);
            // The description is formatted with the points upper limit taken from the model.
            Text_Info.text = LanguageManager.Instance.GetLanguageText("summon_gems_func_info", HotSingleton<SummonGemsModel>.Instance.GetPointProgressUpperLimit());
            SetCountDownTime();
            SetHeroList();
            SetSummonProgress();
            // Both subscriptions are matched by removals in OnClose.
            NotificationManager.Instance.Add("ApplicationCMD_UPDATE_SUMMON_GEMS_PROGRESS_DATA", UpdateUI);
            RunTimer.Instance.OnUpdate += SetCountDownTime;
        }

        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();
            // The drift helper is added to ViewRoot only if it is missing, and is updated on every
            // later-open.
            if (SDKManager.Instance.IsDriftScreen)
            {
                var driftScreenBottomHelper = ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if (driftScreenBottomHelper == null)
                    driftScreenBottomHelper = ViewRoot.AddComponent<DriftScreenBottomHelper>();
                driftScreenBottomHelper.UpdateDrift();
            }
        }

        /// <summary>
        /// Undoes OnOpen in the same groups (buttons, notification, timer) before clearing
        /// resources.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            this.GameButton_Close.onEnableClick.RemoveListener(CloseUI);
            this.GameButton_Tip.onEnableClick.RemoveListener(OnHandleTip);
            this.GameButton_GemTip.onEnableClick.RemoveListener(OnHandleGemTip);
            this.GameButton_GemRecharge.onEnableClick.RemoveListener(OnHandleGemRecharge);
            this.GameButton_Claim.onEnableClick.RemoveListener(OnHandleClaim);
            NotificationManager.Instance.Remove("ApplicationCMD_UPDATE_SUMMON_GEMS_PROGRESS_DATA", UpdateUI);
            RunTimer.Instance.OnUpdate -= SetCountDownTime;
            OnCloseClearRes();
        }

        /// <summary>
        /// Back behaves like the close button.
        /// </summary>
        public override void OnBack()
        {
            base.OnBack();
            this.CloseUI();
        }

        /// <summary>
        /// Hides this window and opens the Summon window with NoRequest set. IsHomeScreenEnter is
        /// true only when the current screen id equals 3.
        /// </summary>
        private void CloseUI()
        {
            WindowManager.HideWindow(HotWindowType.Window_SummonGemsInfo);
            WindowManager.ShowWindow(WindowID.WindowID_Summon, new Window_Summon.Param()
            {
                IsHomeScreenEnter = ScreenManager.CurrentScreen == 3,
                NoRequest = true
            });
        }

        /// <summary>
        /// Refresh for the progress notification. It covers the gem count as well as the countdown,
        /// the list and the progress.
        /// </summary>
        private void UpdateUI()
        {
            this.Text_GemNum.text = PlayerModel.Instance.Gem.ToString();
            SetCountDownTime();
            SetHeroList();
            SetSummonProgress();
        }

        /// <summary>
        /// The time left is the end time minus now. For example, an end of 5000 and a now of 5000
        /// gives 0, which shows the end text. An end of 5060 gives 60, which is formatted into the
        /// counting-down text.
        /// </summary>
        private void SetCountDownTime()
        {
            long leftTime = HotSingleton<SummonGemsModel>.Instance.GetEndTime() - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            if(leftTime <= 0)
            {
                Text_Time.text = LanguageManager.Instance.GetLanguageText("event_quest_end_txt_001");
                return;
            }
            Text_Time.text = LanguageManager.Instance.GetLanguageText("summon_gems_info_counting_down", TimeHelper.ToTimeText9(leftTime));
        }

        /// <summary>
        /// When nothing selectable remains, the bar is shown full with the all-done text and
        /// claiming is disabled.
        /// </summary>
        private void SetSummonProgress()
        {
            if (!HotSingleton<SummonGemsModel>.Instance.HasAnySelectableAwardItem())
            {
                Slider_SummonProgress.value = 1;
                Text_SummonProgress.text = LanguageManager.Instance.GetLanguageText("summon_gems_enter_all_done");
                GameButton_Claim.SetButtonEnable(false);
                Text_Claim.gameObject.SetActive(false);
                return;
            }
            int currentPointProgress = HotSingleton<SummonGemsModel>.Instance.GetCurrentPointProgress();
            int currentPointProgressUpperLimit = HotSingleton<SummonGemsModel>.Instance.GetPointProgressUpperLimit();
            Slider_SummonProgress.value = currentPointProgress * 1.0f / currentPointProgressUpperLimit;
            Text_SummonProgress.text = string.Format("{0}/{1}", currentPointProgress, currentPointProgressUpperLimit);
            // Claiming is enabled only when the bar is full. For example, 50 of 50 gives 1, which
            // enables it, while 49 of 50 gives 0.98, which keeps it disabled; the claim text
            // follows the same test.
            GameButton_Claim.SetButtonEnable(Slider_SummonProgress.value >= 1);
            Text_Claim.gameObject.SetActive(Slider_SummonProgress.value >= 1);
        }

        /// <summary>
        /// Sets up the loop view with 5 cells per group, at most 20 cells, a spacing of 5 and cells
        /// of 170 by 200. It makes sure those cells exist and are active, then binds the update
        /// callback and rebuilds the view.
        /// </summary>
        private void SetHeroList()
        {
            ScrollViewLoop_HeroListLoop.LoopState = true;
            ScrollViewLoop_HeroListLoop.GroupSize = 5;
            ScrollViewLoop_HeroListLoop.MaxCount = 20;
            ScrollViewLoop_HeroListLoop.Spacing = 5f;
            ScrollViewLoop_HeroListLoop.ChildSize = new Vector2(170, 200);
            // The count is capped at 20. Missing cells are created from the award prefab, and
            // existing cells are reactivated, because OnUpdateItemInfo may have hidden them
            // earlier.
            for (int i = 0, max = ScrollViewLoop_HeroListLoop.MaxCount > 20 ? 20 : ScrollViewLoop_HeroListLoop.MaxCount; i < max; ++i)
            {
                if (i >= ScrollViewLoop_HeroListLoop.content.childCount)
                {
                    AwardItem_SummonGems.GetAwardItem(ScrollViewLoop_HeroListLoop.content.gameObject).gameObject.SetActive(true);
                }
                else
                {
                    ScrollViewLoop_HeroListLoop.content.GetChild(i).gameObject.SetActive(true);
                }
            }
            ScrollViewLoop_HeroListLoop.OnUpdateItem = OnUpdateItemInfo;
            // Restarts at UpIndex times GroupSize, so a refresh keeps the current position; for
            // example, an UpIndex of 2 starts at index 10.
            ScrollViewLoop_HeroListLoop.InitScrollView(ScrollViewLoop_HeroListLoop.UpIndex * ScrollViewLoop_HeroListLoop.GroupSize, true, false);
        }

        /// <summary>
        /// Maps a loop index to the model's award list. Indexes past the end are hidden; for
        /// example, with 13 goods, indexes 13 to 19 are hidden. A valid cell reuses its wrapper
        /// through GetByComponent and is refilled.
        /// </summary>
        private void OnUpdateItemInfo(int index, GameObject awardItem)
        {
            List<ConfSummonGemsGoods> allAwardItemList = HotSingleton<SummonGemsModel>.Instance.GetAllAwardItem();
            if(null == allAwardItemList || index >= allAwardItemList.Count)
            {
                awardItem.SetActive(false);
                return;
            }
            ConfSummonGemsGoods summonGemsGoods = allAwardItemList[index];
            if(null == summonGemsGoods)
            {
                awardItem.SetActive(false);
                return;
            }
            AwardItem_SummonGems awardItemComp = AwardItem_SummonGems.GetByComponent(awardItem);
            awardItemComp.SetData(summonGemsGoods);
        }

        private void OnHandleTip()
        {
            // Returns quietly when the tip button or its transform is missing, since the position
            // below needs the transform.
            if(null == GameButton_Tip || null == GameButton_Tip.transform)
            {
                return;
            }
            string title = LanguageManager.Instance.GetLanguageText("summon_gems_tip_title");
            string content = LanguageManager.Instance.GetLanguageText("summon_gems_tip_info");
            // The tip is offset 1.2 units right of the button and 0.2 units below it.
            Vector2 position = new Vector2(GameButton_Tip.transform.position.x + 1.2f, GameButton_Tip.transform.position.y - 0.2f);
            TipManager.Instance.ShowSummonTip(title, content, "", "", "", "", position, 1);
        }

        private void OnHandleGemTip()
        {
            string title = LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems");
            string content = LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems");
            // The gem tip is placed 0.4 units left of the gem area and 0.7 units below it.
            Vector2 position = new Vector2(GameButton_GemTip.transform.position.x -0.4f, GameButton_GemTip.transform.position.y - 0.7f);
            TipManager.Instance.ShowCommonTip(title, content, position, 0.5f);
        }

        private void OnHandleGemRecharge()
        {
            // The shop opens on the gem tab, and its close callback reopens this window.
            WindowManager.ShowWindow(WindowID.WindowID_Shop, new Window_ShopScript.Param() { OpenShopType = OpenShopType.Gem, CloseCallBack = () => { WindowManager.ShowWindow(HotWindowType.Window_SummonGemsInfo); }});
        }

        private void OnHandleClaim()
        {
            // When the mode is no longer open, a confirm dialog is shown instead, and its OK
            // button returns to the Summon window.
            if (!HotSingleton<SummonGemsModel>.Instance.IsSummonGemsOpen())
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("event_quest_error_title_1"),
                    InfoID = LanguageManager.Instance.GetLanguageText("event_quest_error_desc_1"),
                    OpenType = OpenTwiceNotarizeType.OpenNormalTwiceNotarize,
                    OKID = "UI_Window_HeroLevelUpResult_04",
                    OK = () =>
                    {
                        CloseUI();
                    }
                });
                return;
            }
            // With no selectable award left, the click does nothing; the button is also disabled
            // in this state by SetSummonProgress.
            if (!HotSingleton<SummonGemsModel>.Instance.HasAnySelectableAwardItem())
            {
                return;
            }
            // The claim request is sent through the model only after both checks above pass.
            HotSingleton<SummonGemsModel>.Instance.SendCSGemSummon();
        }
    }
}
