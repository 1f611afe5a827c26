/*
 * A popup that shows the rewards of one drop. OnInit caches the buttons, the reward area and its
 * BoxRewardScript. OnOpen plays a sound, reads a Param from Data, sets the title, shows the
 * full-screen effect button and starts the script's RefreshAllContent coroutine. Tapping the
 * effect button stops that coroutine and hands the drop to the script's own handler. Close and OK
 * both just hide the window, and OnClose disposes it.
 */
using DG.Tweening;
using msg;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_BalanceLittleBoxGetReward : UIWindow
    {
        /// <summary>
        /// OnOpen reads only DDropInfo and FromType from this struct; the title comes from a fixed
        /// language key.
        /// </summary>
        public struct Param
        {
            public FromType FromType;
            public String TitleText;
            public String SubTitleText;
            public DDropInfo DDropInfo;
            public Action Ok;
        }

        GameButton GameButton_Close;
        GameButton GameButton_Ok;
        GameButton GameButton_EffectBg;

        GameObject Rect_Rewards;
        GameObject Rect_RewardsContent;
        RectTransform Rect_RewardsContentRect;
        ScrollViewLoop Scroll_Rewards;
        GameObject TroopItem;
        GameObject HeroItem;
        GameObject MatetialItem;

        GameObject TokenItem;

        GridLayoutGroup ContentGrid;

        TMPro.TextMeshProUGUI titleText;
        TMPro.TextMeshProUGUI subTitleText;

        Sequence mScoreSequence;

        private DDropInfo dropInfo;
        private FromType fromType;

        private BoxRewardScript rewardScript;




        protected override void OnClose()
        {
            base.OnClose();
            // Dispose runs only after the base close has finished.
            Dispose();


        }

        protected override void OnData()
        {
            base.OnData();



        }

        protected override void OnDispose()
        {
            base.OnDispose();



        }

        protected override void OnInit()
        {
            base.OnInit();
            // The popup opens and closes with a scale effect.
            Effect = new ScaleBackEffect();

            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            GameButton_Close.AddListener(OnClickButtonClose);
            GameButton_Ok = FindChildComponent<GameButton>("GameButton_Ok");
            GameButton_Ok.AddListener(OnClickButtonOk);

            Rect_Rewards = FindChild("Rect_Rewards");
            // Read again in OnOpen, so a script attached after init is still picked up.
            rewardScript = Rect_Rewards.GetComponent<BoxRewardScript>();
            Rect_RewardsContent = FindChild("Content", Rect_Rewards);
            Rect_RewardsContentRect = Rect_RewardsContent.GetComponent<RectTransform>();
            Scroll_Rewards = Rect_Rewards.GetComponent<ScrollViewLoop>();

            titleText = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Top/Text_Title");
            subTitleText = FindChildComponent<TMPro.TextMeshProUGUI>("Rect_Top/Text");

            TroopItem = FindChild("TroopItem", Rect_Rewards);
            HeroItem = FindChild("HeroItem", Rect_Rewards);
            MatetialItem = FindChild("MatetialItem", Rect_Rewards);

            TokenItem = FindChild("TokenItem", Rect_Rewards);

            ContentGrid = Rect_RewardsContent.GetComponent<GridLayoutGroup>();

            GameButton_EffectBg = FindChildComponent<GameButton>("GameButton_EffectBg");
            GameButton_EffectBg.AddListener(OnClickButtonEffectBg);

            mScoreSequence = DOTween.Sequence();
            // With auto-kill off, the sequence is kept after it completes.
            mScoreSequence.SetAutoKill(false);
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            SoundManager.Instance.PlaySound(2003);

            rewardScript = Rect_Rewards.GetComponent<BoxRewardScript>();
            // Data must be a Param; anything else makes the window hide itself at once.
            if (Data is Param)
            {
                var para = (Param)Data;

                dropInfo = para.DDropInfo;

                fromType = para.FromType;

                titleText.text = LanguageManager.Instance.GetLanguageText("raids_balance_match_bonus_points_title");

                // The effect button is shown before the refresh starts, so a tap can cut the
                // reveal short.
                GameButton_EffectBg.gameObject.SetActive(true);

                // If the script or the drop is missing, the window hides before any coroutine
                // starts.
                if (rewardScript == null || dropInfo == null)
                {
                    WindowManager.HideWindow(HotWindowType.WINDOW_BALANCElITTLEBOXGETREWARD);
                    return;
                }

                // The coroutine is owned by this window, so StopAllCoroutine in the effect handler
                // can stop it.
                StartCoroutine(rewardScript.RefreshAllContent(dropInfo));
            }
            else
            {

                WindowManager.HideWindow(HotWindowType.WINDOW_BALANCElITTLEBOXGETREWARD);
            }

            // This runs on every open, including the paths that have just hidden the window.
            GameButton_Ok.SetMusicIndex(1);
        }

        protected override void OnPrepare()
        {
            base.OnPrepare();
        }


        private void OnClickButtonClose(object obj)
        {


            WindowManager.HideWindow(HotWindowType.WINDOW_BALANCElITTLEBOXGETREWARD);
        }

        private void OnClickButtonOk(object obj)
        {
            WindowManager.HideWindow(HotWindowType.WINDOW_BALANCElITTLEBOXGETREWARD);
        }


        private void OnClickButtonEffectBg(object obj)
        {
            // The button hides itself, so it acts only once per open. Coroutines are stopped
            // before the script gets the drop, so the running refresh does not keep going
            // alongside it.
            GameButton_EffectBg.gameObject.SetActive(false);
            StopAllCoroutine();
            if (dropInfo != null && rewardScript != null)
            {
                rewardScript.OnClickButtonEffectBg(dropInfo);

            }
        }



    }

}
