/*
 * Confirmation dialog. On init it finds its title, info text and buttons by child path and
 * attaches click handlers. Opening adds a canvas to the navigator and closing removes it and
 * clears resources. OK opens the add-vit window and then hides the window registered under the
 * tournament reward energy type; Close only hides that window.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_TournamentEnergyNotarize : UIWindow
    {
        private TextMeshProUGUI Text_Title;
        private TextMeshProUGUI Text_Info;

        private GameButton GameButton_Close;
        private GameButton GameButton_OK;
        private TextMeshProUGUI Text_OK;
        


        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            
            // Must run before the listeners below, since both buttons are null until found here.
            bindingData();

            GameButton_Close.onEnableClick.AddListener(onHandleClickClose);
            GameButton_OK.onEnableClick.AddListener(onhandleClickOK);
        }

        protected override void OnData()
        {
            base.OnData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Paired with RemoveCanvas in OnClose; keep the two balanced.
            WindowNavigator.AddCanvas(24);
        }

        protected override void OnClose()
        {
            base.OnClose();
            WindowNavigator.RemoveCanvas();
            OnCloseClearRes();
        }

        private void bindingData()
        {
            Text_Title = FindChildComponent<TextMeshProUGUI>("Text_Title");
            Text_Info = FindChildComponent<TextMeshProUGUI>("Image/Text_Info");
            GameButton_OK = FindChildComponent<GameButton>("GameButton_OK");
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            // Searched under the OK button's object, so GameButton_OK must be bound first.
            Text_OK = FindChildComponent<TextMeshProUGUI>("Text_OK", GameButton_OK.gameObject);

        }
        private void onhandleClickOK()
        {
            // Passes item id 4006 to the add-vit window.
            var item = new Window_AddVitScript.Param
            {
                itemId = 4006,
            };
            WindowManager.ShowWindow(WindowID.WindowID_AddVitScript, item);
            WindowManager.HideWindow(HotWindowType.WINDOW_TOURNAMENTREWARDENERGYNOTARIZE);
        }

        private void onHandleClickClose()
        {
            WindowManager.HideWindow(HotWindowType.WINDOW_TOURNAMENTREWARDENERGYNOTARIZE);
        }

    }
}
