/*
 * Shows a Facebook reward window whose button label depends on whether the player has a Facebook
 * name on record. OnInit sets the scale effect and looks up the child widgets once. OnOpen adds
 * the button listeners, two notification handlers and a RunTimer update hook, and OnClose removes
 * the same set, so each open and close must stay paired. A bind-success notification re-runs
 * initUI to refresh the label. An award notification closes the window and returns to BasketUI,
 * the same path as the close button.
 */
using UnityEngine;
using UnityEngine.UI;
using HotMsg;
using TMPro;

namespace Hot_Project
{
    internal class Window_FaceBookScript : UIWindow
    {
        /// <summary>
        /// Filled by bindingData during OnInit and reused on every open.
        /// </summary>
        GameButton GameButton_Close;
        GameButton GameButton_FaceBook;
        Image Image_Token;
        TextMeshProUGUI Text_Num;
        TextMeshProUGUI Text;
        protected override void OnInit()
        {
            HotLogUtil.Log("hot fackbook oninit");
            this.Effect = new ScaleBackEffect();
            bindingData();
        }

        protected override void OnOpen()
        {
            HotLogUtil.Log("hot fackbook OnOpen");
            // These listeners are added on each open and removed in OnClose. Dropping either side
            // would make the handlers fire twice after the window is reopened.
            GameButton_Close.onEnableClick.AddListener(onHandleClickClose);
            GameButton_FaceBook.onEnableClick.AddListener(onHandleClickFaceBook);
            // Re-running initUI after a bind picks up the new FBName, so the label switches from
            // connect to collect.
            NotificationManager.Instance.Add("ApplicationCMD_SDK_BIND_USER_SUCCESS",initUI);//绑定成功刷新UI
            NotificationManager.Instance.Add("ApplicationCMD_SDK_GETFACEBOOK_AWARD", closeUI);
            RunTimer.Instance.OnUpdate+=OnUpdate;
            // Runs after the subscriptions so the first refresh uses the current player state.
            initUI();
        }

        protected override void OnData()
        {
           
        }

        protected override void OnClose()
        {
            HotLogUtil.Log("hot fackbook OnClose");
            GameButton_Close.onEnableClick.RemoveListener(onHandleClickClose);
            GameButton_FaceBook.onEnableClick.RemoveListener(onHandleClickFaceBook);
            NotificationManager.Instance.Remove("ApplicationCMD_SDK_BIND_USER_SUCCESS",initUI);//绑定成功刷新UI
            NotificationManager.Instance.Remove("ApplicationCMD_SDK_GETFACEBOOK_AWARD", closeUI);
            // Mirrors OnOpen exactly, so RunTimer no longer holds this window's handler after
            // close.
            RunTimer.Instance.OnUpdate-=OnUpdate;
        }
        
        public  void OnUpdate()
        {
            
        }

        public override void OnBack()
        {
            HotLogUtil.Log("hot fackbook OnBack");
        }

        void bindingData()
        {
            
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            GameButton_FaceBook = FindChildComponent<GameButton>("GameButton_FaceBook");
            // These three lookups search under the Facebook button's GameObject, so
            // GameButton_FaceBook must be found first.
            Image_Token = FindChildComponent<Image>("Image_Token", GameButton_FaceBook.gameObject);
            Text_Num = FindChildComponent<TextMeshProUGUI>("Text_Num", GameButton_FaceBook.gameObject);
            Text = FindChildComponent<TextMeshProUGUI>("Text", GameButton_FaceBook.gameObject);
        }

        private void initUI()
        {
            // The reward amount comes from the SIGN_FACEBOOK_REWARD_NUMBER constant with a plus
            // sign in front. For example, a value of "50" shows "+50".
            Text_Num.text =  $"+{ConfConstants.Get("SIGN_FACEBOOK_REWARD_NUMBER").value}";
            ///刷新链接状态
            if (string.IsNullOrEmpty(PlayerModel.Instance.FBName))
            {
                Text.text = LanguageManager.Instance.GetLanguageText("game_setting_btn_facebook_connect");
            }
            else 
            {
                Text.text = LanguageManager.Instance.GetLanguageText("Btn_Name_Collect");
            }
        }
        
        private void onHandleClickFaceBook()
        {
            // The click only sends the request. The window closes later, when the award
            // notification reaches closeUI.
            HotNet.Send(new CSGainRanking()
            {
                rankingType = 1
            }, true);
            
        }


        private void onHandleClickClose()
        {
            HotLogUtil.Log("onhandleClickClose======");
            // The window hides itself, then BasketUI is shown.
            WindowManager.HideWindow(HotWindowType.Window_FaceBook);
            WindowManager.ShowWindow(WindowID.BasketUI);
        }

        void closeUI()
        {
            // Delegating here makes the award notification and the close button leave the window
            // the same way.
            onHandleClickClose();
        }

        void sendGetAward()
        {
        }
    }
}
