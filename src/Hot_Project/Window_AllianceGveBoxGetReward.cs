/*
 * Shows the rewards from one claimed alliance box in a popup. OnInit finds the buttons, the title
 * text and the reward container along with its BoxRewardScript. OnOpen reads a Param from Data and
 * picks the title from its source type. It then starts the script's RefreshAllContent coroutine
 * with the drop info. The window hides itself instead when Data is not a Param, or when the script
 * or the drop info is missing. Clicking the effect background stops the running coroutine and
 * passes the same drop info to the script's own click handler. Close and Ok both just hide the
 * window.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace Hot_Project
{
    /// <summary>
    /// 领取盒子奖励界面
    /// </summary>
    public class Window_AllianceGveBoxGetReward: UIWindow
    {
        private GameButton GameButton_Close;
        private GameButton GameButton_Ok;
        private GameButton GameButton_EffectBg;

        private GameObject Rect_Rewards;
        private TextMeshProUGUI titleText;
        /// <summary>
        /// Created once in OnInit with auto-kill turned off, so DOTween keeps this sequence after
        /// it completes instead of freeing it.
        /// </summary>
        private DG.Tweening.Sequence mScoreSequence;
        // 奖励列表
        private msg.DDropInfo dropInfo;
        
        /// <summary>
        /// Fetched from Rect_Rewards in OnInit and again on every open; both OnOpen and the
        /// effect-background click check it for null before use.
        /// </summary>
        private BoxRewardScript rewardScript;
        
        protected override void OnClose()
        {
            base.OnClose();

            // Disposes the window on every close, after the base close logic has run.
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
            Effect = new ScaleBackEffect();

            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            GameButton_Close.AddListener(OnClickButtonClose);

            GameButton_Ok = FindChildComponent<GameButton>("GameButton_Ok");
            GameButton_Ok.AddListener(OnClickButtonOk);

            Rect_Rewards = FindChild("Rect_Rewards");
            
            rewardScript = Rect_Rewards.GetComponent<BoxRewardScript>();
            
            titleText = FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_Title");
            
            GameButton_EffectBg = FindChildComponent<GameButton>("GameButton_EffectBg");
            GameButton_EffectBg.AddListener(OnClickButtonEffectBg);
            // 显示动画
            mScoreSequence = DG.Tweening.DOTween.Sequence();
            mScoreSequence.SetAutoKill(false);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            SoundManager.Instance.PlaySound(2003);

            // Looked up again on each open, so the null check below tests whatever component
            // Rect_Rewards holds now.
            rewardScript = Rect_Rewards.GetComponent<BoxRewardScript>();

            if (Data is Param)
            {
                dropInfo = ((Param)Data).DDropInfo;
                // The title is chosen from the three known source types; any other type leaves the
                // title text as it already was.
                if (((Param)Data).FromAllianceGveType == FromAllianceGveType.ScoreBoxReward)
                {
                    titleText.text = LanguageManager.Instance.GetLanguageText("alliance_activities_titile1");
                }
                else if (((Param)Data).FromAllianceGveType == FromAllianceGveType.StageBoxReward)
                {
                    titleText.text = LanguageManager.Instance.GetLanguageText("alliance_activities_titile2");
                }
                else if (((Param)Data).FromAllianceGveType == FromAllianceGveType.AllianceRankReward)
                {
                    titleText.text = LanguageManager.Instance.GetLanguageText("alliance_activities_titile3");
                }
                // Re-enabled on every open because the effect-background click deactivates it.
                GameButton_EffectBg.gameObject.SetActive(true);
                if (rewardScript == null || dropInfo == null) // 翻牌每次打开都会刷新一次数据，不用缓存上一次的数据
                {
                    // Returning here skips both the reward coroutine and the Ok button's music
                    // setting.
                    WindowManager.HideWindow(HotWindowType.Window_AllianceGveBoxGetReward);
                    return;
                }
                // The coroutine runs on this window, so the effect-background click can cut it
                // short with StopAllCoroutine.
                StartCoroutine(rewardScript.RefreshAllContent(dropInfo));
            }
            else
            {
                // A non-Param Data hides the window but still falls through to set the Ok button's
                // music index.
                WindowManager.HideWindow(HotWindowType.Window_AllianceGveBoxGetReward);
            }
            
            GameButton_Ok.SetMusicIndex(1);
        }

        private void OnClickButtonClose(object obj)
        {
            WindowManager.HideWindow(HotWindowType.Window_AllianceGveBoxGetReward);
        }

        private void OnClickButtonOk(object obj)
        {
            WindowManager.HideWindow(HotWindowType.Window_AllianceGveBoxGetReward);
        }

        private void OnClickButtonEffectBg(object obj)
        {
            // Hides the background first so it cannot be clicked twice. Then it stops the reveal
            // coroutine and lets the script finish with the same drop info; with no drop info or
            // script, only the first two steps happen.
            GameButton_EffectBg.gameObject.SetActive(false);
            StopAllCoroutine();
            if (dropInfo != null && rewardScript != null)
            {
                rewardScript.OnClickButtonEffectBg(dropInfo);
            }
        }

        public struct Param
        {
            /// <summary>
            /// 来自工会据点的类型
            /// </summary>
            public FromAllianceGveType FromAllianceGveType;
            
            /// <summary>
            /// 标题
            /// </summary>
            public string TitleText;
            
            /// <summary>
            /// 副标题
            /// </summary>
            public string SubTitleText;

            /// <summary>
            /// 掉落信息
            /// </summary>
            public msg.DDropInfo DDropInfo;
            
            /// <summary>
            /// 确定按键
            /// </summary>
            public Action Ok;
        }
    }
}
