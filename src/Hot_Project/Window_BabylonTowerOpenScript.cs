/*
 * Shows the opening screen for a quest passed in as the window's Data, styles its title, and
 * offers a close button and a go button. Across the UIWindow hooks, OnInit finds the child
 * controls, OnData stores the QuestInfo, OnOpen wires the buttons and paints the view, and OnClose
 * unhooks the buttons and drops the references. UpdateView reads the quest that OnData stored, so
 * it relies on OnData having run before OnOpen. The go button closes the window and sends the
 * player to the quest screen.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    //活动开启界面
    public class Window_BabylonTowerOpenScript : UIWindow
    {
        #region 脚本工具生成的代码

        private GameButton GameButton_Close = null;
        private TextMeshProUGUI Text_Title = null;
        private Image Image_Title = null;
        private GameButton GameButton_Go = null;

        private QuestInfo m_QuestInfo;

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
            base.OnClose();
            // Listeners are removed before the fields are nulled, because RemoveListener reads
            // those fields.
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
            // Data must be a QuestInfo or null. Any other type makes the cast throw, and null
            // leaves UpdateView with nothing to paint.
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

                // Only a BabylonTower quest with a ConfMonthShow entry gets the gradient and
                // outline. The background colour below is set for every non-null quest.
                if (m_QuestInfo.MainType == QuestMainType.BabylonTower && m_QuestInfo.ConfMonthShow != null)
                {
                    // VertexGradient takes top-left, top-right, bottom-left and bottom-right, so
                    // nameColor1 runs along the top and nameColor2 along the bottom.
                    Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1),
                                                            CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1),
                                                            CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2),
                                                            CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2));
                    Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor3);
                }

                Image_Title.color = m_QuestInfo.TitleBackColor;
            }
        }

        #endregion

        private void HideWindow()
        {
            WindowManager.HideWindow(WindowID.WindowID_BabylonTowerOpenScript);
        }

        private void OnCloseClick()
        {
            HideWindow();
        }

        private void OnGoClick()
        {
            HideWindow();
            NotificationManager.Instance.Notify("ApplicationCMD_JUMP_QUEST_MASK");
            Singleton<JumpManager>.Instance.EnterQuestScreen(true);
        }
    }
}
