/*
 * Shows a window announcing the infinite tower, with the title taken from InfiniteTowerModel and a
 * button that leads to the quest screen. OnInit caches the child widgets. OnOpen attaches the
 * click handlers and styles the title. OnClose detaches the handlers before clearing the fields
 * and disposing the window.
 */
using UnityEngine;
using LitJson;

using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;


namespace Hot_Project
{
    public class Window_InfiniteTowerOpenScript : UIWindow
    {
        private GameButton GameButton_Close;
        private TextMeshProUGUI Text_Title;
        private Image Image_Title;
        private GameButton GameButton_Go;
        protected override void OnInit()
        {
            base.OnInit();
            this.Init();
            this.InitData();
        }

        protected override void OnData()
        {
            base.OnData();
            this.OpenData();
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
            // The fields are cleared only after RemoveListener, which still reads the two buttons.
            GameButton_Close = null;
            Text_Title = null;
            Image_Title = null;
            GameButton_Go = null;
            base.Dispose(null);
        }

        private void Init()
        {
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Title/Text");
            Image_Title = FindChildComponent<Image>("Title");
            GameButton_Go = FindChildComponent<GameButton>("GameButton_Go");
        }


        private void InitData()
        {
            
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
            
            this.UpdateData();
        }

        private void UpdateData()
        {
            
        }

        private void UpdateView()
        {
            Text_Title.text = HotSingleton<InfiniteTowerModel>.Instance.GetName();
            // VertexGradient takes top-left, top-right, bottom-left and bottom-right colours, so
            // the title fades from #ffa53b at the top to #fff66d at the bottom.
            Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml("#ffa53b"), CommonUtil.GetColorFromHtml("#ffa53b"), CommonUtil.GetColorFromHtml("#fff66d"),
                CommonUtil.GetColorFromHtml("#fff66d"));
            Text_Title.outlineColor = CommonUtil.GetColorFromHtml("#430d07");
            // If parsing fails, color keeps its all-zero default, which would make the title image
            // fully transparent.
            ColorUtility.TryParseHtmlString("#b15dff", out Color color);
            Image_Title.color = color;
        }

        private void HideWindow()
        {
            WindowManager.HideWindow(HotWindowType.Window_InfiniteTowerOpen);
        }

        private void OnCloseClick()
        {
            HideWindow();
        }

        private void OnGoClick()
        {
            // The window is hidden first; then the jump notification is sent before the quest
            // screen is entered.
            HideWindow();
            NotificationManager.Instance.Notify("ApplicationCMD_JUMP_QUEST_MASK");
            Singleton<JumpManager>.Instance.EnterQuestScreen(true);
        }
    }
}
