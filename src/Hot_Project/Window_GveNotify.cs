/*
 * A notice popup about the alliance activity. Each open sets the title outline colour and adds the
 * button listeners, and each close removes them. Close only hides the popup. OK hides it too, and
 * when the activity info is valid and in status 2, it then opens one of two alliance windows.
 */
using TMPro;
using UnityEngine;

namespace Hot_Project
{
    public class Window_GveNotify : UIWindow
    {
        private GameButton GameButton_Close;
        private GameButton GameButton_OK;
        /// <summary>
        /// A hex colour string that is parsed into a colour on every open.
        /// </summary>
        private const string text_OutLine = "#973116";
        private TextMeshProUGUI Text_Title;


        protected override void OnInit()
        {
            base.OnInit();
            GameButton_Close = FindChildComponent<GameButton>("content/GameButton_Close");
            GameButton_OK = FindChildComponent<GameButton>("content/GameButton_OK");
            Text_Title = FindChildComponent<TextMeshProUGUI>("content/rule_title");
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            AddListener();
            UpdateView();
        }

        protected override void OnData()
        {
            base.OnData();
        }

        protected override void OnClose()
        {
            base.OnClose();
            RemoveListener();
        }

        private void UpdateView()
        {
            Text_Title.outlineColor = CommonUtil.GetColorFromHtml(text_OutLine);
        }

        void AddListener()
        {
            GameButton_Close.onEnableClick.AddListener(OnOkClickEvent);
            GameButton_OK.onEnableClick.AddListener(OnOkClickOK);
        }
        void RemoveListener()
        {
            GameButton_Close.onEnableClick.RemoveListener(OnOkClickEvent);
            GameButton_OK.onEnableClick.RemoveListener(OnOkClickOK);
        }

        private void OnOkClickOK()
        {
            WindowManager.HideWindow(HotWindowType.Window_GveNotify);

            // Uses the same validity test as the rules page: the info exists, its errorCode is not
            // -2, and its status is 2.
            if (HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo != null && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.errorCode != -2 && HotSingleton<AllianceGveModel>.Instance.mSCGveActivityInfo.gveStatus == 2)
            {
                // An alliance ID of 0 opens the alliance create window; any other ID
                // sends the player to the alliance alert window.
                if (Singleton<AllianceModel>.Instance.MyAllianceInfo.Id != 0)
                {
                    WindowManager.ShowWindow(WindowID.WindowID_AllianceAlert, null);
                }
                else
                {
                    WindowManager.ShowWindow(WindowID.WindowID_AllianceCreate, null);
                }
            }
        }

        /// <summary>
        /// Bound to the Close button; it hides the popup without opening anything else.
        /// </summary>
        public void OnOkClickEvent()
        {
            WindowManager.HideWindow(HotWindowType.Window_GveNotify);
        }
    }
}
