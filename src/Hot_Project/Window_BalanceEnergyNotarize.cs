/*
 * A confirmation popup shown when energy is needed. OnInit binds the children, sets a scale effect
 * and hooks both buttons. OnOpen sets the texts according to whether the player holds item 4008,
 * and pushes a canvas layer that OnClose removes. OK opens the add-vitality window only when the
 * item is held, and it closes the popup either way.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_BalanceEnergyNotarize : UIWindow
    {
        #region Variables declaration
        private TMPro.TextMeshProUGUI Text_Title;
        private TMPro.TextMeshProUGUI Text_Info;
        private GameButton GameButton_Close;
        private GameButton GameButton_OK;
        private TMPro.TextMeshProUGUI Text_OK;
        #endregion
        #region Callback
        protected override void OnInit()
        {
            base.OnInit();

            // The popup opens and closes with a scale effect.
            Effect = new ScaleBackEffect();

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

            initUI();

            // The canvas added here is removed in OnClose, so these two calls must stay paired.
            WindowNavigator.AddCanvas(24);
        }

        protected override void OnClose()
        {
            base.OnClose();

            WindowNavigator.RemoveCanvas();

            OnCloseClearRes();
        }
        #endregion

        #region Binding Data
        private void bindingData()
        {
            Text_Title = FindChildComponent<TMPro.TextMeshProUGUI>("Text_Title");
            Text_Info = FindChildComponent<TMPro.TextMeshProUGUI>("Image/Text_Info");

            GameButton_OK = FindChildComponent<GameButton>("GameButton_OK");
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            // Text_OK is searched for inside the OK button, so GameButton_OK must be bound before
            // it.
            Text_OK = FindChildComponent<TMPro.TextMeshProUGUI>("Text_OK", GameButton_OK.gameObject);
        }
        #endregion
        #region Function
        private void initUI()
        {
            //vigor_potion
            if(ConfItem.Get(4008) != null)
            {
                // Both branches set the same info text; only the OK label depends on whether
                // ItemModel has an entry for 4008. If the item config is missing, neither text is
                // set.
                if (ItemModel.Instance.GetDataByKey(4008) != null)
                {
                    Text_OK.text = LanguageManager.Instance.GetLanguageText("UI_Window_BagScript_10");
                    Text_Info.text = LanguageManager.Instance.GetLanguageText("raids_balance_match_battle_requirement_energy_message");

                }
                else
                {
                   
                    Text_OK.text = LanguageManager.Instance.GetLanguageText("UI_Window_HeroLevelUpResult_04");
                    Text_Info.text = LanguageManager.Instance.GetLanguageText("raids_balance_match_battle_requirement_energy_message");

                }
            }
           
           
        }

        private void onhandleClickOK()
        {
            // When the item is held, the add-vitality window opens with itemId 4008 before this
            // popup is hidden.
            if(ItemModel.Instance.GetDataByKey(4008) != null)
            {
                //vigor_potion
                Window_AddVitScript.Param param = new Window_AddVitScript.Param()
                {
                    itemId = 4008,
                   
                };
                WindowManager.ShowWindow(WindowID.WindowID_AddVitScript, param, null);

               
            }
           
            // This runs in both cases, so OK closes the popup even when the item is not held.
            WindowManager.HideWindow(HotWindowType.WINDOW_BALANCEREWARDENERGYNOTARIZE);
        }

        private void onHandleClickClose()
        {
            WindowManager.HideWindow(HotWindowType.WINDOW_BALANCEREWARDENERGYNOTARIZE);
        }
        #endregion
    }
}
