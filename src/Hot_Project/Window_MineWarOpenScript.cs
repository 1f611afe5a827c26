/*
 * Shows an announcement panel for the current mine battle activity and sends the player on to
 * quests. OnInit finds the child widgets by hierarchy path. OnOpen hooks up the two buttons and
 * fills the texts and banner color from the activity's show config. OnClose unhooks the buttons,
 * drops the widget references and disposes the window. Opening also stores a PlayerPrefs flag for
 * the activity, and both buttons hide the window.
 */
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

namespace Hot_Project
{
    /// <summary>
    /// UI窗体: Window_MineWarOpen
    /// </summary>	
    public class Window_MineWarOpenScript : UIWindow
    {
        private GameButton GameButton_Close;
        private TextMeshProUGUI Text_BannerTitle;
        private TextMeshProUGUI Text_Title;
        private Image Image_Title;
        private TextMeshProUGUI Text_Content;
        private GameButton GameButton_Go;

        /// <summary>
        /// Widget lookup happens here, and AddListener and UpdateView use these fields without null
        /// checks, so a wrong child path would throw in those methods.
        /// </summary>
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
            // Listeners must be removed before the fields are nulled, because RemoveListener
            // dereferences both buttons.
            RemoveListener();

            GameButton_Close = null;
            Text_Title = null;
            Image_Title = null;
            GameButton_Go = null;
            Text_BannerTitle = null;
            Text_Content = null;
            base.Dispose();
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void Init()
        {
            // Paths are relative to the window root. Text_BannerTitle comes from the node
            // "Text_BannerOpen", and Image_Title is the "Title" node that contains Text_Title, so
            // the color set in UpdateView tints the image behind the title text.
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            Text_BannerTitle = FindChildComponent<TextMeshProUGUI>("Text_BannerOpen");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Title/Text");
            Text_Content = FindChildComponent<TextMeshProUGUI>("Desc/Text");
            Image_Title = FindChildComponent<Image>("Title");
            GameButton_Go = FindChildComponent<GameButton>("GameButton_Go");
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {

        }

        /// <summary>
        /// 添加事件监听
        /// </summary>
        private void AddListener()
        {
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Go.onEnableClick.AddListener(OnGoClick);
        }

        /// <summary>
        /// 移除事件监听
        /// </summary>
        private void RemoveListener()
        {
            GameButton_Close.onEnableClick.RemoveListener(OnCloseClick);
            GameButton_Go.onEnableClick.RemoveListener(OnGoClick);
        }

        /// <summary>
        /// 打开界面数据传递处理
        /// </summary>
        private void OpenData()
        {
            // 数据处理
            UpdateData();
        }

        /// <summary>
        /// 数据更新处理
        /// </summary>
        private void UpdateData()
        {

        }

        /// <summary>
        /// 界面刷新
        /// </summary>
        private void UpdateView()
        {
            // If there is no activity, the view keeps its current content and no flag is stored.
            if (Singleton<MineBattleModel>.Instance.mineActivity != null)
            {
                // The flag is written before the config lookup, so it is set even when no show
                // config exists. For example, activeId 7 writes the key "Window_MineActiveOpen_7"
                // with the value 1.
                PlayerPrefs.SetInt(string.Format("Window_MineActiveOpen_{0}", Singleton<MineBattleModel>.Instance.mineActivity.activeId), 1);
                ConfMineActiveShow showConf = ConfMineActiveShow.Get(Singleton<MineBattleModel>.Instance.mineActivity.activeId);
                if (showConf != null)
                {
                    Text_BannerTitle.text = LanguageManager.Instance.GetLanguageText(showConf.bannerTitle);
                    // bannerColor holds an HTML-style color string, which CommonUtil converts.
                    Image_Title.color = CommonUtil.GetColorFromHtml(showConf.bannerColor);
                    Text_Title.text = LanguageManager.Instance.GetLanguageText(showConf.bannerTxt);
                    Text_Content.text = LanguageManager.Instance.GetLanguageText(showConf.bannerDesc);
                }
            }
        }

        private void HideWindow()
        {
            WindowManager.HideWindow(4111);
        }

        /// <summary>
        /// 关闭按钮点击事件
        /// </summary>
        private void OnCloseClick()
        {
            HideWindow();
        }

        /// <summary>
        /// 前往按钮点击事件
        /// </summary>
        private void OnGoClick()
        {
            // The window is hidden first, then the jump notification is sent, and then the quest
            // screen is entered with true.
            HideWindow();
            NotificationManager.Instance.Notify("ApplicationCMD_JUMP_QUEST_MASK");
            Singleton<JumpManager>.Instance.EnterQuestScreen(true);
        }
    }
}
