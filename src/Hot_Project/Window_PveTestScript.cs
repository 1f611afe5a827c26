
/*
 * Test window that runs a batch of PVE battles and keeps a win/loss tally. The start button reads
 * the batch size from the input field and resets the counters. Each battle result arrives through
 * the notification registered in OnOpen. OnBattleEnd updates the counts and the win rate and
 * schedules the next StartB after 0.4 seconds while battles remain. OnClose removes the listeners
 * that OnOpen added.
 */
namespace Hot_Project
{
    public class Window_PveTestScript : UIWindow
    {
        private GameButton GameButton_Close;
        private GameButton GameButton_Start;
        private TMPro.TMP_InputField InputField;
        private TMPro.TextMeshProUGUI WinNumText;
        private TMPro.TextMeshProUGUI LoseNumText;
        private TMPro.TextMeshProUGUI WinProText;

        /// <summary>
        /// FightNum counts the battles remaining; FightOldNum keeps the batch size for the win-rate
        /// denominator.
        /// </summary>
        int FightNum;
        int FightOldNum;
        int WinNum;
        int LoseNum;
        protected override void OnInit()
        {
            base.OnInit();
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            GameButton_Start = FindChildComponent<GameButton>("GameButton_Start");
            InputField = FindChildComponent<TMPro.TMP_InputField>("InputField");
            WinNumText = FindChildComponent<TMPro.TextMeshProUGUI>("WinNumText");
            LoseNumText = FindChildComponent<TMPro.TextMeshProUGUI>("LoseNumText");
            WinProText = FindChildComponent<TMPro.TextMeshProUGUI>("WinProText");
        }

        protected override void OnData()
        {
            base.OnData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Registered on every open and removed in OnClose, so reopening the window does not
            // stack duplicate handlers.
            NotificationManager.Instance.Add("ApplicationCMD_PVE_TEST_EDITOR", OnBattleEnd);
            GameButton_Close.onEnableClick.AddListener(OnCloseFun);
            GameButton_Start.onEnableClick.AddListener(OnStartBattle);
            WinNumText.text = "0";
            LoseNumText.text = "0";
            WinProText.text = "0";
        }

        private void OnCloseFun()
        {
            WindowManager.HideWindow(WindowID.Window_PveTest);
        }

        void OnStartBattle()
        {


            // Empty input or a literal "0" clears the field and starts nothing.
            if (InputField.text.Length == 0 || InputField.text.Equals("0"))
            {
                InputField.text = "";
                return;
            }

            FightOldNum = FightNum = int.Parse(InputField.text);
            WinNum = LoseNum = 0;

            StartB();
        }

        void StartB()
        {

        }

        /// <summary>
        /// The notification payload is cast to bool, where true counts as a win.
        /// </summary>
        void OnBattleEnd(object booll)
        {
            FightNum--;
            if ((bool)booll)
            {
                WinNum++;
            }
            else
            {
                LoseNum++;
            }
            WinNumText.text = WinNum.ToString();
            LoseNumText.text = LoseNum.ToString();
            // The rate divides by the full batch size, not by the battles played so far: 3 wins
            // after 4 of 10 battles shows 30%.
            WinProText.text = string.Format("{0}%", WinNum / (float)FightOldNum * 100);

            // The next battle starts only while some remain, after a 0.4-second pause.
            if (FightNum > 0)
            {
                SetTimeout(StartB, 0.4f);
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
            // Mirrors the registrations made in OnOpen.
            NotificationManager.Instance.Remove("ApplicationCMD_PVE_TEST_EDITOR", OnBattleEnd);
            GameButton_Close.onEnableClick.RemoveListener(OnCloseFun);
            GameButton_Start.onEnableClick.RemoveListener(OnStartBattle);
        }

    }
}
