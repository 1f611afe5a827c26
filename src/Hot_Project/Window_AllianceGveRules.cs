/*
 * A full-screen rules page for the alliance activity, with a gem counter and a countdown to the
 * end of the current phase. On each open it subscribes to a per-frame update, the button clicks
 * and two notifications, and OnClose removes each of these. UpdateView sets the title and a
 * default time text. It then starts the countdown only when the activity info is valid (errorCode
 * not -2) and its status is 2. Every 30 frames OnUpdate either closes the page when the status
 * becomes 3 or refreshes the countdown. The first open also marks the rules as seen, both in the
 * model and in PlayerPrefs.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_AllianceGveRules : UIWindow
    {
        private GameButton GameButton_Gem;
        private GameButton GameButton_GemAdd;
        private TextMeshProUGUI Text_Gem;

        private Image Image_Bg;
        private GameObject Rect_Time;
        private TextMeshProUGUI Text_Time;
        private Image Image_Time;

        private TextMeshProUGUI Text_Title;
        private Image Image_Title;

        private GameButton GameButton_Close;
        private GameButton GameButton_OK;
        /// <summary>
        /// A format string with a {0} slot. It stays empty until UpdateView sees status 2, and
        /// while it is empty OnUpdate leaves the time text alone.
        /// </summary>
        private string timeDesc = "";
        protected override void OnInit()
        {
            base.OnInit();
            Init();
        }

        protected override void OnData()
        {
            base.OnData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            AddListener();
            UpdateView();
            // The key includes the player ID, so each account on the device keeps its own seen
            // flag; the flag is written as 1.
            if (!HotSingleton<AllianceGveModel>.Instance.IsCheckGveRules)
            {
                HotSingleton<AllianceGveModel>.Instance.IsCheckGveRules = true;
                PlayerPrefs.SetInt(string.Format("GveCheckGveRules_{0}", PlayerModel.Instance.ID), 1);
            }
        }

        protected override void OnLaterOpen()
        {
            base.OnLaterOpen();
            if (SDKManager.Instance.IsDriftScreen)
            {
                // Reuses an existing helper or adds one on first use, then updates it on every
                // later open.
                DriftScreenBottomHelper driftScreenHelper = this.ViewRoot.GetComponent<DriftScreenBottomHelper>();
                if (driftScreenHelper == null)
                {
                    driftScreenHelper = this.ViewRoot.AddComponent<DriftScreenBottomHelper>();
                }
                driftScreenHelper.UpdateDrift();
            }
        }

        protected override bool IsFullScreen
        {
            get { return true; }
        }

        protected override void OnClose()
        {
            base.OnClose();
            RemoveListener();
        }

        private void Init()
        {
            // TopUI
            GameButton_Gem = FindChildComponent<GameButton>("Rect_Top/Rect_Gem");
            GameButton_GemAdd = FindChildComponent<GameButton>("Rect_Top/Rect_Gem/GemBtn");
            Text_Gem = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Gem/Text_GemNum");
            Rect_Time = FindChild("Rect_Top/Rect_Time");
            Text_Time = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Time/Image_Bg/Layout_Time/Text");
            Image_Time = FindChildComponent<Image>("Rect_Top/Rect_Time/Image_Bg/Layout_Time/Image_Icon");

            Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Title/Text");

            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            GameButton_OK = FindChildComponent<GameButton>("GameButton_OK");
        }


        private void AddListener()
        {
            // Every subscription here has a matching removal in RemoveListener. Opening without
            // closing in between would add the handlers again.
            RunTimer.Instance.OnUpdate += OnUpdate;
            GameButton_Gem.onEnableClick.AddListener(OnGemClick);
            GameButton_GemAdd.onEnableClick.AddListener(OnGemAddClick);
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_OK.onEnableClick.AddListener(OnCloseClick);

            NotificationManager.Instance.Add("ApplicationCMD_REFRESH_TOKEN", InitTokenUI);
            NotificationManager.Instance.Add(ApplicationCMD.ApplicationCMD_UpdateGveRulesView, UpdateView);

        }

        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;
            GameButton_Gem.onEnableClick.RemoveListener(OnGemClick);
            GameButton_GemAdd.onEnableClick.RemoveListener(OnGemAddClick);
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_OK.onEnableClick.RemoveListener(OnCloseClick);

            NotificationManager.Instance.Remove("ApplicationCMD_REFRESH_TOKEN", InitTokenUI);
            NotificationManager.Instance.Remove(ApplicationCMD.ApplicationCMD_UpdateGveRulesView, UpdateView);

        }


        private void OnUpdate()
        {
            // Work is done only on every 30th frame; at 60 frames per second, that is twice a
            // second.
            if (Time.frameCount % 30 != 0)
            {
                return;
            }

            // An errorCode of -2 marks the activity info as unusable, so nothing changes.
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != -2)
            {
                // Status 3 closes the page through WindowMemoryManager, the same path as the close
                // buttons.
                if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == 3)
                {
                    WindowMemoryManager.HideWindow(HotWindowType.Window_AllianceGveRules);
                    return;
                }

                // With status other than 2, timeDesc may still be empty; the default text is then
                // left in place.
                if (!string.IsNullOrEmpty(timeDesc))
                {
                    SetEndTime();
                }
            }
        }

        private void UpdateView()
        {
            InitTokenUI();
            Text_Title.text = LanguageManager.Instance.GetLanguageText("alliance_activities_name");
            // This default is replaced only when the status is 2 and the remaining time is not
            // negative.
            Text_Time.text = LanguageManager.Instance.GetLanguageText("alliance_activities_unopened");

            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != -2 && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == 2)
            {
                timeDesc = LanguageManager.Instance.GetLanguageText("alliance_activities_begin_time");
                SetEndTime();
            }
        }

        private void SetEndTime()
        {
            // statusEndTime is divided by 1000 to match CurrentTimestamp, for example 90000 / 1000
            // - 30 = 60 seconds left.
            var time = (int)(HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.statusEndTime / 1000 - PlayerInfoModel.Instance.CurrentTimestamp);
            // A negative remainder leaves the previous text unchanged.
            if (time >= 0)
            {
                Text_Time.text = string.Format(timeDesc, TimeHelper.ToTimeText4(time));
            }
        }

        private void InitTokenUI()
        {
            Text_Gem.text = PlayerModel.Instance.Gem.ToString();
        }

        private void HideWindow()
        {
            WindowMemoryManager.HideWindow(HotWindowType.Window_AllianceGveRules);
        }

        #region  事件按钮
        private void OnCloseClick()
        {
            HideWindow();
        }

        private void OnGemClick()
        {
            // Places the tip 0.4 units left of the gem button and 0.7 units below it.
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Gems"), LanguageManager.Instance.GetLanguageText("ui_tips_content_Gems"), new Vector2(GameButton_Gem.transform.position.x - 0.4f, GameButton_Gem.transform.position.y - 0.7f), 0.5f, false);
        }

        private void OnGemAddClick()
        {
            // Opens the shop's gems page through the memory manager, which records this window
            // and its Data so it can be restored.
            WindowMemoryManager.ShowWindow(HotWindowType.Window_AllianceGveRules, Data, WindowID.WindowID_Shop, new Window_ShopScript.Param()
            {
                OpenShopType = OpenShopType.Gem,
            });
        }
        #endregion

    }
}
