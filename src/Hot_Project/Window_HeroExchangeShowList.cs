/*
 * Shows the hero from an exchange as a single card in a loop scroll, with a confirm button that
 * closes the window. OnData takes the hero serial number from Data as an int; OnOpen sets the
 * title, hides the template item and sizes the scroll for one 300x710 cell. UpdateHeroItemInfo
 * shows the ConfHero for that number or hides the cell when none exists. Confirming goes through
 * OnBack to OnClose, which clears the cached references, then hides and disposes the window.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;
namespace Hot_Project
{
    public class Window_HeroExchangeShowList : UIWindow
    {
        GameButton GameButton_Confirm;
        TextMeshProUGUI title_text;
        bool isInit = false;
        int totalLen = 0;
        int currentExchangeHeroSn = -1;

        ScrollViewLoop ScrollViewLoop;
        SummonHeroItemScript BuildTrainHeroItemScript;
        

        protected override void OnInit()
        {
            base.OnInit();

            GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
            title_text = FindChildComponent<TextMeshProUGUI>("Content/Rect_Top/Text_Title");

            ScrollViewLoop = FindChildComponent<ScrollViewLoop>("Content/ScrollViewLoop");
            BuildTrainHeroItemScript = FindChildComponent<SummonHeroItemScript>("Content/ScrollViewLoop/Item");

            GameButton_Confirm.AddListener((obj)=> OnBack());
        }

        protected override void OnData()
        {
            base.OnData();
            if (Data != null)
            {
                // The cast expects a boxed int; a null Data leaves the previous value, initially
                // -1.
                currentExchangeHeroSn = (int)Data;
            }
        }
        protected override void OnOpen()
        {
            base.OnOpen();
            title_text.text = LanguageManager.Instance.GetLanguageText("training_finished_claim_title_001");

            totalLen = 1;
            BuildTrainHeroItemScript.Hide();
            ScrollViewLoop.LoopState = true;
            ScrollViewLoop.Spacing = 5;
            ScrollViewLoop.ChildSize = new UnityEngine.Vector2(300, 710);
            ScrollViewLoop.MaxCount = totalLen;
            // childLen is the smaller of 6 and totalLen, so with totalLen 1 at most one template
            // clone is added.
            int childLen = 6 > totalLen ? totalLen : 6;
            for (int i = 0; i < childLen; i++)
            {
                if (i >= ScrollViewLoop.content.childCount)
                {
                    UGUIHelper.AddChild(ScrollViewLoop.content.gameObject, BuildTrainHeroItemScript.gameObject);
                }
                else
                {
                    GameObject item = ScrollViewLoop.content.GetChild(i).gameObject;
                }
            }
            ScrollViewLoop.OnUpdateItem = UpdateHeroItemInfo;
            ScrollViewLoop.InitScrollView();
        }


        void UpdateHeroItemInfo(int index, GameObject item)
        {
            if (index >= totalLen)
            {
                item.SetActive(false);
                return;
            }
            var conf = ConfHero.Get(currentExchangeHeroSn);
            if(conf == null)
            {
                item.SetActive(false);
                return;
            }

            item.SetActive(true);
            item.GetComponent<SummonHeroItemScript>().SetData(conf);
        }

        public override void OnBack()
        {
            base.OnBack();
            OnClose();
        }

        protected override void OnClose()
        {
            base.OnClose();
            GameButton_Confirm = null;
            ScrollViewLoop = null;
            BuildTrainHeroItemScript = null;
            // After the references are cleared the window is hidden and disposed.
            this.Hide();
            this.Dispose();
        }
    }
}
