/*
 * Shows one hero's card in a confirmation dialog; Close and Cancel only hide it, while Switch
 * hands the caller's callback to EventHelper and then hides it. OnInit wires the buttons, OnData
 * stores the passed Param, and OnOpen uses its heroId to fill the card, so data must arrive before
 * opening.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Hot_Project
{
    public class Window_ChangeArtifactTwice : UIWindow
    {
        private GameButton GameButton_Close;
        private GameObject Rect_HeroItem;
        private GameButton GameButton_Cancel;
        private GameButton GameButton_Switch;
        private Param param;
        private HeroItem_New heroItem;

        public struct Param
        {
            public int heroId;
            /// <summary>
            /// Passed to EventHelper only when Switch is pressed.
            /// </summary>
            public Action confirmCallback;
        }

        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();

            Rect_HeroItem = FindChild("Rect_HeroItem");
            GameButton_Close = FindChildComponent<GameButton>("GameButton_Close");
            GameButton_Cancel = FindChildComponent<GameButton>("GameButton_Cancel");
            GameButton_Switch = FindChildComponent<GameButton>("GameButton_Switch");

            GameButton_Close.onEnableClick.AddListener(closeUI);
            GameButton_Cancel.onEnableClick.AddListener(closeUI);
            GameButton_Switch.onEnableClick.AddListener(changeTroop);
        }

        protected override void OnData()
        {
            base.OnData();
            // Unboxing needs Data to be a boxed Param; any other type throws InvalidCastException
            // and null throws NullReferenceException.
            param = (Param)Data;
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            heroItem = HeroItem_New.GetHeroItem(Rect_HeroItem);
            // Uses the heroId stored by OnData.
            var hero = HeroModel.Instance.GetDataByKey(param.heroId);
            heroItem.IniUI(hero, OpenHeroInfoType.TeamSelect);
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        private void closeUI()
        {
            WindowManager.HideWindow(WindowID.WindowID_ChangeArtifactTwice);
        }

        private void changeTroop()
        {
            // The callback is handed over before the window is hidden.
            EventHelper.Instance.Do(param.confirmCallback);
            closeUI();
        }
    }
}
