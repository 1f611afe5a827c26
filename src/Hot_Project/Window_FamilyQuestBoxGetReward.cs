/*
 * Shows the rewards from a family quest box in a popup window. On open it reads a Param from Data,
 * fills the title and subtitle, and passes the drop info to the BoxRewardScript on the rewards
 * rect, which shows the rewards. If the script or drop info is missing, or Data is not a Param,
 * the window hides itself at once. The Close and Ok buttons both only hide the window, and closing
 * also disposes it.
 */
using System;
using DG.Tweening;
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_FamilyQuestBoxGetReward : UIWindow
    {
        private GameButton GameButton_Close;
        private GameButton GameButton_Ok;
        private GameButton GameButton_EffectBg;
        private GameObject Rect_Rewards;
        private GameObject Rect_RewardsContent;
        private RectTransform Rect_RewardsContentRect;
        private ScrollViewLoop Scroll_Rewards;
        private GameObject TroopItem;
        private GameObject HeroItem;
        private GameObject MatetialItem;
        private GameObject TokenItem;
        private GridLayoutGroup ContentGrid;
        private TextMeshProUGUI titleText;
        private TextMeshProUGUI Text_Score;
        private TextMeshProUGUI Text_LootTier;
        private TextMeshProUGUI subTitleText;
        private Sequence mScoreSequence;
        DDropInfo dropInfo;
        BoxRewardScript rewardScript;

        /// <summary>
        /// Window data that the caller passes to the window. OnOpen reads TitleText, SubTitleText
        /// and DDropInfo.
        /// </summary>
        public struct Param
        {
            public string TitleText;
            public string SubTitleText;
            public DDropInfo DDropInfo;
            public Action Ok;
        }

        protected override void OnClose()
        {
            base.OnClose();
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
            // ScaleBackEffect is the effect this window uses when it opens and closes.
            Effect = new ScaleBackEffect();
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            GameButton_Close.AddListener(OnClickButtonClose);
            GameButton_Ok = FindChildComponent<GameButton>("GameButton_Ok");
            GameButton_Ok.AddListener(OnClickButtonOk);
            Rect_Rewards = FindChild("Rect_Rewards");
            rewardScript = Rect_Rewards.GetComponent<BoxRewardScript>();
            Rect_RewardsContent = FindChild("Content", Rect_Rewards);
            Rect_RewardsContentRect = Rect_RewardsContent.GetComponent<RectTransform>();
            Scroll_Rewards = Rect_Rewards.GetComponent<ScrollViewLoop>();
            titleText = FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_Title");
            // This uses the same path as Text_Score, so subTitleText and Text_Score refer to the
            // same label.
            subTitleText = FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_Score");

            TroopItem = FindChild("TroopItem", Rect_Rewards);
            HeroItem = FindChild("HeroItem", Rect_Rewards);
            MatetialItem = FindChild("MatetialItem", Rect_Rewards);
            TokenItem = FindChild("TokenItem", Rect_Rewards);
            ContentGrid = Rect_RewardsContent.GetComponent<GridLayoutGroup>();
            GameButton_EffectBg = FindChildComponent<GameButton>("GameButton_EffectBg");
            Text_Score = FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_Score");
            Text_LootTier = FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_LootTier");

            mScoreSequence = DOTween.Sequence();
            // Auto-kill is off, so DOTween keeps this sequence alive after it finishes and it can
            // be played again.
            mScoreSequence.SetAutoKill(false);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            SoundManager.Instance.PlaySound(2003);
            // The script is fetched again on every open, so a component added or replaced since
            // OnInit is still found.
            rewardScript = Rect_Rewards.GetComponent<BoxRewardScript>();

            // A null Data fails this type check too, and then the window hides itself in the else
            // branch.
            if (Data is Param)
            {
                var param = (Param)Data;
                dropInfo = param.DDropInfo;
                var titleText_ = param.TitleText;
                var subTitleText_ = param.SubTitleText;
                titleText.text = titleText_;
                subTitleText.text = subTitleText_;
                // The effect background starts hidden and Ok starts disabled before the reward
                // display begins.
                GameButton_EffectBg.gameObject.SetActive(false);
                GameButton_Ok.IsButtonEnable = false;

                // Without this guard, the call below would dereference a null script or pass it
                // null drop info.
                if (rewardScript == null || dropInfo == null)
                {
                    WindowManager.HideWindow(HotWindowType.Window_FamilyQuestBoxGetReward);
                    return;
                }
                rewardScript.OnClickButtonEffectBg(dropInfo);

            }
            else
            {
                WindowManager.HideWindow(HotWindowType.Window_FamilyQuestBoxGetReward);
            }
            // This also runs after HideWindow in the else branch, because only the inner guard
            // returns early.
            GameButton_Ok.SetMusicIndex(1);
        }

        protected override void OnPrepare()
        {
            base.OnPrepare();
        }

        private void OnClickButtonClose(object obj)
        {
            WindowManager.HideWindow(HotWindowType.Window_FamilyQuestBoxGetReward);
        }

        private void OnClickButtonOk(object obj)
        {
            WindowManager.HideWindow(HotWindowType.Window_FamilyQuestBoxGetReward);
        }

        /// <summary>
        /// Replays the reward display from the stored drop info, and hides the effect background
        /// first.
        /// </summary>
        private void OnClickButtonEffectBg(object obj)
        {

            GameButton_EffectBg.gameObject.SetActive(false);
            // Coroutines are stopped before the display starts again, so they don't keep running
            // alongside the new one.
            StopAllCoroutine();

            // The null check matches the guard in OnOpen, because either field may be null if the
            // window was hidden early.
            if (dropInfo != null && rewardScript != null)
            {
                rewardScript.OnClickButtonEffectBg(dropInfo);
            }
        }
    }
}
