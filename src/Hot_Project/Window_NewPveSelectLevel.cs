/*
 * Shows the difficulty choice for a quest as three Window_NewPveSelectLevelItem rows. OnInit binds
 * the title, the info and close buttons and the three rows. OnData casts Data to Param and hands
 * it to each row with indices 0, 1 and 2, and OnOpen sets the localized title. Clicking info shows
 * a localized tip next to the button, and close hides the window.
 */
using TMPro;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Hot_Project
{
    public class Window_NewPveSelectLevel : UIWindow
    {
        public struct Param
        {
            public QuestInfo QuestInfo;
            public QuestSummaryLevelInfo questSummaryLevelInfo;
        }
        
        #region data

        private GameButton infoButton;
        private TextMeshProUGUI Text_Title;
        private GameButton GameButton_Close;
        /// <summary>
        /// Obtained through GetByComponent, so a skin that is already bound keeps its existing
        /// item.
        /// </summary>
        private Window_NewPveSelectLevelItem easyItem;
        private Window_NewPveSelectLevelItem normalItem;
        private Window_NewPveSelectLevelItem diffcultItem;

        private Param param;

        #endregion

        #region Life Cycle

        protected override void OnInit()
        {
            base.OnInit();
            bindingData();
            
            infoButton.onEnableClick.AddListener(OnClickInfo);
            GameButton_Close.onEnableClick.AddListener(closeUI);
            Effect = new ScaleBackEffect();
        }
        
        protected override void OnData()
        {
            base.OnData();
            initData();
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            initUI();
        }

        #endregion
        
        private void bindingData()
        {
            infoButton = FindChildComponent<GameButton>("Image_Bg/Rect_Top/Image_Info");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Image_Bg/Rect_Top/Text_Title");
            GameButton_Close = FindChildComponent<GameButton>("Image_Bg/Rect_Top/GameButton_Close");
            easyItem = Window_NewPveSelectLevelItem.GetByComponent(FindChild("Image_Bg/EasyItem"));
            normalItem = Window_NewPveSelectLevelItem.GetByComponent(FindChild("Image_Bg/NormalItem"));
            diffcultItem = Window_NewPveSelectLevelItem.GetByComponent(FindChild("Image_Bg/DiffcultItem"));
        }

        private void OnClickInfo()
        {
            // The tip is anchored 1.2 to the right of and 0.3 below the info button.
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("quest_singleseasonal_first_tip_001"), LanguageManager.Instance.GetLanguageText("quest_singleseasonal_first_tip_002"), new UnityEngine.Vector2(infoButton.transform.position.x + 1.2f, infoButton.transform.position.y - 0.3f));
        }

        private void closeUI()
        {
            WindowManager.HideWindow(WindowID.Window_NewPveSelectLevel);
        }

        private void initData()
        {
            // Direct cast: Data must be a boxed Param here.
            param = (Param)Data;
            // Every row gets the same Param; only the index 0, 1 or 2 tells the rows apart.
            easyItem.SetData(param,0);
            normalItem.SetData(param,1);
            diffcultItem.SetData(param,2);
        }

        private void initUI()
        {
            initNormal();
        }

        private void initNormal()
        {
            Text_Title.text = LanguageManager.Instance.GetLanguageText("UI_singleseasonal_difficulty_choose"); ;
        }
    }
}
