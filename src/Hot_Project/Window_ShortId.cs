/*
 * Lets the player create a short code from their profile data, or enter a code to connect, both
 * through SDKManager calls. The answers arrive as named notifications and update the view. The
 * create panel has two layouts, chosen by the time left until PlayerModel.mShortCodeTime: a
 * countdown with the current code, or the generate button. OnUpdate polls that time every frame
 * and switches the layout when the countdown starts or ends. The notification and update
 * subscriptions are paired between OnOpen and OnClose.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

namespace Hot_Project
{
    public class Window_ShortId : UIWindow
    {
        private GameObject GenObject;
        private TextMeshProUGUI Text_CreateContent;
        private TextMeshProUGUI Text_CreateShort;
        private TextMeshProUGUI Text_CreateTime;
        private TextMeshProUGUI Text_CreateCdTitle;
        private Image Image_bg;
        private GameButton Button_Gen;

        private TextMeshProUGUI Text_InputContent;
        private TMP_InputField inputField;
        private GameButton Button_Connect;

        private TextMeshProUGUI Text_Rule;

        private GameButton Button_Close;

        /// <summary>
        /// Button listeners are added once here and are not removed anywhere in this class. The
        /// notification and frame subscriptions are instead added in OnOpen and removed in OnClose.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            GenObject = FindChild("Image_Bg/Rect_Create");
            Button_Close = FindChildComponent<GameButton>("Image_Bg/gameButton_Close");


            Text_CreateContent = FindChildComponent<TextMeshProUGUI>("Image_Bg/Rect_Create/Text_Content");
            Text_CreateShort = FindChildComponent<TextMeshProUGUI>("Image_Bg/Rect_Create/Text_Id");
            Text_CreateTime = FindChildComponent<TextMeshProUGUI>("Image_Bg/Rect_Create/Text_CD");
            Text_CreateCdTitle = FindChildComponent<TextMeshProUGUI>("Image_Bg/Rect_Create/Text_CdTitle");
            Image_bg = FindChildComponent<Image>("Image_Bg/Rect_Create/Image");
            Button_Gen = FindChildComponent<GameButton>("Image_Bg/Rect_Create/Button_Gen");

            Text_InputContent = FindChildComponent<TextMeshProUGUI>("Image_Bg/Rect_Input/Text_Content");
            inputField = FindChildComponent<TMP_InputField>("Image_Bg/Rect_Input/InputField");
            Button_Connect = FindChildComponent<GameButton>("Image_Bg/Rect_Input/Button_Connect");

            Text_Rule = FindChildComponent<TextMeshProUGUI>("Image_Bg/Rect_Rule/Scroll View/Viewport/Text");


            Button_Close.onEnableClick.AddListener(OnClickClose);

            Button_Gen.onEnableClick.AddListener(OnClickGen);

            Button_Connect.onEnableClick.AddListener(OnClickConnect);
        }

        protected override void OnData()
        {
            base.OnData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            RunTimer.Instance.OnUpdate += OnUpdate;

            // Each handler here is removed by the same name and delegate in OnClose.
            NotificationManager.Instance.Add("ApplicationCMD_SHORT_ID_GEN_SUCCESS", ShortGenSuccess);
            NotificationManager.Instance.Add("ApplicationCMD_SHORT_ID_GEN_FAILED", ShortGenFailed);
            NotificationManager.Instance.Add("ApplicationCMD_SHORT_ID_CONNECTION_SUCCESS", ShortConSuccess);
            NotificationManager.Instance.Add("ApplicationCMD_SHORT_ID_CONNECTION_FAILED", ShortConFailed);

            Text_CreateShort.text = PlayerModel.Instance.mShortCode;
            RefreshShortUI();
            // Name and level are joined into one argument for the localized text, e.g. "Hero(25)".
            string name = $"{PlayerModel.Instance.Name}({PlayerModel.Instance.Level})";
            Text_CreateContent.text = LanguageManager.Instance.GetLanguageText("short_code_switch_tab1_text", name);
        }

        public void OnClickClose()
        {
            WindowManager.HideWindow(WindowID.WindowID_ShortId);
        }

        /// <summary>
        /// Packs the profile fields into a LitJson object and passes its JSON string to
        /// SDKManager.GetShortId. The result comes back through the SHORT_ID_GEN_SUCCESS or
        /// SHORT_ID_GEN_FAILED notification.
        /// </summary>
        public void OnClickGen()
        {
            JsonData param = new JsonData();
            param["Level"] = PlayerModel.Instance.Level;
            param["Name"] = PlayerModel.Instance.Name;
            param["Exp"] = PlayerModel.Instance.Exp;
            param["MaxExp"] = PlayerModel.Instance.MaxExp;
            param["AvatarInfo"] = Singleton<PlayerAvatarModel>.Instance.AvatarInfo;
            param["ImageId"] = PlayerModel.Instance.ImageId;
            param["MedalLevel"] = PlayerModel.Instance.MedalLevel;
            param["Gem"] = PlayerModel.Instance.Gem;
            param["StrongholdLevel"] = Singleton<HomeModel>.Instance.StrongholdLevel;
            param["GameVersion"] = GlobalConstants.ClientVersion;
            SDKManager.Instance.GetShortId(param.ToJson());
        }

        /// <summary>
        /// An empty input returns without any SDK call and leaves the button enabled. Otherwise the
        /// button stays disabled until ShortConSuccess or ShortConFailed enables it again.
        /// </summary>
        public void OnClickConnect()
        {
            string context = inputField.text;
            if (string.IsNullOrEmpty(context))
            {
                return;
            }
            SDKManager.Instance.VerifyShortCode(context);
            Button_Connect.SetButtonEnable(false);
        }

        #region UpdateUI
        /// <summary>
        /// Runs every frame but only while the create panel is active in the hierarchy. The
        /// generate button's visibility tells which layout is currently shown, so the full
        /// RefreshShortUI runs only when the layout must switch.
        /// </summary>
        public void OnUpdate()
        {
            if (!GenObject.activeInHierarchy)
            {
                return;
            }

            // Example: mShortCodeTime 1000 and a current timestamp of 940 give leftTime 60, so
            // only the countdown text is updated. At 1000 or later, leftTime is 0 or below, and
            // the panel switches back to the generate button.
            var leftTime = PlayerModel.Instance.mShortCodeTime -
                           Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            if (leftTime > 0)
            {
                // The generate button is still visible although time is left, for example after a
                // new code has arrived, so the layout switches to the countdown.
                if (Button_Gen.gameObject.activeInHierarchy)
                {
                    RefreshShortUI();
                }
                else
                {
                    Text_CreateTime.text = TimeHelper.ToTimeText6(leftTime);
                }
            }
            else
            {
                if (Button_Gen.gameObject.activeInHierarchy == false)
                {
                    RefreshShortUI();
                }
            }
        }

        /// <summary>
        /// With time left, it shows the code, the countdown, its title and the background image,
        /// and hides the generate button. Otherwise it does the reverse. OnUpdate relies on this
        /// pairing to detect which layout is shown.
        /// </summary>
        public void RefreshShortUI()
        {
            var leftTime = PlayerModel.Instance.mShortCodeTime -
                           Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            if (leftTime > 0)
            {
                Text_CreateShort.gameObject.SetActive(true);
                Text_CreateTime.gameObject.SetActive(true);
                Text_CreateCdTitle.gameObject.SetActive(true);
                Image_bg.gameObject.SetActive(true);
                Button_Gen.gameObject.SetActive(false);
                Text_CreateTime.text = TimeHelper.ToTimeText6(leftTime);
            }
            else
            {
                Text_CreateShort.gameObject.SetActive(false);
                Text_CreateTime.gameObject.SetActive(false);
                Text_CreateCdTitle.gameObject.SetActive(false);
                Image_bg.gameObject.SetActive(false);
                Button_Gen.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Re-reads the code from PlayerModel and redraws the layout, so the countdown for the new
        /// code takes over from the generate button.
        /// </summary>
        public void ShortGenSuccess(object value)
        {
            Button_Gen.SetButtonEnable(true);
            Text_CreateShort.text = PlayerModel.Instance.mShortCode;
            RefreshShortUI();
        }

        public void ShortGenFailed(object value)
        {
            TipManager.Instance.ShowErrorTip(LanguageManager.Instance.GetLanguageText("gen_short_code_failed"), 0);
            Button_Gen.SetButtonEnable(true);
        }

        /// <summary>
        /// Re-enables the connect button and passes the notification value unchanged to the short
        /// code result window.
        /// </summary>
        public void ShortConSuccess(object value)
        {
            Button_Connect.SetButtonEnable(true);
            WindowManager.ShowWindow(WindowID.WindowID_ShortCodeResult, value);
        }

        /// <summary>
        /// The value is read as a string holding a number. A null, empty or non-string value leaves
        /// code at -1, which selects the default message.
        /// </summary>
        public void ShortConFailed(object value)
        {
            int code = -1;
            string data = value as string;
            if (!string.IsNullOrEmpty(data))
            {
                code = int.Parse(data);
            }

            string key = "";
            // 404 and every unlisted code share the default key. Example: 701 selects
            // "short_code_switch_fail_tips1", and -1 selects "short_code_sdk_param_failed".
            switch (code)
            {
                case 404:
                default:
                    key = "short_code_sdk_param_failed";
                    break;
                case 494:
                    key = "short_code_sdk_param_error";
                    break;
                case 500:
                    key = "short_code_sdk_server_error";
                    break;
                case 700:
                    key = "short_code_switch_fail_tips3";
                    break;
                case 701:
                    key = "short_code_switch_fail_tips1";
                    break;
                case 702:
                    key = "short_code_switch_fail_tips2";
                    break;
            }

            var title = LanguageManager.Instance.GetLanguageText("short_code_connect_fail");
            var context = LanguageManager.Instance.GetLanguageText(key);
            var btnText = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04");
            // The dialog's single button only hides the dialog. The connect button is enabled
            // again right away, without waiting for the dialog to close.
            TipManager.Instance.Dialog(title, context, btnText, () =>
            {
                TipManager.Instance.HideDialog();
            });
            Button_Connect.SetButtonEnable(true);
        }
        #endregion



        /// <summary>
        /// Removes the frame and notification subscriptions that OnOpen added, so no late SDK
        /// answer reaches a closed window.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            RunTimer.Instance.OnUpdate -= OnUpdate;

            NotificationManager.Instance.Remove("ApplicationCMD_SHORT_ID_GEN_SUCCESS", ShortGenSuccess);
            NotificationManager.Instance.Remove("ApplicationCMD_SHORT_ID_GEN_FAILED", ShortGenFailed);
            NotificationManager.Instance.Remove("ApplicationCMD_SHORT_ID_CONNECTION_SUCCESS", ShortConSuccess);
            NotificationManager.Instance.Remove("ApplicationCMD_SHORT_ID_CONNECTION_FAILED", ShortConFailed);
        }
    }
}
