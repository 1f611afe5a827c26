/*
 * Shows a static information popup about special gems, with every label filled from language keys.
 * OnInit caches the widgets, gives the window a ScaleBackEffect and wires both the close and leave
 * buttons to one handler that hides this window. OnOpen sets the texts each time the window opens.
 */
using System;
using TMPro;

namespace Hot_Project
{
    public class Window_SpecialGemInfo : UIWindow
    {
        private TextMeshProUGUI Text_Title;
        private TextMeshProUGUI Text_Info1;
        private TextMeshProUGUI Text_Info2;
        private TextMeshProUGUI Text_Buff1;
        private TextMeshProUGUI Text_Buff2;
        private TextMeshProUGUI Text_Buff3;
        private TextMeshProUGUI Text_BuffInfo;
        private TextMeshProUGUI Text_Button_Leave;
        private GameButton GameButton_Close;
        private GameButton GameButton_Leave;

        #region System


        protected override void OnInit()
        {
            base.OnInit();
            this.Effect = new ScaleBackEffect();
            this.Text_Title = base.FindChildComponent<TextMeshProUGUI>("Text_Title");
            this.Text_Info1 = base.FindChildComponent<TextMeshProUGUI>("Text_Info1");
            this.Text_Info2 = base.FindChildComponent<TextMeshProUGUI>("Text_Info2");
            this.Text_Buff1 = base.FindChildComponent<TextMeshProUGUI>("Text_Buff1");
            this.Text_Buff2 = base.FindChildComponent<TextMeshProUGUI>("Text_Buff2");
            this.Text_Buff3 = base.FindChildComponent<TextMeshProUGUI>("Text_Buff3");
            this.Text_BuffInfo = base.FindChildComponent<TextMeshProUGUI>("Text_BuffInfo");
            this.Text_Button_Leave = base.FindChildComponent<TextMeshProUGUI>("Text_Button_Leave");
            this.GameButton_Close = base.FindChildComponent<GameButton>("GameButton_Close");
            this.GameButton_Leave = base.FindChildComponent<GameButton>("GameButton_Leave");

            //关闭界面按钮
            this.GameButton_Close.onEnableClick.AddListener(this.OnCloseBtnClick);
            // The leave button has no action of its own; it hides the window exactly like the
            // close button.
            this.GameButton_Leave.onEnableClick.AddListener(this.OnCloseBtnClick);
        }

        protected override void OnOpen()
        {
            // Texts are set on every open rather than in OnInit, so each open reads the current
            // values for these language keys.
            base.OnOpen();
            this.Text_Title.text = LanguageManager.Instance.GetLanguageText("gemQuest_desc_title");
            this.Text_Info1.text = LanguageManager.Instance.GetLanguageText("gemQuest_detail_01");
            this.Text_Info2.text = LanguageManager.Instance.GetLanguageText("gemQuest_detail_02");
            this.Text_Buff1.text = LanguageManager.Instance.GetLanguageText("gemDesc_Attack");
            this.Text_Buff2.text = LanguageManager.Instance.GetLanguageText("gemDesc_Healing");
            this.Text_Buff3.text = LanguageManager.Instance.GetLanguageText("gemDesc_Weaken");
            this.Text_BuffInfo.text = LanguageManager.Instance.GetLanguageText("gemQuest_desc_count");
            this.Text_Button_Leave.text = LanguageManager.Instance.GetLanguageText("google_account_transmit_button");
        }

        #endregion

        #region Action
        private void OnCloseBtnClick()
        {
            // Hides through WindowManager by window type rather than acting on this object
            // directly.
            WindowManager.HideWindow(HotWindowType.Window_SpecialGemInfo);
        }

        #endregion
    }
}
