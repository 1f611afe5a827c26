/*
 * Shows the opening popup for a BabylonTowerNew quest. The window's Data is the QuestInfo. OnInit
 * looks up the widgets, OnData stores the quest, and OnOpen wires the buttons and draws the title.
 * OnClose removes the listeners before it clears the widget fields. Both buttons hide the window,
 * and Go then sends a jump notification and enters the quest screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
namespace Hot_Project
{
    public class Window_BabylonTowerNewOpenScript : UIWindow
    {
        #region 脚本工具生成的代码
        private GameButton GameButton_Close;
        private TextMeshProUGUI Text_Title;
        private Image Image_Title;
        private GameButton GameButton_Go;
        protected override void OnInit()
        {
            base.OnInit();
            Init();
            InitData();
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
            // RemoveListener must run before the fields are nulled, since it reaches the buttons
            // through them.
            base.OnClose();
            RemoveListener();
            GameButton_Close = null;
            Text_Title = null;
            Image_Title = null;
            GameButton_Go = null;
            Dispose();
        }
        private void Init()
        {
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Title/Text");
            Image_Title = FindChildComponent<Image>("Title");
            GameButton_Go = FindChildComponent<GameButton>("GameButton_Go");
        }
        #endregion

        #region 模块私有方法
        QuestInfo m_QuestInfo;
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

            // Data must be a QuestInfo or null; any other type throws InvalidCastException here.
            m_QuestInfo = (QuestInfo)Data;
            UpdateData();
        }
        private void UpdateData()
        {

        }
        private void UpdateView()
        {
            if (m_QuestInfo != null)
            {
                Text_Title.text = m_QuestInfo.Name;
                // Custom title colours apply only to BabylonTowerNew quests with month-show
                // config. The gradient's two top corners take nameColor1 and its two bottom
                // corners take nameColor2.
                if (m_QuestInfo.MainType == QuestMainType.BabylonTowerNew && m_QuestInfo.ConfMonthShow != null)
                {
                    Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1),
                    CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1),
                    CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2),
                    CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2));
                    Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor3);
                }
                Image_Title.color = m_QuestInfo.TitleBackColor;
            }
        }
        private void HideWindow()
        {
            WindowManager.HideWindow(HotWindowType.Window_BabylonTowerNewOpen);
        }
        private void OnCloseClick()
        {
            HideWindow();
        }
        private void OnGoClick()
        {
            // Hides first so the window is gone before the jump notification and the screen
            // change.
            HideWindow();
            NotificationManager.Instance.Notify("ApplicationCMD_JUMP_QUEST_MASK");
            JumpManager.Instance.EnterQuestScreen();
        }
        #endregion
    }
}
