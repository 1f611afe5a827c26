/*
 * Shows the tournament box reward popup: a title, a score line with the rank name, and the drop
 * contents through BoxRewardScript. OnOpen reads a Param from Data and hides the window if that
 * Param, its drop info or the reward script is missing. The contents are filled by a coroutine.
 * Tapping the effect background stops coroutines and asks the reward script to show the drops
 * directly. Close and Ok both hide the window, and OnClose disposes it.
 */
using DG.Tweening;
using HotMsg;
using msg;
using SuperScrollView;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_TournamentBoxGetReward : UIWindow
    {
        /// <summary>
        /// RankRatio is used as the key for ConfTournamentRank.Get, and Score is written into the
        /// score line.
        /// </summary>
        public struct Param
        {
            public int Score;
            public int RankRatio;
            public HotMsg.DDropInfo DDropInfo;
        }

        // 控件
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
        TextMeshProUGUI titleText;
        TextMeshProUGUI Text_Score;
        TextMeshProUGUI Text_LootTier;
        TextMeshProUGUI subTitleText;

        // 动画和动效
        private DG.Tweening.Sequence mScoreSequence;

        /// <summary>
        /// Kept from OnOpen so the effect-background tap can pass the same drops again.
        /// </summary>
        HotMsg.DDropInfo dropInfo;
        FromType fromType;
        private BoxRewardScript rewardScript;

        #region 系统函数

        /// <summary>
        /// Disposes the window on every close.
        /// </summary>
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
            // Sets the open and close effect to ScaleBackEffect.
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
            // AutoKill off keeps the DOTween sequence alive after it completes, instead of letting
            // it be freed.
            mScoreSequence = DOTween.Sequence();
            mScoreSequence.SetAutoKill(false);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            
            SoundManager.Instance.PlaySound(2003);

            // Fetched again on every open, so a missing component is caught by the null check
            // below.
            rewardScript = Rect_Rewards.GetComponent<BoxRewardScript>();
            if (Data is Param)
            {
                
                
                dropInfo = ((Param)Data).DDropInfo;
                int score = ((Param)Data).Score; 
                int rankRatio = ((Param)Data).RankRatio;
                
                
                titleText.text =
                    LanguageManager.Instance.GetLanguageText("raids_tournament_rewards_title");
                
                ConfTournamentRank temp = ConfTournamentRank.Get(rankRatio);

                // An unknown rank leaves Text_Score with its previous text.
                if (temp!=null)
                {
                    Text_Score.text = string.Format(LanguageManager.Instance.GetLanguageText("raids_tournament_rewards_info"),
                        score.ToString(), LanguageManager.Instance.GetLanguageText(temp.name));
                }
                
                // The tap layer is shown before the content coroutine starts, so the player can
                // skip the reveal.
                GameButton_EffectBg.gameObject.SetActive(true);
                if (rewardScript == null || dropInfo == null)
                {
                    WindowManager.HideWindow(HotWindowType.WINDOW_TOURNAMENTREWARD);
                    return;
                }
                // Converts the HotMsg drop info to the msg type that BoxRewardScript takes.
                StartCoroutine(rewardScript.RefreshAllContent(MsgUtil.ConvertToMain<msg.DDropInfo>(dropInfo)));
                
            }
            else
            {
                WindowManager.HideWindow(HotWindowType.WINDOW_TOURNAMENTREWARD);
            }
            GameButton_Ok.SetMusicIndex(1);
            
        }

        protected override void OnPrepare()
        {
            base.OnPrepare();

           
        }
        #endregion

        // 按钮事件
        void OnClickButtonClose(object obj)
        {
            WindowManager.HideWindow(HotWindowType.WINDOW_TOURNAMENTREWARD);
        }

        void OnClickButtonOk(object obj)
        {
            WindowManager.HideWindow(HotWindowType.WINDOW_TOURNAMENTREWARD);
        }

        /// <summary>
        /// Hiding the layer allows only one skip. Stopping coroutines halts the gradual reveal
        /// before the reward script shows the drops.
        /// </summary>
        void OnClickButtonEffectBg(object obj)
        {
            GameButton_EffectBg.gameObject.SetActive(false);
            StopAllCoroutine();
            if (dropInfo != null && rewardScript != null)       
            {
                rewardScript.OnClickButtonEffectBg(MsgUtil.ConvertToMain<msg.DDropInfo>(dropInfo));
            }
        }
    }
}
