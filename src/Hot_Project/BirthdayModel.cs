/*
 * Caches the server's birthday reply and turns it into UI. SCGetBirthday stores the reply and
 * raises a change notification. The click handler opens either the greeting window with the parsed
 * month and day, or the window for setting a birthday. The getters return the year, month and day,
 * or -1 when unknown. Birthday text must split on '-' into exactly two integers, for example
 * "3-15" gives month 3 and day 15; anything else counts as unset. CSGetBirthDay sends the request
 * whose reply reaches SCGetBirthday.
 */
using HotMsg;
using System;

namespace Hot_Project
{
    public class BirthdayModel : HotSingleton<BirthdayModel>
    {
        /// <summary>
        /// Last birthday reply; it stays null until SCGetBirthday runs, and every reader treats
        /// null as no birthday set.
        /// </summary>
        public SCGetBirthday ScGetBirthday;

        public SCSetBirthday ScSetBirthday;

        public void SCGetBirthday(SCGetBirthday data)
        {
            ScGetBirthday = data;

            // The notification fires after the field is stored, so listeners already read the new
            // reply.
            NotificationManager.Instance.Notify("ApplicationCMD_CHANGE_BIRTHDAY");
        }

        public void SCSetBirthday(SCSetBirthday data)
        {
            ScSetBirthday = data;
        }
        
        public void OnSetNameAndHeadToBirthdayClick()
        {
            if (ScGetBirthday != null)
            {
                string[] monthAndDay = ScGetBirthday.birthday.Split('-');

                if (monthAndDay.Length == 2)
                {
                    //设置了生日之后 弹出祝福面板
                    int mouth;
                    int day;
                    // Both parts must parse before the greeting window opens; the year is passed
                    // through from the reply as it is.
                    if (int.TryParse(monthAndDay[0], out mouth) && int.TryParse(monthAndDay[1], out day))
                    {
                        WindowManager.ShowWindow(HotWindowType.Window_ShowBirthday,
                            new Window_ShowBirthday.Param {Year = ScGetBirthday.year, Month = mouth, Day = day});
                    }
                    else
                    {
                        WindowManager.ShowWindow(HotWindowType.Window_ChangeBirthday);
                    }
                }
                else
                {
                    WindowManager.ShowWindow(HotWindowType.Window_ChangeBirthday);
                }
            }
            else
            {
                //提示玩家自行设置生日
                WindowManager.ShowWindow(HotWindowType.Window_ChangeBirthday);
            }
        }


        public int GetOriginBirthdayYear()
        {
            if (ScGetBirthday != null)
            {
                return ScGetBirthday.year;
            }

            return -1;
        }

        /// <summary>
        /// Returns the parts only when the text splits into exactly two, so callers may index [0]
        /// and [1] without a length check; otherwise null.
        /// </summary>
        private string[] GetBirthdayMonthAndDay()
        {
            if (ScGetBirthday != null)
            {
                string[] monthAndDay = ScGetBirthday.birthday.Split('-');

                if (monthAndDay.Length == 2)
                {
                    return monthAndDay;
                }
            }

            return null;
        }


        public int GetBirthdayMonth()
        {
            string[] monthAndDay = GetBirthdayMonthAndDay();
            int mouth;
            if (monthAndDay != null && int.TryParse(monthAndDay[0], out mouth))
            {
                return mouth;
            }

            return -1;
        }


        public int GetBirthdayDay()
        {
            string[] monthAndDay = GetBirthdayMonthAndDay();
            int day;
            if (monthAndDay != null && int.TryParse(monthAndDay[1], out day))
            {
                return day;
            }

            return -1;
        }

        public void CSGetBirthDay()
        {
            CSGetBirthday msg = new CSGetBirthday();

            HotNet.Send(msg, false);
        }
    }
}
