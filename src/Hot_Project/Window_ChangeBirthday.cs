/*
 * Lets the player pick a birthday month and day with two localized dropdowns, then sends the
 * result to the server. OnInit binds the widgets. OnData copies the optional Param into the
 * working month and day, which default to 1. OnOpen attaches the handlers, fills the month list,
 * rebuilds the day list for the current month and writes the birthday label. Dropdown changes
 * update month and day. Confirm sends a zero-padded "MM-DD" string with a year and requests the
 * birthday again, cancel restores the Param values, and OnClose detaches the handlers and empties
 * the option lists.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Hot_Project
{
    //修改生日界面
    public class Window_ChangeBirthday : UIWindow
    {
        private TMP_Dropdown Dropdown_Month;
        private TMP_Dropdown Dropdown_Day;
        private GameButton GameButton_Tip;
        private GameButton GameButton_Close;
        private GameButton GameButton_Notarize;
        private TextMeshProUGUI Text_Birthday;
        private Param param;
        /// <summary>
        /// Set only when a Param was supplied; it decides whether cancel restores values and where
        /// the confirmed year comes from.
        /// </summary>
        private bool isDataInit = false;
        //月份
        private int m_month = 0;
        //天数
        private int m_day = 0;
        /// <summary>
        /// The current selection, 1-based, unlike the 0-based dropdown indices.
        /// </summary>
        private int month = 1;
        private int day = 1;
        /// <summary>
        /// These option lists are reused across openings and are emptied in OnClose, so the next
        /// OnOpen rebuilds them without duplicate entries.
        /// </summary>
        List<TMP_Dropdown.OptionData> list_month = new List<TMP_Dropdown.OptionData>();
        List<TMP_Dropdown.OptionData> list_day = new List<TMP_Dropdown.OptionData>();

        private string month_key;
        private string day_key;
        /// <summary>
        /// Days per month used to size the day list; February has 29 so that 29 February can be
        /// chosen.
        /// </summary>
        private Dictionary<int, int> dic_monthtoday = new Dictionary<int, int>
        {
            { 1, 31 },
            { 2, 29 },
            { 3, 31 },
            { 4, 30 },
            { 5, 31 },
            { 6, 30 },
            { 7, 31 },
            { 8, 31 },
            { 9, 30 },
            { 10, 31 },
            { 11, 30 },
            { 12, 31 },
        };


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

        /// <summary>
        /// Data is cast straight to Param, so Data of any other type throws an
        /// InvalidCastException.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();

            if (Data != null)
            {
                param = (Param)Data;
                month = param.Month;
                day = param.Day;
                isDataInit = true;
            }
            initData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            GameButton_Close.onEnableClick.AddListener(onHandleClickCancel);
            GameButton_Tip.onEnableClick.AddListener(onHandleClickTip);
            GameButton_Notarize.onEnableClick.AddListener(onHandleClickConFirm);


            UGUIHelper.SetTMPDropdownAction(Dropdown_Month, onHandleMonthValueChange);
            UGUIHelper.SetTMPDropdownAction(Dropdown_Day, onHandleDayValueChange);

            // Builds language keys zero-padded to three digits; for example, month 3 gives
            // "date_month_003" and month 11 gives "date_month_011".
            month_key = month >= 10 ? string.Format("date_month_0{0}", month) : string.Format("date_month_00{0}", month);
            day_key = day >= 10 ? string.Format("date_day_0{0}", day) : string.Format("date_day_00{0}", day);


            // Fills the twelve month options using the same key format, in order, so option index
            // i stands for month i + 1.
            for (int i = 0; i < 12; i++)
            {
                if (i + 1 >= 10)
                {
                    list_month.Add(new TMP_Dropdown.OptionData(LanguageManager.Instance.GetLanguageText(string.Format("date_month_0{0}", i + 1))));
                }
                else
                {
                    list_month.Add(new TMP_Dropdown.OptionData(LanguageManager.Instance.GetLanguageText(string.Format("date_month_00{0}", i + 1))));
                }
            }
            Dropdown_Month.options = list_month;
            // Dropdown indices are 0-based, so month 5 selects index 4.
            Dropdown_Month.value = month - 1;
            ResetDayDropdown(month);
            initUI();
        }

        protected override void OnClose()
        {
            base.OnClose();

            GameButton_Close.onEnableClick.RemoveListener(onHandleClickCancel);
            GameButton_Tip.onEnableClick.RemoveListener(onHandleClickTip);
            GameButton_Notarize.onEnableClick.RemoveListener(onHandleClickConFirm);
            // RemoveAllListeners drops every runtime listener on each dropdown's onValueChanged.
            Dropdown_Month.onValueChanged.RemoveAllListeners();
            Dropdown_Day.onValueChanged.RemoveAllListeners();
            list_month.Clear();
            list_day.Clear();
        }

        private void bindingData()
        {
            Dropdown_Month = FindChildComponent<TMP_Dropdown>("Image_Bg/Image/Rect_Date/Rect_Month/Dropdown_Month");
            Dropdown_Day = FindChildComponent<TMP_Dropdown>("Image_Bg/Image/Rect_Date/Rect_Day/Dropdown_Day");
            GameButton_Tip = FindChildComponent<GameButton>("Image_Bg/Image/GameButton_Tip");
            GameButton_Notarize = FindChildComponent<GameButton>("Image_Bg/GameButton_Notarize");
            GameButton_Close = FindChildComponent<GameButton>("Image_Bg/GameButton_Close");
            Text_Birthday = FindChildComponent<TextMeshProUGUI>("Image_Bg/Image/Text_Birthday");

        }

        private void initData()
        {

        }

        /// <summary>
        /// Called only from OnOpen, so the label shows the birthday as it was when the window
        /// opened and is not refreshed by later dropdown changes.
        /// </summary>
        private void initUI()
        {
            month_key = month >= 10 ? string.Format("date_month_0{0}", month) : string.Format("date_month_00{0}", month);
            day_key = day >= 10 ? string.Format("date_day_0{0}", day) : string.Format("date_day_00{0}", day);

            Text_Birthday.text = LanguageManager.Instance.GetLanguageText("birthday_set_003", LanguageManager.Instance.GetLanguageText(month_key), LanguageManager.Instance.GetLanguageText(day_key));
        }

        /// <summary>
        /// Restores the Param month and day before hiding, which discards any unconfirmed dropdown
        /// changes.
        /// </summary>
        private void onHandleClickCancel()
        {
            if (isDataInit)
            {
                month = param.Month;
                day = param.Day;
            }
            Hide();
        }
        private void onHandleClickTip()
        {
            TipManager.Instance.ShowCommonTip(string.Empty, LanguageManager.Instance.GetLanguageText("birthday_set_006"), new Vector2
            (GameButton_Tip.transform.position.x - 0.5f, GameButton_Tip.transform.position.y - 0.8f), 0.5f, false);
        }
        private void onHandleClickConFirm()
        {
            // Pads to two digits; for example, month 3 and day 7 produce "03-07".
            string month_str = month >= 10 ? month.ToString() : string.Format("0{0}", month);
            string day_str = day >= 10 ? day.ToString() : string.Format("0{0}", day);

            HotMsg.CSSetBirthday req = new HotMsg.CSSetBirthday();
            // The Param year is used when one was supplied; otherwise the year comes from the
            // server time.
            req.year = isDataInit ? param.Year : PlayerInfoModel.Instance.ServerTime.Year;
            req.birthday = string.Format("{0}-{1}", month_str, day_str);
            HotNet.Send(req);
            // Requests the birthday again right after the set request is sent, then hides the
            // window.
            HotSingleton<BirthdayModel>.Instance.CSGetBirthDay();
            Hide();
        }
        private void onHandleMonthValueChange(int month_value)
        {
            month = month_value + 1;

            ResetDayDropdown(month);
        }
        /// <summary>
        /// Rebuilds the day options for a month. A month outside 1 to 12 falls back to 31 days.
        /// When the stored day exceeds the month's length, the last day is selected; for example,
        /// day 31 with April (30 days) selects index 29, which is day 30.
        /// </summary>
        public void ResetDayDropdown(int month_value)
        {
            Dropdown_Day.options.Clear();
            list_day.Clear();
            int month_day = 31;
            if (month_value >= 1 && month_value <= 12)
            {
                month_day = dic_monthtoday[month_value];
            }

            for (int i = 0; i < month_day; i++)
            {
                if (i + 1 >= 10)
                {
                    list_day.Add(new TMP_Dropdown.OptionData(LanguageManager.Instance.GetLanguageText(string.Format("date_day_0{0}", i + 1))));
                }
                else
                {
                    list_day.Add(new TMP_Dropdown.OptionData(LanguageManager.Instance.GetLanguageText(string.Format("date_day_00{0}", i + 1))));
                }
            }
            Dropdown_Day.options = list_day;
            if (day > month_day)
            {
                Dropdown_Day.value = month_day - 1;
            }
            else
            {
                Dropdown_Day.value = day - 1;
            }
        }
        /// <summary>
        /// Converts the 0-based index back to a 1-based day.
        /// </summary>
        private void onHandleDayValueChange(int day_value)
        {
            day = day_value + 1;
        }
    }
}
