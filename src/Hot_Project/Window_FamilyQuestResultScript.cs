/*
 * Shows the end-of-battle result for a quest level: score breakdown, total score, rewards and the
 * next actions. OnData unpacks a Param struct and looks up the level info, and OnOpen fills every
 * label, picks the button set and builds the reward list. A won, free or mismatched-result battle
 * offers replay and next. A lost one offers a gem-paid revive whose cost comes from a
 * comma-separated constant indexed by revive count. Replay and next first show a pending level-up
 * window, then play the quest's end plot before moving on. Gem shortages send the player to the
 * shop, whose close callback reopens this window with the same Param.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;

namespace Hot_Project
{
    public class Window_FamilyQuestResultScript : UIWindow
    {
        /// <summary>
        /// Passed in as window Data and copied into m_Param, so the window holds its own copy and
        /// edits to m_Param do not reach the caller.
        /// </summary>
        public struct Param
        {
            /// <summary>
            /// 关卡信息
            /// </summary>
            public QuestInfo QuestInfo;
            /// <summary>
            /// 关卡ID
            /// </summary>
            public int LevelId;
            /// <summary>
            /// 掉落信息
            /// </summary>
            public msg.DDropInfo DropInfo;
            /// <summary>
            /// 击杀敌人
            /// </summary>
            public int enemyDefeated;
            /// <summary>
            /// 剩余时间
            /// </summary>
            public int timeBonus;
            /// <summary>
            /// 匹配总分
            /// </summary>
            public int matchBonus;
            /// <summary>
            /// 剩余英雄
            /// </summary>
            public int healthBonus;
            /// <summary>
            /// 继续惩罚分数
            /// </summary>
            public int ContinuePenalty;
            /// <summary>
            /// 是否要播放动效
            /// </summary>
            public bool IsEffect;
            /// <summary>
            /// 是否胜利
            /// </summary>
            public bool IsWin;
            /// <summary>
            /// 是否免费
            /// </summary>
            public bool IsFree;
        }

        private TextMeshProUGUI Text_Title;
        private Image Image_Title;
        private TextMeshProUGUI Text_Name;
        private TextMeshProUGUI Text_EnemiesDefeated;
        private TextMeshProUGUI Text_TimeBonus;
        private TextMeshProUGUI Text_MatchBonus;
        private TextMeshProUGUI Text_HealthBonus;
        private TextMeshProUGUI Text_ContinuePenalty;
        /// <summary>
        /// Alternate penalty label, shown instead of Text_ContinuePenalty when there is no positive
        /// penalty.
        /// </summary>
        private TextMeshProUGUI Text_ContinuePenalty1;
        private TextMeshProUGUI Text_TotalScore;
        private RectTransform Rect_Gem;
        private TextMeshProUGUI Text_Gem;
        private GameObject Rect_IsNewScore;
        private GameObject Rect_RewardsContent;
        private BoxRewardScript RewardScript;
        private GameButton GameButton_EffectBg;
        private GameObject Rect_NoReward;
        private GameButton GameButton_Fight;
        /// <summary>
        /// Its text holds the revive cost and is parsed back to an int in OnFightClick and
        /// ReBattleFun, so the label is the only store of that cost.
        /// </summary>
        private TextMeshProUGUI Text_NeedGem;
        private GameButton GameButton_GiveUp;
        private GameButton GameButton_Replay;
        private GameButton GameButton_Next;
        private GameButton GameButton_FeedBack;
        /// <summary>
        /// 参数
        /// </summary>
        private Param m_Param;
        /// <summary>
        /// 关卡信息
        /// </summary>
        private QuestInfo m_QuestInfo;
        /// <summary>
        /// 难度信息
        /// </summary>
        private QuestLevelInfo m_QuestLevelInfo;
        /// <summary>
        /// 掉落信息
        /// </summary>
        private msg.DDropInfo m_DropInfo;
        /// <summary>
        /// 已复活次数
        /// </summary>
        int reviveNum;

        //1.界面初始化
        protected override void OnInit()
        {
            base.OnInit();
            Init();
            InitData();
        }
        //2.数据传递
        protected override void OnData()
        {
            base.OnData();
            OpenData();
        }
        //3.界面打开
        protected override void OnOpen()
        {
            base.OnOpen();

            AddListener();
            UpdateView();
        }
        //4.界面关闭
        protected override void OnClose()
        {
            base.OnClose();

            RemoveListener();
        }


        public override void OnBack()
        {
            base.OnBack();
            // Back is treated like the next and give-up buttons, including the level-up check.
            OnNextClick();
        }

        private void Init()
        {
            GameButton_FeedBack = FindChildComponent<GameButton>("FeedBackItem/GameButton_FeedBack");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Title/Text");
            Image_Title = FindChildComponent<Image>("Rect_Top/Title");
            Text_Name = FindChildComponent<TextMeshProUGUI>("Rect_Top/Name/Text");
            Text_EnemiesDefeated = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Scroll View/Viewport/Content/Item1/Value");
            Text_TimeBonus = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Scroll View/Viewport/Content/Item2/Value");
            Text_MatchBonus = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Scroll View/Viewport/Content/Item3/Value");
            Text_HealthBonus = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Scroll View/Viewport/Content/Item4/Value");
            Text_ContinuePenalty = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Scroll View/Viewport/Content/Item5/Value");
            Text_ContinuePenalty1 = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Scroll View/Viewport/Content/Item5/Value1");
            Text_TotalScore = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Scroll View/Viewport/Item6/Value");
            Rect_Gem = FindChildComponent<RectTransform>("Rect_Gem");
            Text_Gem = FindChildComponent<TextMeshProUGUI>("Rect_Gem/Text_Gem");
            Rect_IsNewScore = FindChild("Rect_Top/Rect_Score/Scroll View/Viewport/Item6/Title");
            Rect_RewardsContent = FindChild("Rect_Rewards/Content/Scroll View/Viewport/Content");
            RewardScript = FindChildComponent<BoxRewardScript>("Rect_Rewards/Content/Scroll View");
            GameButton_EffectBg = FindChildComponent<GameButton>("Rect_Rewards/Content/GameButton_EffectBg");
            Rect_NoReward = FindChild("Rect_Rewards/Content/NoReward");
            GameButton_Fight = FindChildComponent<GameButton>("GameButton_Fight");
            Text_NeedGem = FindChildComponent<TextMeshProUGUI>("GameButton_Fight/Text_NeedGemNum");
            GameButton_GiveUp = FindChildComponent<GameButton>("GameButton_GiveUp");
            GameButton_Replay = FindChildComponent<GameButton>("GameButton_Replay");
            GameButton_Next = FindChildComponent<GameButton>("GameButton_Next");
        }

        private void InitData()
        {
        }

        private void AddListener()
        {
            GameButton_FeedBack.onEnableClick.AddListener(OnClickFeedBack);
            GameButton_EffectBg.onEnableClick.AddListener(OnAwardEffectClick);
            GameButton_Fight.onEnableClick.AddListener(OnFightClick);//弹窗挑战
            GameButton_GiveUp.onEnableClick.AddListener(OnNextClick);
            GameButton_Replay.onEnableClick.AddListener(OnReplayClick);//再来一次
            GameButton_Next.onEnableClick.AddListener(OnNextClick);
        }
        /// <summary>
        /// Removes the listeners added in AddListener.
        /// </summary>
        private void RemoveListener()
        {
            GameButton_FeedBack.onEnableClick.RemoveListener(OnClickFeedBack);
            GameButton_EffectBg.onEnableClick.RemoveListener(OnAwardEffectClick);
            GameButton_Fight.onEnableClick.RemoveListener(OnFightClick);
            GameButton_GiveUp.onEnableClick.RemoveListener(OnNextClick);
            GameButton_Replay.onEnableClick.RemoveListener(OnReplayClick);
            GameButton_Next.onEnableClick.RemoveListener(OnNextClick);
        }

        private void OpenData()
        {
            // Unboxes the struct; null or a non-Param Data throws here instead of producing an
            // empty result.
            m_Param = (Param)Data;
            m_QuestInfo = m_Param.QuestInfo;
            m_QuestLevelInfo = HotSingleton<QuestMapModel>.Instance.GetQuestLevelInfo(m_Param.LevelId);
            m_DropInfo = m_Param.DropInfo;
            UpdateData();
        }

        private void UpdateData()
        {
        }

        private void UpdateView()
        {
            // The feedback button's parent object is toggled, so the whole feedback item hides
            // with it.
            if (HotSingleton<HotApplicationModel>.Instance.BattleFeedBackSwitch)
            {
                GameButton_FeedBack.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                GameButton_FeedBack.transform.parent.gameObject.SetActive(false);
            }
            if (m_QuestInfo != null)
            {
                Text_Title.text = m_QuestInfo.Name;
                if (m_QuestInfo.MainType == QuestMainType.MonthRace)
                {
                    if (m_QuestInfo.ConfMonthShow != null)
                    {
                        Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1), CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1), CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2), CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2));
                        Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor3);
                    }

                }
                Image_Title.color = m_QuestInfo.TitleBackColor;
            }
            if (m_QuestLevelInfo != null)
            {
                // Difficult 1 and 2 each map to their own language key; any other value, including
                // 0, uses the third key.
                string strQues = m_QuestLevelInfo.Difficult == 1 ? LanguageManager.Instance.GetLanguageText("special_team_rare_txt_001") : m_QuestLevelInfo.Difficult == 2 ? LanguageManager.Instance.GetLanguageText("special_team_epic_txt_001") : LanguageManager.Instance.GetLanguageText("special_team_legendary_txt_001");
                // With no level info this label keeps its prefab text.
                Text_Name.text = string.Format("{0} - {1}", strQues, m_QuestLevelInfo.Name);
            }

            // "N0" formats with the current culture's group separators and no decimals, e.g. 12345
            // becomes "12,345" under an English culture.
            Text_EnemiesDefeated.text = string.Format("{0}", m_Param.enemyDefeated.ToString("N0"));
            Text_TimeBonus.text = string.Format("{0}", m_Param.timeBonus.ToString("N0"));
            Text_MatchBonus.text = string.Format("{0}", m_Param.matchBonus.ToString("N0"));
            Text_HealthBonus.text = string.Format("{0}", m_Param.healthBonus.ToString("N0"));
            // The minus sign is added here, so the penalty is passed as a positive number; 1500
            // shows as "-1,500".
            Text_ContinuePenalty.text = string.Format("-{0}", m_Param.ContinuePenalty.ToString("N0"));
            // Exactly one of the two penalty labels is active: the minus label for a penalty above
            // 0, the alternate label for 0 or less.
            Text_ContinuePenalty.gameObject.SetActive(m_Param.ContinuePenalty > 0);
            Text_ContinuePenalty1.gameObject.SetActive(m_Param.ContinuePenalty <= 0);

            int score = 0;
            bool IsNewScore = false;
            // The total comes from the quest's stored pass score for this level, not from the
            // breakdown values in Param.
            if (m_QuestInfo != null && m_QuestLevelInfo != null)
            {
                MonthLevelPassScore passScore = m_QuestInfo.GetMonthLevelPassScore(m_QuestLevelInfo.Id);
                if (passScore != null)
                {
                    score = passScore.CurScore;
                    IsNewScore = passScore.IsNewScore;
                }
            }

            // A missing pass score or one at or below 0 both show as 0.
            score = score <= 0 ? 0 : score;
            Text_TotalScore.text = string.Format("{0}", score.ToString("N0"));
            Rect_IsNewScore.SetActive(IsNewScore);
            SetButtonState();
            RefreshRewardContent();
        }

        #region win win
        private void HideWindow()
        {
            // Every exit through this method first enters the quest screen, then hides this
            // window.
            Singleton<JumpManager>.Instance.EnterQuestScreen();
            WindowManager.HideWindow(HotWindowType.Window_FamilyQuestResult);
        }

        private void SetButtonState()
        {
            // Replay and next show when the battle was won, was free, or the Param's outcome
            // differs from BattleServerModel.IsWin(); only a loss that both sources agree on
            // offers a revive.
            if (m_Param.IsWin || m_Param.IsFree || m_Param.IsWin != HotSingleton<BattleServerModel>.Instance.IsWin())
            {
                GameButton_Fight.gameObject.SetActive(false);
                GameButton_GiveUp.gameObject.SetActive(false);
                GameButton_Replay.gameObject.SetActive(true);
                GameButton_Next.gameObject.SetActive(true);
                Rect_Gem.gameObject.SetActive(false);
            }
            else
            {
                GameButton_Fight.gameObject.SetActive(true);
                GameButton_GiveUp.gameObject.SetActive(true);
                GameButton_Replay.gameObject.SetActive(false);
                GameButton_Next.gameObject.SetActive(false);
                Rect_Gem.gameObject.SetActive(true);
                Text_Gem.text = PlayerModel.Instance.Gem.ToString();

                // BATTLE_RELIVE_COST is split on commas into one cost per revive count, starting
                // at index 0.
                List<string> needGemList = ConfConstants.Get("BATTLE_RELIVE_COST").value.Split(',').ToList<string>();
                if (HotSingleton<BattleManager>.Instance.battleInfo != null)
                {
                    // Without battle info, reviveNum keeps the value it had from an earlier call,
                    // starting at 0.
                    reviveNum = HotSingleton<BattleManager>.Instance.battleInfo.ReviveNum;
                }
                // Counts above 4 reuse the fifth entry, e.g. a revive count of 6 reads
                // needGemList[4].
                if (reviveNum > 4)
                {
                    reviveNum = 4;
                }
                Text_NeedGem.text = needGemList[reviveNum];
                // Green when the player has at least the cost, red otherwise; the button stays
                // active either way.
                if (PlayerModel.Instance.Gem >= int.Parse(Text_NeedGem.text))
                {
                    Text_NeedGem.color = new Color32(173, 255, 49, 255);
                }
                else
                {
                    Text_NeedGem.color = new Color32(246, 83, 86, 255);

                }
            }
        }

        private void RefreshRewardContent()
        {
            // The no-reward marker shows only when there is no drop info, and old reward items are
            // cleared in every case before rebuilding.
            Rect_NoReward.SetActive(m_DropInfo == null);
            UnityUtil.ClearChildrenImmediate(Rect_RewardsContent.transform);
            if (m_DropInfo != null)
            {
                // With the effect on, the overlay button is shown and rewards are revealed by a
                // coroutine; otherwise running coroutines stop and the rewards are filled at once.
                if (m_Param.IsEffect)
                {
                    GameButton_EffectBg.gameObject.SetActive(true);
                    StartCoroutine(RewardScript.RefreshAllContent(this.m_DropInfo));
                }
                else
                {
                    GameButton_EffectBg.gameObject.SetActive(false);
                    StopAllCoroutine();
                    RewardScript.OnClickButtonEffectBg(m_DropInfo);
                }
            }
        }

        #endregion

        #region win event
        private void OnClickFeedBack()
        {
            WindowManager.ShowWindow(WindowID.Window_FeedBackOpenScript);
        }

        //点击宝箱特效 关闭动效
        private void OnAwardEffectClick()
        {
            // Skips the reveal animation: the overlay hides, the coroutine stops, and the full
            // reward list is filled at once.
            GameButton_EffectBg.gameObject.SetActive(false);
            StopAllCoroutine();
            if (m_DropInfo != null)
            {
                RewardScript.OnClickButtonEffectBg(m_DropInfo);
            }
        }

        private void OnReplayClick()
        {
            if (PlayerModel.Instance.IsLevelUp)
            {
                // The flag is cleared before the level-up window opens, so it is shown only once
                // and DoReplay runs from its DoNext callback.
                PlayerModel.Instance.IsLevelUp = false;
                Window_PlayerLevelUpScript.Param param = new Window_PlayerLevelUpScript.Param
                {
                    DoNext = () => { DoReplay(); },
                };
                WindowManager.ShowWindow(WindowID.WindowID_PlayerLevelUp, param);
            }
            else
            {
                DoReplay();
            }

        }

        private void DoReplay()
        {
            // Nothing happens unless both quest and level info are present.
            if (m_QuestInfo != null && m_QuestLevelInfo != null)
            {
                m_QuestInfo.PlayEndPlot(m_QuestLevelInfo.Difficult, () => { WindowMonthRaceResult(); });

            }
        }
        private void WindowMonthRaceResult()
        {
            HideWindow();
            // m_Param is a struct, so the copy handed on below carries IsEffect false and a later
            // open from it takes the non-animated reward branch.
            m_Param.IsEffect = false;
            HotSingleton<QuestMapModel>.Instance.WindowEditTeamFamilyQuest(HotWindowType.Window_FamilyQuestResult, m_Param, m_QuestInfo.Id, m_Param.LevelId);
            //battle_level_pass 结算
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(MessageQueueType.BattleLevelPass);
        }

        private void OnNextClick()
        {
            if (PlayerModel.Instance.IsLevelUp)
            {
                // Same level-up pattern as OnReplayClick, continuing to DoNext.
                PlayerModel.Instance.IsLevelUp = false;
                Window_PlayerLevelUpScript.Param param = new Window_PlayerLevelUpScript.Param
                {
                    DoNext = () => { DoNext(); },
                };
                WindowManager.ShowWindow(WindowID.WindowID_PlayerLevelUp, param);
            }
            else
            {
                DoNext();
            }
        }

        private void DoNext()
        {
            // With no quest info neither branch runs and the button does nothing.
            if (m_QuestInfo != null && m_QuestLevelInfo == null)
            {
                // Without level info the end plot is skipped.
                WindowMonthRaceInfo();
            }
            else if (m_QuestInfo != null)
            {
                m_QuestInfo.PlayEndPlot(m_QuestLevelInfo.Difficult, () => { WindowMonthRaceInfo(); });

            }
        }

        private void OnFightClick()
        {
            // Reads the cost that SetButtonState wrote into the label.
            int needGemNum = int.Parse(Text_NeedGem.text);
            if (GemIsEnu(needGemNum) == false)
            {
                Window_TwiceNotarizeScript.Param notarizeParam = new Window_TwiceNotarizeScript.Param
                {
                    OK = () =>
                    {
                        Window_ShopScript.Param shopParam = new Window_ShopScript.Param();
                        shopParam.OpenShopType = OpenShopType.Gem;
                        // When the shop closes, this result window is reopened with the same
                        // Param; it is hidden while the shop is open.
                        shopParam.CloseCallBack = () => { WindowManager.ShowWindow(HotWindowType.Window_FamilyQuestResult, m_Param); };
                        WindowManager.ShowWindow(WindowID.WindowID_Shop, shopParam);
                        WindowManager.HideWindow(HotWindowType.Window_FamilyQuestResult);
                    },
                    TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12"),
                    InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13"),
                    OpenType = OpenTwiceNotarizeType.TypeToken,
                    OKID = "insufficient_gems_panel_btn_001",
                };
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, notarizeParam);
                return;
            }
            Window_TwiceTokenConfirmScript.Param param = new Window_TwiceTokenConfirmScript.Param
            {
                Action_Confirm = () => ReBattleFun(),
                NeedGemNum = int.Parse(Text_NeedGem.text),
            };
            WindowManager.ShowWindow(WindowID.WindowID_TwiceTokenConfirm, param);
        }

        void ReBattleFun()
        {
            // Gems are checked again on confirm, and a shortfall shows the shop prompt from
            // GemIsEnu instead of sending.
            if (GemIsEnu(int.Parse(Text_NeedGem.text)) == false) return;
            //send
            Functions.Net.Send(new msg.CSResurrectBattle());
        }

        /// <summary>
        /// Returns true when the player has at least costGem gems; otherwise it shows the shop
        /// prompt itself before returning false, so callers need not show one.
        /// </summary>
        bool GemIsEnu(int costGem)
        {
            if (PlayerModel.Instance.Gem >= costGem)
            {
                return true;
            }
            Window_TwiceNotarizeScript.Param notarizeParam = new Window_TwiceNotarizeScript.Param
            {
                OK = () =>
                {
                    Window_ShopScript.Param shopParam = new Window_ShopScript.Param();
                    shopParam.OpenShopType = OpenShopType.Gem;
                    shopParam.CloseCallBack = () => { WindowManager.ShowWindow(HotWindowType.Window_FamilyQuestResult, m_Param); };
                    WindowManager.ShowWindow(WindowID.WindowID_Shop, shopParam);
                    WindowManager.HideWindow(HotWindowType.Window_FamilyQuestResult);
                },
                TitleID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_12"),
                InfoID = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_13"),
                OpenType = OpenTwiceNotarizeType.TypeToken,
                OKID = "insufficient_gems_panel_btn_001",//"store"
            };
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, notarizeParam);
            return false;

        }
        /// <summary>
        /// Reached from next, give-up or back after the end plot: hides this window, opens the
        /// quest info window for the same quest, then checks the two quest-race message queues in
        /// order.
        /// </summary>
        private void WindowMonthRaceInfo()
        {
            HideWindow();
            WindowManager.ShowWindow(HotWindowType.Window_FamilyQuestInfo, m_QuestInfo);
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(MessageQueueType.MonthQuestRaceStartPlot);
            Singleton<MessageQueueManager>.Instance.CheckMessageQueue(MessageQueueType.MonthQuestRacePass);
        }

        #endregion
    }
}
