/*
 * Shows a small battle pass prompt with a title, a description, a close button and a go button.
 * Init runs once to find the children. Each open adds the button listeners and sets the title
 * outline, and each close removes them before the queue check and Dispose. Go always closes the
 * prompt and opens the full battle pass window only while NewBattlePassSwitch is on.
 */
using HotMsg;
using SuperScrollView;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_NewBattlePassOpen : UIWindow
    {
        private GameButton GameButton_Close;
        private TextMeshProUGUI Text_Title;
        private TextMeshProUGUI Text_Desc;
        private GameButton GameButton_Go;
        
        protected override void OnInit()
        {
            base.OnInit();
            Init();
        }

        protected override void OnData()
        {
            base.OnData();
            OpenData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            AddListener();
            UpdateView();
        }

        protected override void OnClose()
        {
            base.OnClose();
            RemoveListener();
            // Runs after the listeners are removed and before Dispose, handing MessageQueueManager
            // this window's Id.
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(base.Id);
            Dispose();
        }

        private void Init()
        {
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Title/Text");
            Text_Desc = FindChildComponent<TextMeshProUGUI>("Desc/Text");
            GameButton_Go = FindChildComponent<GameButton>("GameButton_Go");
        }

        private void AddListener()
        {
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Go.onEnableClick.AddListener(OnGoClick);
        }

        private void RemoveListener()
        {
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Go.onEnableClick.RemoveListener(OnGoClick);
        }

        private void OpenData()
        {
            UpdateData();
        }

        private void UpdateData()
        {

        }

        private void UpdateView()
        {
            // Same outline color string that Window_NewBattlePass uses for its title.
            Text_Title.outlineColor = CommonUtil.GetColorFromHtml("#952207");
        }

        private void HideWindow()
        {
            WindowManager.HideWindow(HotWindowType.Window_NewBattlePassOpen);
        }

        private void OnCloseClick()
        {
            HideWindow();
        }

        /// <summary>
        /// Hiding comes first, so with the switch off this button just closes the prompt, like the
        /// close button.
        /// </summary>
        private void OnGoClick()
        {
            HideWindow();
            if (HotSingleton<HotApplicationModel>.Instance.NewBattlePassSwitch == true)
            {
                WindowManager.ShowWindow(HotWindowType.Window_NewBattlePass);
            }
        }
    }
}
