/*
 * Displays the reward window for a world boss box. OnOpen reads a Param from the window data,
 * builds the score and rank text, and starts the BoxRewardScript coroutine that reveals the drop.
 * A tap on the effect background stops that coroutine and passes the drop to the script's own
 * handler. Close and Ok both send the collect-reward request and hide window 0x1776. Data that is
 * not a Param, or a missing script or drop, makes the window hide window 0x518 instead.
 */
namespace Hot_Project
{
    using DG.Tweening;
    using msg;
    using System;
    using System.Text;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public class Window_WorldBossBoxGetReward : UIWindow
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
        private DDropInfo dropInfo;
        private FromType fromType;
        private BoxRewardScript rewardScript;
        /// <summary>
        /// Taken from Param: 1 or 2 selects the personal ranking text, and any other value selects
        /// the alliance text.
        /// </summary>
        private int rankType;

        protected override void OnClose()
        {
            base.OnClose();
            // The window disposes itself on every close, so each open runs OnInit again.
            base.Dispose(null);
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
            // Sets the window's open/close effect to ScaleBackEffect.
            this.Effect = new ScaleBackEffect();
            this.GameButton_Close = base.FindChildComponent<GameButton>("Rect_Top/GameButton_Close", null);
            this.GameButton_Close.AddListener(new Action<object>(this.OnClickButtonClose));
            this.GameButton_Ok = base.FindChildComponent<GameButton>("GameButton_Ok", null);
            this.GameButton_Ok.AddListener(new Action<object>(this.OnClickButtonOk));
            this.Rect_Rewards = base.FindChild("Rect_Rewards", null);
            this.rewardScript = this.Rect_Rewards.GetComponent<BoxRewardScript>();
            this.Rect_RewardsContent = base.FindChild("Content", this.Rect_Rewards);
            this.Rect_RewardsContentRect = this.Rect_RewardsContent.GetComponent<RectTransform>();
            this.Scroll_Rewards = this.Rect_Rewards.GetComponent<ScrollViewLoop>();
            this.titleText = base.FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_Title", null);
            this.subTitleText = base.FindChildComponent<TextMeshProUGUI>("Rect_Top/Text", null);
            this.TroopItem = base.FindChild("TroopItem", this.Rect_Rewards);
            this.HeroItem = base.FindChild("HeroItem", this.Rect_Rewards);
            this.MatetialItem = base.FindChild("MatetialItem", this.Rect_Rewards);
            this.TokenItem = base.FindChild("TokenItem", this.Rect_Rewards);
            this.ContentGrid = this.Rect_RewardsContent.GetComponent<GridLayoutGroup>();
            this.GameButton_EffectBg = base.FindChildComponent<GameButton>("GameButton_EffectBg", null);
            this.Text_Score = base.FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_Score", null);
            this.Text_LootTier = base.FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_LootTier", null);
            this.GameButton_EffectBg.AddListener(new Action<object>(this.OnClickButtonEffectBg));
            this.mScoreSequence = DOTween.Sequence();
            // With auto-kill off, the sequence survives completion and can be reused rather than
            // being destroyed by DOTween.
            this.mScoreSequence.SetAutoKill(false);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            SoundManager.Instance.PlaySound(0x7d3);
            // Re-reads the component on every open, so the null check below reflects the current
            // Rect_Rewards.
            this.rewardScript = this.Rect_Rewards.GetComponent<BoxRewardScript>();
            if (base.Data is Param)
            {
                Param data = (Param)base.Data;
                DDropInfo dDropInfo = data.DDropInfo;
                int score = data.Score;
                int rankRatio = data.RankRatio;
                this.rankType = data.rankType;
                this.dropInfo = dDropInfo;
                this.titleText.text = LanguageManager.Instance.GetLanguageText("mythic_titan_result_title_001");
                HotConfMythicTitanRank rank = HotConfMythicTitanRank.Get(rankRatio);
                // If RankRatio matches no rank config, the score text keeps whatever it showed
                // before.
                if (rank != null)
                {
                    StringBuilder builder11 = new StringBuilder(string.Empty);
                    if ((this.rankType == 1) || (this.rankType == 2))
                    {
                        // Personal text: the current rank line with the score, a newline, the
                        // results caption, then the rank's localized name formatted with its rate.
                        builder11.Append(string.Format(LanguageManager.Instance.GetLanguageText("raids_tournament_rank_current"), score.ToString())).Append("\n").Append(LanguageManager.Instance.GetLanguageText("mythic_titan_results_desc_001")).Append(string.Format(LanguageManager.Instance.GetLanguageText(rank.name), rank.rate));
                    }
                    else
                    {
                        // Alliance text uses the alliance ranking line and appends the rank's
                        // rankAlliance value instead of a formatted name.
                        builder11.Append(string.Format(LanguageManager.Instance.GetLanguageText("mythic_titan_your_alliance_ranking_01"), score.ToString())).Append("\n").Append(LanguageManager.Instance.GetLanguageText("mythic_titan_results_desc_001")).Append(rank.rankAlliance);
                    }
                    this.Text_Score.text = builder11.ToString();
                }
                // The effect background stays active while the reveal runs, so a tap on it can
                // skip the animation.
                this.GameButton_EffectBg.gameObject.SetActive(true);
                if ((this.rewardScript == null) || (dropInfo == null))
                {
                    WindowManager.HideWindow(0x518);
                    return;
                }
                else
                {
                    base.StartCoroutine(this.rewardScript.RefreshAllContent(dropInfo));
                }
            }
            else
            {
                WindowManager.HideWindow(0x518);
            }
            this.GameButton_Ok.SetMusicIndex(1);
        }

        protected override void OnPrepare()
        {
            base.OnPrepare();
        }

        private void OnClickButtonClose(object obj)
        {
            HotSingleton<WorldBossModel>.Instance.CSCollectWorldBossReward();
            WindowManager.HideWindow(0x1776);
        }

        /// <summary>
        /// Skips the reveal. The background hides so this fires only once, all coroutines stop, and
        /// the script's handler receives the stored drop, if both are present.
        /// </summary>
        private void OnClickButtonEffectBg(object obj)
        {
            this.GameButton_EffectBg.gameObject.SetActive(false);
            base.StopAllCoroutine();
            if ((dropInfo != null) && (rewardScript != null))
            {
                this.rewardScript.OnClickButtonEffectBg(this.dropInfo);
            }
        }

        private void OnClickButtonOk(object obj)
        {
            // Ok and Close send the same collect-reward request before hiding the window.
            HotSingleton<WorldBossModel>.Instance.CSCollectWorldBossReward();
            WindowManager.HideWindow(0x1776);
        }

        /// <summary>
        /// Open data for this window. Score and RankRatio feed the text, DDropInfo feeds the
        /// reveal, and rankType chooses between personal and alliance wording.
        /// </summary>
        public struct Param
        {
            public int Score;
            public int RankRatio;
            public DDropInfo DDropInfo;
            public int rankType;
        }
    }
}
