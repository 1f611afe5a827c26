/*
 * Shows a simple notice with a title and description supplied by the caller. OnData copies the
 * Param out of Data, and OnOpen writes it to the texts, with the title in upper case and a fixed
 * outline colour. Both the close and the go button only hide the window.
 */
using TMPro;

namespace Hot_Project
{
    public class Window_BattlePassTwoOpenScript : UIWindow
    {
        private GameButton GameButton_Close;
        private TextMeshProUGUI Text_Title;
        private TextMeshProUGUI Text_Desc;
        private GameButton GameButton_Go;

        /// <summary>
        /// Boxed and passed in as the window's Data.
        /// </summary>
        public struct Param
        {
            public string TitleText;
            public string DescText;
        }

        private Param m_Param;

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

        /// <summary>
        /// Listeners are removed on every close because AddListener runs on every open; keeping
        /// them would stack duplicate handlers.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();

            RemoveListener();

            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(this.Id);

            Dispose();
        }

        private void Init()
        {
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Title/Text");
            Text_Desc = FindChildComponent<TextMeshProUGUI>("Desc/Text");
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
            // Data must hold a boxed Param. Unboxing null or another type throws, so there is no
            // fallback here.
            m_Param = (Param)Data;

            UpdateData();
        }

        private void UpdateData()
        {

        }

        private void UpdateView()
        {
            // TitleText must be non-null, since ToUpper is called on it directly.
            Text_Title.text = m_Param.TitleText.ToUpper();
            Text_Title.outlineColor = CommonUtil.GetColorFromHtml("#952207");
            Text_Desc.text = m_Param.DescText;
        }

        private void HideWindow()
        {
            WindowManager.HideWindow(HotWindowType.Window_BattlePassTwoOpen);
        }

        private void OnCloseClick()
        {
            HideWindow();
        }

        /// <summary>
        /// Behaves exactly like the close button.
        /// </summary>
        private void OnGoClick()
        {
            HideWindow();
        }
    }
}
