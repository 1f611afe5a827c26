/*
 * Shows a popup introducing a quest and offers a close button and a go button. OnInit looks up the
 * child widgets. OnData stores the QuestInfo passed as window data. OnOpen wires the buttons and
 * fills the title, so it relies on both earlier steps having run. The go button hides the popup,
 * broadcasts a notification and enters the quest screen. OnClose unhooks the buttons, drops the
 * widget references and disposes the window.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Hot_Project
{
    public class Window_FamilyQuestOpenScript :  UIWindow
    {

        GameButton GameButton_Close;
        TextMeshProUGUI Text_Title;
        Image Image_Title;
        GameButton GameButton_Go;

        /// <summary>
        /// 关卡信息
        /// </summary>
        QuestInfo m_QuestInfo;
        //1.界面初始化
        protected override void OnInit()
        {
            base.OnInit();
            // Init must run before AddListener and UpdateView, since both dereference the widgets
            // it finds.
            Init();
            InitData();
        }

        //2.数据传递
        protected override void OnData()
        {
            base.OnData();
            OpenData();
        }

        //3.界面打开
        protected override void OnOpen()
        {
            base.OnOpen();
            AddListener();
            UpdateView();
        }

        //4.界面关闭
        protected override void OnClose()
        {
            base.OnClose();
            RemoveListener();
            // The references are cleared only after RemoveListener, which still needs them to
            // unhook the handlers.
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
            // A direct cast, so null Data gives a null quest and any non-QuestInfo object throws
            // InvalidCastException.
            m_QuestInfo = (QuestInfo)Data;
            UpdateData();
        }

        private void UpdateData()
        {

        }

        private void UpdateView()
        {
            // With no quest, the title keeps whatever text and colors the prefab already had.
            if (m_QuestInfo != null)
            {
                Text_Title.text = m_QuestInfo.Name;
                if (m_QuestInfo.MainType == QuestMainType.FamilyQuest)
                {
                    if (m_QuestInfo.ConfMonthShow != null)
                    {
                        // TMP's VertexGradient corners are top-left, top-right, bottom-left,
                        // bottom-right, so nameColor1 colors the top edge and nameColor2 the
                        // bottom edge.
                        Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1), CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1), CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2), CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2));
                        Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor3);
                    }

                }
                // Applied for every quest type, unlike the gradient, which only family quests with
                // a show config get.
                Image_Title.color = m_QuestInfo.TitleBackColor;
            }
        }

        #region win win
        private void HideWindow()
        {
            WindowManager.HideWindow(HotWindowType.Window_FamilyQuestOpen);
        }

        #endregion

        #region win event

        private void OnCloseClick()
        {
            HideWindow();
        }
        private void OnGoClick()
        {
            HideWindow();
            // The notification is sent after the popup is hidden and before the jump, so listeners
            // react before the quest screen is entered.
            NotificationManager.Instance.Notify("ApplicationCMD_JUMP_QUEST_MASK");
            Singleton<JumpManager>.Instance.EnterQuestScreen(true);
        }

        #endregion
    }
}
