/*
 * A confirmation popup built around item 4007. On open, if that item's config exists, the OK label
 * depends on whether the player holds the item. Pressing OK opens the add-vit window for item 4007
 * when it is held, and hides this popup either way. Close only hides the popup. The popup's canvas
 * is registered with WindowNavigator on open and removed on close.
 */
using TMPro;
using UnityEngine.Events;

namespace Hot_Project
{
    public class Window_WorldBossEnergyNotarize : UIWindow
    {
        private TextMeshProUGUI Text_Title;//뢡⡿
        private TextMeshProUGUI Text_Info;
        private GameButton GameButton_Close;  //رհťؼ
        private GameButton GameButton_OK;  //ť
        private TextMeshProUGUI Text_OK;   //


        protected override void OnInit()
        {
            base.OnInit();
            this.Effect = new ScaleBackEffect();
            bindingData();
            // Button listeners are attached once at init rather than on each open, so they last
            // for the window's whole lifetime.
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
            initUI();
            WindowNavigator.AddCanvas((int)WindowNavigator.CommonPanels.WindowEnergy_Notarize_Panel);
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
            // This label is searched under the OK button's object, so GameButton_OK must be bound
            // before this line runs.
            Text_OK = FindChildComponent<TextMeshProUGUI>("Text_OK", GameButton_OK.gameObject);
        }

        //ʼʾø
        private void initUI()
        {
            // With no config for the item, the texts are left as they were: prefab defaults or the
            // values from the last open.
            if (null == ConfItem.Get(4007)) return;//Ƿ
            // Both branches set the same info text. Only the OK label changes with whether the
            // item is held.
            if (null != ItemModel.Instance.GetDataByKey(4007))
            {
                Text_OK.text = LanguageManager.Instance.GetLanguageText("UI_Window_BagScript_10");
                Text_Info.text = LanguageManager.Instance.GetLanguageText("mythic_titan_energy_empty_01");
            }
            else
            {
                Text_OK.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04");
                Text_Info.text = LanguageManager.Instance.GetLanguageText("mythic_titan_energy_empty_01");
            }
        }

        private void onhandleClickOK()
        {
            // Without the item, OK behaves like Close.
            if (null != ItemModel.Instance.GetDataByKey(4007))
            {
                WindowManager.ShowWindow(WindowID.WindowID_AddVitScript, new Window_AddVitScript.Param
                {
                    itemId = 4007
                });
            }
            WindowManager.HideWindow(WindowID.Window_WorldBossEnergyNotarize);
        }

        private void onHandleClickClose()
        {
            WindowManager.HideWindow(WindowID.Window_WorldBossEnergyNotarize);
        }
    }
}
