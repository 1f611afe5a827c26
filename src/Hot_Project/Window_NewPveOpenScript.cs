/*
 * Shows an opening notice for a new PVE quest, with a themed title, a background, a description,
 * and buttons that close the notice or jump to the quest screen. OnData takes the QuestInfo from
 * Data, and OnOpen wires the two buttons and fills the view from it. OnClose removes the listeners
 * before dropping the widget references those removals need, and then disposes the window.
 */
using UnityEngine;
using HotMsg;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using Spine.Unity;

namespace Hot_Project
{
    public class Window_NewPveOpenScript : UIWindow
    {
        private GameButton GameButton_Close;
        private TextMeshProUGUI Text_Title;
        private Image Image_Title;
        private TextMeshProUGUI Text_Desc;
        private GameButton GameButton_Go;

        private QuestInfo m_QuestInfo;

        private Image Image_TopBG;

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

            RemoveListener();

            // These references are cleared only after RemoveListener, which still reads the two
            // buttons.
            GameButton_Close = null;
            Text_Title = null;
            Image_Title = null;
            GameButton_Go = null;

            Dispose();
        }

        #region INIT

        private void Init()
        {
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Title/Text");
            Image_Title = FindChildComponent<Image>("Title");

            Image_TopBG = FindChildComponent<Image>("Image_TopBG");

            GameButton_Go = FindChildComponent<GameButton>("GameButton_Go");

            Text_Desc = FindChildComponent<TextMeshProUGUI>("Desc/Text_Desc");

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
        #endregion

        #region PROCESS
        private void OpenData()
        {
            // Data must be a QuestInfo, because the cast throws for any other type.
            m_QuestInfo = (QuestInfo)Data;

            UpdateData();
        }

        private void UpdateData()
        {

        }

        void UpdateView()
        {
            if (null != m_QuestInfo)
            {
                Text_Title.text = m_QuestInfo.Name;

                // The background, gradient and description are set only for NewPVE quests that
                // have show config. Other quests keep the prefab's defaults apart from the name
                // and the title colour.
                if (m_QuestInfo.MainType == QuestMainType.NewPVE && null != m_QuestInfo.ConfMonthShow)
                {
                    if (!string.IsNullOrEmpty(m_QuestInfo.ConfMonthShow.iconBg))
                    {
                        // The sprite is loaded with this window's m_needUnload flag. An empty
                        // iconBg or a failed load leaves the current background in place.
                        Sprite sp = ReplaceAssetManager.LoadSprite(IconType.MonthPic, m_QuestInfo.ConfMonthShow.iconBg, m_needUnload);
                        if (sp != null)
                        {
                            Image_TopBG.sprite = sp;
                        }
                    }

                    Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1), CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1),
                        CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2), CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2));
                    Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor3);

                    // The localized description template gets the localized text of the config's
                    // name key as its first argument.
                    Text_Desc.text = string.Format(LanguageManager.Instance.GetLanguageText("quest_singleseasonal_open_panel_desc"), LanguageManager.Instance.GetLanguageText(m_QuestInfo.ConfMonthShow.name));
                }
                Image_Title.color = m_QuestInfo.TitleBackColor;
            }
        }
        private void HideWindow()
        {
            WindowManager.HideWindow(7004);
        }
        #endregion

        #region LISTENER

        private void OnCloseClick()
        {
            HideWindow();
        }

        private void OnGoClick()
        {
            // The window is hidden first. The jump notification is then sent before the quest
            // screen is entered.
            HideWindow();

            NotificationManager.Instance.Notify("ApplicationCMD_JUMP_QUEST_MASK");
            Singleton<JumpManager>.Instance.EnterQuestScreen();
        }
        #endregion
    }
}
