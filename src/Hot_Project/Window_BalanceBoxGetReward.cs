/*
 * Shows the reward box for a balance match: the score with the loot tier's name, plus the dropped
 * items, which a BoxRewardScript on Rect_Rewards lays out. OnOpen reads a Param from the window
 * data and hides the window at once if the data is not a Param or if the drop info or reward
 * script is missing; otherwise it starts the script's fill coroutine. Tapping the effect
 * background stops coroutines and hands the same drops to the script's own handler. Close and Ok
 * both hide the window.
 */
using DG.Tweening;
using SuperScrollView;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project {
    public class Window_BalanceBoxGetReward : UIWindow {

        #region UI 脚本类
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

        private TextMeshProUGUI titleText;
        private TextMeshProUGUI Text_Score;
        private TextMeshProUGUI Text_LootTier;
        private TextMeshProUGUI subTitleText;

        private GridLayoutGroup ContentGrid;

        /// <summary>
        /// Created once in OnInit with auto-kill off, so DOTween keeps it after it finishes instead
        /// of killing it.
        /// </summary>
        private Sequence mScoreSequence;

        private HotMsg.DDropInfo dropInfo;
        private FromType fromType;
        private BoxRewardScript rewardScript;

        protected override void OnClose() {
            base.OnClose();
            // Disposes the window every time it closes.
            Dispose(null);
        }

        protected override void OnData() {
            base.OnData();

        }

        protected override void OnDispose() {
            base.OnDispose();

        }

        protected override void OnInit() {
            base.OnInit();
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
            subTitleText = FindChildComponent<TextMeshProUGUI>("Rect_Top/Text");

            TroopItem = FindChild("TroopItem", Rect_Rewards);
            HeroItem = FindChild("HeroItem", Rect_Rewards);
            MatetialItem = FindChild("MatetialItem", Rect_Rewards);
            TokenItem = FindChild("TokenItem", Rect_Rewards);
            ContentGrid = Rect_RewardsContent.GetComponent<GridLayoutGroup>();

            GameButton_EffectBg = FindChildComponent<GameButton>("GameButton_EffectBg");
            Text_Score = FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_Score");
            Text_LootTier = FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_LootTier");
            GameButton_EffectBg.AddListener(OnClickButtonEffectBg);

            mScoreSequence = DOTween.Sequence();
            mScoreSequence.SetAutoKill(false);
        }

        protected override void OnOpen() {
            base.OnOpen();
            SoundManager.Instance.PlaySound(2003);
            // Fetched again on every open rather than relying on the reference found in OnInit.
            rewardScript = Rect_Rewards.GetComponent<BoxRewardScript>();

            if (Data is Param) {
                dropInfo = ((Param)Data).DDropInfo;
                int score = ((Param)Data).Score;
                // RankRatio is used as the id of the ConfBalanceRank row whose name labels the
                // loot tier.
                int lootTierID = ((Param)Data).RankRatio;

                titleText.text = LanguageManager.Instance.GetLanguageText("raids_balance_match_rewards_title");

                ConfBalanceRank currentLoot = ConfBalanceRank.Get(lootTierID);
                // When no row matches, Text_Score is left unchanged.
                if (currentLoot != null) {
                    Text_Score.text = string.Format(LanguageManager.Instance.GetLanguageText("raids_balance_match_rewards_info"), score.ToString(), LanguageManager.Instance.GetLanguageText(currentLoot.name));
                }

                // Shown before the checks below, so a failed check hides the window with the
                // background already active.
                GameButton_EffectBg.gameObject.SetActive(true);

                if (rewardScript == null) {
                    WindowManager.HideWindow(HotWindowType.WINDOW_BALANCEREWARD);
                    return;
                }

                if (dropInfo == null) {
                    WindowManager.HideWindow(HotWindowType.WINDOW_BALANCEREWARD);
                    return;
                }

                // The reward script takes the main msg.DDropInfo type, so the hot-side drop info
                // is converted first; the click handler below converts it the same way.
                StartCoroutine(rewardScript.RefreshAllContent(HotMsg.MsgUtil.ConvertToMain<msg.DDropInfo>(dropInfo)));
            } else {
                WindowManager.HideWindow(HotWindowType.WINDOW_BALANCEREWARD);
                return;
            }

            // Reached only when the fill coroutine was started; every failure path returns before
            // it.
            GameButton_Ok.SetMusicIndex(1);
        }

        protected override void OnPrepare() {
            base.OnPrepare();
        }

        private void OnClickButtonClose(object obj) {
            WindowManager.HideWindow(HotWindowType.WINDOW_BALANCEREWARD);
        }

        private void OnClickButtonOk(object obj) {
            WindowManager.HideWindow(HotWindowType.WINDOW_BALANCEREWARD);
        }


        private void OnClickButtonEffectBg(object obj) {
            GameButton_EffectBg.gameObject.SetActive(false);
            // Coroutines are stopped before the script's handler runs with the drops.
            StopAllCoroutine();
            if (dropInfo != null && rewardScript != null) {
                rewardScript.OnClickButtonEffectBg(HotMsg.MsgUtil.ConvertToMain<msg.DDropInfo>(dropInfo));
            }
        }

        /// <summary>
        /// Window data for this window; RankRatio is read as a ConfBalanceRank id.
        /// </summary>
        public struct Param {
            public int Score;
            public int RankRatio;
            public HotMsg.DDropInfo DDropInfo;
        }
        #endregion
    }
}
