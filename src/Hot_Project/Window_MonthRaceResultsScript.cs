/*
 * Shows a month-race result window where the player switches between three difficulty tiers and
 * sees each tier's score, rank and reward drops. OnData casts the window's Data to SCMonthReward,
 * looks up the quest by activitySN and sorts the rewards into three per-difficulty slots. OnOpen
 * then styles the title from the quest and opens the highest tier that has drops. Every tier
 * change goes through SetDifficulty, which syncs the toggles and rebuilds the reward list in
 * SetRewardContent, either as a coroutine reveal or at once. Confirm hides the window and then
 * sends CSObtainMonthReward, and closing removes the listeners added on open before the
 * gift-package message queue is checked.
 */
using UnityEngine;
using HotMsg;
using DG.Tweening;
using System;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using Spine.Unity;

namespace Hot_Project
{
    public class Window_MonthRaceResultsScript : UIWindow
    {
        public struct Param
        {
            public QuestInfo QuestInfo;
        }

        /// <summary>
        /// Tier now shown, from 1 to 3. SetDifficulty writes it, and SetRewardContent reads it to
        /// pick the reward slot and the tier label.
        /// </summary>
        private int m_Difficulty = 1;

        private TextMeshProUGUI Text_Title;
        private Image Image_Title;
        private TextMeshProUGUI Text_Desc;
        private Toggle Toggle_DifficultyMenuItem1;
        private GameButton GameButton_DifficultyMenuItem1;
        private Toggle Toggle_DifficultyMenuItem2;
        private GameButton GameButton_DifficultyMenuItem2;
        private Toggle Toggle_DifficultyMenuItem3;
        private GameButton GameButton_DifficultyMenuItem3;
        private TextMeshProUGUI Text_Score;
        private TextMeshProUGUI Text_Ranking;
        private TextMeshProUGUI Text_RewardType;
        private GameObject Rect_RewardsContent;
        private BoxRewardScript RewardScript;
        private GameButton GameButton_EffectBg;
        private GameObject Rect_NoReward;
        private GameButton GameButton_Confirm;

        /// <summary>
        /// OpenData fills the three slot pairs below by matching each reward's difficulty. A slot
        /// stays null when no reward carries that difficulty.
        /// </summary>
        private SCMonthReward m_SCMonthReward;                              // SC
        private DRewardInfo m_DRewardInfo1 = null;                          // 数据
        private DDropInfo m_DropInfo1;
        private DRewardInfo m_DRewardInfo2 = null;                          // 数据
        private DDropInfo m_DropInfo2;
        private DRewardInfo m_DRewardInfo3 = null;                          // 数据
        private DDropInfo m_DropInfo3;
        private QuestInfo m_QuestInfo;

        /// <summary>
        /// Drops of the tier now shown, or null. OnAwardEffectClick uses it to finish the reveal,
        /// and SetRewardContent uses it to show or hide the no-reward marker.
        /// </summary>
        private DDropInfo m_DropInfo;                                       // 奖励

        /// <summary>
        /// Widget lookup runs once here, and OnOpen adds listeners to the references found here, so
        /// Init must come first.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            Init();
            InitData();
        }

        protected override void OnData()
        {
            base.OnData();
            OpenData();
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            SoundManager.Instance.PlaySound(2003);

            AddListener();

            UpdateView();
        }

        protected override void OnClose()
        {
            base.OnClose();

            RemoveListener();

            Singleton<CustomizedGiftPackageMessageQueue>.Instance.CheckMessageQueue();
        }

        #region INIT

        private void Init()
        {
            // Top
            Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Title/Text");
            Image_Title = FindChildComponent<Image>("Rect_Top/Title");

            Toggle_DifficultyMenuItem1 = FindChildComponent<Toggle>("Rect_Top/Toggle_Menu/Content/Item1");
            // Clicks are handled through the GameButton on each toggle's Background child, not
            // through the toggle's own value event.
            GameButton_DifficultyMenuItem1 = FindChildComponent<GameButton>("Background",Toggle_DifficultyMenuItem1.gameObject);

            Toggle_DifficultyMenuItem2 = FindChildComponent<Toggle>("Rect_Top/Toggle_Menu/Content/Item2");
            GameButton_DifficultyMenuItem2 = FindChildComponent<GameButton>("Background", Toggle_DifficultyMenuItem2.gameObject);

            Toggle_DifficultyMenuItem3 = FindChildComponent<Toggle>("Rect_Top/Toggle_Menu/Content/Item3");
            GameButton_DifficultyMenuItem3 = FindChildComponent<GameButton>("Background", Toggle_DifficultyMenuItem3.gameObject);

            Text_Score = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Score/Value");
            Text_Ranking = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_Score/Ranking/Value");


            // Content
            Text_RewardType = FindChildComponent<TextMeshProUGUI>("Rect_Rewards/Content/Type/Text");
            Rect_RewardsContent = FindChild("Rect_Rewards/Content/Scroll View/Viewport/Content");
            RewardScript = FindChildComponent<BoxRewardScript>("Rect_Rewards/Content/Scroll View");

            GameButton_EffectBg = FindChildComponent<GameButton>("Rect_Rewards/Content/GameButton_EffectBg");
            Rect_NoReward = FindChild("Rect_Rewards/Content/NoReward");

            GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
        }
        private void InitData()
        {

        }
        private void AddListener()
        {
            // Each subscription here has a matching removal in RemoveListener. Without that pair,
            // RunTimer would keep calling OnUpdate on a closed window.
            RunTimer.Instance.OnUpdate += OnUpdate;

            GameButton_EffectBg.onEnableClick.AddListener(OnAwardEffectClick);
            GameButton_DifficultyMenuItem1.onEnableClick.AddListener(OnDifficultyMenuItemClick1);
            GameButton_DifficultyMenuItem2.onEnableClick.AddListener(OnDifficultyMenuItemClick2);
            GameButton_DifficultyMenuItem3.onEnableClick.AddListener(OnDifficultyMenuItemClick3);

            GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);
        }

        private void RemoveListener()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;

            GameButton_EffectBg.onEnableClick.RemoveListener(OnAwardEffectClick);
            GameButton_DifficultyMenuItem1.onEnableClick.RemoveListener(OnDifficultyMenuItemClick1);
            GameButton_DifficultyMenuItem2.onEnableClick.RemoveListener(OnDifficultyMenuItemClick2);
            GameButton_DifficultyMenuItem3.onEnableClick.RemoveListener(OnDifficultyMenuItemClick3);

            GameButton_Confirm.onEnableClick.RemoveListener(OnConfirmClick);
        }
        #endregion

        #region PROCESS
        private void OpenData()
        {
            // Data must be an SCMonthReward, because the cast throws for any other type.
            m_SCMonthReward = (SCMonthReward)(Data);

            // The quest can come back null, and UpdateView then leaves the title as it is.
            m_QuestInfo = HotSingleton<QuestMapModel>.Instance.GetQuestInfo(m_SCMonthReward.activitySN);

            // The slots are cleared first so that a reused window never keeps tiers from an
            // earlier result.
            m_DRewardInfo1 = null;
            m_DropInfo1 = null;
            m_DRewardInfo2 = null;
            m_DropInfo2 = null;
            m_DRewardInfo3 = null;
            m_DropInfo3 = null;
            // Rewards whose difficulty is outside 1 to 3 are ignored, and if two rewards share a
            // difficulty the later one wins. For example, rewards with difficulties 1 and 3 leave
            // slot 2 null.
            foreach (DRewardInfo reward in m_SCMonthReward.rewards)
            {
                if (reward.difficulty == 1)
                {
                    m_DRewardInfo1 = reward;
                    m_DropInfo1 = m_DRewardInfo1.dropInfo;
                }
                if (reward.difficulty == 2)
                {
                    m_DRewardInfo2 = reward;
                    m_DropInfo2 = m_DRewardInfo2.dropInfo;
                }
                if (reward.difficulty == 3)
                {
                    m_DRewardInfo3 = reward;
                    m_DropInfo3 = m_DRewardInfo3.dropInfo;
                }
            }
            UpdateData();
        }

        private void OnUpdate()
        {
        }

        private void UpdateData()
        {

        }

        void UpdateView()
        {
            if (null != m_QuestInfo)
            {
                Text_Title.text = m_QuestInfo.Name;
                // Custom colours apply only to MonthRace quests that have show config. nameColor1
                // sets the two top corners, nameColor2 sets the two bottom corners, and nameColor3
                // sets the outline.
                if (m_QuestInfo.MainType == QuestMainType.MonthRace && null != m_QuestInfo.ConfMonthShow)
                {
                    Text_Title.colorGradient = new VertexGradient(CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1), CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor1),
                        CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2), CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor2));
                    Text_Title.outlineColor = CommonUtil.GetColorFromHtml(m_QuestInfo.ConfMonthShow.nameColor3);
                }
                Image_Title.color = m_QuestInfo.TitleBackColor;
            }

            SetDifficulty();
        }

        /// <summary>
        /// Checks drop info, not reward info, in the order 3, 2, 1, and falls back to tier 1 when
        /// no tier has drops. With drops only in tiers 1 and 2, tier 2 opens. The first display
        /// always uses the animated reveal.
        /// </summary>
        private void SetDifficulty()
        {
            if (null != m_DropInfo3)
            {
                SetDifficulty(3, true);
            }
            else if (null != m_DropInfo2)
            {
                SetDifficulty(2, true);
            }
            else if (null != m_DropInfo1)
            {
                SetDifficulty(1, true);
            }
            else
            {
                SetDifficulty(1, true);
            }
        }

        /// <summary>
        /// isEffect defaults to false, so a tier picked from the menu shows its rewards at once,
        /// while the tier chosen on open is animated.
        /// </summary>
        private void SetDifficulty(int difficulty, bool isEffect = false)
        {
            m_Difficulty = difficulty;
            // Exactly one toggle ends up on, matching the tier.
            Toggle_DifficultyMenuItem1.isOn = (m_Difficulty == 1);
            Toggle_DifficultyMenuItem2.isOn = (m_Difficulty == 2);
            Toggle_DifficultyMenuItem3.isOn = (m_Difficulty == 3);

            SetRewardContent(isEffect);
        }

        private void SetRewardContent(bool isEffect = false)
        {
            DRewardInfo info = null;
            switch (m_Difficulty)
            {
                case 1: info = m_DRewardInfo1; break;
                case 2: info = m_DRewardInfo2; break;
                case 3: info = m_DRewardInfo3; break;
            }

            // Tier 1 uses the rare text key and tier 2 the epic key. Any other value uses the
            // legendary key.
            Text_RewardType.text = m_Difficulty == 1 ? LanguageManager.Instance.GetLanguageText("special_team_rare_txt_001") : (m_Difficulty == 2 ? LanguageManager.Instance.GetLanguageText("special_team_epic_txt_001") : LanguageManager.Instance.GetLanguageText("special_team_legendary_txt_001"));

            // A running reveal is stopped and old items are removed at once, before new ones are
            // built, so the scroll content never mixes two tiers.
            StopAllCoroutine();
            UnityUtil.ClearChildrenImmediate(Rect_RewardsContent.transform);
            GameButton_EffectBg.gameObject.SetActive(false);
            m_DropInfo = null;
            if (info != null)
            {
                // N0 adds group separators, so 1234567 shows as "1,234,567" in a culture that
                // groups with commas. A score of zero or less shows "-", and a rank shows only
                // when it is positive.
                Text_Score.text = info.score <= 0 ? "-" : string.Format("{0}", info.score.ToString("N0"));
                Text_Ranking.text = info.rank > 0 ? string.Format("{0}", info.rank) : "-";
                
                // m_DropInfo is assigned even when it is null, so the no-reward marker at the end
                // reflects this tier.
                m_DropInfo = info.dropInfo;
                if (info.dropInfo != null)
                {
                    if (isEffect)
                    {
                        // The effect background stays active during the reveal, so a tap on it
                        // skips to the end through OnAwardEffectClick.
                        GameButton_EffectBg.gameObject.SetActive(true);
                        // The reveal runs as a coroutine on this window after the drops are
                        // converted from the HotMsg type to the msg type. Because of that,
                        // StopAllCoroutine in this class can halt it.
                        StartCoroutine(RewardScript.RefreshAllContent(MsgUtil.ConvertToMain<msg.DDropInfo>(info.dropInfo)));
                    }
                    else
                    {
                        GameButton_EffectBg.gameObject.SetActive(false);
                        // Without the animation, the same handler that the skip tap uses is called
                        // directly.
                        RewardScript.OnClickButtonEffectBg(MsgUtil.ConvertToMain<msg.DDropInfo>(info.dropInfo));
                    }
                }
            }
            else
            {
                Text_Score.text = "-";
                Text_Ranking.text = "-";
            }
            Rect_NoReward.SetActive(m_DropInfo == null);
        }

        private void HideWindow()
        {
            WindowManager.HideWindow(1324);
        }
        #endregion

        #region LISTENER

        /// <summary>
        /// The window is hidden before the claim request is sent.
        /// </summary>
        private void OnConfirmClick()
        {
            HideWindow();
            HotNet.Send(new CSObtainMonthReward(), false);
        }

        private void OnAwardEffectClick()
        {
            GameButton_EffectBg.gameObject.SetActive(false);
            // The running reveal is stopped before the full reward list is shown, so the two
            // cannot both write to the content.
            StopAllCoroutine();

            if (m_DropInfo != null)
            {
                RewardScript.OnClickButtonEffectBg(MsgUtil.ConvertToMain<msg.DDropInfo>(m_DropInfo));
            }
        }

        private void OnDifficultyMenuItemClick1()
        {
            LogUtil.LogFormat("#zero# OnDifficultyMenuItemClick1");
            // A click on the tier already shown is ignored because its toggle is on, so the list
            // is not rebuilt.
            if (!Toggle_DifficultyMenuItem1.isOn)
            {
                SetDifficulty(1);
            }
        }

        private void OnDifficultyMenuItemClick2()
        {
            LogUtil.LogFormat("#zero# OnDifficultyMenuItemClick2");
            if (!Toggle_DifficultyMenuItem2.isOn)
            {
                SetDifficulty(2);
            }
        }

        private void OnDifficultyMenuItemClick3()
        {
            LogUtil.LogFormat("#zero# OnDifficultyMenuItemClick3");
            if (!Toggle_DifficultyMenuItem3.isOn)
            {
                SetDifficulty(3);
            }
        }
        #endregion
    }
}
