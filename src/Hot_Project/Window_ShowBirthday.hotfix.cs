/*
 * Shows a stored birthday (month and day) and a live count of days until its next occurrence,
 * refreshed every tenth frame while the window is open. A Param passed in as Data marks the
 * birthday as known. OnOpen wires the button handlers and subscribes to the frame timer, and
 * OnClose removes both and broadcasts a birthday-change notification. The change button opens the
 * edit window, handing over the current date when one was supplied, then hides this one.
 */
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;


namespace Hot_Project
{
    public class Window_ShowBirthday: UIWindow
    {
        private TextMeshProUGUI Text_Birthday1;
        private TextMeshProUGUI Text_Birthday2;        
        private GameButton GameButton_Tip;
        private GameButton GameButton_Close;
        private GameButton GameButton_Notarize;
        private GameButton GameButton_Change;

        private Param param;
        private bool isBirthday = false;
        /// <summary>
        /// Set only in OnData when Data is non-null; while false the countdown and text updates are
        /// skipped and the change button opens the edit window with null.
        /// </summary>
        private bool isDataInit = false;
             private DateTime nowDateTime;
        private DateTime birthdayDateTime;
        /// <summary>
        /// Days from the server's current date to the next birthday, computed in
        /// CalculateDaysToNextBirthday and read by SetBirthdayView.
        /// </summary>
        private TimeSpan timeSpan;
        private string month_key;
        private string day_key;

        public struct Param
        {
            public int Year;
			public int Month;
			public int Day;
        }

        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            bindingData();
        }

        protected override void OnData()
        {
            base.OnData();
            if(Data != null)
            {
                isDataInit = true;
                // A direct cast, so non-null Data of any other type throws InvalidCastException.
                param = (Param)Data;
            }
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            // 显示生日显示
            SetBirthdayView();
            //生日设置按钮
            GameButton_Close.onEnableClick.AddListener(onHandleCloseClick);            
            GameButton_Tip.onEnableClick.AddListener(onHandleClickTip);
            GameButton_Change.onEnableClick.AddListener(onHandleChangeClick);
            GameButton_Notarize.onEnableClick.AddListener(onHandleNotarizeClick);

            // Paired with the unsubscribe in OnClose; without it a closed window would keep
            // refreshing its text.
            RunTimer.Instance.OnUpdate += OnUpdate;
        }

        protected override void OnClose()
        {
            base.OnClose();

            // Sent on every close, whichever button caused it.
            NotificationManager.Instance.Notify("ApplicationCMD_CHANGE_BIRTHDAY");

            GameButton_Close.onEnableClick.RemoveListener(onHandleCloseClick);
            GameButton_Tip.onEnableClick.RemoveListener(onHandleClickTip);
            GameButton_Change.onEnableClick.RemoveListener(onHandleChangeClick);
            GameButton_Notarize.onEnableClick.RemoveListener(onHandleNotarizeClick);


            RunTimer.Instance.OnUpdate -= OnUpdate;
        }

        private void bindingData()
        {
            Text_Birthday1 = FindChildComponent<TextMeshProUGUI>("Image_Bg/Image/Text_Birthday1");
            Text_Birthday2 = FindChildComponent<TextMeshProUGUI>("Image_Bg/Image/Text_Birthday2");
            GameButton_Close = FindChildComponent<GameButton>("Image_Bg/GameButton_Close");
            GameButton_Tip = FindChildComponent<GameButton>("Image_Bg/GameButton_Tip");
            GameButton_Change = FindChildComponent<GameButton>("Image_Bg/Rect_Button/GameButton_Change");
            GameButton_Notarize = FindChildComponent<GameButton>("Image_Bg/Rect_Button/GameButton_Notarize");

        }

        private void onHandleCloseClick()
        {
            Hide();
        }

        private void onHandleClickTip()
        {            
            // Anchors the tip slightly left of and below the tip button, e.g. a button at (2, 1)
            // places it at (1.5, 0.2).
            TipManager.Instance.ShowCommonTip(
                "", LanguageManager.Instance.GetLanguageText("birthday_set_006"),
                new Vector2(GameButton_Tip.transform.position.x - 0.5f, GameButton_Tip.transform.position.y - 0.8f),
            0.5f, false);
        }

        private void onHandleChangeClick()
        {
            if(isDataInit)
            WindowManager.ShowWindow(HotWindowType.Window_ChangeBirthday, new Window_ChangeBirthday.Param
            {
                Year = param.Year,
                Month = param.Month,
                Day = param.Day
            });
            else
            WindowManager.ShowWindow(HotWindowType.Window_ChangeBirthday, null);
            // The edit window is shown first, then this one hides, so the close notification fires
            // after the change window is requested.
            Hide();
        }

        private void onHandleNotarizeClick()
        {
            Hide();
        } 


        private void OnUpdate()
        {
            // Throttles refreshes to frames whose count is a multiple of 10.
            if (Time.frameCount % 10 != 0)
            {
                return;
            }

            SetBirthdayView(); 
        }     

        private void CalculateDaysToNextBirthday()
        {
            isBirthday = false;

            if(!isDataInit)
            return; 
               
            // Taking .Date drops the time of day, so the subtraction below yields whole days.
            nowDateTime = PlayerInfoModel.Instance.ServerTime.Date;

            // Feb 29 cannot be built in a year not divisible by 4, so that birthday is moved to
            // Mar 1 for such years.
            if(nowDateTime.Year%4!=0 && param.Month == 2 && param.Day == 29)
            birthdayDateTime = new DateTime(nowDateTime.Year, 3, 1);
            else
            birthdayDateTime = new DateTime(nowDateTime.Year, param.Month, param.Day);
            timeSpan = birthdayDateTime.Subtract(nowDateTime);
            // Zero days means today is the birthday, e.g. today Jun 10 and birthday Jun 10.
            if (timeSpan.Days == 0)
            {
                isBirthday = true;
                return;
            }

            // This year's date has passed, so the next year's is used, e.g. today Dec 30 with
            // birthday Jan 2 gives -362 days, then Jan 2 of next year gives 3.
            if (timeSpan.Days < 0)
            {
                if((nowDateTime.Year+1)%4!=0 && param.Month == 2 && param.Day == 29)
                birthdayDateTime = new DateTime(nowDateTime.Year + 1, 3, 1);
                else
                birthdayDateTime = new DateTime(nowDateTime.Year + 1, param.Month, param.Day);
                timeSpan = birthdayDateTime.Subtract(nowDateTime);
            }
        }

        private void SetBirthdayView()
        {
            CalculateDaysToNextBirthday();

            if(!isDataInit)
            return; 

            // Keys are zero-padded to three digits: month 3 gives date_month_003, month 11 gives
            // date_month_011, and days follow the same rule.
            month_key = (param.Month>=10) ? $"date_month_0{param.Month}" : $"date_month_00{param.Month}";
			day_key = (param.Day>=10) ? $"date_day_0{param.Day}" : $"date_day_00{param.Day}";
            
            Text_Birthday1.text = LanguageManager.Instance.GetLanguageText("birthday_set_003", LanguageManager.Instance.GetLanguageText(month_key), LanguageManager.Instance.GetLanguageText(day_key));
            if (!isBirthday)
            {
                // Not the birthday, so the countdown in whole days is formatted into the text.
                Text_Birthday2.text = LanguageManager.Instance.GetLanguageText("birthday_set_008", timeSpan.Days);
                return;
            }
            // Today is the birthday, so the fixed birthday message replaces the countdown.
            Text_Birthday2.text = LanguageManager.Instance.GetLanguageText("birthday_set_009");           
        }
    }
}
